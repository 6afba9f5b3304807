<%@ Page Language="C#" AutoEventWireup="false" Inherits="signup" %>
<!DOCTYPE html>
<html>
<head><title>Sign up</title></head>
<body>
	<h1>Sign up</h1>
	<form id="SignupForm" runat="server">
		<p>Username <input id="Username" type="text" runat="server" /></p>
		<p>Password <input id="Password1" type="password" runat="server" /></p>
		<p>Password again <input id="Password2" type="password" runat="server" /></p>
		<p>E-mail address <input id="EmailAddress" type="text" runat="server" /></p>
		<p>First name <input id="FirstName" type="text" runat="server" /></p>
		<p>Last name <input id="LastName" type="text" runat="server" /></p>
		<p>Address <input id="Address1" type="text" runat="server" /></p>
		<p>Address, second line <input id="Address2" type="text" runat="server" /></p>
		<p>City <input id="City" type="text" runat="server" /></p>
		<p>State or province <input id="State" type="text" runat="server" /></p>
		<p>Zip code <input id="Zip" type="text" runat="server" /></p>
		<p>Country <select name="Country"><option>United Kingdom</option><option>Other</option></select></p>
		<p>Telephone <input id="TelNumber" type="text" runat="server" /></p>
		<p>Gender <input id="GenderM" name="Gender" type="radio" runat="server" checked /> male
			<input id="GenderF" name="Gender" type="radio" runat="server" /> female</p>
		<p>Birth date (DD/MM/YYYY) <input id="BirthDate" type="text" runat="server" /></p>
		<p><input id="Optin1" type="checkbox" runat="server" /> News by e-mail</p>
		<p><input id="Optin2" type="checkbox" runat="server" /> Offers by e-mail</p>
		<p><input id="Optin3" type="checkbox" runat="server" /> Partners' offers by e-mail</p>
		<p><input id="SignupButton" type="submit" value="Sign up" runat="server" /></p>
	</form>
</body>
</html>
