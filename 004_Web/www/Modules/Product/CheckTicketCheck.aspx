<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.CheckTicketCheck" %>
<%@ Register TagPrefix="uc1" TagName="CheckTicket_C" Src="~/Controls/CheckTicket_C.ascx" %>
<html>
<head><title>送检单检验</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="送检单检验" Font-Bold="True" />
<uc1:CheckTicket_C id="CheckTicket_C1" runat="server" />
<table class="Table_General" width="100%">
<tr><td>第一次检验</td><td><asp:Label id="lblCheckValue1" runat="server" /></td><td>检验人</td><td><asp:Label id="lblCheckOperater1" runat="server" /></td></tr>
<tr><td>第二次检验</td><td><asp:Label id="lblCheckValue2" runat="server" /></td><td>检验人</td><td><asp:Label id="lblCheckOperater2" runat="server" /></td></tr>
<tr><td>第三次检验</td><td><asp:Label id="lblCheckValue3" runat="server" /></td><td>检验人</td><td><asp:Label id="lblCheckOperater3" runat="server" /></td></tr>
<tr><td colspan="4">
<asp:Button id="btnPass" runat="server" Text="合格" />
<asp:Button id="btnReject" runat="server" Text="不合格" />
<asp:Button id="btnGoBack" runat="server" Text="返回" CausesValidation="False" />
</td></tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
</form>
</body>
</html>
