<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.UserModWeb" %>
<html>
<head><title>用户资料</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table id="tableMod" runat="server" class="Table_General">
<tr><td colspan="2"><asp:Label id="lblTitle" runat="server" Text="系统用户资料" Font-Bold="True" /></td></tr>
<tr>
<td><asp:Label id="lblCode" runat="server" Text="用户名" /></td>
<td><asp:TextBox id="txtId" runat="server" /><asp:TextBox id="txtIdHide" runat="server" Visible="False" />
<asp:RequiredFieldValidator id="reqId" runat="server" ControlToValidate="txtId" ErrorMessage="请输入用户名" Display="Dynamic">*</asp:RequiredFieldValidator>
<asp:Label id="lblAle" runat="server" CssClass="Alert" Visible="False" /></td>
</tr>
<tr>
<td><asp:Label id="Label1" runat="server" Text="姓名" /></td>
<td><asp:TextBox id="txtName" runat="server" />
<asp:RequiredFieldValidator id="Requiredfieldvalidator3" runat="server" ControlToValidate="txtName" ErrorMessage="请输入姓名" Display="Dynamic">*</asp:RequiredFieldValidator></td>
</tr>
<tr>
<td><asp:Label id="Label6" runat="server" Text="密码" /></td>
<td><asp:TextBox id="txtPWD" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator id="ReqPWD" runat="server" ControlToValidate="txtPWD" ErrorMessage="请输入密码" Display="Dynamic">*</asp:RequiredFieldValidator>
<asp:RequiredFieldValidator id="RegPWD" runat="server" ControlToValidate="txtId" Visible="False" />
<asp:Label id="lblPWDAle" runat="server" CssClass="Alert" Visible="False" /></td>
</tr>
<tr>
<td><asp:Label id="Label9" runat="server" Text="确认密码" /></td>
<td><asp:TextBox id="txtPWDCM" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator id="ReqPWDCM" runat="server" ControlToValidate="txtPWDCM" ErrorMessage="请输入确认密码" Display="Dynamic">*</asp:RequiredFieldValidator>
<asp:CompareValidator id="CompareValidator1" runat="server" ControlToValidate="txtPWDCM" ControlToCompare="txtPWD" ErrorMessage="两次输入的密码不一致" Display="Dynamic">*</asp:CompareValidator></td>
</tr>
<tr>
<td><asp:Label id="Label7" runat="server" Text="电话" /></td>
<td><asp:TextBox id="txtTel" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label10" runat="server" Text="超级管理员" /></td>
<td><asp:CheckBox id="chkIsSuper" runat="server" Text="是" /></td>
</tr>
<tr>
<td><asp:Label id="Label3" runat="server" Text="是否有效" /></td>
<td><asp:CheckBox id="chkFlag" runat="server" Text="有效" /></td>
</tr>
<tr>
<td><asp:Label id="Label4" runat="server" Text="录入人" /></td>
<td><asp:Label id="lblInsertOperater" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label5" runat="server" Text="录入时间" /></td>
<td><asp:Label id="lblInsertDate" runat="server" /></td>
</tr>
<tr><td colspan="2">
<asp:Button id="btnAdd" runat="server" Text="新增" />
<asp:Button id="btnUpdate" runat="server" Text="更新" />
<asp:Button id="btnDelete" runat="server" Text="删除" CausesValidation="False" />
<asp:Button id="btnGoBack" runat="server" Text="返回" CausesValidation="False" />
</td></tr>
<tr><td colspan="2"><asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:ValidationSummary id="ErrorSummary" runat="server" /></td></tr>
</table>
</form>
</body>
</html>
