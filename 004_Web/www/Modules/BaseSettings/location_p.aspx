<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.LocationPWeb" %>
<html>
<head><title>成品库位</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="成品库位资料维护" Font-Bold="True" />
<table class="Table_General">
<tr style="display:none"><td colspan="4"><asp:TextBox id="txtId" runat="server" /><asp:TextBox id="txtCodeHide" runat="server" /></td></tr>
<tr>
<td><asp:Label id="Label1" runat="server" Text="所属仓库" /></td>
<td colspan="3"><asp:DropDownList id="ddlWarehouse" runat="server" AutoPostBack="True" />
<asp:HyperLink id="HyperLink1" runat="server" NavigateUrl="WarehousePWeb.aspx" Text="成品仓库维护" /></td>
</tr>
<tr>
<td><asp:Label id="lblCode" runat="server" Text="库位编号" /></td>
<td><asp:TextBox id="txtCode" runat="server" />
<asp:RequiredFieldValidator id="reqId" runat="server" ValidationGroup="Save" ControlToValidate="txtCode" ErrorMessage="请输入库位编号" Display="Dynamic">*</asp:RequiredFieldValidator></td>
<td><asp:Label id="lblName" runat="server" Text="库位名称" /></td>
<td><asp:TextBox id="txtName" runat="server" />
<asp:RequiredFieldValidator id="Requiredfieldvalidator1" runat="server" ValidationGroup="Save" ControlToValidate="txtName" ErrorMessage="请输入库位名称" Display="Dynamic">*</asp:RequiredFieldValidator></td>
</tr>
<tr>
<td><asp:Label id="Label2" runat="server" Text="是否有效" /></td>
<td colspan="3"><asp:CheckBox id="chkFlag" runat="server" Text="有效" /></td>
</tr>
<tr>
<td><asp:Label id="Label3" runat="server" Text="备注" /></td>
<td colspan="3"><asp:TextBox id="txtRemark" runat="server" TextMode="MultiLine" Rows="3" Columns="60" /></td>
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
</td></tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:ValidationSummary id="ErrorSummary" runat="server" ValidationGroup="Save" />
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" DataKeyField="Id" AllowPaging="True" AllowSorting="True">
<HeaderStyle CssClass="GridHeader" />
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:ButtonColumn CommandName="Edit" Text="编辑" CausesValidation="False" />
<asp:BoundColumn DataField="Code" HeaderText="库位编号" SortExpression="Code" />
<asp:BoundColumn DataField="Name" HeaderText="库位名称" SortExpression="Name" />
<asp:BoundColumn DataField="Remark" HeaderText="备注" SortExpression="Remark" />
<asp:BoundColumn DataField="WarehouseId" HeaderText="所属仓库" SortExpression="WarehouseId" />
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
