<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.DeliverTicketOut" %>
<%@ Register TagPrefix="uc1" TagName="DeliverTicket_C" Src="~/Controls/DeliverTicket_C.ascx" %>
<html>
<head><title>送货出库</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="送货单出库" Font-Bold="True" />
<uc1:DeliverTicket_C id="DeliverTicket_C1" runat="server" />
<table id="tableBOM" runat="server" class="Table_General">
<tr><td>
<asp:Button id="btnOut" runat="server" Text="出库" />
<asp:Button id="Button1" runat="server" Text="返回" CausesValidation="False" />
</td></tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
</form>
</body>
</html>
