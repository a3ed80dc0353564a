<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.MaterialInventory" %>
<html>
<head><title>物料库存</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="物料库存查询" Font-Bold="True" />
<table class="Table_General">
<tr>
<td>物料类别</td>
<td><asp:DropDownList id="ddlMaterielCatalog" runat="server" /></td>
<td>物料编码</td>
<td><asp:TextBox id="txtCode" runat="server" /></td>
</tr>
<tr><td colspan="4">
<asp:Button id="btnSearch" runat="server" Text="查询" />
<asp:Button id="btnADP" runat="server" Text="打印库存表" />
<asp:Button id="btnADP2" runat="server" Text="打印缺料表" />
</td></tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" DataKeyField="Id" AllowPaging="True" AllowSorting="True">
<HeaderStyle CssClass="GridHeader" />
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:HyperLinkColumn HeaderText="物料编码" DataTextField="Code" DataNavigateUrlField="Id" DataNavigateUrlFormatString="MaterielDetailInOut.aspx?Id={0}" SortExpression="Code" />
<asp:BoundColumn DataField="CatalogId" HeaderText="物料类别" SortExpression="CatalogId" />
<asp:BoundColumn DataField="Description" HeaderText="描述" SortExpression="Description" />
<asp:BoundColumn DataField="Spec" HeaderText="规格" SortExpression="Spec" />
<asp:BoundColumn DataField="Unit" HeaderText="单位" SortExpression="Unit" />
<asp:BoundColumn HeaderText="库存数量" />
<asp:BoundColumn HeaderText="存放位置" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
