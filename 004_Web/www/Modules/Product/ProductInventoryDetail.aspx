<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.ProductInventoryDetail" %>
<html>
<head><title>成品库存</title></head>
<body>
<form id="Form1" method="post" runat="server">
<div align="center"><asp:Label id="lblTitle" runat="server" Text="成品库存表" Font-Bold="True" Font-Size="Large" /></div>
<table border="0" cellpadding="3" width="100%">
<tr>
<td><asp:Label id="Label1" runat="server" Text="打印时间：" /><asp:Label id="lblDateTime" runat="server" /></td>
<td><asp:Label id="Label3" runat="server" Text="打印人：" /><asp:Label id="lblOperater" runat="server" /></td>
</tr>
</table>
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" DataKeyField="Id" AllowSorting="True" Width="100%">
<HeaderStyle CssClass="GridHeader" />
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
