<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.DeliverTicketAdd2" %>
<%@ Register TagPrefix="uc1" TagName="DeliverTicket_C" Src="~/Controls/DeliverTicket_C.ascx" %>
<html>
<head><title>送货单明细</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="新增送货单明细" Font-Bold="True" />
<uc1:DeliverTicket_C id="DeliverTicket_C1" runat="server" />
<table id="tableBOM" runat="server" class="Table_General" width="100%">
<tr>
<td><asp:Label id="Label7" runat="server" Text="送货单标识" /></td>
<td><asp:TextBox id="txtOTId" runat="server" ReadOnly="True" /></td>
<td><asp:Label id="Label6" runat="server" Text="订单" /></td>
<td><asp:DropDownList id="ddlOrderHead" runat="server" AutoPostBack="True" />
订单标识 <asp:TextBox id="txtIId" runat="server" ReadOnly="True" /></td>
</tr>
<tr><td colspan="4"><asp:Label id="Label13" runat="server" Text="订单成品（出库数量不能超过库存）" Font-Bold="True" /></td></tr>
<tr><td colspan="4">
<asp:DataGrid id="gridOrderLine" runat="server" CssClass="Grid" AutoGenerateColumns="False" DataKeyField="Id" Width="100%">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:BoundColumn DataField="BOMCode" HeaderText="成品编号" />
<asp:BoundColumn HeaderText="库存" />
<asp:BoundColumn DataField="UnitId" HeaderText="单位" />
<asp:BoundColumn DataField="BOMName" HeaderText="成品名称" />
<asp:BoundColumn DataField="Quantity" HeaderText="订单数量" />
<asp:BoundColumn HeaderText="库位" />
<asp:TemplateColumn HeaderText="出库数量">
<ItemTemplate><asp:TextBox id="txtNums" runat="server" Width="60px" />
<asp:RangeValidator id="RangeNums" runat="server" ControlToValidate="txtNums" Type="Integer" MinimumValue="0" MaximumValue="0" ErrorMessage="出库数量须为不超过库存的整数" Display="Dynamic">*</asp:RangeValidator></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="箱数">
<ItemTemplate><asp:TextBox id="txtBoxs" runat="server" Width="60px" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td></tr>
<tr><td colspan="4">
<asp:Button id="Button2" runat="server" Text="添加" />
<asp:Button id="btnContinue" runat="server" Text="继续添加" Visible="False" CausesValidation="False" />
<asp:Button id="btnOTOut" runat="server" Text="出库" Visible="False" CausesValidation="False" />
<asp:Button id="btnGoBack" runat="server" Text="返回" CausesValidation="False" />
</td></tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:ValidationSummary id="ErrorSummary" runat="server" />
</form>
</body>
</html>
