<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.BOMWeb" %>
<html>
<head><title>产品BOM</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="产品BOM维护" Font-Bold="True" />
<table class="Table_General">
<tr>
<td>成品编号</td>
<td><asp:TextBox id="txtBOMCode" runat="server" /></td>
<td>成品名称</td>
<td><asp:TextBox id="txtBOMName" runat="server" /></td>
<td><asp:Button id="btnSearch" runat="server" Text="查询" />
<asp:Button id="btnAdd" runat="server" Text="新增" />
<asp:Button id="btnDelAll" runat="server" Text="删除本页" /></td>
</tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" DataKeyField="Id" AllowPaging="True" AllowSorting="True">
<HeaderStyle CssClass="GridHeader" />
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:ButtonColumn CommandName="Edit" Text="编辑" CausesValidation="False" />
<asp:BoundColumn DataField="Code" HeaderText="成品编号" SortExpression="Code" />
<asp:BoundColumn DataField="Name" HeaderText="成品名称" SortExpression="Name" />
<asp:BoundColumn DataField="JGCost" HeaderText="加工成本" SortExpression="JGCost" />
<asp:BoundColumn DataField="JGPrice" HeaderText="加工价格" SortExpression="JGPrice" />
<asp:BoundColumn DataField="InsertOperater" HeaderText="录入人" SortExpression="InsertOperater" />
<asp:BoundColumn DataField="InsertDate" HeaderText="录入时间" SortExpression="InsertDate" />
<asp:BoundColumn DataField="Remark" HeaderText="备注" SortExpression="Remark" />
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton runat="server" CommandName="Delete" Text="删除" CausesValidation="False" OnClientClick="return Delete();" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
