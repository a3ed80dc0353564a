<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.OverTakeStat" %>
<html>
<head><title>超领统计</title></head>
<body>
<form id="Form1" method="post" runat="server">
<b>超领统计</b>
<table class="Table_General">
<tr>
<td>生产线</td>
<td><asp:DropDownList id="ddlLineId" runat="server" /></td>
</tr>
<tr>
<td>起始日期</td>
<td><asp:DropDownList id="drpYear" runat="server" AutoPostBack="True" />年<asp:DropDownList id="drpMonth" runat="server" AutoPostBack="True" />月<asp:DropDownList id="drpDay" runat="server" />日</td>
</tr>
<tr>
<td>终止日期</td>
<td><asp:DropDownList id="drpEYear" runat="server" AutoPostBack="True" />年<asp:DropDownList id="drpEMonth" runat="server" AutoPostBack="True" />月<asp:DropDownList id="drpEDay" runat="server" />日</td>
</tr>
<tr><td colspan="2"><asp:Button id="Button1" runat="server" Text="统计" /></td></tr>
</table>
</form>
</body>
</html>
