<%@ Control Language="c#" AutoEventWireup="false" Inherits="prjstart.NewReleases" %>
<h3>New releases</h3>
<asp:DataList id="dsNewReleases" RepeatColumns="5" runat="server">
<ItemTemplate><a href='productdetails.aspx?productID=<%# Eval("productid") %>'><img src='getImage.aspx?ID=<%# Eval("productid") %>&ThumbNail=1' alt='<%# Eval("imagename") %>'><br><%# Eval("modelname") %></a></ItemTemplate>
</asp:DataList>
