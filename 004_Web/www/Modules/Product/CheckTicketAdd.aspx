<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.CheckTicketAdd" %>
<html>
<head><title>新增送检单</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="新增送检单" Font-Bold="True" />
<table id="tableMod" runat="server" class="Table_General">
<tr>
<td><asp:Label id="lblCode" runat="server" Text="送检单号" /></td>
<td><asp:TextBox id="txtCode" runat="server" />
<asp:RequiredFieldValidator id="reqId" runat="server" ControlToValidate="txtCode" ErrorMessage="请输入送检单号" Display="Dynamic">*</asp:RequiredFieldValidator></td>
<td><asp:Label id="Label2" runat="server" Text="生产线" /></td>
<td><asp:DropDownList id="ddlLineId" runat="server" AutoPostBack="True" />
<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="ddlLineId" ErrorMessage="请选择生产线" Display="Dynamic">*</asp:RequiredFieldValidator></td>
</tr>
<tr>
<td><asp:Label id="Label6" runat="server" Text="生产指令" /></td>
<td><asp:DropDownList id="ddlInstructionId" runat="server" AutoPostBack="True" />
<asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="ddlInstructionId" ErrorMessage="请选择生产指令" Display="Dynamic">*</asp:RequiredFieldValidator></td>
<td><asp:Label id="Label7" runat="server" Text="成品编号" /></td>
<td><asp:DropDownList id="ddlPCode" runat="server" AutoPostBack="True" />
<asp:RequiredFieldValidator id="RequiredFieldValidator3" runat="server" ControlToValidate="ddlPCode" ErrorMessage="请选择成品" Display="Dynamic">*</asp:RequiredFieldValidator></td>
</tr>
<tr>
<td><asp:Label id="Label8" runat="server" Text="送检数量" /></td>
<td><asp:TextBox id="txtQuantity" runat="server" />
<asp:RequiredFieldValidator id="RequiredFieldValidator4" runat="server" ControlToValidate="txtQuantity" ErrorMessage="请输入送检数量" Display="Dynamic">*</asp:RequiredFieldValidator>
<asp:RangeValidator id="RangeQ" runat="server" ControlToValidate="txtQuantity" Type="Integer" MinimumValue="1" MaximumValue="999999999" ErrorMessage="送检数量须为不超过指令数量的正整数" Display="Dynamic">*</asp:RangeValidator></td>
<td><asp:Label id="Label1" runat="server" Text="最后需求日期" /></td>
<td><asp:TextBox id="txtPeriod" runat="server" />
<asp:RequiredFieldValidator id="RequiredFieldValidator5" runat="server" ControlToValidate="txtPeriod" ErrorMessage="请输入最后需求日期" Display="Dynamic">*</asp:RequiredFieldValidator></td>
</tr>
<tr>
<td><asp:Label id="Label10" runat="server" Text="包装" /></td>
<td colspan="3">每箱<asp:TextBox id="txtBoxUnit" runat="server" Width="60px" />
<asp:RequiredFieldValidator id="RequiredFieldValidator6" runat="server" ControlToValidate="txtBoxUnit" ErrorMessage="请输入每箱数量" Display="Dynamic">*</asp:RequiredFieldValidator>
<asp:RangeValidator id="RangeValidator2" runat="server" ControlToValidate="txtBoxUnit" Type="Integer" MinimumValue="0" MaximumValue="999999999" ErrorMessage="每箱数量须为整数" Display="Dynamic">*</asp:RangeValidator>
箱数<asp:TextBox id="txtBoxs" runat="server" Width="60px" />
<asp:RequiredFieldValidator id="RequiredFieldValidator7" runat="server" ControlToValidate="txtBoxs" ErrorMessage="请输入箱数" Display="Dynamic">*</asp:RequiredFieldValidator>
<asp:RangeValidator id="RangeValidator3" runat="server" ControlToValidate="txtBoxs" Type="Integer" MinimumValue="0" MaximumValue="999999999" ErrorMessage="箱数须为整数" Display="Dynamic">*</asp:RangeValidator>
尾数<asp:TextBox id="txtOther" runat="server" Width="60px" />
<asp:RangeValidator id="RangeValidator4" runat="server" ControlToValidate="txtOther" Type="Integer" MinimumValue="0" MaximumValue="999999999" ErrorMessage="尾数须为整数" Display="Dynamic">*</asp:RangeValidator></td>
</tr>
<tr>
<td><asp:Label id="Label11" runat="server" Text="当日出货" /></td>
<td colspan="3"><asp:CheckBox id="chkTodayOut" runat="server" Text="是" /></td>
</tr>
</table>
<table class="Table_General">
<tr>
<td><asp:Label id="Label9" runat="server" Text="备注" /></td>
<td colspan="3"><asp:TextBox id="txtRemark" runat="server" TextMode="MultiLine" Rows="3" Columns="60" /></td>
</tr>
<tr>
<td><asp:Label id="Label4" runat="server" Text="录入人" /></td>
<td><asp:Label id="lblInsertOperater" runat="server" /></td>
<td><asp:Label id="Label5" runat="server" Text="录入时间" /></td>
<td><asp:Label id="lblInsertDate" runat="server" /></td>
</tr>
<tr><td colspan="4">
<asp:Button id="btnAdd" runat="server" Text="新增" />
<asp:Button id="btnGoBack" runat="server" Text="返回" CausesValidation="False" />
</td></tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:ValidationSummary id="ErrorSummary" runat="server" />
</form>
</body>
</html>
