<%@ Control Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.Controls.InstructionLineDetail_C" %>
<table class="Table_General">
<tr>
<td><asp:Label id="Label1" runat="server" Text="成品编号" /></td>
<td><asp:Label id="lblCode" runat="server" /></td>
<td><asp:Label id="Label2" runat="server" Text="定单号" /></td>
<td><asp:Label id="lblOrderHead" runat="server" /></td>
<td><asp:Label id="Label3" runat="server" Text="指令数量" /></td>
<td><asp:Label id="lblQuantity" runat="server" /> <asp:Label id="lblUnit" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label9" runat="server" Text="加工成本" /></td>
<td><asp:Label id="lblCostAll" runat="server" /></td>
<td><asp:Label id="Label6" runat="server" Text="加工金额" /></td>
<td><asp:Label id="lblPriceAll" runat="server" /></td>
<td colspan="2"></td>
</tr>
</table>
<asp:Label id="Label4" runat="server" Text="物料明细" />
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:BoundColumn DataField="Line" HeaderText="序号" />
<asp:BoundColumn DataField="MaterielId" HeaderText="物料编码" />
<asp:BoundColumn DataField="UnitQuantity" HeaderText="单位用量" />
<asp:BoundColumn DataField="UnitId" HeaderText="单位" />
<asp:BoundColumn DataField="CatalogId" HeaderText="物料类别" />
<asp:BoundColumn DataField="Description" HeaderText="描述" />
<asp:BoundColumn DataField="Quantity" HeaderText="指令用量" />
<asp:BoundColumn DataField="ActualQuantity" HeaderText="已领数量" />
<asp:BoundColumn DataField="OverTake" HeaderText="超领数量" />
<asp:BoundColumn DataField="ReturnQuantity" HeaderText="退料数量" />
</Columns>
</asp:DataGrid>
