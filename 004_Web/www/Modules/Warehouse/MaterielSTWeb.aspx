<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.MaterielSTWeb" %>
<%@ Register TagPrefix="uc1" TagName="DateBegToEnd" Src="~/Controls/DateBegToEnd.ascx" %>
<html>
<head><title>生产领料</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="生产领料" Font-Bold="True" />
<table class="Table_General">
<tr>
<td>指令号</td>
<td><asp:TextBox id="txtSerialNO" runat="server" /></td>
<td>产品编码</td>
<td><asp:TextBox id="txtBOMCode" runat="server" /></td>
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
<td><asp:DropDownList id="ddlOrderTicketFlag" runat="server">
<asp:ListItem Value="*">所有</asp:ListItem>
<asp:ListItem Value="Y" Selected="True">未领料</asp:ListItem>
<asp:ListItem Value="T">领料生产中</asp:ListItem>
<asp:ListItem Value="B">部分送检</asp:ListItem>
<asp:ListItem Value="C">全部送检</asp:ListItem>
<asp:ListItem Value="O">生产完成</asp:ListItem>
<asp:ListItem Value="A">指令结束</asp:ListItem>
<asp:ListItem Value="N">取消作废</asp:ListItem>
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
<asp:BoundColumn DataField="SerialNO" HeaderText="指令号" SortExpression="SerialNO" />
<asp:BoundColumn DataField="LineId" HeaderText="线别" SortExpression="LineId" />
<asp:BoundColumn DataField="FromDate" HeaderText="开始日期" SortExpression="FromDate" DataFormatString="{0:d}" />
<asp:BoundColumn DataField="EndDate" HeaderText="结束日期" SortExpression="EndDate" DataFormatString="{0:d}" />
<asp:BoundColumn DataField="InsertDate" HeaderText="录入时间" SortExpression="InsertDate" />
<asp:BoundColumn DataField="Flag" HeaderText="状态" SortExpression="Flag" />
<asp:HyperLinkColumn Text="领料" DataNavigateUrlField="Id" DataNavigateUrlFormatString="MaterielSTOut.aspx?ID={0}" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
