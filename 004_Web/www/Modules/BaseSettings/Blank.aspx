<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.RestoreBLANK" %>
<html>
<head><title>清除测试数据</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table class="Table_General">
<tr><td><asp:Label id="lblTitle" runat="server" Text="清除测试数据" Font-Bold="True" /></td></tr>
<tr><td><asp:Label id="Label1" runat="server" Text="清除测试数据将删除现有的全部业务数据(用户、权限和系统设置保留)。" /></td></tr>
<tr><td><asp:Button id="btnSubmit" runat="server" Text="清除" />
<asp:Button id="btnCancel" runat="server" Text="取消" CausesValidation="False" /></td></tr>
<tr><td><asp:Label id="lblMessage" runat="server" CssClass="Alert" /></td></tr>
</table>
</form>
</body>
</html>
