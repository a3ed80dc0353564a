<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.OverTakeStatDetail" %>
<%@ Register TagPrefix="uc1" TagName="OverTakeStat_C" Src="~/Controls/OverTakeStat_C.ascx" %>
<html>
<head><title>超领统计表</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table class="Table_General" width="100%">
<tr><td align="center" colspan="2"><asp:Label id="lblCompanyName" runat="server" Font-Bold="True" /></td></tr>
<tr><td align="center" colspan="2"><asp:Label id="lblTitle" runat="server" Text="超领统计表" Font-Bold="True" /></td></tr>
<tr>
<td><asp:Label id="lblDate" runat="server" Text="统计期间：" /></td>
<td><asp:Label id="lblLine" runat="server" Text="生产线：" /></td>
</tr>
<tr><td colspan="2">
<asp:DataList id="DataList1" runat="server" DataKeyField="LineId" Width="100%">
<ItemTemplate><uc1:OverTakeStat_C id="OverTakeStat_C1" runat="server" /></ItemTemplate>
</asp:DataList>
</td></tr>
<tr><td colspan="2"><asp:Label id="Label2" runat="server" Text="金额合计：" /><asp:Label id="lblTotal" runat="server" /></td></tr>
<tr>
<td><asp:Label id="Label3" runat="server" Text="制表人：" /><asp:Label id="lblOperater" runat="server" /></td>
<td><asp:Label id="Label1" runat="server" Text="制表时间：" /><asp:Label id="lblDateTime" runat="server" /></td>
</tr>
</table>
</form>
</body>
</html>
