<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.Bottom" %>
<html>
<head><title>Syvitor</title></head>
<body>
<form id="Form1" method="post" runat="server">
Syvitor 生产仓储管理系统 <asp:Label id="lblVersion" runat="server" CssClass="Alert" />
</form>
</body>
</html>
