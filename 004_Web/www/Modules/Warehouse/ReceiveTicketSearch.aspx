<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.ReceiveTicketSearch" %>
<%@ Register TagPrefix="uc1" TagName="DateBegToEnd" Src="~/Controls/DateBegToEnd.ascx" %>
<html>
<head><title>入库单查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="入库单查询" Font-Bold="True" />
<table class="Table_General">
<tr>
<td>入库单号</td>
<td><asp:TextBox id="txtCode" runat="server" /></td>
<td>订单号</td>
<td><asp:TextBox id="txtOrderHeadId" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label1" runat="server" Text="录入时间" /></td>
<td><asp:DropDownList id="txtLastUpdate" runat="server" AutoPostBack="True">
<asp:ListItem Value="A">所有</asp:ListItem>
<asp:ListItem Value="T">今天</asp:ListItem>
<asp:ListItem Value="W">最近一周</asp:ListItem>
<asp:ListItem Value="M">最近一月</asp:ListItem>
<asp:ListItem Value="Y">最近一年</asp:ListItem>
<asp:ListItem Value="L">自定义</asp:ListItem>
</asp:DropDownList></td>
<td>状态</td>
<td><asp:DropDownList id="ddlFlag" runat="server">
<asp:ListItem Value="*">所有</asp:ListItem>
<asp:ListItem Value="N">未入库</asp:ListItem>
<asp:ListItem Value="Y">部分入库</asp:ListItem>
<asp:ListItem Value="C">全部入库</asp:ListItem>
</asp:DropDownList></td>
</tr>
<tr><td colspan="4"><uc1:DateBegToEnd id="DateBegToEnd1" runat="server" Visible="False" /></td></tr>
<tr><td colspan="4"><asp:Button id="btnSearch" runat="server" Text="查询" /></td></tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True">
<HeaderStyle CssClass="GridHeader" />
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:HyperLinkColumn HeaderText="入库单号" DataTextField="Code" DataNavigateUrlField="Id" DataNavigateUrlFormatString="RetrieveTicketDetail.aspx?Id={0}" Target="_blank" SortExpression="Code" />
<asp:BoundColumn DataField="OrderHeadId" HeaderText="订单号" SortExpression="OrderHeadId" />
<asp:BoundColumn DataField="CustomId" HeaderText="客户" SortExpression="CustomId" />
<asp:BoundColumn DataField="InsertDate" HeaderText="录入时间" SortExpression="InsertDate" />
<asp:BoundColumn DataField="Flag" HeaderText="状态" SortExpression="Flag" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
