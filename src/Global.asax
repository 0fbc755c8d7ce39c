<%@ Application Inherits="prjstart.Global" %>
