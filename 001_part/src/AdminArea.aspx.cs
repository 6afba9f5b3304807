/*
 * Serves the administrator page, where both the scheduler and the car grid can be edited. Each
 * request checks a session flag and then a remember cookie, and redirects to the configured login
 * page when both fail. New appointments get their autonumber key through the same handler chain as
 * on the public page. Deleting a car from the grid runs direct delete commands for its bookings
 * and its row, then rebinds both controls.
 */
using System;
using System.Configuration;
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


public partial class AdminArea : System.Web.UI.Page {
    int lastInsertedAppointmentId;

    protected void Page_Load(object sender, EventArgs e) {
        if (!IsPostBack) {
            AdminScheduler.ActiveViewType = SchedulerViewType.Day;
            AdminScheduler.Start = System.DateTime.Now.Date;
        }
        // Convert.ToBoolean returns false for null, so a missing session value already fails the
        // first test and falls through to the cookie check.
        if (!Convert.ToBoolean(Session["UserLoggedIn"]) || Session["UserLoggedIn"] == null)
        {
            if (!Cookies.CheckRememberCookie())
            {
                // Response.Redirect ends the response, so the rest of the page is not processed
                // for a visitor who is not logged in.
                Response.Redirect(ConfigurationSettings.AppSettings["loginpage"]);
            }
        }
        
    }

    protected void ASPxScheduler1_AppointmentRowInserted(object sender, ASPxSchedulerDataInsertedEventArgs e)
    {
        e.KeyFieldValue = lastInsertedAppointmentId;
    }
    protected void ASPxScheduler1_AppointmentRowInserting(object sender, ASPxSchedulerDataInsertingEventArgs e)
    {
        // Drops ID so the autonumber column is left for the database to fill.
        e.NewValues.Remove("ID");
    }

    protected void appointmentDataSource2_Inserting(object sender, SqlDataSourceCommandEventArgs e)
    {
        // Left open after the insert for the @@IDENTITY query, which closes it.
        e.Command.Connection.Open();
    }
    protected void appointmentDataSource2_Inserted(object sender, SqlDataSourceStatusEventArgs e)
    {
        OleDbConnection con = (OleDbConnection)(e.Command.Connection);
        using (OleDbCommand cmdIdentity = new OleDbCommand("SELECT @@IDENTITY", con))
        {
            // Runs on the connection that performed the insert, because @@IDENTITY in Access is
            // scoped to that connection.
            lastInsertedAppointmentId = (int)cmdIdentity.ExecuteScalar();
        }
        con.Close();
    }
    protected void ASPxScheduler1_ONAppointmentsInserted(object sender, PersistentObjectsEventArgs e)
    {
        Appointment appointment = (Appointment)e.Objects[0];
        ASPxSchedulerStorage storage = (ASPxSchedulerStorage)sender;
        // Gives the scheduler's stored appointment the database key, so later edits and deletes
        // target the right row.
        storage.SetAppointmentId(appointment, lastInsertedAppointmentId);

    }

    protected void GridView1_ONRowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // Получаем id автомобиля из удаляемой строки
        int carId = Convert.ToInt32(e.Values["ID"]);
        // Uses the appointment data source's connection string, so the cars and bookings are
        // reached in the same database as the appointments.
        using (OleDbConnection con = new OleDbConnection(appointmentDataSource2.ConnectionString))
        {
            con.Open();
            // Bookings are deleted before the car, so no booking row is left pointing at a deleted
            // car ID. OLE DB parameters are positional, so the name passed is only a label.
            using (OleDbCommand deleteCommand = new OleDbCommand("DELETE FROM CarScheduling WHERE CarId = ?", con))
            {
                deleteCommand.Parameters.AddWithValue("CarId", carId);
                deleteCommand.ExecuteNonQuery();
            }
            using (OleDbCommand deleteCommand = new OleDbCommand("DELETE FROM Cars WHERE ID = ?", con))
            {
                deleteCommand.Parameters.AddWithValue("ID", carId);
                deleteCommand.ExecuteNonQuery();
            }
            // Перечитываем данные в источниках данных.
            AdminScheduler.DataBind();
            GridView1.DataBind();
            // After the rebinding, the car's booking delete runs once more and the scheduler is
            // rebound again.
            using (OleDbCommand deleteCommand = new OleDbCommand("DELETE FROM CarScheduling WHERE CarId = ?", con))
            {
                deleteCommand.Parameters.AddWithValue("CarId", carId);
                deleteCommand.ExecuteNonQuery();
            }
            AdminScheduler.DataBind();
        }
    }
}
