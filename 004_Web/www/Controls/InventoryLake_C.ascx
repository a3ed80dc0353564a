<%@ Control Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.Controls.InventoryLake_C" %>
<table class="Table_General" width="100%">
<tr>
<td><asp:Label id="Label1" runat="server" Text="物料编码：" /><asp:Label id="lblCode" runat="server" /></td>
<td><asp:Label id="Label3" runat="server" Text="库存数量：" /><asp:Label id="lblQuantity" runat="server" /></td>
<td><asp:Label id="Label6" runat="server" Text="单位：" /><asp:Label id="lblUnit" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label4" runat="server" Text="物料类别：" /><asp:Label id="lblCatalog" runat="server" /></td>
<td><asp:Label id="Label9" runat="server" Text="描述：" /><asp:Label id="lblDescription" runat="server" /></td>
<td><asp:Label id="Label2" runat="server" Text="存放位置：" /><asp:Label id="lblLocation" runat="server" /></td>
</tr>
</table>
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" Width="100%">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:BoundColumn DataField="Code" HeaderText="订单号" />
<asp:BoundColumn DataField="BOMCode" HeaderText="产品编码" />
<asp:BoundColumn DataField="MaterielQ" HeaderText="订单用料" />
<asp:BoundColumn DataField="InsertDate" HeaderText="排期日期" DataFormatString="{0:d}" />
<asp:BoundColumn HeaderText="未发指令缺料" />
<asp:BoundColumn DataField="Quantity" HeaderText="订单数量" />
<asp:BoundColumn DataField="CompleteQuantity" HeaderText="已发指令数量" />
<asp:BoundColumn DataField="UnitQuantity" HeaderText="单位用量" />
</Columns>
</asp:DataGrid>
<asp:DataGrid id="Datagrid1" runat="server" CssClass="Grid" AutoGenerateColumns="False" ShowFooter="True" Width="100%">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:BoundColumn DataField="SerialNO" HeaderText="指令号" />
<asp:BoundColumn DataField="OrderHeadCode" HeaderText="订单号" />
<asp:BoundColumn DataField="BOMCode" HeaderText="产品编码" />
<asp:BoundColumn DataField="Quantity" HeaderText="指令用量" />
<asp:BoundColumn HeaderText="未领缺料" />
<asp:BoundColumn DataField="ActualQuantity" HeaderText="已领数量" />
</Columns>
</asp:DataGrid>
