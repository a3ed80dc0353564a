<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.Inventory2Detail" %>
<%@ Register TagPrefix="uc1" TagName="InventoryLake_C" Src="~/Controls/InventoryLake_C.ascx" %>
<html>
<head><title>缺料表</title></head>
<body>
<form id="Form1" method="post" runat="server">
<p align="center"><asp:Label id="lblCompanyName" runat="server" Font-Bold="True" /><br>
<asp:Label id="lblTitle" runat="server" Text="物料缺料表" Font-Bold="True" /></p>
<table class="Table_General" width="100%">
<tr>
<td><asp:Label id="Label1" runat="server" Text="打印时间：" /><asp:Label id="lblDateTime" runat="server" /></td>
<td><asp:Label id="Label3" runat="server" Text="操作员：" /><asp:Label id="lblOperater" runat="server" /></td>
</tr>
</table>
<asp:DataList id="DataList1" runat="server" DataKeyField="MaterielID" Width="100%">
<ItemTemplate><uc1:InventoryLake_C id="InventoryLake_C1" runat="server" /><hr></ItemTemplate>
</asp:DataList>
</form>
</body>
</html>
