<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.MaterielRTWeb" %>
<%@ Register TagPrefix="uc1" TagName="DateBegToEnd" Src="~/Controls/DateBegToEnd.ascx" %>
<html>
<head><title>物料入库</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="物料入库单" Font-Bold="True" />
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
<tr><td colspan="4">
<asp:Button id="btnSearch" runat="server" Text="查询" />
<asp:Button id="btnAdd" runat="server" Text="新增入库单" />
<asp:Button id="btnDelAll" runat="server" Text="删除本页" />
</td></tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" DataKeyField="Id" AllowPaging="True" AllowSorting="True">
<HeaderStyle CssClass="GridHeader" />
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:BoundColumn DataField="Code" HeaderText="入库单号" SortExpression="Code" />
<asp:BoundColumn DataField="InsertDate" HeaderText="录入时间" SortExpression="InsertDate" />
<asp:BoundColumn DataField="InsertOperater" HeaderText="录入人" SortExpression="InsertOperater" />
<asp:BoundColumn DataField="OrderHeadId" HeaderText="订单号" SortExpression="OrderHeadId" />
<asp:BoundColumn DataField="CustomId" HeaderText="客户" SortExpression="CustomId" />
<asp:BoundColumn DataField="Remark" HeaderText="备注" SortExpression="Remark" />
<asp:BoundColumn HeaderText="总数量" />
<asp:BoundColumn HeaderText="已入数量" />
<asp:HyperLinkColumn Text="入库" DataNavigateUrlField="Id" DataNavigateUrlFormatString="MaterielRTIn.aspx?ID={0}" />
<asp:ButtonColumn CommandName="Edit" Text="编辑" CausesValidation="False" />
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton runat="server" CommandName="Delete" Text="删除" CausesValidation="False" OnClientClick="return Delete();" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
