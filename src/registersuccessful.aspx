<%@ Page language="c#" AutoEventWireup="false" Inherits="prjstart.registersuccessful" %>
<html><head><title>Emall - Registered</title></head>
<body><form runat="server">
<h2>You have registered successfully</h2>
Name: <asp:Label id="username" runat="server" /><br>
Email Id: <asp:Label id="email" runat="server" /><br>
Password: <asp:Label id="pasword" runat="server" /><br>
<asp:HyperLink id="HyperLink1" NavigateUrl="login.aspx" Text="Login" runat="server" />
</form></body></html>
