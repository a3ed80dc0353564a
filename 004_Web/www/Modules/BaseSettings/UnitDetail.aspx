<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.UnitDetail" %>
<html>
<head><title>计量单位列表</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table class="Table_General">
<tr><td align="center"><asp:Label id="lblCompanyName" runat="server" Font-Bold="True" /></td></tr>
<tr><td align="center"><asp:Label id="lblTitle" runat="server" Text="计量单位列表" Font-Bold="True" /></td></tr>
<tr><td>
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" AllowSorting="True" Width="100%">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:BoundColumn DataField="Code" HeaderText="单位缩写" SortExpression="Code" />
<asp:BoundColumn DataField="Name" HeaderText="单位名称" SortExpression="Name" />
<asp:BoundColumn DataField="Flag" HeaderText="有效" SortExpression="Flag" />
</Columns>
</asp:DataGrid>
</td></tr>
</table>
</form>
</body>
</html>
