<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.InstructionMod2" %>
<%@ Register TagPrefix="uc1" TagName="Instruction_C" Src="~/Controls/Instruction_C.ascx" %>
<html>
<head><title>修改生产任务</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="修改生产任务" Font-Bold="True" />
<uc1:Instruction_C id="Instruction_C1" runat="server" />
<table id="tableBOM" class="Table_General" runat="server">
<tr><td colspan="4"><asp:Label id="Label6" runat="server" Text="生产任务" Font-Bold="True" /></td></tr>
<tr style="display:none"><td colspan="4"><asp:TextBox id="txtOrderId" runat="server" ReadOnly="True" /><asp:TextBox id="txtOrderHeadId" runat="server" ReadOnly="True" /></td></tr>
<tr>
<td><asp:Label id="Label7" runat="server" Text="成品编号" /></td>
<td><asp:TextBox id="txtOrderCode" runat="server" ReadOnly="True" /></td>
<td><asp:Label id="Label8" runat="server" Text="指令数量" /></td>
<td><asp:TextBox id="txtQuantity" runat="server" Columns="10" />
<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtQuantity" ErrorMessage="请输入指令数量" Display="Dynamic">*</asp:RequiredFieldValidator>
<asp:RangeValidator id="RangeValidator1" runat="server" ControlToValidate="txtQuantity" Type="Integer" MinimumValue="1" MaximumValue="999999999" ErrorMessage="指令数量必须是大于零的整数" Display="Dynamic">*</asp:RangeValidator></td>
</tr>
<tr><td colspan="4"><asp:Label id="Label13" runat="server" Text="物料明细" /></td></tr>
<tr><td colspan="4">
<asp:DataGrid id="gridOrderLine" runat="server" CssClass="Grid" AutoGenerateColumns="False" DataKeyField="Id">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:BoundColumn DataField="MaterielId" HeaderText="物料编码" />
<asp:BoundColumn DataField="UnitQuantity" HeaderText="单位用量" />
<asp:BoundColumn DataField="UnitId" HeaderText="单位" />
<asp:BoundColumn DataField="Quantity" HeaderText="指令用量" />
<asp:BoundColumn DataField="ActualQuantity" HeaderText="已领数量" />
</Columns>
</asp:DataGrid>
</td></tr>
<tr><td colspan="4">
<asp:Button id="Button2" runat="server" Text="保存" />
<asp:Button id="btnGoBack" runat="server" Text="返回" CausesValidation="False" />
</td></tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:ValidationSummary id="ErrorSummary" runat="server" />
</form>
</body>
</html>
