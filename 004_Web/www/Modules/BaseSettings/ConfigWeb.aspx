<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.ConfigWeb" %>
<html>
<head><title>系统设置</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table class="Table_General">
<tr><td colspan="2"><asp:Label id="lblTitle" runat="server" Text="系统设置" Font-Bold="True" /></td></tr>
<tr><td colspan="2"><asp:Label id="lblIsFirst" runat="server" CssClass="Alert" /></td></tr>
<tr style="display:none"><td><asp:Label id="lblCode" runat="server" /><asp:Label id="Label1" runat="server" /></td>
<td><asp:TextBox id="txtId" runat="server" /><asp:TextBox id="txtCodeHide" runat="server" /></td></tr>
<tr><td>公司名称</td><td><asp:TextBox id="txtCode" runat="server" Width="300px" /></td></tr>
<tr><td>每页行数</td><td><asp:TextBox id="txtPrintCount" runat="server" Width="60px" />
<asp:RequiredFieldValidator id="reqId" runat="server" ControlToValidate="txtPrintCount" ErrorMessage="请输入每页行数" Display="Dynamic">*</asp:RequiredFieldValidator>
<asp:RangeValidator id="RangeValidator1" runat="server" ControlToValidate="txtPrintCount" Type="Integer" MinimumValue="1" MaximumValue="1000" ErrorMessage="每页行数须为1到1000的整数" Display="Dynamic">*</asp:RangeValidator></td></tr>
<tr><td colspan="2"><asp:Button id="btnAdd" runat="server" Text="保存" />
<asp:Button id="Button1" runat="server" Text="返回" CausesValidation="False" /></td></tr>
<tr><td colspan="2"><asp:Label id="lblMessage" runat="server" CssClass="Alert" /><asp:ValidationSummary id="ErrorSummary" runat="server" /></td></tr>
</table>
</form>
</body>
</html>
