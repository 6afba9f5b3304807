public partial class AdminArea {
    protected DevExpress.Web.ASPxScheduler.ASPxScheduler AdminScheduler;
    protected System.Web.UI.WebControls.SqlDataSource appointmentDataSource2;
    protected DevExpress.Web.ASPxGridView.ASPxGridView GridView1;
}
