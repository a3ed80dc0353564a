<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.MaterielRTMod" %>
<html>
<head><title>修改入库单</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="修改物料入库单" Font-Bold="True" />
<table id="tableMod" runat="server" class="Table_General">
<tr style="display:none"><td colspan="4"><asp:TextBox id="txtCodeHide" runat="server" /></td></tr>
<tr>
<td>入库单标识</td>
<td colspan="3"><asp:TextBox id="txtId" runat="server" ReadOnly="True" /></td>
</tr>
<tr>
<td><asp:Label id="lblCode" runat="server" Text="入库单号" /></td>
<td><asp:TextBox id="txtCode" runat="server" />
<asp:RequiredFieldValidator id="reqId" runat="server" ControlToValidate="txtCode" ErrorMessage="请输入入库单号" Display="Dynamic">*</asp:RequiredFieldValidator></td>
<td><asp:Label id="Label1" runat="server" Text="客户" /></td>
<td><asp:DropDownList id="ddlCustom" runat="server" />
<asp:RequiredFieldValidator id="ReqPWD" runat="server" ControlToValidate="ddlCustom" ErrorMessage="请选择客户" Display="Dynamic">*</asp:RequiredFieldValidator></td>
</tr>
<tr>
<td><asp:Label id="Label2" runat="server" Text="订单" /></td>
<td colspan="3"><asp:DropDownList id="ddlOrderHead" runat="server" /></td>
</tr>
</table>
<table class="Table_General">
<tr>
<td><asp:Label id="Label9" runat="server" Text="备注" /></td>
<td colspan="3"><asp:TextBox id="txtRemark" runat="server" TextMode="MultiLine" Rows="3" Columns="60" /></td>
</tr>
<tr>
<td><asp:Label id="Label4" runat="server" Text="录入人" /></td>
<td><asp:Label id="lblInsertOperater" runat="server" /></td>
<td><asp:Label id="Label5" runat="server" Text="录入时间" /></td>
<td><asp:Label id="lblInsertDate" runat="server" /></td>
</tr>
<tr><td colspan="4">
<asp:Button id="btnAdd" runat="server" Text="保存修改" />
<asp:Button id="btnGoBack" runat="server" Text="返回" CausesValidation="False" />
</td></tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:ValidationSummary id="ErrorSummary" runat="server" />
<p><asp:Label id="Label7" runat="server" Text="入库物料" Font-Bold="True" />
<asp:Button id="Button1" runat="server" Text="添加物料" CausesValidation="False" /></p>
<table id="tableMateriel" runat="server" class="Table_General">
<tr>
<td><asp:Label id="Label3" runat="server" Text="物料类别" /></td>
<td><asp:DropDownList id="ddlMaterielCatalog" runat="server" AutoPostBack="True" /></td>
<td><asp:Label id="Label6" runat="server" Text="物料" /></td>
<td><asp:DropDownList id="ddlMateriel" runat="server" AutoPostBack="True" />
<asp:RequiredFieldValidator id="Requiredfieldvalidator3" runat="server" ControlToValidate="ddlMateriel" InitialValue="" ErrorMessage="请选择物料" Display="Dynamic" ValidationGroup="Materiel">*</asp:RequiredFieldValidator></td>
</tr>
<tr>
<td><asp:Label id="Label8" runat="server" Text="当前库存" /></td>
<td><asp:Label id="txtCurQuantity" runat="server" /></td>
<td><asp:Label id="Label10" runat="server" Text="当前单位成本" /></td>
<td><asp:Label id="txtCurCost" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label11" runat="server" Text="数量" /></td>
<td><asp:TextBox id="txtQuantity" runat="server" />
<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtQuantity" ErrorMessage="请输入数量" Display="Dynamic" ValidationGroup="Materiel">*</asp:RequiredFieldValidator>
<asp:RangeValidator id="RangeValidator1" runat="server" ControlToValidate="txtQuantity" Type="Double" MinimumValue="0" MaximumValue="999999999" ErrorMessage="数量必须是数字" Display="Dynamic" ValidationGroup="Materiel">*</asp:RangeValidator></td>
<td><asp:Label id="Label12" runat="server" Text="单位成本" /></td>
<td><asp:TextBox id="txtCost" runat="server" />
<asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="txtCost" ErrorMessage="请输入单位成本" Display="Dynamic" ValidationGroup="Materiel">*</asp:RequiredFieldValidator>
<asp:RangeValidator id="RangeValidator2" runat="server" ControlToValidate="txtCost" Type="Double" MinimumValue="0" MaximumValue="999999999" ErrorMessage="单位成本必须是数字" Display="Dynamic" ValidationGroup="Materiel">*</asp:RangeValidator></td>
</tr>
<tr><td colspan="4">
<asp:Button id="btnMaterielAdd" runat="server" Text="加入" ValidationGroup="Materiel" />
<asp:Button id="btnMaterielMod" runat="server" Text="修改" ValidationGroup="Materiel" />
<asp:Button id="btnContinue" runat="server" Text="继续添加" CausesValidation="False" />
<asp:Button id="Button3" runat="server" Text="关闭" CausesValidation="False" />
</td></tr>
</table>
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" DataKeyField="MaterielId">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:ButtonColumn CommandName="Edit" Text="编辑" CausesValidation="False" />
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton runat="server" CommandName="Delete" Text="删除" CausesValidation="False" OnClientClick="return Delete();" /></ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="MaterielId" HeaderText="物料编码" />
<asp:BoundColumn DataField="ReferenceQuantity" HeaderText="数量" />
<asp:BoundColumn DataField="UnitCost" HeaderText="单位成本" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
