<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.MaterialInOutSearch" %>
<%@ Register TagPrefix="uc1" TagName="DateBegToEnd" Src="~/Controls/DateBegToEnd.ascx" %>
<html>
<head><title>物料进出查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="物料进出查询" Font-Bold="True" />
<table class="Table_General">
<tr>
<td><asp:Label id="lblTransType" runat="server" Text="交易类型：" /></td>
<td><asp:DropDownList id="ddlTransType" runat="server" AutoPostBack="True" /></td>
<td><asp:Label id="lblReference" runat="server" Text="单号：" /></td>
<td><asp:TextBox id="txtReference" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label1" runat="server" Text="交易时间：" /></td>
<td><asp:DropDownList id="txtLastUpdate" runat="server" AutoPostBack="True">
<asp:ListItem Value="A">所有</asp:ListItem>
<asp:ListItem Value="T">今天</asp:ListItem>
<asp:ListItem Value="W">最近一周</asp:ListItem>
<asp:ListItem Value="M">最近一月</asp:ListItem>
<asp:ListItem Value="Y">最近一年</asp:ListItem>
<asp:ListItem Value="L">自定义</asp:ListItem>
</asp:DropDownList></td>
<td>操作员：</td>
<td><asp:DropDownList id="ddlUser" runat="server" /></td>
</tr>
<tr><td colspan="4"><uc1:DateBegToEnd id="DateBegToEnd1" runat="server" Visible="False" /></td></tr>
<tr>
<td>物料编码：</td>
<td><asp:TextBox id="txtBOMCode" runat="server" /></td>
<td><asp:Label id="lblCustom" runat="server" Text="客户：" /><asp:DropDownList id="ddlCustom" runat="server" /></td>
<td><asp:Label id="lblLine" runat="server" Text="线别：" /><asp:DropDownList id="ddlLine" runat="server" /></td>
</tr>
<tr><td colspan="4">
<asp:Button id="btnSearch" runat="server" Text="查询" />
<asp:Button id="btnStat" runat="server" Text="分类汇总" />
</td></tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" AllowSorting="True">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:BoundColumn DataField="Reference" HeaderText="单号" SortExpression="Reference" />
<asp:BoundColumn DataField="CustomId" HeaderText="客户" SortExpression="CustomId" />
<asp:BoundColumn DataField="LineId" HeaderText="线别" SortExpression="LineId" />
<asp:BoundColumn DataField="TransType" HeaderText="交易类型" SortExpression="TransType" />
<asp:BoundColumn DataField="Code" HeaderText="物料编码" SortExpression="Code" />
<asp:BoundColumn DataField="ActualQuantity" HeaderText="数量" SortExpression="ActualQuantity" />
<asp:BoundColumn DataField="UnitCost" HeaderText="单位成本" SortExpression="UnitCost" />
<asp:BoundColumn DataField="InsertDate" HeaderText="交易时间" SortExpression="InsertDate" />
<asp:BoundColumn DataField="InsertOperater" HeaderText="操作员" SortExpression="InsertOperater" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
