<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.CustomDetail" %>
<%@ Register TagPrefix="uc1" TagName="Custom_C" Src="~/Controls/Custom_C.ascx" %>
<html>
<head><title>客户资料</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table class="Table_General" width="100%">
<tr><td align="center"><asp:Label id="lblCompanyName" runat="server" Font-Bold="True" /></td></tr>
<tr><td align="center"><asp:Label id="lblTitle" runat="server" Text="客户资料" Font-Bold="True" /></td></tr>
<tr><td>
<asp:DataList id="DataList1" runat="server" Width="100%">
<ItemTemplate><uc1:Custom_C id="Custom_C1" runat="server" /><hr /></ItemTemplate>
</asp:DataList>
</td></tr>
</table>
</form>
</body>
</html>
