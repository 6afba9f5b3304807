<%@ Page Language="C#" AutoEventWireup="true" Inherits="AdminArea" %>
<%@ Register Assembly="Security" Namespace="DevExpress.Web.ASPxScheduler" TagPrefix="dxwschs" %>
<%@ Register Assembly="Security" Namespace="DevExpress.Web.ASPxGridView" TagPrefix="dxwgv" %>
<!DOCTYPE html>
<html>
<head><title>Car schedule: administration</title></head>
<body>
    <form id="form1" runat="server">
        <h1>Car schedule: administration</h1>
        <dxwschs:ASPxScheduler ID="AdminScheduler" runat="server" AppointmentDataSourceID="appointmentDataSource2"
            OnAppointmentRowInserting="ASPxScheduler1_AppointmentRowInserting"
            OnAppointmentRowInserted="ASPxScheduler1_AppointmentRowInserted"
            OnAppointmentsInserted="ASPxScheduler1_ONAppointmentsInserted" />
        <asp:SqlDataSource ID="appointmentDataSource2" runat="server" ProviderName="Security.OleDb"
            ConnectionString="<%$ ConnectionStrings:CarsDB %>"
            SelectCommand="SELECT * FROM CarScheduling"
            InsertCommand="INSERT INTO CarScheduling (Subject, StartTime, EndTime, CarId) VALUES (?, ?, ?, ?)"
            UpdateCommand="UPDATE CarScheduling SET Subject = ? WHERE ID = ?"
            DeleteCommand="DELETE FROM CarScheduling WHERE ID = ?"
            OnInserting="appointmentDataSource2_Inserting" OnInserted="appointmentDataSource2_Inserted" />
        <h2>Cars</h2>
        <dxwgv:ASPxGridView ID="GridView1" runat="server" DataSourceID="carsDataSource" KeyFieldName="ID"
            OnRowDeleting="GridView1_ONRowDeleting" />
        <asp:SqlDataSource ID="carsDataSource" runat="server" ProviderName="Security.OleDb"
            ConnectionString="<%$ ConnectionStrings:CarsDB %>" SelectCommand="SELECT * FROM Cars" />
    </form>
</body>
</html>
