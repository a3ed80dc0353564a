<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.Demo" %>
<html>
<head><title>系统激活</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table class="Table_General">
<tr><td colspan="2"><asp:Label id="lblTitle" runat="server" Text="系统激活" Font-Bold="True" /></td></tr>
<tr><td><asp:Label id="lblCode" runat="server" Text="本机标识码" /></td><td><asp:TextBox id="txtCode" runat="server" ReadOnly="True" Width="260px" /></td></tr>
<tr><td><asp:Label id="Label1" runat="server" Text="激活码" /></td><td><asp:TextBox id="txtActive" runat="server" Width="260px" />
<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtActive" ErrorMessage="请输入激活码" Display="None" /></td></tr>
<tr><td colspan="2"><asp:Button id="btnActive" runat="server" Text="激活" />
<asp:Button id="btnDemo" runat="server" Text="试用30天" CausesValidation="False" /></td></tr>
<tr><td colspan="2"><asp:Label id="Label3" runat="server" Text="请把本机标识码告诉版权所有者以获取激活码,或先试用30天。" /></td></tr>
<tr><td colspan="2"><asp:Label id="lblExpire" runat="server" CssClass="Alert" /> <asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:ValidationSummary id="ErrorSummary" runat="server" /></td></tr>
</table>
</form>
</body>
</html>
