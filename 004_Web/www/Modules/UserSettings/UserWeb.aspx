<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.UserWeb" %>
<html>
<head><title>用户管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="系统用户维护" Font-Bold="True" />
<table class="Table_General">
<tr>
<td>用户名</td><td><asp:TextBox id="txtId" runat="server" /></td>
<td>姓名</td><td><asp:TextBox id="txtName" runat="server" /></td>
<td><asp:CheckBox id="chkIsSuper" runat="server" Text="超级管理员" /></td>
<td><asp:CheckBox id="chkFlag" runat="server" Text="有效" /></td>
</tr>
<tr><td colspan="6">
<asp:Button id="btnSearch" runat="server" Text="查询" />
<asp:Button id="btnAdd" runat="server" Text="新增" />
<asp:Button id="btnDelAll" runat="server" Text="删除本页" />
<asp:Button id="btnList" runat="server" Text="打印列表" />
</td></tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" DataKeyField="Id" AllowPaging="True" AllowSorting="True">
<HeaderStyle CssClass="GridHeader" />
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:ButtonColumn CommandName="Edit" Text="编辑" CausesValidation="False" />
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton runat="server" CommandName="Delete" Text="删除" CausesValidation="False" OnClientClick="return Delete();" /></ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="Id" HeaderText="用户名" SortExpression="Id" />
<asp:BoundColumn DataField="Name" HeaderText="姓名" SortExpression="Name" />
<asp:BoundColumn DataField="Telephone" HeaderText="电话" SortExpression="Telephone" />
<asp:BoundColumn DataField="IsSuper" HeaderText="超级管理员" SortExpression="IsSuper" />
<asp:BoundColumn DataField="Flag" HeaderText="有效" SortExpression="Flag" />
<asp:BoundColumn DataField="InsertOperater" HeaderText="录入人" SortExpression="InsertOperater" />
<asp:BoundColumn DataField="InsertDate" HeaderText="录入时间" SortExpression="InsertDate" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
