<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.OrderDetail" %>
<%@ Register TagPrefix="uc1" TagName="OrderDetail_C" Src="~/Controls/OrderDetail_C.ascx" %>
<html>
<head><title>定单明细</title></head>
<body>
<form id="Form1" method="post" runat="server">
<div align="center"><asp:Label id="lblCompanyName" runat="server" Font-Bold="True" /><br />
<asp:Label id="lblTitle" runat="server" Text="定单明细" Font-Bold="True" /></div>
<table class="Table_General">
<tr>
<td><asp:Label id="Label2" runat="server" Text="定单号" /></td>
<td><asp:Label id="lblCode" runat="server" /></td>
<td><asp:Label id="Label8" runat="server" Text="状态" /></td>
<td><asp:Label id="lblFlag" runat="server" /></td>
<td><asp:Label id="Label1" runat="server" Text="录入日期" /></td>
<td><asp:Label id="lblDate" runat="server" /></td>
<td><asp:Label id="Label4" runat="server" Text="时间" /></td>
<td><asp:Label id="lblTime" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label3" runat="server" Text="录入人" /></td>
<td><asp:Label id="lblOperater" runat="server" /></td>
<td><asp:Label id="Label19" runat="server" Text="合计金额" /></td>
<td><asp:Label id="lblNetPrice" runat="server" /></td>
<td><asp:Label id="Label5" runat="server" Text="备注" /></td>
<td colspan="3"><asp:Label id="lblRemark" runat="server" /></td>
</tr>
<tr><td colspan="8"><asp:Label id="Label6" runat="server" Text="客户信息" Font-Bold="True" /></td></tr>
<tr>
<td><asp:Label id="Label7" runat="server" Text="客户" /></td>
<td><asp:Label id="lblCustomCode" runat="server" /> <asp:Label id="lblCustomName" runat="server" /></td>
<td><asp:Label id="Label16" runat="server" Text="联系人" /></td>
<td><asp:Label id="lblLinkman" runat="server" /></td>
<td><asp:Label id="Label18" runat="server" Text="电话" /></td>
<td><asp:Label id="lblPhone" runat="server" /></td>
<td><asp:Label id="Label17" runat="server" Text="地址" /></td>
<td><asp:Label id="lblAddress" runat="server" /></td>
</tr>
</table>
<asp:Label id="Label9" runat="server" Text="定单成品" Font-Bold="True" />
<a href="#" onclick="window.open('OrderDetailPrint.aspx'+location.search);return false;">打印</a>
<asp:DataList id="DataList1" runat="server" DataKeyField="Id" Width="100%">
<ItemTemplate><uc1:OrderDetail_C id="OrderDetail_C1" runat="server" /><hr /></ItemTemplate>
</asp:DataList>
</form>
</body>
</html>
