<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.MaterialInOutStat" %>
<html>
<head><title>物料进出汇总</title></head>
<body>
<form id="Form1" method="post" runat="server">
<p align="center"><asp:Label id="lblCompanyName" runat="server" Font-Bold="True" /><br>
<asp:Label id="lblTitle" runat="server" Text="物料进出分类汇总" Font-Bold="True" /></p>
<table class="Table_General" width="100%">
<tr>
<td><asp:Label id="Label2" runat="server" Text="交易时间：" /><asp:Label id="lblDate" runat="server" /></td>
<td><asp:Label id="Label1" runat="server" Text="交易类型：" /><asp:Label id="lblTransType" runat="server" /></td>
</tr>
</table>
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" Width="100%">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:BoundColumn DataField="transtype" HeaderText="交易类型" />
<asp:BoundColumn DataField="materielId" HeaderText="物料编码" />
<asp:BoundColumn DataField="nums" HeaderText="数量合计" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
