<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.BOMDetail" %>
<html>
<head><title>产品BOM表</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table class="Table_General" width="100%">
<tr><td align="center" colspan="4"><asp:Label id="lblCompanyName" runat="server" Font-Bold="True" /></td></tr>
<tr><td align="center" colspan="4"><asp:Label id="Label1" runat="server" Text="产品BOM表" Font-Bold="True" /></td></tr>
<tr>
<td><asp:Label id="Label2" runat="server" Text="成品编号" /></td>
<td><asp:Label id="lblCode" runat="server" /></td>
<td><asp:Label id="Label3" runat="server" Text="成品名称" /></td>
<td><asp:Label id="lblName" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label4" runat="server" Text="加工成本" /></td>
<td><asp:Label id="lblCost" runat="server" /></td>
<td><asp:Label id="Label5" runat="server" Text="加工价格" /></td>
<td><asp:Label id="lblPrice" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label6" runat="server" Text="录入人" /></td>
<td><asp:Label id="lblOperater" runat="server" /></td>
<td><asp:Label id="Label7" runat="server" Text="录入时间" /></td>
<td><asp:Label id="lblInsertDate" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label8" runat="server" Text="备注" /></td>
<td colspan="3"><asp:Label id="lblRemark" runat="server" /></td>
</tr>
<tr><td colspan="4"><asp:Label id="Label10" runat="server" Text="子项物料" Font-Bold="True" /></td></tr>
</table>
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" DataKeyField="Id" Width="100%">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:BoundColumn DataField="Code" HeaderText="物料编号" />
<asp:BoundColumn DataField="CatalogId" HeaderText="物料种类" />
<asp:BoundColumn DataField="Description" HeaderText="物料描述" />
<asp:BoundColumn DataField="Spec" HeaderText="规格型号" />
<asp:BoundColumn DataField="Quantity" HeaderText="数量" />
<asp:BoundColumn DataField="Unit" HeaderText="单位" />
<asp:BoundColumn DataField="Percent" HeaderText="比例" />
<asp:BoundColumn DataField="DefaultUse" HeaderText="默认使用" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
