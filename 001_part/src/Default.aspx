<%@ Page Language="C#" AutoEventWireup="true" Inherits="_Default" %>
<%@ Register Assembly="Security" Namespace="DevExpress.Web.ASPxScheduler" TagPrefix="dxwschs" %>
<!DOCTYPE html>
<html>
<head><title>Car schedule</title></head>
<body>
    <form id="form1" runat="server">
        <h1>Car schedule</h1>
        <dxwschs:ASPxScheduler ID="PublicScheduler" runat="server" AppointmentDataSourceID="appointmentDataSource"
            OnAppointmentRowInserting="ASPxScheduler1_OnAppointmentRowInserting"
            OnAppointmentRowInserted="ASPxScheduler1_OnAppointmentRowInserted"
            OnAppointmentsInserted="PublicScheduler_AppointmentsInserted"
            OnPreparePopupMenu="PublicScheduler_PreparePopupMenu" />
        <asp:SqlDataSource ID="appointmentDataSource" runat="server" ProviderName="Security.OleDb"
            ConnectionString="<%$ ConnectionStrings:CarsDB %>"
            SelectCommand="SELECT * FROM CarScheduling"
            InsertCommand="INSERT INTO CarScheduling (Subject, StartTime, EndTime, CarId) VALUES (?, ?, ?, ?)"
            UpdateCommand="UPDATE CarScheduling SET Subject = ? WHERE ID = ?"
            DeleteCommand="DELETE FROM CarScheduling WHERE ID = ?"
            OnInserting="appointmentDataSource_Inserting" OnInserted="appointmentDataSource_Inserted" />
    </form>
</body>
</html>
