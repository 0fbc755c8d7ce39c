<%@ WebService Language="c#" Class="prjstart.ShoppingServices" %>
