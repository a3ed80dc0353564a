<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.OrderTicketAdd1" %>
<html>
<head><title>新增定单</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="新增定单" Font-Bold="True" />
<table id="tableMod" class="Table_General" runat="server">
<tr><td colspan="4"><asp:Label id="Label1" runat="server" Text="第一步：录入定单基本信息" /></td></tr>
<tr>
<td><asp:Label id="lblCode" runat="server" Text="定单号" /></td>
<td><asp:TextBox id="txtCode" runat="server" />
<asp:RequiredFieldValidator id="reqId" runat="server" ControlToValidate="txtCode" ErrorMessage="请输入定单号" Display="Dynamic">*</asp:RequiredFieldValidator></td>
<td><asp:Label id="Label9" runat="server" Text="客户" /></td>
<td><asp:DropDownList id="ddlCustom" runat="server" />
<asp:RequiredFieldValidator id="ReqPWD" runat="server" ControlToValidate="ddlCustom" ErrorMessage="请选择客户" Display="Dynamic">*</asp:RequiredFieldValidator></td>
</tr>
</table>
<table class="Table_General">
<tr>
<td><asp:Label id="Label3" runat="server" Text="备注" /></td>
<td colspan="3"><asp:TextBox id="txtRemark" runat="server" TextMode="MultiLine" Rows="3" Columns="60" /></td>
</tr>
<tr>
<td><asp:Label id="Label4" runat="server" Text="录入人" /></td>
<td><asp:Label id="lblInsertOperater" runat="server" /></td>
<td><asp:Label id="Label5" runat="server" Text="录入时间" /></td>
<td><asp:Label id="lblInsertDate" runat="server" /></td>
</tr>
<tr><td colspan="4">
<asp:Button id="btnAdd" runat="server" Text="下一步" />
<asp:Button id="btnGoBack" runat="server" Text="返回" CausesValidation="False" />
</td></tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:ValidationSummary id="ErrorSummary" runat="server" />
</form>
</body>
</html>
