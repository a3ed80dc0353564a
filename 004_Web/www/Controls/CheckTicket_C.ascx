<%@ Control Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.Controls.CheckTicket_C" %>
<table class="Table_General" width="100%">
<tr>
<td><asp:Label id="Label1" runat="server" Text="送检单号" /></td>
<td><asp:Label id="lblCode" runat="server" /></td>
<td><asp:Label id="Label7" runat="server" Text="生产线" /></td>
<td><asp:Label id="lblLine" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label8" runat="server" Text="生产指令" /></td>
<td><asp:Label id="lblInstruction" runat="server" /></td>
<td><asp:Label id="Label9" runat="server" Text="订单" /></td>
<td><asp:Label id="lblOrderHead" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label2" runat="server" Text="成品编号" /></td>
<td><asp:Label id="lblProduct" runat="server" /></td>
<td><asp:Label id="Label10" runat="server" Text="送检数量" /></td>
<td><asp:Label id="lblQuantity" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label11" runat="server" Text="包装" /></td>
<td colspan="3"><asp:Label id="lblBao" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label12" runat="server" Text="检验结果" /></td>
<td><asp:Label id="lblCheck" runat="server" /></td>
<td><asp:Label id="Label13" runat="server" Text="检验人" /></td>
<td><asp:Label id="lblCheckDate" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label3" runat="server" Text="状态" /></td>
<td colspan="3"><asp:Label id="lblFlag" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label4" runat="server" Text="录入人" /></td>
<td><asp:Label id="lblInsertOperater" runat="server" /></td>
<td><asp:Label id="Label5" runat="server" Text="录入时间" /></td>
<td><asp:Label id="lblInsertDate" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label6" runat="server" Text="备注" /></td>
<td colspan="3"><asp:Label id="lblRemark" runat="server" /></td>
</tr>
</table>
