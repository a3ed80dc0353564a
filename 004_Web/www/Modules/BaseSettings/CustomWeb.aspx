<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.CustomWeb" %>
<html>
<head><title>客户资料</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="客户资料维护" Font-Bold="True" />
<table class="Table_General">
<tr style="display:none"><td colspan="4"><asp:TextBox id="txtId" runat="server" /><asp:TextBox id="txtCodeHide" runat="server" /></td></tr>
<tr>
<td><asp:Label id="lblCode" runat="server" Text="客户编号" /></td>
<td><asp:TextBox id="txtCode" runat="server" />
<asp:RequiredFieldValidator id="reqId" runat="server" ValidationGroup="Save" ControlToValidate="txtCode" ErrorMessage="请输入客户编号" Display="Dynamic">*</asp:RequiredFieldValidator></td>
<td><asp:Label id="lblName" runat="server" Text="客户名称" /></td>
<td><asp:TextBox id="txtName" runat="server" />
<asp:RequiredFieldValidator id="Requiredfieldvalidator1" runat="server" ValidationGroup="Save" ControlToValidate="txtName" ErrorMessage="请输入客户名称" Display="Dynamic">*</asp:RequiredFieldValidator></td>
</tr>
<tr>
<td><asp:Label id="Label1" runat="server" Text="联系人" /></td>
<td><asp:TextBox id="txtLinkMan" runat="server" /></td>
<td><asp:Label id="lblPhone" runat="server" Text="联系电话" /></td>
<td><asp:TextBox id="txtTel" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label2" runat="server" Text="客户地址" /></td>
<td colspan="3"><asp:TextBox id="txtAddress" runat="server" TextMode="MultiLine" Rows="3" Columns="60" /></td>
</tr>
<tr>
<td><asp:Label id="Label3" runat="server" Text="是否有效" /></td>
<td colspan="3"><asp:CheckBox id="chkFlag" runat="server" Text="有效" /></td>
</tr>
<tr>
<td><asp:Label id="Label4" runat="server" Text="录入人" /></td>
<td><asp:Label id="lblInsertOperater" runat="server" /></td>
<td><asp:Label id="Label5" runat="server" Text="录入时间" /></td>
<td><asp:Label id="lblInsertDate" runat="server" /></td>
</tr>
<tr><td colspan="4">
<asp:Button id="btnAdd" runat="server" ValidationGroup="Save" Text="新增" />
<asp:Button id="btnUpdate" runat="server" ValidationGroup="Save" Text="更新" />
<asp:Button id="btnDelete" runat="server" Text="删除" CausesValidation="False" />
<asp:Button id="btnContinue" runat="server" Text="继续新增" CausesValidation="False" />
<asp:Button id="btnList" runat="server" Text="打印客户资料" CausesValidation="False" />
</td></tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:ValidationSummary id="ErrorSummary" runat="server" ValidationGroup="Save" />
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" DataKeyField="Id" AllowPaging="True" AllowSorting="True">
<HeaderStyle CssClass="GridHeader" />
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:ButtonColumn CommandName="Edit" Text="编辑" CausesValidation="False" />
<asp:BoundColumn DataField="Code" HeaderText="客户编号" SortExpression="Code" />
<asp:BoundColumn DataField="Name" HeaderText="客户名称" SortExpression="Name" />
<asp:BoundColumn DataField="LinkMan" HeaderText="联系人" SortExpression="LinkMan" />
<asp:BoundColumn DataField="Telephone" HeaderText="联系电话" SortExpression="Telephone" />
<asp:BoundColumn DataField="Address" HeaderText="客户地址" SortExpression="Address" />
<asp:BoundColumn DataField="Flag" HeaderText="有效" SortExpression="Flag" />
<asp:BoundColumn DataField="InsertOperater" HeaderText="录入人" SortExpression="InsertOperater" />
<asp:BoundColumn DataField="InsertDate" HeaderText="录入时间" SortExpression="InsertDate" />
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton runat="server" CommandName="Delete" Text="删除" CausesValidation="False" OnClientClick="return Delete();" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
