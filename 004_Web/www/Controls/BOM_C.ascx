<%@ Control Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.Controls.BOM_C" %>
<table class="Table_General" width="100%">
<tr>
<td><asp:Label id="Label1" runat="server" Text="成品编号" /></td>
<td><asp:Label id="lblCode" runat="server" /></td>
<td><asp:Label id="Label2" runat="server" Text="成品名称" /></td>
<td><asp:Label id="lblName" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label3" runat="server" Text="加工成本" /></td>
<td><asp:Label id="lblCost" runat="server" /></td>
<td><asp:Label id="Label4" runat="server" Text="加工价格" /></td>
<td><asp:Label id="lblPrice" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label7" runat="server" Text="备注" /></td>
<td colspan="3"><asp:Label id="lblRemark" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label5" runat="server" Text="录入人" /></td>
<td><asp:Label id="lblInsertOperater" runat="server" /></td>
<td><asp:Label id="Label6" runat="server" Text="录入时间" /></td>
<td><asp:Label id="lblInsertDate" runat="server" /></td>
</tr>
</table>
