<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.OverTakeDetail" %>
<html>
<head><title>超领单</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table class="Table_General" width="100%">
<tr><td align="center" colspan="4"><asp:Label id="lblCompanyName" runat="server" Font-Bold="True" /></td></tr>
<tr><td align="center" colspan="4"><asp:Label id="lblTitle" runat="server" Text="超领单" Font-Bold="True" /></td></tr>
<tr>
<td><asp:Label id="Label2" runat="server" Text="超领单号" /></td>
<td><asp:Label id="lblCode" runat="server" /></td>
<td><asp:Label id="Label8" runat="server" Text="状态" /></td>
<td><asp:Label id="lblFlag" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label1" runat="server" Text="日期" /></td>
<td><asp:Label id="lblDate" runat="server" /></td>
<td><asp:Label id="Label4" runat="server" Text="时间" /></td>
<td><asp:Label id="lblTime" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label7" runat="server" Text="生产线" /></td>
<td><asp:Label id="lblLine" runat="server" /></td>
<td><asp:Label id="Label6" runat="server" Text="客户" /></td>
<td><asp:Label id="lblCustom" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label3" runat="server" Text="制单人" /></td>
<td><asp:Label id="lblOperater" runat="server" /></td>
<td><asp:Label id="Label5" runat="server" Text="备注" /></td>
<td><asp:Label id="lblRemark" runat="server" /></td>
</tr>
</table>
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" AllowSorting="True" Width="100%">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:BoundColumn DataField="MaterielId" HeaderText="物料编号" SortExpression="MaterielId" />
<asp:BoundColumn DataField="UnitId" HeaderText="单位" SortExpression="UnitId" />
<asp:BoundColumn DataField="OverTakeQuantity" HeaderText="超领数量" SortExpression="OverTakeQuantity" />
<asp:BoundColumn DataField="StructionId" HeaderText="生产指令" SortExpression="StructionId" />
<asp:BoundColumn DataField="InstructionLineDetQuantity" HeaderText="指令需求数量" SortExpression="InstructionLineDetQuantity" />
<asp:BoundColumn DataField="OverTakePercent" HeaderText="超领比例" SortExpression="OverTakePercent" />
<asp:BoundColumn DataField="ReceiveTicketQuantity" HeaderText="已领数量" SortExpression="ReceiveTicketQuantity" />
<asp:BoundColumn DataField="ReceiveTicketAmount" HeaderText="已领金额" SortExpression="ReceiveTicketAmount" />
</Columns>
</asp:DataGrid>
<table class="Table_General" width="100%">
<tr>
<td><asp:Label id="Label11" runat="server" Text="仓库主管" /></td>
<td><asp:TextBox id="TextBox1" runat="server" Columns="10" /></td>
<td><asp:Label id="Label12" runat="server" Text="仓管员" /></td>
<td><asp:TextBox id="TextBox2" runat="server" Columns="10" /></td>
<td><asp:Label id="Label13" runat="server" Text="领料人" /></td>
<td><asp:TextBox id="TextBox3" runat="server" Columns="10" /></td>
<td><asp:Label id="Label14" runat="server" Text="生产主管" /></td>
<td><asp:TextBox id="TextBox4" runat="server" Columns="10" /></td>
<td><asp:Label id="Label15" runat="server" Text="审核" /></td>
<td><asp:TextBox id="TextBox5" runat="server" Columns="10" /></td>
</tr>
</table>
</form>
</body>
</html>
