<%@ Control Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.Controls.ReturnTicket_C" %>
<table class="Table_General" width="100%">
<tr>
<td><asp:Label id="Label1" runat="server" Text="退料单号" /></td>
<td><asp:Label id="lblCode" runat="server" /></td>
<td><asp:Label id="Label7" runat="server" Text="生产线" /></td>
<td><asp:Label id="lblLine" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label3" runat="server" Text="状态" /></td>
<td><asp:Label id="lblFlag" runat="server" /></td>
<td><asp:Label id="Label6" runat="server" Text="入库日期" /></td>
<td><asp:Label id="lblReturnDate" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label4" runat="server" Text="录入人" /></td>
<td><asp:Label id="lblInsertOperater" runat="server" /></td>
<td><asp:Label id="Label5" runat="server" Text="录入时间" /></td>
<td><asp:Label id="lblInsertDate" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label2" runat="server" Text="备注" /></td>
<td colspan="3"><asp:Label id="lblRemark" runat="server" /></td>
</tr>
</table>
