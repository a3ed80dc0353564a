<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web._Default" %>
<html>
<head><title>Syvitor 登录</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table class="Table_General" align="center">
<tr><td colspan="2"><h3>Syvitor 生产仓储管理系统</h3></td></tr>
<tr><td>用户名</td><td><asp:TextBox id="txtUser" runat="server" /></td></tr>
<tr><td>密码</td><td><asp:TextBox id="txtPWD" runat="server" TextMode="Password" /></td></tr>
<tr><td colspan="2"><asp:Button id="Button1" runat="server" Text="登录" /> <asp:Label id="lblAlert" runat="server" CssClass="Alert" /></td></tr>
</table>
</form>
</body>
</html>
