<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.MaterielModWeb" %>
<html>
<head><title>物料资料</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="物料资料维护" Font-Bold="True" />
<table id="tableMod" runat="server" class="Table_General">
<tr style="display:none"><td colspan="4"><asp:TextBox id="txtId" runat="server" /><asp:TextBox id="txtCodeHide" runat="server" /></td></tr>
<tr>
<td><asp:Label id="lblCode" runat="server" Text="物料编号" /></td>
<td><asp:TextBox id="txtCode" runat="server" />
<asp:RequiredFieldValidator id="reqId" runat="server" ControlToValidate="txtCode" ErrorMessage="请输入物料编号" Display="Dynamic">*</asp:RequiredFieldValidator></td>
<td><asp:Label id="Label6" runat="server" Text="物料种类" /></td>
<td><asp:DropDownList id="ddlMaterielCatalog" runat="server" />
<asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="ddlMaterielCatalog" ErrorMessage="请选择物料种类" Display="Dynamic">*</asp:RequiredFieldValidator></td>
</tr>
<tr>
<td><asp:Label id="Label1" runat="server" Text="规格型号" /></td>
<td><asp:TextBox id="txtSpec" runat="server" /></td>
<td><asp:Label id="lblPhone" runat="server" Text="计量单位" /></td>
<td><asp:DropDownList id="ddlUnit" runat="server" />
<asp:RequiredFieldValidator id="Requiredfieldvalidator3" runat="server" ControlToValidate="ddlUnit" ErrorMessage="请选择计量单位" Display="Dynamic">*</asp:RequiredFieldValidator></td>
</tr>
<tr>
<td><asp:Label id="Label7" runat="server" Text="成本" /></td>
<td><asp:TextBox id="txtCost" runat="server" />
<asp:RangeValidator id="RangeValidator1" runat="server" ControlToValidate="txtCost" Type="Double" MinimumValue="0" MaximumValue="999999999" ErrorMessage="成本必须是不小于0的数字" Display="Dynamic">*</asp:RangeValidator></td>
<td><asp:Label id="Label3" runat="server" Text="是否有效" /></td>
<td><asp:CheckBox id="chkFlag" runat="server" Text="有效" /></td>
</tr>
<tr>
<td><asp:Label id="Label2" runat="server" Text="默认库位" /></td>
<td colspan="3"><asp:Label id="Label8" runat="server" Text="仓库" />
<asp:DropDownList id="ddlWarehouse" runat="server" AutoPostBack="True" />
<asp:Label id="Label10" runat="server" Text="库位" />
<asp:DropDownList id="ddlLocation" runat="server" />
<asp:RequiredFieldValidator id="Requiredfieldvalidator4" runat="server" ControlToValidate="ddlLocation" ErrorMessage="请选择默认库位" Display="Dynamic">*</asp:RequiredFieldValidator></td>
</tr>
</table>
<table class="Table_General">
<tr>
<td><asp:Label id="lblName" runat="server" Text="物料描述" /></td>
<td colspan="3"><asp:TextBox id="txtDescription" runat="server" TextMode="MultiLine" Rows="3" Columns="60" />
<asp:RequiredFieldValidator id="Requiredfieldvalidator1" runat="server" ControlToValidate="txtDescription" ErrorMessage="请输入物料描述" Display="Dynamic">*</asp:RequiredFieldValidator></td>
</tr>
<tr>
<td><asp:Label id="Label4" runat="server" Text="录入人" /></td>
<td><asp:Label id="lblInsertOperater" runat="server" /></td>
<td><asp:Label id="Label5" runat="server" Text="录入时间" /></td>
<td><asp:Label id="lblInsertDate" runat="server" /></td>
</tr>
<tr><td colspan="4">
<asp:Button id="btnAdd" runat="server" Text="新增" />
<asp:Button id="btnUpdate" runat="server" Text="更新" />
<asp:Button id="btnDelete" runat="server" Text="删除" CausesValidation="False" />
<asp:Button id="btnGoBack" runat="server" Text="返回" CausesValidation="False" />
</td></tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:ValidationSummary id="ErrorSummary" runat="server" />
</form>
</body>
</html>
