<%@ Page language="c#" AutoEventWireup="false" Inherits="prjstart.DispReport" %>
<html><head><title>Emall - Reports</title></head>
<body><form runat="server">
<h2>Reports</h2>
<asp:DropDownList id="cmbReport" runat="server"><asp:ListItem>salesreport</asp:ListItem></asp:DropDownList>
<asp:Button id="cmdGenerate" Text="Generate" runat="server" /><br>
<asp:Label id="lblMessage" runat="server" /><br>
<a href="adminpage.aspx">Back</a>
</form></body></html>
