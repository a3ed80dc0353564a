<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.UserDetail" %>
<html>
<head><title>系统用户列表</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="系统用户列表" Font-Bold="True" />
<asp:DataList id="DataList1" runat="server" Width="100%">
<ItemTemplate>
<div style="page-break-after:always">
第<%# DataBinder.Eval(Container.DataItem, "Page") %>页
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" AllowPaging="True">
<HeaderStyle CssClass="GridHeader" />
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="Id" HeaderText="用户名" />
<asp:BoundColumn DataField="Name" HeaderText="姓名" />
<asp:BoundColumn DataField="Telephone" HeaderText="电话" />
<asp:BoundColumn DataField="IsSuper" HeaderText="超级管理员" />
<asp:BoundColumn DataField="Flag" HeaderText="有效" />
<asp:BoundColumn DataField="InsertOperater" HeaderText="录入人" />
<asp:BoundColumn DataField="InsertDate" HeaderText="录入时间" />
</Columns>
</asp:DataGrid>
</div>
</ItemTemplate>
</asp:DataList>
</form>
</body>
</html>
