<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.OrderTicketMod2" %>
<%@ Register TagPrefix="uc1" TagName="OrderHead_C" Src="~/Controls/OrderHead_C.ascx" %>
<html>
<head><title>修改定单成品</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="修改定单成品" Font-Bold="True" />
<uc1:OrderHead_C id="OrderHead_C1" runat="server" />
<table id="tableBOM" class="Table_General" runat="server">
<tr><td colspan="4"><asp:Label id="Label6" runat="server" Text="定单成品" Font-Bold="True" /></td></tr>
<tr style="display:none"><td colspan="4"><asp:TextBox id="txtOrderId" runat="server" ReadOnly="True" /></td></tr>
<tr>
<td><asp:Label id="Label7" runat="server" Text="成品编号" /></td>
<td><asp:TextBox id="txtBOMCode" runat="server" AutoPostBack="True" />
<asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="txtBOMCode" ErrorMessage="请输入成品编号" Display="Dynamic">*</asp:RequiredFieldValidator>
<asp:DropDownList id="ddlBOMCode" runat="server" AutoPostBack="True" /></td>
<td><asp:Label id="Label8" runat="server" Text="数量" /></td>
<td><asp:TextBox id="txtQuantity" runat="server" Columns="10" />
<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtQuantity" ErrorMessage="请输入数量" Display="Dynamic">*</asp:RequiredFieldValidator>
<asp:RangeValidator id="RangeValidator1" runat="server" ControlToValidate="txtQuantity" Type="Integer" MinimumValue="1" MaximumValue="999999999" ErrorMessage="数量必须是大于零的整数" Display="Dynamic">*</asp:RangeValidator>
<asp:DropDownList id="ddlUnit" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label10" runat="server" Text="申请交货日期" /></td>
<td><asp:DropDownList id="drpYear" runat="server" AutoPostBack="True" />年<asp:DropDownList id="drpMonth" runat="server" AutoPostBack="True" />月<asp:DropDownList id="drpDay" runat="server" />日</td>
<td><asp:Label id="Label11" runat="server" Text="确认交货日期" /></td>
<td><asp:DropDownList id="drpEYear" runat="server" AutoPostBack="True" />年<asp:DropDownList id="drpEMonth" runat="server" AutoPostBack="True" />月<asp:DropDownList id="drpEDay" runat="server" />日</td>
</tr>
<tr>
<td><asp:Label id="Label1" runat="server" Text="状态" /></td>
<td colspan="3"><asp:DropDownList id="ddlFlag" runat="server">
<asp:ListItem Value="Y" Text="未下指令" />
<asp:ListItem Value="D" Text="已下指令" />
<asp:ListItem Value="O" Text="指令全结" />
<asp:ListItem Value="C" Text="按期完成" />
<asp:ListItem Value="E" Text="延期完成" />
<asp:ListItem Value="N" Text="取消作废" />
</asp:DropDownList></td>
</tr>
</table>
<table class="Table_General">
<tr>
<td><asp:Label id="Label12" runat="server" Text="备注" /></td>
<td colspan="3"><asp:TextBox id="txtOrderRemark" runat="server" TextMode="MultiLine" Rows="2" Columns="60" /></td>
</tr>
<tr><td colspan="4"><asp:Label id="Label13" runat="server" Text="成品物料（请选择需要的物料）" /></td></tr>
<tr><td colspan="4">
<asp:DataGrid id="gridOrderLine" runat="server" CssClass="Grid" AutoGenerateColumns="False" DataKeyField="Id">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:BoundColumn DataField="MaterielId" HeaderText="物料编码" />
<asp:BoundColumn DataField="Quantity" HeaderText="单位用量" />
<asp:BoundColumn DataField="UnitId" HeaderText="单位" />
<asp:BoundColumn DataField="Percent" HeaderText="耗损" />
<asp:BoundColumn DataField="DefaultUse" HeaderText="默认使用" />
<asp:TemplateColumn HeaderText="选择">
<ItemTemplate><asp:CheckBox id="chkTake" runat="server" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td></tr>
<tr><td colspan="4">
<asp:Button id="Button2" runat="server" Text="保存修改" />
<asp:Button id="btnContinue" runat="server" Text="继续添加" CausesValidation="False" Visible="False" />
<asp:Button id="btnGoBack" runat="server" Text="返回" CausesValidation="False" />
</td></tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:ValidationSummary id="ErrorSummary" runat="server" />
</form>
</body>
</html>
