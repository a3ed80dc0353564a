<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.InventoryDetail" %>
<html>
<head><title>物料库存表</title></head>
<body>
<form id="Form1" method="post" runat="server">
<p align="center"><asp:Label id="lblCompanyName" runat="server" Font-Bold="True" /><br>
<asp:Label id="lblTitle" runat="server" Text="物料库存表" Font-Bold="True" /></p>
<table class="Table_General" width="100%">
<tr>
<td><asp:Label id="Label1" runat="server" Text="打印时间：" /><asp:Label id="lblDateTime" runat="server" /></td>
<td><asp:Label id="Label3" runat="server" Text="操作员：" /><asp:Label id="lblOperater" runat="server" /></td>
</tr>
</table>
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" DataKeyField="Id" Width="100%">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:BoundColumn DataField="Code" HeaderText="物料编码" />
<asp:BoundColumn DataField="CatalogId" HeaderText="物料类别" />
<asp:BoundColumn DataField="Description" HeaderText="描述" />
<asp:BoundColumn DataField="Spec" HeaderText="规格" />
<asp:BoundColumn DataField="Unit" HeaderText="单位" />
<asp:BoundColumn HeaderText="库存数量" />
<asp:BoundColumn HeaderText="单位成本" />
<asp:BoundColumn HeaderText="存放位置" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
