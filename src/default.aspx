<%@ Page language="c#" AutoEventWireup="false" Inherits="prjstart._default" %>
<%@ Register TagPrefix="uc" TagName="header" Src="header.ascx" %>
<%@ Register TagPrefix="uc" TagName="usermenu" Src="usermenu.ascx" %>
<%@ Register TagPrefix="uc" TagName="newreleases" Src="newreleases.ascx" %>
<%@ Register TagPrefix="uc" TagName="randomproduct" Src="RandomProduct.ascx" %>
<html><head><title>Emall</title></head>
<body><form runat="server">
<uc:header runat="server" />
<table><tr><td valign="top"><uc:usermenu runat="server" /></td>
<td valign="top"><asp:Label id="lblCustomize" runat="server" />
<uc:newreleases runat="server" /><uc:randomproduct runat="server" /></td></tr></table>
</form></body></html>
