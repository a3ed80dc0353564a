<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.ReturnTicketSearch" %>
<%@ Register TagPrefix="uc1" TagName="DateBegToEnd" Src="~/Controls/DateBegToEnd.ascx" %>
<html>
<head><title>退料单查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="退料单查询" Font-Bold="True" />
<table class="Table_General">
<tr>
<td><asp:Label id="Label1" runat="server" Text="退料单号" /></td>
<td><asp:TextBox id="txtCode" runat="server" /></td>
<td>生产线</td>
<td><asp:DropDownList id="ddlLineId" runat="server" /></td>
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
<asp:ListItem Value="N" Text="未入库" />
<asp:ListItem Value="Y" Text="已入库" />
</asp:DropDownList>
<asp:Button id="btnSearch" runat="server" Text="查询" /></td>
</tr>
<tr><td colspan="4"><uc1:DateBegToEnd id="DateBegToEnd1" runat="server" Visible="False" /></td></tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" DataKeyField="Id" AllowPaging="True" AllowSorting="True">
<HeaderStyle CssClass="GridHeader" />
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:HyperLinkColumn DataTextField="Code" HeaderText="退料单号" SortExpression="Code" DataNavigateUrlField="Id" DataNavigateUrlFormatString="ReturnTicketDetail.aspx?Id={0}" Target="_blank" />
<asp:BoundColumn DataField="LineId" HeaderText="生产线" SortExpression="LineId" />
<asp:BoundColumn DataField="InsertDate" HeaderText="录入时间" SortExpression="InsertDate" />
<asp:BoundColumn DataField="ReturnDate" HeaderText="入库日期" SortExpression="ReturnDate" DataFormatString="{0:d}" />
<asp:BoundColumn DataField="Flag" HeaderText="状态" SortExpression="Flag" />
<asp:BoundColumn DataField="InsertOperater" HeaderText="录入人" SortExpression="InsertOperater" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
