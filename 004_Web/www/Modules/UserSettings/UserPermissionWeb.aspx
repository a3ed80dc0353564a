<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.UserPermissionWeb" %>
<html>
<head><title>用户权限</title>
<script type="text/javascript">
// 勾选/取消某目录下的全部页面
function ChangeAll(i)
{
	var cat = document.getElementById("Cat" + i);
	for (var k = 0; ; k++)
	{
		var chk = document.getElementById("List" + i + "_" + k);
		if (chk == null)
			break;
		if (!chk.disabled)
			chk.checked = cat.checked;
	}
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="用户权限设置" Font-Bold="True" />
<table class="Table_General">
<tr><td>用户</td><td><asp:DropDownList id="ddlUser" runat="server" AutoPostBack="True" /></td></tr>
</table>
<asp:Table id="tablePermission" runat="server" CssClass="Table_General" Width="90%" />
<table class="Table_General">
<tr><td><asp:Button id="btnSave" runat="server" Text="保存" />
<asp:Button id="btnGoBack" runat="server" Text="返回" CausesValidation="False" /></td></tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
</form>
</body>
</html>
