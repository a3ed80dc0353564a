<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.ProductInOutSearch" %>
<%@ Register TagPrefix="uc1" TagName="DateBegToEnd" Src="~/Controls/DateBegToEnd.ascx" %>
<html>
<head><title>成品进出查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="成品进出查询" Font-Bold="True" />
<table class="Table_General">
<tr>
<td><asp:Label id="lblTransType" runat="server" Text="交易类型：" /></td>
<td><asp:DropDownList id="ddlTransType" runat="server" AutoPostBack="True" /></td>
<td><asp:Label id="lblReference" runat="server" Text="单号：" /></td>
<td><asp:TextBox id="txtReference" runat="server" /></td>
<td>成品编号：</td>
<td><asp:TextBox id="txtProductCode" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label1" runat="server" Text="交易时间：" /></td>
<td><asp:DropDownList id="txtLastUpdate" runat="server" AutoPostBack="True">
<asp:ListItem Value="" Text="所有" />
<asp:ListItem Value="T" Text="今天" />
<asp:ListItem Value="W" Text="最近一周" />
<asp:ListItem Value="M" Text="最近一月" />
<asp:ListItem Value="Y" Text="最近一年" />
<asp:ListItem Value="L" Text="指定时间" />
</asp:DropDownList></td>
<td><asp:Label id="lblCustom" runat="server" Text="客户：" /></td>
<td><asp:DropDownList id="ddlCustom" runat="server" /></td>
<td>操作人：</td>
<td><asp:DropDownList id="ddlUser" runat="server" />
<asp:Button id="btnSearch" runat="server" Text="查询" /></td>
</tr>
<tr><td colspan="6"><uc1:DateBegToEnd id="DateBegToEnd1" runat="server" Visible="False" /></td></tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:BoundColumn DataField="TransType" HeaderText="交易类型" />
<asp:BoundColumn DataField="Reference" HeaderText="单号" />
<asp:BoundColumn DataField="CustomId" HeaderText="客户" />
<asp:BoundColumn DataField="Product" HeaderText="成品编号" />
<asp:BoundColumn DataField="Quantity" HeaderText="数量" />
<asp:BoundColumn DataField="InsertDate" HeaderText="交易时间" />
<asp:BoundColumn DataField="InsertOperater" HeaderText="操作人" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
