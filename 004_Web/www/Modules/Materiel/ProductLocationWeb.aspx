<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.ProductLocationWeb" %>
<html>
<head><title>成品库位</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="成品存放库位维护" Font-Bold="True" />
<table class="Table_General">
<tr>
<td>成品编号</td>
<td><asp:TextBox id="txtCode" runat="server" /></td>
<td>成品名称</td>
<td><asp:TextBox id="txtName" runat="server" /></td>
<td><asp:Button id="btnSearch" runat="server" Text="查询" /></td>
</tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" DataKeyField="Id" AllowPaging="True" AllowSorting="True">
<HeaderStyle CssClass="GridHeader" />
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:BoundColumn DataField="Code" HeaderText="成品编号" SortExpression="Code" />
<asp:BoundColumn DataField="Name" HeaderText="成品名称" SortExpression="Name" />
<asp:BoundColumn DataField="Id" HeaderText="存放库位" />
<asp:ButtonColumn CommandName="Edit" Text="库位维护" CausesValidation="False" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
