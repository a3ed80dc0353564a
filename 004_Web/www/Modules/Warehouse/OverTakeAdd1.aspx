<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.OverTakeAdd1" %>
<html>
<head><title>新增超领单</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="新增超领单" Font-Bold="True" />
<table id="tableMod" class="Table_General" runat="server">
<tr>
<td><asp:Label id="lblCode" runat="server" Text="超领单号" /></td>
<td><asp:TextBox id="txtCode" runat="server" />
<asp:RequiredFieldValidator id="reqId" runat="server" ControlToValidate="txtCode" ErrorMessage="请输入超领单号" Display="Dynamic">*</asp:RequiredFieldValidator></td>
</tr>
<tr>
<td><asp:Label id="Label1" runat="server" Text="生产线" /></td>
<td><asp:DropDownList id="ddlLine" runat="server" />
<asp:RequiredFieldValidator id="ReqPWD" runat="server" ControlToValidate="ddlLine" ErrorMessage="请选择生产线" Display="Dynamic">*</asp:RequiredFieldValidator></td>
</tr>
<tr>
<td><asp:Label id="Label6" runat="server" Text="客户" /></td>
<td><asp:DropDownList id="ddlCustom" runat="server" />
<asp:RequiredFieldValidator id="Requiredfieldvalidator1" runat="server" ControlToValidate="ddlCustom" ErrorMessage="请选择客户" Display="Dynamic">*</asp:RequiredFieldValidator></td>
</tr>
</table>
<table class="Table_General">
<tr>
<td><asp:Label id="Label9" runat="server" Text="备注" /></td>
<td><asp:TextBox id="txtRemark" runat="server" TextMode="MultiLine" Rows="3" Columns="60" />
<asp:Label id="Label3" runat="server" Text="（500字以内）" /></td>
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
<asp:Button id="btnAdd" runat="server" Text="下一步" />
<asp:Button id="btnGoBack" runat="server" Text="返回" CausesValidation="False" />
</td></tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:ValidationSummary id="ErrorSummary" runat="server" />
</form>
</body>
</html>
