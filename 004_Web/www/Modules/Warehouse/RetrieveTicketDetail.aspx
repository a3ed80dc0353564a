<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.RetrieveTicketDetail" %>
<html>
<head><title>入库单</title></head>
<body>
<form id="Form1" method="post" runat="server">
<p align="center"><asp:Label id="lblCompanyName" runat="server" Font-Bold="True" /><br>
<asp:Label id="lblTitle" runat="server" Text="物料入库单" Font-Bold="True" /></p>
<table class="Table_General" width="100%">
<tr>
<td><asp:Label id="Label1" runat="server" Text="入库单号：" /><asp:Label id="lblCode" runat="server" /></td>
<td><asp:Label id="Label2" runat="server" Text="客户：" /><asp:Label id="lblCustom" runat="server" /></td>
<td><asp:Label id="Label8" runat="server" Text="状态：" /><asp:Label id="lblFlag" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label3" runat="server" Text="录入人：" /><asp:Label id="lblOperater" runat="server" /></td>
<td><asp:Label id="Label4" runat="server" Text="日期：" /><asp:Label id="lblDate" runat="server" /></td>
<td><asp:Label id="Label5" runat="server" Text="时间：" /><asp:Label id="lblTime" runat="server" /></td>
</tr>
</table>
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" DataKeyField="MaterielId" AllowSorting="True" Width="100%">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:BoundColumn DataField="MaterielId" HeaderText="物料编码" SortExpression="MaterielId" />
<asp:BoundColumn DataField="CatalogId" HeaderText="物料类别" SortExpression="CatalogId" />
<asp:BoundColumn DataField="Description" HeaderText="描述" SortExpression="Description" />
<asp:BoundColumn DataField="Unit" HeaderText="单位" SortExpression="Unit" />
<asp:BoundColumn DataField="ReferenceQuantity" HeaderText="应入数量" SortExpression="ReferenceQuantity" />
<asp:BoundColumn DataField="ActualQuantity" HeaderText="实入数量" SortExpression="ActualQuantity" />
<asp:BoundColumn DataField="UnitCost" HeaderText="单位成本" SortExpression="UnitCost" />
<asp:BoundColumn HeaderText="存放位置" />
</Columns>
</asp:DataGrid>
<p><asp:Label id="Label6" runat="server" Text="仓管员签字：" /></p>
</form>
</body>
</html>
