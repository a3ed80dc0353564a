<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.LineDetail" %>
<%@ Register TagPrefix="uc1" TagName="Line_C" Src="~/Controls/Line_C.ascx" %>
<html>
<head><title>生产线别资料</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table class="Table_General" width="100%">
<tr><td align="center"><asp:Label id="lblCompanyName" runat="server" Font-Bold="True" /></td></tr>
<tr><td align="center"><asp:Label id="lblTitle" runat="server" Text="生产线别资料" Font-Bold="True" /></td></tr>
<tr><td>
<asp:DataList id="DataList1" runat="server" Width="100%">
<ItemTemplate><uc1:Line_C id="Line_C1" runat="server" /><hr /></ItemTemplate>
</asp:DataList>
</td></tr>
</table>
</form>
</body>
</html>
