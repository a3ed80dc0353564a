<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.CheckTicketWeb" %>
<%@ Register TagPrefix="uc1" TagName="DateBegToEnd" Src="~/Controls/DateBegToEnd.ascx" %>
<html>
<head><title>送检单</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="送检单维护" Font-Bold="True" />
<table class="Table_General">
<tr>
<td><asp:Label id="Label1" runat="server" Text="送检单号" /></td>
<td><asp:TextBox id="txtCode" runat="server" /></td>
<td>指令标识</td>
<td><asp:TextBox id="txtIId" runat="server" /></td>
<td><asp:Label id="Label2" runat="server" Text="成品编号" /></td>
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
<asp:ListItem Value="N" Text="未检" />
<asp:ListItem Value="Y" Text="已检" />
<asp:ListItem Value="C" Text="已入库" />
</asp:DropDownList></td>
<td colspan="2"><asp:Button id="btnSearch" runat="server" Text="查询" /></td>
</tr>
<tr><td colspan="6"><uc1:DateBegToEnd id="DateBegToEnd1" runat="server" Visible="False" /></td></tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<br />
<asp:Button id="btnAdd" runat="server" Text="新增送检单" />
<asp:Button id="btnDelAll" runat="server" Text="删除本页" />
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" DataKeyField="Id" AllowPaging="True" AllowSorting="True">
<HeaderStyle CssClass="GridHeader" />
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:BoundColumn DataField="Code" HeaderText="送检单号" SortExpression="Code" />
<asp:BoundColumn DataField="BOMCode" HeaderText="成品编号" SortExpression="BOMCode" />
<asp:BoundColumn DataField="Quantity" HeaderText="数量" SortExpression="Quantity" />
<asp:BoundColumn DataField="InstructionId" HeaderText="生产指令" SortExpression="InstructionId" />
<asp:BoundColumn DataField="OrderHeadId" HeaderText="订单" SortExpression="OrderHeadId" />
<asp:BoundColumn DataField="InsertDate" HeaderText="录入时间" SortExpression="InsertDate" />
<asp:BoundColumn DataField="Flag" HeaderText="状态" SortExpression="Flag" />
<asp:HyperLinkColumn Text="检验" DataNavigateUrlField="Id" DataNavigateUrlFormatString="CheckTicketCheck.aspx?Id={0}" />
<asp:HyperLinkColumn Text="入库" DataNavigateUrlField="Id" DataNavigateUrlFormatString="CheckTicketIn.aspx?Id={0}" />
<asp:ButtonColumn CommandName="Edit" Text="编辑" CausesValidation="False" />
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton runat="server" CommandName="Delete" Text="删除" CausesValidation="False" OnClientClick="return Delete();" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
