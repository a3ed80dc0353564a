<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.Top" %>
<html>
<head><title>Syvitor</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%">
<tr>
<td><b>Syvitor 生产仓储管理系统</b></td>
<td align="right">当前用户: <asp:Label id="lblId" runat="server" /> <asp:Label id="lblUserName" runat="server" />
<asp:Button id="btnModify" runat="server" Text="修改个人资料" />
<asp:Button id="btnActive" runat="server" Text="激活" />
<asp:Button id="Button1" runat="server" Text="退出" /></td>
</tr>
</table>
</form>
</body>
</html>
