<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.ValueStatDetail" %>
<html>
<head><title>产值汇总表</title></head>
<body>
<form id="Form1" method="post" runat="server">
<div align="center"><asp:Label id="lblCompanyName" runat="server" Font-Bold="True" Font-Size="Large" /><br />
<asp:Label id="name" runat="server" Font-Bold="True" /></div>
<table border="0" cellpadding="3" width="100%">
<tr>
<td><asp:Label id="lblTitle" runat="server" Text="统计期间：" /></td>
<td><asp:Label id="lblLine" runat="server" Text="生产线：" /></td>
</tr>
<tr>
<td><asp:Label id="Label1" runat="server" Text="打印时间：" /><asp:Label id="lblDateTime" runat="server" /></td>
<td><asp:Label id="Label3" runat="server" Text="打印人：" /><asp:Label id="lblOperater" runat="server" /></td>
</tr>
</table>
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" AllowSorting="True" ShowFooter="True" Width="100%">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:BoundColumn DataField="LineId" HeaderText="生产线" SortExpression="LineId" />
<asp:BoundColumn DataField="BOMCode" HeaderText="成品编号" SortExpression="BOMCode" />
<asp:BoundColumn DataField="Sum" HeaderText="生产数量" SortExpression="Sum" />
<asp:BoundColumn DataField="InPrice" HeaderText="入库单价" SortExpression="InPrice" />
<asp:BoundColumn HeaderText="产值" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
