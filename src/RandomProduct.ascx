<%@ Control Language="c#" AutoEventWireup="false" Inherits="prjstart.randomproduct" %>
<h3>Our pick</h3>
<asp:DataList id="dsRandomList" runat="server">
<ItemTemplate><a href='productdetails.aspx?productID=<%# Eval("productid") %>'><img src='getImage.aspx?ID=<%# Eval("productid") %>&ThumbNail=1' alt='<%# Eval("imagename") %>'><br><%# Eval("modelname") %></a></ItemTemplate>
</asp:DataList>
