<%@ Control Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.DateBegToEnd" %>
<table id="MemberInfo" runat="server">
<tr>
<td><asp:Label id="lblBdate" runat="server" Text="起始日期" /></td>
<td><asp:DropDownList id="drpYear" runat="server" AutoPostBack="True" />年<asp:DropDownList id="drpMonth" runat="server" AutoPostBack="True" />月<asp:DropDownList id="drpDay" runat="server" />日</td>
<td><asp:Label id="lblEdate" runat="server" Text="终止日期" /></td>
<td><asp:DropDownList id="drpEYear" runat="server" AutoPostBack="True" />年<asp:DropDownList id="drpEMonth" runat="server" AutoPostBack="True" />月<asp:DropDownList id="drpEDay" runat="server" />日</td>
</tr>
</table>
