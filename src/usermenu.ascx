<%@ Control Language="c#" AutoEventWireup="false" Inherits="prjstart.usermenu" %>
<asp:DataList id="mylist" runat="server">
<ItemTemplate><a href='brands.aspx?CategoryID=<%# Eval("categoryid") %>&selection=<%# Container.ItemIndex %>'><%# Eval("categoryname") %></a></ItemTemplate>
<SelectedItemTemplate><b><%# Eval("categoryname") %></b></SelectedItemTemplate>
</asp:DataList>
