<%@ Control Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.Controls.DeliverTicket_C" %>
<table class="Table_General" width="100%">
<tr>
<td><asp:Label id="Label1" runat="server" Text="送货单号" /></td>
<td><asp:Label id="lblCode" runat="server" /></td>
<td><asp:Label id="Label2" runat="server" Text="客户" /></td>
<td><asp:Label id="lblCustomCode" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label3" runat="server" Text="状态" /></td>
<td><asp:Label id="lblFlag" runat="server" /></td>
<td><asp:Label id="Label6" runat="server" Text="出库时间" /></td>
<td><asp:Label id="lblDeliverDate" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label4" runat="server" Text="录入人" /></td>
<td><asp:Label id="lblInsertOperater" runat="server" /></td>
<td><asp:Label id="Label5" runat="server" Text="录入时间" /></td>
<td><asp:Label id="lblInsertDate" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label7" runat="server" Text="备注" /></td>
<td colspan="3"><asp:Label id="lblRemark" runat="server" /></td>
</tr>
<tr><td colspan="4"><asp:Label id="Label8" runat="server" Text="送货明细" Font-Bold="True" /></td></tr>
<tr><td colspan="4">
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" Width="100%">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:BoundColumn DataField="Line" HeaderText="行号" />
<asp:BoundColumn DataField="OrderHeadId" HeaderText="订单" />
<asp:BoundColumn DataField="BOMCode" HeaderText="成品编号" />
<asp:BoundColumn DataField="BOMName" HeaderText="成品名称" />
<asp:BoundColumn DataField="Quantity" HeaderText="数量" />
<asp:BoundColumn DataField="Boxs" HeaderText="箱数" />
<asp:BoundColumn DataField="UnitId" HeaderText="单位" />
</Columns>
</asp:DataGrid>
</td></tr>
</table>
