public partial class _Default {
    protected DevExpress.Web.ASPxScheduler.ASPxScheduler PublicScheduler;
}
