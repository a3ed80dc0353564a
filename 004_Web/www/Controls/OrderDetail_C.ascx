<%@ Control Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.Controls.OrderDetail_C" %>
<table class="Table_General">
<tr>
<td><asp:Label id="Label1" runat="server" Text="成品编号" /></td>
<td><asp:Label id="lblCode" runat="server" /></td>
<td><asp:Label id="Label2" runat="server" Text="成品名称" /></td>
<td><asp:Label id="lblName" runat="server" /></td>
<td><asp:Label id="Label3" runat="server" Text="数量" /></td>
<td><asp:Label id="lblQuantity" runat="server" /></td>
<td><asp:Label id="Label4" runat="server" Text="单位" /></td>
<td><asp:Label id="lblUnit" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label5" runat="server" Text="单价" /></td>
<td><asp:Label id="lblPrice" runat="server" /></td>
<td><asp:Label id="Label7" runat="server" Text="金额" /></td>
<td><asp:Label id="lblPriceAll" runat="server" /></td>
<td><asp:Label id="Label10" runat="server" Text="已下指令数" /></td>
<td><asp:Label id="lblCQ" runat="server" /></td>
<td></td><td></td>
</tr>
<tr>
<td><asp:Label id="Label8" runat="server" Text="申请交货日期" /></td>
<td><asp:Label id="lblDeliveDate" runat="server" /></td>
<td><asp:Label id="Label9" runat="server" Text="确认交货日期" /></td>
<td><asp:Label id="lblShipDate" runat="server" /></td>
<td colspan="4"></td>
</tr>
</table>
<asp:Label id="Label6" runat="server" Text="物料清单" />
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:BoundColumn DataField="MaterielID" HeaderText="物料编码" />
<asp:BoundColumn DataField="CatalogId" HeaderText="物料类别" />
<asp:BoundColumn DataField="Description" HeaderText="描述" />
<asp:BoundColumn DataField="Spec" HeaderText="规格" />
<asp:BoundColumn DataField="UnitQuantity" HeaderText="单位用量" />
<asp:BoundColumn DataField="UnitId" HeaderText="单位" />
<asp:BoundColumn DataField="Quantity" HeaderText="总用量" />
</Columns>
</asp:DataGrid>
