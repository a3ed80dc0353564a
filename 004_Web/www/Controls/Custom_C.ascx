<%@ Control Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.Controls.Custom_C" %>
<table class="Table_General" width="100%">
<tr>
<td><asp:Label id="Label1" runat="server" Text="客户编号" /></td>
<td><asp:Label id="lblCode" runat="server" /></td>
<td><asp:Label id="Label2" runat="server" Text="客户名称" /></td>
<td><asp:Label id="lblName" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label3" runat="server" Text="联系人" /></td>
<td><asp:Label id="lblLinkman" runat="server" /></td>
<td><asp:Label id="Label4" runat="server" Text="联系电话" /></td>
<td><asp:Label id="lblPhone" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label8" runat="server" Text="客户地址" /></td>
<td colspan="3"><asp:Label id="lblAddress" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label6" runat="server" Text="是否有效" /></td>
<td colspan="3"><asp:Label id="lblFlag" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label5" runat="server" Text="录入人" /></td>
<td><asp:Label id="lblInsertOperater" runat="server" /></td>
<td><asp:Label id="Label7" runat="server" Text="录入时间" /></td>
<td><asp:Label id="lblInsertDate" runat="server" /></td>
</tr>
</table>
