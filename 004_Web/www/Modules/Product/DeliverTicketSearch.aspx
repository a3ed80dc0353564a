<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.DeliverTicketSearch" %>
<%@ Register TagPrefix="uc1" TagName="DateBegToEnd" Src="~/Controls/DateBegToEnd.ascx" %>
<html>
<head><title>送货单查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="送货单查询" Font-Bold="True" />
<table class="Table_General">
<tr>
<td><asp:Label id="Label1" runat="server" Text="送货单号" /></td>
<td><asp:TextBox id="txtCode" runat="server" /></td>
<td>客户</td>
<td><asp:DropDownList id="ddlCustom" runat="server" /></td>
<td>成品编号</td>
<td><asp:TextBox id="txtPCode" runat="server" /></td>
</tr>
<tr>
<td>录入时间</td>
<td><asp:DropDownList id="txtLastUpdate" runat="server" AutoPostBack="True">
<asp:ListItem Value="" Text="所有" />
<asp:ListItem Value="T" Text="今天" />
<asp:ListItem Value="W" Text="最近一周" />
<asp:ListItem Value="M" Text="最近一月" />
<asp:ListItem Value="Y" Text="最近一年" />
<asp:ListItem Value="L" Text="指定时间" />
</asp:DropDownList></td>
<td>状态</td>
<td><asp:DropDownList id="ddlFlag" runat="server">
<asp:ListItem Value="*" Text="所有" />
<asp:ListItem Value="N" Text="未出库" />
<asp:ListItem Value="Y" Text="已出库" />
</asp:DropDownList></td>
<td colspan="2"><asp:Button id="btnSearch" runat="server" Text="查询" /></td>
</tr>
<tr><td colspan="6"><uc1:DateBegToEnd id="DateBegToEnd1" runat="server" Visible="False" /></td></tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True">
<HeaderStyle CssClass="GridHeader" />
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:HyperLinkColumn DataTextField="Code" HeaderText="送货单号" SortExpression="Code" DataNavigateUrlField="Id" DataNavigateUrlFormatString="DeliverTicketDetail.aspx?Id={0}" Target="_blank" />
<asp:BoundColumn DataField="CustomId" HeaderText="客户" SortExpression="CustomId" />
<asp:BoundColumn DataField="InsertDate" HeaderText="录入时间" SortExpression="InsertDate" />
<asp:BoundColumn DataField="Flag" HeaderText="状态" SortExpression="Flag" />
<asp:BoundColumn DataField="DeliverDate" HeaderText="出库时间" SortExpression="DeliverDate" />
<asp:BoundColumn DataField="InsertOperater" HeaderText="录入人" SortExpression="InsertOperater" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
