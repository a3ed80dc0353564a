<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.ProductInventory" %>
<html>
<head><title>成品库存</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="成品库存查询" Font-Bold="True" />
<table class="Table_General">
<tr>
<td>成品编号</td>
<td><asp:TextBox id="txtCode" runat="server" /></td>
<td>成品名称</td>
<td><asp:TextBox id="txtName" runat="server" /></td>
<td><asp:Button id="btnSearch" runat="server" Text="查询" />
<asp:Button id="btnADP" runat="server" Text="打印库存" /></td>
</tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" DataKeyField="Id" AllowPaging="True" AllowSorting="True">
<HeaderStyle CssClass="GridHeader" />
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:BoundColumn DataField="ProductCode" HeaderText="成品编号" SortExpression="ProductCode" />
<asp:BoundColumn DataField="Name" HeaderText="成品名称" SortExpression="Name" />
<asp:BoundColumn DataField="JGCost" HeaderText="加工成本" SortExpression="JGCost" />
<asp:BoundColumn DataField="JGPrice" HeaderText="加工单价" SortExpression="JGPrice" />
<asp:BoundColumn DataField="Quantity" HeaderText="库存数量" SortExpression="Quantity" />
<asp:BoundColumn HeaderText="库位" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
