/*
 * Serves the public schedule page. On first load it opens a day view at today's date. On every
 * request it locks the scheduler so appointments cannot be created, copied, dragged, resized or
 * deleted, and only non-recurring ones can be edited in place. Several handlers work together to
 * give a new appointment its database key: the ID value is dropped before the insert, the new
 * autonumber is read on the insert's own connection, and the row-inserted and
 * appointments-inserted handlers hand that key back to the scheduler. The appointment context menu
 * loses two items.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using DevExpress.XtraScheduler;
using DevExpress.Web.ASPxScheduler;
using DevExpress.Web.ASPxScheduler.Rendering;
using DevExpress.Web.ASPxScheduler.Services;
using DevExpress.Web.ASPxScheduler.Reporting;
using DevExpress.XtraScheduler.Internal;
using System.Security.Cryptography;

public partial class _Default : System.Web.UI.Page {
    /// <summary>
    /// Holds the key read right after an insert. Each request gets a new page object, so the value
    /// only carries from the data source's Inserted handler to the later insert handlers of the
    /// same postback.
    /// </summary>
    int lastInsertedAppointmentId;

    protected void Page_Load(object sender, EventArgs e) {
        // View and start date are set only on the first request, so postbacks keep whatever day
        // the visitor has moved to.
        if (!IsPostBack) {
            PublicScheduler.ActiveViewType = SchedulerViewType.Day;
            PublicScheduler.Start = System.DateTime.Now.Date;
        }

        PublicScheduler.OptionsCustomization.AllowAppointmentCopy = UsedAppointmentType.None;
        PublicScheduler.OptionsCustomization.AllowAppointmentCreate = UsedAppointmentType.None;
        PublicScheduler.OptionsCustomization.AllowAppointmentDelete = UsedAppointmentType.None;
        PublicScheduler.OptionsCustomization.AllowAppointmentDrag = UsedAppointmentType.None;
        // Editing is allowed only for non-recurring appointments, and only through the in-place
        // editor, since the appointment form is never shown.
        PublicScheduler.OptionsCustomization.AllowAppointmentEdit = UsedAppointmentType.NonRecurring;
        PublicScheduler.OptionsCustomization.AllowAppointmentResize = UsedAppointmentType.None;
        PublicScheduler.OptionsCustomization.AllowInplaceEditor = UsedAppointmentType.NonRecurring;
        PublicScheduler.OptionsCustomization.AllowDisplayAppointmentForm = AllowDisplayAppointmentForm.Never;
    }
    protected void PublicScheduler_AppointmentsInserted(object sender, DevExpress.XtraScheduler.PersistentObjectsEventArgs e) {
        Appointment appointment = (Appointment)e.Objects[0];
        ASPxSchedulerStorage storage = (ASPxSchedulerStorage)sender;
        // Only the first inserted object receives the key, which matches the one-row insert that
        // produced lastInsertedAppointmentId.
        storage.SetAppointmentId(appointment, lastInsertedAppointmentId);

    }
    protected void ASPxScheduler1_OnAppointmentRowInserted(object sender, ASPxSchedulerDataInsertedEventArgs e) {
        e.KeyFieldValue = lastInsertedAppointmentId;
    }
    protected void ASPxScheduler1_OnAppointmentRowInserting(object sender, ASPxSchedulerDataInsertingEventArgs e) {
        // Removes ID so the insert command does not try to supply a value for the autonumber key
        // column.
        e.NewValues.Remove("ID");
    }
    protected void appointmentDataSource_Inserting(object sender, SqlDataSourceCommandEventArgs e)
    {
        // Left open after the insert for the @@IDENTITY query, which closes it.
        e.Command.Connection.Open();
    }
    protected void appointmentDataSource_Inserted(object sender, SqlDataSourceStatusEventArgs e)
    {
        OleDbConnection con = (OleDbConnection)(e.Command.Connection);
        // In Access, @@IDENTITY returns the last autonumber generated on the current connection,
        // so it must run on the connection that executed the insert.
        using (OleDbCommand cmdIdentity = new OleDbCommand("SELECT @@IDENTITY", con))
        {
            lastInsertedAppointmentId = (int)cmdIdentity.ExecuteScalar();
        }
        con.Close();
    }
    protected void PublicScheduler_PreparePopupMenu(object sender, DevExpress.Web.ASPxScheduler.PreparePopupMenuEventArgs e) {
        ASPxSchedulerPopupMenu menu = e.Menu;

        // FindByText returns null when no item has exactly that text, which is why each removal is
        // guarded.
        if (menu.Id.Equals(DevExpress.XtraScheduler.SchedulerMenuItemId.AppointmentMenu)) {
            DevExpress.Web.ASPxMenu.MenuItem itemLabelAs = menu.Items.FindByText("Label As");
            if (itemLabelAs != null)
                menu.Items.Remove(itemLabelAs);

            DevExpress.Web.ASPxMenu.MenuItem itemShowTimeAs = menu.Items.FindByText("Show Time As");
            if (itemShowTimeAs != null)
                menu.Items.Remove(itemShowTimeAs);
        }
    }
}
