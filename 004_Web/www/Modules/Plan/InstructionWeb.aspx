<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.InstructionWeb" %>
<%@ Register TagPrefix="uc1" TagName="DateBegToEnd" Src="~/Controls/DateBegToEnd.ascx" %>
<html>
<head><title>生产指令</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="生产指令管理" Font-Bold="True" />
<table class="Table_General">
<tr>
<td><asp:Label id="Label1" runat="server" Text="指令单号" /></td>
<td><asp:TextBox id="txtSerialNO" runat="server" /></td>
<td>成品编号</td>
<td><asp:TextBox id="txtBOMCode" runat="server" /></td>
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
<td><asp:DropDownList id="ddlOrderTicketFlag" runat="server">
<asp:ListItem Value="*" Text="所有" />
<asp:ListItem Value="Y" Text="未领料" />
<asp:ListItem Value="T" Text="领料生产中" />
<asp:ListItem Value="B" Text="部分送检" />
<asp:ListItem Value="C" Text="全部送检" />
<asp:ListItem Value="O" Text="生产完成" />
<asp:ListItem Value="A" Text="指令结束" />
<asp:ListItem Value="N" Text="取消作废" />
</asp:DropDownList>
<asp:Button id="btnSearch" runat="server" Text="查询" />
<asp:Button id="btnAdd" runat="server" Text="新增" />
<asp:Button id="btnDelAll" runat="server" Text="删除本页" /></td>
</tr>
<tr><td colspan="4"><uc1:DateBegToEnd id="DateBegToEnd1" runat="server" Visible="False" /></td></tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" DataKeyField="Id" AllowPaging="True" AllowSorting="True">
<HeaderStyle CssClass="GridHeader" />
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:ButtonColumn CommandName="Edit" Text="编辑" CausesValidation="False" />
<asp:BoundColumn DataField="SerialNO" HeaderText="指令单号" SortExpression="SerialNO" />
<asp:BoundColumn DataField="InsertDate" HeaderText="录入时间" SortExpression="InsertDate" />
<asp:BoundColumn DataField="LineId" HeaderText="生产线" SortExpression="LineId" />
<asp:BoundColumn DataField="FromDate" HeaderText="开始日期" SortExpression="FromDate" DataFormatString="{0:d}" />
<asp:BoundColumn DataField="EndDate" HeaderText="结束日期" SortExpression="EndDate" DataFormatString="{0:d}" />
<asp:BoundColumn DataField="CompleteDate" HeaderText="完成日期" SortExpression="CompleteDate" DataFormatString="{0:d}" />
<asp:BoundColumn DataField="Flag" HeaderText="状态" SortExpression="Flag" />
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton runat="server" CommandName="Delete" Text="删除" CausesValidation="False" OnClientClick="return Delete();" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
