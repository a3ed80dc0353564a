<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.MaterielOTOut" %>
<%@ Register TagPrefix="uc1" TagName="OverTake_C" Src="~/Controls/OverTake_C.ascx" %>
<html>
<head><title>超领出库</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="超领单出库" Font-Bold="True" />
<uc1:OverTake_C id="OverTake_C1" runat="server" />
<asp:Label id="Label1" runat="server" Text="超领明细（在领料数量中填写本次出库的数量）" />
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" DataKeyField="Id">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:BoundColumn DataField="MaterielId" HeaderText="物料编号" />
<asp:BoundColumn DataField="UnitId" HeaderText="单位" />
<asp:BoundColumn DataField="StructionId" HeaderText="生产指令" />
<asp:BoundColumn DataField="OverTakeQuantity" HeaderText="超领数量" />
<asp:BoundColumn DataField="InstructionLineDetQuantity" HeaderText="指令需求数量" />
<asp:BoundColumn DataField="ReceiveTicketQuantity" HeaderText="已领数量" />
<asp:TemplateColumn HeaderText="库存" />
<asp:TemplateColumn HeaderText="领料数量">
<ItemTemplate><asp:TextBox id="txtInNums" runat="server" Columns="8" />
<asp:RangeValidator id="RangeInNums" runat="server" ControlToValidate="txtInNums" Type="Double" MinimumValue="0" ErrorMessage="领料数量必须在0和可领数量之间，最多为" Display="Dynamic">*</asp:RangeValidator></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="库位" />
</Columns>
</asp:DataGrid>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:ValidationSummary id="ErrorSummary" runat="server" />
<br />
<asp:Button id="btnIn" runat="server" Text="出库" />
<asp:Button id="btnGoBack" runat="server" Text="返回" CausesValidation="False" />
</form>
</body>
</html>
