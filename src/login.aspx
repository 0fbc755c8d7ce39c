<%@ Page language="c#" AutoEventWireup="false" Inherits="prjstart.login" %>
<html><head><title>Emall - Login</title>
<script>var em; function ShowMessage(m){alert(m);} function checkemailid(e){}</script></head>
<body><form runat="server">
<h2>Login</h2>
Email Id <asp:TextBox id="email" runat="server" /><br>
Password <asp:TextBox id="password" TextMode="Password" runat="server" /><br>
<asp:CheckBox id="chkRemember" Text="Remember me" runat="server" /><br>
<asp:Button id="LoginBtn" Text="Login" runat="server" />
<asp:Button id="cmdRegister" Text="Register" runat="server" />
</form></body></html>
