<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.MaterielCatWeb" %>
<html>
<head><title>物料目录</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="物料目录维护" Font-Bold="True" />
<table class="Table_General">
<tr style="display:none"><td colspan="4"><asp:TextBox id="txtId" runat="server" /></td></tr>
<tr>
<td><asp:Label id="lblName" runat="server" Text="目录名称" /></td>
<td><asp:TextBox id="txtName" runat="server" />
<asp:RequiredFieldValidator id="Requiredfieldvalidator1" runat="server" ValidationGroup="Save" ControlToValidate="txtName" ErrorMessage="请输入目录名称" Display="Dynamic">*</asp:RequiredFieldValidator></td>
<td><asp:Label id="Label3" runat="server" Text="是否有效" /></td>
<td><asp:CheckBox id="chkFlag" runat="server" Text="有效" /></td>
</tr>
<tr><td colspan="4">
<asp:Button id="btnAdd" runat="server" ValidationGroup="Save" Text="新增" />
<asp:Button id="btnUpdate" runat="server" ValidationGroup="Save" Text="更新" />
<asp:Button id="btnDelete" runat="server" Text="删除" CausesValidation="False" />
<asp:Button id="btnContinue" runat="server" Text="继续新增" CausesValidation="False" />
</td></tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:ValidationSummary id="ErrorSummary" runat="server" ValidationGroup="Save" />
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" DataKeyField="Id" AllowPaging="True" AllowSorting="True">
<HeaderStyle CssClass="GridHeader" />
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:ButtonColumn CommandName="Edit" Text="编辑" CausesValidation="False" />
<asp:BoundColumn DataField="Id" HeaderText="目录标识" SortExpression="Id" />
<asp:BoundColumn DataField="Name" HeaderText="目录名称" SortExpression="Name" />
<asp:BoundColumn DataField="Flag" HeaderText="有效" SortExpression="Flag" />
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton runat="server" CommandName="Delete" Text="删除" CausesValidation="False" OnClientClick="return Delete();" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
