<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.MaterielSearch" %>
<html>
<head><title>物料查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="物料查询" Font-Bold="True" />
<table class="Table_General">
<tr>
<td>物料种类</td>
<td><asp:DropDownList id="ddlMaterielCatalog" runat="server" /></td>
<td>物料编号</td>
<td><asp:TextBox id="txtCode" runat="server" /></td>
<td><asp:Button id="btnSearch" runat="server" Text="查询" /></td>
</tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True">
<HeaderStyle CssClass="GridHeader" />
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:HyperLinkColumn DataTextField="Code" DataNavigateUrlField="Id" DataNavigateUrlFormatString="MaterialDetail.aspx?Id={0}" HeaderText="物料编号" SortExpression="Code" />
<asp:BoundColumn DataField="CatalogId" HeaderText="物料种类" SortExpression="CatalogId" />
<asp:BoundColumn DataField="Description" HeaderText="物料描述" SortExpression="Description" />
<asp:BoundColumn DataField="Spec" HeaderText="规格型号" SortExpression="Spec" />
<asp:BoundColumn DataField="Unit" HeaderText="单位" SortExpression="Unit" />
<asp:BoundColumn DataField="Cost" HeaderText="成本" SortExpression="Cost" />
<asp:BoundColumn DataField="Flag" HeaderText="有效" SortExpression="Flag" />
<asp:BoundColumn DataField="InsertDate" HeaderText="录入时间" SortExpression="InsertDate" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
