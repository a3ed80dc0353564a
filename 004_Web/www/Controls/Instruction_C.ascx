<%@ Control Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.Controls.Instruction_C" %>
<table class="Table_General">
<tr>
<td><asp:Label id="Label1" runat="server" Text="指令单号" /></td>
<td><asp:Label id="lblSerialNO" runat="server" /></td>
<td><asp:Label id="Label2" runat="server" Text="生产线" /></td>
<td><asp:Label id="lblLine" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label7" runat="server" Text="开始日期" /></td>
<td><asp:Label id="lblFromDate" runat="server" /></td>
<td><asp:Label id="Label8" runat="server" Text="结束日期" /></td>
<td><asp:Label id="lblEndDate" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label3" runat="server" Text="状态" /></td>
<td><asp:Label id="lblFlag" runat="server" /></td>
<td><asp:Label id="lblComplete" runat="server" Text="完成日期" /></td>
<td><asp:Label id="lblCompleteDate" runat="server" /></td>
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
