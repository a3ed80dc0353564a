<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.DeliverTicketDetail" %>
<html>
<head><title>送货单</title></head>
<body>
<form id="Form1" method="post" runat="server">
<div align="center"><asp:Label id="lblCompanyName" runat="server" Font-Bold="True" Font-Size="Large" /><br />
<asp:Label id="lblTitle" runat="server" Text="送货单" Font-Bold="True" /></div>
<table border="0" cellpadding="3" width="100%">
<tr>
<td><asp:Label id="Label13" runat="server" Text="送货单号：" /><asp:Label id="lblCode" runat="server" /></td>
<td><asp:Label id="Label1" runat="server" Text="客户：" /><asp:Label id="lblCustom" runat="server" /></td>
<td><asp:Label id="Label15" runat="server" Text="状态：" /><asp:Label id="lblFlag" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label16" runat="server" Text="录入人：" /><asp:Label id="lblInsertOperater" runat="server" /></td>
<td colspan="2"><asp:Label id="Label18" runat="server" Text="录入时间：" /><asp:Label id="lblInsertDate" runat="server" /></td>
</tr>
</table>
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" AllowSorting="True" Width="100%">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:BoundColumn DataField="Line" HeaderText="序号" SortExpression="Line" />
<asp:BoundColumn DataField="OrderHeadId" HeaderText="订单" SortExpression="OrderHeadId" />
<asp:BoundColumn DataField="BOMCode" HeaderText="成品编号/名称" SortExpression="BOMCode" />
<asp:BoundColumn DataField="Quantity" HeaderText="数量" SortExpression="Quantity" />
<asp:BoundColumn DataField="UnitId" HeaderText="单位" SortExpression="UnitId" />
<asp:BoundColumn DataField="Boxs" HeaderText="箱数" SortExpression="Boxs" />
</Columns>
</asp:DataGrid>
<table border="0" cellpadding="3" width="100%">
<tr><td colspan="3"><asp:Label id="Label3" runat="server" Text="备注：" /><asp:Label id="lblRemark" runat="server" /></td></tr>
<tr>
<td><asp:Label id="Label2" runat="server" Text="制单：" /></td>
<td><asp:Label id="Label4" runat="server" Text="审核：" /></td>
<td><asp:Label id="Label5" runat="server" Text="仓库：" /></td>
</tr>
<tr>
<td><asp:Label id="Label6" runat="server" Text="送货人：" /></td>
<td><asp:Label id="Label7" runat="server" Text="收货人：" /></td>
<td><asp:Label id="Label8" runat="server" Text="收货日期：" /></td>
</tr>
<tr><td colspan="3"><asp:Label id="Label9" runat="server" Text="客户签章：" /></td></tr>
</table>
</form>
</body>
</html>
