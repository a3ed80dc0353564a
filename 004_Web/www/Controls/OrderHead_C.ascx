<%@ Control Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.Controls.OrderHead_C" %>
<table class="Table_General">
<tr>
<td><asp:Label id="Label1" runat="server" Text="定单号" /></td>
<td><asp:Label id="lblOrderHeadCode" runat="server" /></td>
<td><asp:Label id="Label2" runat="server" Text="客户" /></td>
<td><asp:Label id="lblCustomCode" runat="server" /></td>
<td><asp:Label id="Label3" runat="server" Text="状态" /></td>
<td><asp:Label id="lblFlag" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label4" runat="server" Text="录入人" /></td>
<td><asp:Label id="lblInsertOperater" runat="server" /></td>
<td><asp:Label id="Label5" runat="server" Text="录入时间" /></td>
<td><asp:Label id="lblInsertDate" runat="server" /></td>
<td><asp:Label id="Label6" runat="server" Text="备注" /></td>
<td><asp:Label id="lblRemark" runat="server" /></td>
</tr>
</table>
