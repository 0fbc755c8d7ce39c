<%@ Page language="c#" AutoEventWireup="false" Inherits="prjstart.Register" %>
<html><head><title>Emall - Register</title>
<script>function ShowMessage(m){alert(m);}</script></head>
<body><form runat="server">
<h2>Register</h2>
Name <asp:TextBox id="Name" runat="server" /><br>
Email Id <asp:TextBox id="email" runat="server" /><br>
Password <asp:TextBox id="pass" TextMode="Password" runat="server" /><br>
Confirm password <asp:TextBox id="confirmpassword" TextMode="Password" runat="server" /><br>
<asp:Button id="submit" Text="Submit" runat="server" />
<asp:Button id="Cancel" Text="Cancel" runat="server" />
</form></body></html>
