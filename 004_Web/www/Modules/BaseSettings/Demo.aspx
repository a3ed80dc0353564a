<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.RestoreDEMO" %>
<html>
<head><title>导入演示数据</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table class="Table_General">
<tr><td><asp:Label id="lblTitle" runat="server" Text="导入演示数据" Font-Bold="True" /></td></tr>
<tr><td><asp:Label id="Label1" runat="server" Text="导入演示数据将清除现有的全部业务数据(用户、权限和系统设置保留),并载入一套演示数据。" /></td></tr>
<tr><td><asp:Button id="btnSubmit" runat="server" Text="导入" />
<asp:Button id="btnCancel" runat="server" Text="取消" CausesValidation="False" /></td></tr>
<tr><td><asp:Label id="lblMessage" runat="server" CssClass="Alert" /></td></tr>
</table>
</form>
</body>
</html>
