<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.ProductLocationMod" %>
<%@ Register TagPrefix="uc1" TagName="BOM_C" Src="~/Controls/BOM_C.ascx" %>
<html>
<head><title>成品库位</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="成品存放库位维护" Font-Bold="True" />
<uc1:BOM_C id="BOM_C1" runat="server" />
<asp:Button id="btnAdd" runat="server" Text="新增库位" CausesValidation="False" />
<asp:Button id="Button3" runat="server" Text="返回" CausesValidation="False" />
<table id="tableLocation" runat="server" class="Table_General">
<tr style="display:none"><td colspan="2"><asp:TextBox id="txtId" runat="server" /></td></tr>
<tr>
<td><asp:Label id="Label2" runat="server" Text="成品仓库" /></td>
<td><asp:DropDownList id="ddlWare" runat="server" AutoPostBack="True" /></td>
</tr>
<tr>
<td><asp:Label id="Label3" runat="server" Text="库位" /></td>
<td><asp:DropDownList id="ddlLoc" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label4" runat="server" Text="顺序" /></td>
<td><asp:TextBox id="txtOrder" runat="server" />
<asp:RangeValidator id="RangeValidator1" runat="server" ControlToValidate="txtOrder" Type="Integer" MinimumValue="1" MaximumValue="9999" ErrorMessage="顺序必须是不小于1的整数" Display="Dynamic">*</asp:RangeValidator></td>
</tr>
<tr><td colspan="2">
<asp:Button id="Button1" runat="server" Text="保存" />
<asp:Button id="Button2" runat="server" Text="取消" CausesValidation="False" />
</td></tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:ValidationSummary id="ErrorSummary" runat="server" />
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" DataKeyField="Id" AllowSorting="True">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:ButtonColumn CommandName="Edit" Text="编辑" CausesValidation="False" />
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton runat="server" CommandName="Delete" Text="删除" CausesValidation="False" OnClientClick="return Delete();" /></ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="Order" HeaderText="顺序" SortExpression="Order" />
<asp:BoundColumn DataField="LocationId" HeaderText="库位" SortExpression="LocationId" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
