<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.BOMModWeb" %>
<html>
<head><title>产品BOM</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="产品BOM维护" Font-Bold="True" />
<table id="tableMod" runat="server" class="Table_General">
<tr style="display:none"><td colspan="4"><asp:TextBox id="txtId" runat="server" /><asp:TextBox id="txtCodeHide" runat="server" /><asp:TextBox id="txtMId" runat="server" /></td></tr>
<tr>
<td><asp:Label id="lblCode" runat="server" Text="成品编号" /></td>
<td><asp:TextBox id="txtCode" runat="server" />
<asp:RequiredFieldValidator id="reqId" runat="server" ControlToValidate="txtCode" ErrorMessage="请输入成品编号" Display="Dynamic">*</asp:RequiredFieldValidator></td>
<td><asp:Label id="lblName" runat="server" Text="成品名称" /></td>
<td><asp:TextBox id="txtName" runat="server" />
<asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="txtName" ErrorMessage="请输入成品名称" Display="Dynamic">*</asp:RequiredFieldValidator></td>
</tr>
<tr>
<td><asp:Label id="Label1" runat="server" Text="加工成本" /></td>
<td><asp:TextBox id="txtJGCost" runat="server" />
<asp:RangeValidator id="RangeValidator1" runat="server" ControlToValidate="txtJGCost" Type="Double" MinimumValue="0" MaximumValue="999999999" ErrorMessage="加工成本必须是不小于0的数字" Display="Dynamic">*</asp:RangeValidator></td>
<td><asp:Label id="Label2" runat="server" Text="加工价格" /></td>
<td><asp:TextBox id="txtJGPrice" runat="server" />
<asp:RangeValidator id="Rangevalidator3" runat="server" ControlToValidate="txtJGPrice" Type="Double" MinimumValue="0" MaximumValue="999999999" ErrorMessage="加工价格必须是不小于0的数字" Display="Dynamic">*</asp:RangeValidator></td>
</tr>
</table>
<table class="Table_General">
<tr>
<td><asp:Label id="Label3" runat="server" Text="备注" /></td>
<td colspan="3"><asp:TextBox id="txtRemark" runat="server" TextMode="MultiLine" Rows="2" Columns="60" /></td>
</tr>
<tr>
<td><asp:Label id="Label4" runat="server" Text="录入人" /></td>
<td><asp:Label id="lblInsertOperater" runat="server" /></td>
<td><asp:Label id="Label5" runat="server" Text="录入时间" /></td>
<td><asp:Label id="lblInsertDate" runat="server" /></td>
</tr>
<tr><td colspan="4"><b>BOM子项</b></td></tr>
<tr>
<td><asp:Label id="Label7" runat="server" Text="物料种类" /></td>
<td><asp:DropDownList id="ddlMaterielCat" runat="server" AutoPostBack="True" /></td>
<td><asp:Label id="Label8" runat="server" Text="物料" /></td>
<td><asp:ListBox id="lstMateriel" runat="server" AutoPostBack="True" Rows="6" /></td>
</tr>
<tr>
<td><asp:Label id="Label10" runat="server" Text="物料编号" /></td>
<td><asp:Label id="txtMCode" runat="server" /></td>
<td><asp:Label id="Label11" runat="server" Text="数量" /></td>
<td><asp:TextBox id="txtMQ" runat="server" />
<asp:RangeValidator id="RangeValidator2" runat="server" ControlToValidate="txtMQ" Type="Double" MinimumValue="0" MaximumValue="999999999" ErrorMessage="数量必须是不小于0的数字" Display="Dynamic">*</asp:RangeValidator></td>
</tr>
<tr>
<td><asp:Label id="Label12" runat="server" Text="单位" /></td>
<td><asp:DropDownList id="ddlUnit" runat="server" /></td>
<td><asp:Label id="Label6" runat="server" Text="比例" /></td>
<td><asp:DropDownList id="ddlPercent" runat="server">
<asp:ListItem Value="100">100%</asp:ListItem>
<asp:ListItem Value="90">90%</asp:ListItem>
<asp:ListItem Value="80">80%</asp:ListItem>
<asp:ListItem Value="70">70%</asp:ListItem>
<asp:ListItem Value="60">60%</asp:ListItem>
<asp:ListItem Value="50">50%</asp:ListItem>
<asp:ListItem Value="40">40%</asp:ListItem>
<asp:ListItem Value="30">30%</asp:ListItem>
<asp:ListItem Value="20">20%</asp:ListItem>
<asp:ListItem Value="10">10%</asp:ListItem>
</asp:DropDownList></td>
</tr>
<tr>
<td><asp:Label id="Label9" runat="server" Text="默认使用" /></td>
<td><asp:CheckBox id="chkUse" runat="server" Text="是" Checked="True" /></td>
<td colspan="2">
<asp:Button id="Button1" runat="server" Text="添加/修改子项" />
<asp:Button id="Button2" runat="server" Text="取消所选子项" CausesValidation="False" />
<asp:Button id="Button3" runat="server" Text="清除所有子项" CausesValidation="False" />
</td>
</tr>
<tr><td colspan="4">
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" DataKeyField="Id" Width="100%">
<HeaderStyle CssClass="GridHeader" />
<SelectedItemStyle Font-Bold="True" />
<Columns>
<asp:ButtonColumn CommandName="Select" Text="选择" CausesValidation="False" />
<asp:BoundColumn DataField="MaterielId" HeaderText="物料编号" />
<asp:BoundColumn DataField="Quantity" HeaderText="数量" />
<asp:BoundColumn DataField="UnitId" HeaderText="单位" />
<asp:BoundColumn DataField="Percent" HeaderText="比例" />
<asp:BoundColumn DataField="DefaultUse" HeaderText="默认使用" />
</Columns>
</asp:DataGrid>
</td></tr>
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
