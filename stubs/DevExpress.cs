/*
 * Stand-in for the DevExpress web controls that the schedule pages use, which are commercial and
 * served by no registry here: only the members that the pages call, as plain HTML whose buttons
 * post back the control's name with a command as the value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.XtraScheduler
{
    /// <summary>
    /// SchedulerViewType holds only Day in this stub, while the library's enum also has Week,
    /// Month, Timeline and other views; ActiveViewType is stored but never read, and Render always
    /// draws the single day held in Start.
    /// </summary>
    public enum SchedulerViewType { Day }
    public enum UsedAppointmentType { None, NonRecurring, All }
    public enum AllowDisplayAppointmentForm { Auto, Never }
    public enum SchedulerMenuItemId { AppointmentMenu }

    public class Appointment { public object Id { get; internal set; } }
    public class PersistentObjectsEventArgs : EventArgs { public IList Objects { get; internal set; } }
}

namespace DevExpress.XtraScheduler.Internal { }
namespace DevExpress.Web.ASPxScheduler.Rendering { }
namespace DevExpress.Web.ASPxScheduler.Services { }
namespace DevExpress.Web.ASPxScheduler.Reporting { }

namespace DevExpress.Web.ASPxMenu
{
    public class MenuItem { public string Text { get; set; } }

    public class MenuItemCollection : List<MenuItem>
    {
        public MenuItem FindByText(string text) => Find(item => item.Text == text);
    }
}

namespace DevExpress.Web.Data
{
    public class ASPxDataDeletingEventArgs : EventArgs { public OrderedDictionary Values { get; internal set; } }

    // What both controls share: their data source's rows and the command posted to them.
    public abstract class DataControl : Control, IPostBackEventHandler
    {
        protected DataSourceView View(string dataSourceId) => ((IDataSource)NamingContainer.FindControl(dataSourceId)).GetView("");

        /// <summary>
        /// Rows works only when the data source is a SqlDataSource whose Select gives a DataView,
        /// and it selects again on each call; the library controls bind to any IDataSource.
        /// </summary>
        protected List<DataRowView> Rows(string dataSourceId) =>
            ((DataView)((SqlDataSource)NamingContainer.FindControl(dataSourceId)).Select(DataSourceSelectArguments.Empty)).Cast<DataRowView>().ToList();

        protected void Button(HtmlTextWriter writer, string command, string text) =>
            writer.Write("<button type=\"submit\" name=\"{0}\" value=\"{1}\">{2}</button>", UniqueID, command, text);

        protected string Field(string name) => Page.Request.Form[UniqueID + "$" + name];

        public void RaisePostBackEvent(string eventArgument)
        {
            string[] command = Page.Request.Form[UniqueID].Split(':');
            Run(command[0], command.Length > 1 ? command[1] : null);
        }

        protected abstract void Run(string command, string key);

        // A data source command that fails is thrown again.
        protected static bool Done(int affectedRows, Exception error) => error == null;
    }
}

namespace DevExpress.Web.ASPxScheduler
{
    using DevExpress.Web.ASPxMenu;
    using DevExpress.Web.Data;
    using DevExpress.XtraScheduler;

    public class ASPxSchedulerDataInsertingEventArgs : EventArgs { public OrderedDictionary NewValues { get; internal set; } }
    public class ASPxSchedulerDataInsertedEventArgs : EventArgs { public object KeyFieldValue { get; set; } }
    public class PreparePopupMenuEventArgs : EventArgs { public ASPxSchedulerPopupMenu Menu { get; internal set; } }

    public class ASPxSchedulerPopupMenu
    {
        public SchedulerMenuItemId Id { get; internal set; }
        public MenuItemCollection Items { get; internal set; }
    }

    public class ASPxSchedulerStorage
    {
        public void SetAppointmentId(Appointment appointment, object id) => appointment.Id = id;
    }

    // Copy, drag, resize and the appointment form have no UI in the stand-in.
    public class ASPxSchedulerOptionsCustomization
    {
        public UsedAppointmentType AllowAppointmentCopy { get; set; }
        public UsedAppointmentType AllowAppointmentDrag { get; set; }
        public UsedAppointmentType AllowAppointmentResize { get; set; }
        public AllowDisplayAppointmentForm AllowDisplayAppointmentForm { get; set; }
        public UsedAppointmentType AllowAppointmentCreate { get; set; } = UsedAppointmentType.All;
        public UsedAppointmentType AllowAppointmentEdit { get; set; } = UsedAppointmentType.All;
        public UsedAppointmentType AllowAppointmentDelete { get; set; } = UsedAppointmentType.All;
        public UsedAppointmentType AllowInplaceEditor { get; set; } = UsedAppointmentType.All;
    }

    public class ASPxScheduler : DataControl
    {
        public readonly ASPxSchedulerStorage Storage = new ASPxSchedulerStorage();
        public ASPxSchedulerOptionsCustomization OptionsCustomization { get; } = new ASPxSchedulerOptionsCustomization();
        public string AppointmentDataSourceID { get; set; }
        public SchedulerViewType ActiveViewType { get; set; }
        public event EventHandler<ASPxSchedulerDataInsertingEventArgs> AppointmentRowInserting;
        public event EventHandler<ASPxSchedulerDataInsertedEventArgs> AppointmentRowInserted;
        public event EventHandler<PersistentObjectsEventArgs> AppointmentsInserted;
        public event EventHandler<PreparePopupMenuEventArgs> PreparePopupMenu;
        Appointment saved;

        public DateTime Start { get => (DateTime?)ViewState["Start"] ?? DateTime.Today; set => ViewState["Start"] = value; }

        // An appointment whose RecurrenceInfo is not empty is recurring.
        static bool Allows(UsedAppointmentType allowed, DataRowView row) =>
            allowed == UsedAppointmentType.All || allowed == UsedAppointmentType.NonRecurring && !Recurring(row);
        static bool Recurring(DataRowView row) => !string.IsNullOrEmpty(row["RecurrenceInfo"] as string);
        bool Editable(DataRowView row) => Allows(OptionsCustomization.AllowInplaceEditor, row) && Allows(OptionsCustomization.AllowAppointmentEdit, row);

        protected override void Run(string command, string key)
        {
            DataRowView row = Rows(AppointmentDataSourceID).Find(r => r["ID"].ToString() == key);
            if (command == "prev" || command == "next")
                Start = Start.AddDays(command == "next" ? 1 : -1);
            else if (command == "create" && OptionsCustomization.AllowAppointmentCreate != UsedAppointmentType.None)
                Create();
            else if (command == "save" && row != null && Editable(row))
                View(AppointmentDataSourceID).Update(null, new OrderedDictionary { { "Subject", Field("subject" + key) }, { "ID", row["ID"] } }, null, Done);
            else if (command == "delete" && row != null && Allows(OptionsCustomization.AllowAppointmentDelete, row))
                View(AppointmentDataSourceID).Delete(new OrderedDictionary { { "ID", row["ID"] } }, null, Done);
        }

        void Create()
        {
            ASPxSchedulerDataInsertingEventArgs inserting = new ASPxSchedulerDataInsertingEventArgs { NewValues = new OrderedDictionary {
                { "ID", null }, { "Subject", Field("subject") }, { "StartTime", DateTime.Parse(Field("start")) },
                { "EndTime", DateTime.Parse(Field("end")) }, { "CarId", int.Parse(Field("car")) } } };
            AppointmentRowInserting?.Invoke(this, inserting);
            View(AppointmentDataSourceID).Insert(inserting.NewValues, (affectedRows, error) => {
                if (error != null)
                    return false;
                ASPxSchedulerDataInsertedEventArgs inserted = new ASPxSchedulerDataInsertedEventArgs();
                AppointmentRowInserted?.Invoke(this, inserted);
                saved = new Appointment { Id = inserted.KeyFieldValue };
                AppointmentsInserted?.Invoke(Storage, new PersistentObjectsEventArgs { Objects = new[] { saved } });
                return true;
            });
        }

        /// <summary>
        /// Unlike the library scheduler, which renders a script-driven calendar with its own
        /// callbacks, this stub writes a plain HTML list of the appointments on the day in Start
        /// and acts only on full postbacks from its submit buttons.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<div id=\"{0}\"><h2>{1:yyyy-MM-dd}</h2>", ClientID, Start);
            Button(writer, "prev", "Previous day");
            Button(writer, "next", "Next day");
            if (saved != null)
                writer.Write("<p>Saved appointment {0}</p>", saved.Id);
            writer.Write("<ul>");
            foreach (DataRowView row in Rows(AppointmentDataSourceID).FindAll(r => ((DateTime)r["StartTime"]).Date == Start.Date))
            {
                string key = row["ID"].ToString();
                writer.Write("<li>{0:HH:mm}-{1:HH:mm}, car {2}{3}: ", row["StartTime"], row["EndTime"], row["CarId"], Recurring(row) ? ", recurring" : "");
                if (Editable(row))
                {
                    writer.Write("<input name=\"{0}${1}\" value=\"{2}\">", UniqueID, "subject" + key, HttpUtility.HtmlAttributeEncode(row["Subject"].ToString()));
                    Button(writer, "save:" + key, "Save");
                }
                else
                    writer.Write(HttpUtility.HtmlEncode(row["Subject"]));
                if (Allows(OptionsCustomization.AllowAppointmentDelete, row))
                    Button(writer, "delete:" + key, "Delete");
                ASPxSchedulerPopupMenu menu = new ASPxSchedulerPopupMenu { Id = SchedulerMenuItemId.AppointmentMenu, Items = new MenuItemCollection() };
                foreach (string text in new[] { "Open", "Label As", "Show Time As", "Delete" })
                    menu.Items.Add(new MenuItem { Text = text });
                PreparePopupMenu?.Invoke(this, new PreparePopupMenuEventArgs { Menu = menu });
                writer.Write(" <small>Menu: {0}</small></li>", string.Join(", ", menu.Items.ConvertAll(item => item.Text)));
            }
            writer.Write("</ul>");
            if (OptionsCustomization.AllowAppointmentCreate != UsedAppointmentType.None)
            {
                writer.Write("Subject <input name=\"{0}$subject\"> Car <input name=\"{0}$car\"> Start <input name=\"{0}$start\" value=\"{1:yyyy-MM-ddT09:00}\"> End <input name=\"{0}$end\" value=\"{1:yyyy-MM-ddT10:00}\">", UniqueID, Start);
                Button(writer, "create", "Create");
            }
            writer.Write("</div>");
        }
    }
}

namespace DevExpress.Web.ASPxGridView
{
    using DevExpress.Web.Data;

    public class ASPxGridView : DataControl
    {
        public string DataSourceID { get; set; }
        public string KeyFieldName { get; set; }
        public event EventHandler<ASPxDataDeletingEventArgs> RowDeleting;

        protected override void Run(string command, string key)
        {
            DataRowView row = Rows(DataSourceID).Find(r => r[KeyFieldName].ToString() == key);
            if (command != "delete" || row == null)
                return;
            OrderedDictionary values = new OrderedDictionary();
            foreach (DataColumn column in row.Row.Table.Columns)
                values[column.ColumnName] = row[column.ColumnName];
            // Deleting here only raises RowDeleting with every column of the row in Values.
            // ASPxGridView would then delete through its data source unless the handler cancels,
            // but this stub calls no Delete, and its event arguments have no Cancel or Keys.
            RowDeleting?.Invoke(this, new ASPxDataDeletingEventArgs { Values = values });
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<table id=\"{0}\">", ClientID);
            foreach (DataRowView row in Rows(DataSourceID))
            {
                writer.Write("<tr>");
                foreach (object value in row.Row.ItemArray)
                    writer.Write("<td>{0}</td>", HttpUtility.HtmlEncode(value));
                writer.Write("<td>");
                Button(writer, "delete:" + row[KeyFieldName], "Delete");
                writer.Write("</td></tr>");
            }
            writer.Write("</table>");
        }
    }
}
