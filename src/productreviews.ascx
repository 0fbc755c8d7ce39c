<%@ Control Language="c#" AutoEventWireup="false" Inherits="prjstart.ProductReviews" %>
<h3>Reviews</h3>
<asp:Label id="lblNoofRecords" runat="server" />
<asp:DataList id="dsProductReviews" runat="server">
<ItemTemplate><b><%# Eval("customername") %></b> rated it <%# Eval("rating") %>: <%# Eval("comments") %></ItemTemplate>
</asp:DataList>
