<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.InstructionAdd2" %>
<%@ Register TagPrefix="uc1" TagName="Instruction_C" Src="~/Controls/Instruction_C.ascx" %>
<html>
<head><title>添加生产任务</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="添加生产任务" Font-Bold="True" />
<uc1:Instruction_C id="Instruction_C1" runat="server" />
<table id="tableBOM" class="Table_General" runat="server">
<tr><td colspan="4"><asp:Label id="Label6" runat="server" Text="生产任务" Font-Bold="True" /></td></tr>
<tr style="display:none"><td colspan="4"><asp:TextBox id="txtOrderId" runat="server" ReadOnly="True" /><asp:TextBox id="txtOrderHeadId" runat="server" ReadOnly="True" /></td></tr>
<tr>
<td><asp:Label id="Label7" runat="server" Text="定单成品" /></td>
<td><asp:DropDownList id="ddlOrder" runat="server" AutoPostBack="True" />
<asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="ddlOrder" InitialValue="" ErrorMessage="请选择定单成品" Display="Dynamic">*</asp:RequiredFieldValidator></td>
<td><asp:Label id="Label8" runat="server" Text="指令数量" /></td>
<td><asp:TextBox id="txtQuantity" runat="server" Columns="10" AutoPostBack="True" />
<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtQuantity" ErrorMessage="请输入指令数量" Display="Dynamic">*</asp:RequiredFieldValidator>
<asp:RangeValidator id="RangeValidator1" runat="server" ControlToValidate="txtQuantity" Type="Integer" MinimumValue="1" MaximumValue="999999999" ErrorMessage="指令数量必须是大于零的整数" Display="Dynamic">*</asp:RangeValidator>
<asp:CompareValidator id="CompareValidator1" runat="server" ControlToValidate="txtQuantity" ControlToCompare="txtNoetCQ" Operator="LessThanEqual" Type="Integer" ErrorMessage="指令数量不能大于未下指令数" Display="Dynamic">*</asp:CompareValidator></td>
</tr>
<tr>
<td><asp:Label id="Label1" runat="server" Text="已下指令数" /></td>
<td><asp:TextBox id="txtCompleteQ" runat="server" ReadOnly="True" Columns="10" /></td>
<td><asp:Label id="Label2" runat="server" Text="未下指令数" /></td>
<td><asp:TextBox id="txtNoetCQ" runat="server" ReadOnly="True" Columns="10" /></td>
</tr>
<tr><td colspan="4"><asp:Label id="Label13" runat="server" Text="物料需求与库存" /></td></tr>
<tr><td colspan="4">
<asp:DataGrid id="gridOrderLine" runat="server" CssClass="Grid" AutoGenerateColumns="False" DataKeyField="Id">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:BoundColumn DataField="MaterielID" HeaderText="物料编码" />
<asp:BoundColumn DataField="UnitQuantity" HeaderText="单位用量" />
<asp:BoundColumn DataField="UnitId" HeaderText="单位" />
<asp:BoundColumn HeaderText="需求数量" />
<asp:BoundColumn HeaderText="库存数量" />
</Columns>
</asp:DataGrid>
</td></tr>
<tr><td colspan="4">
<asp:Button id="Button2" runat="server" Text="保存" />
<asp:Button id="btnCancel" runat="server" Text="放弃" CausesValidation="False" Visible="False" />
<asp:Button id="btnContinue" runat="server" Text="继续添加" CausesValidation="False" Visible="False" />
<asp:Button id="btnGoBack" runat="server" Text="返回" CausesValidation="False" />
</td></tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:ValidationSummary id="ErrorSummary" runat="server" />
</form>
</body>
</html>
