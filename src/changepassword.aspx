<%@ Page language="c#" AutoEventWireup="false" Inherits="prjstart.ChangePassword" %>
<html><head><title>Emall - Change password</title>
<script>function ShowMessg(){alert('Both passwords should be same.');}</script></head>
<body><form runat="server">
<h2>Change password</h2>
New password <asp:TextBox id="txtPassword" TextMode="Password" runat="server" /><br>
Confirm password <asp:TextBox id="txtConfirm" TextMode="Password" runat="server" /><br>
<asp:Button id="cmdChange" Text="Change" runat="server" />
<asp:Label id="lblError" runat="server" />
</form></body></html>
