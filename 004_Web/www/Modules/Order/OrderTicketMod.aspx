<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.OrderTicketModWeb" %>
<html>
<head><title>定单维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="定单维护" Font-Bold="True" />
<table id="tableMod" class="Table_General" runat="server">
<tr style="display:none"><td colspan="4"><asp:TextBox id="txtCodeHide" runat="server" /></td></tr>
<tr>
<td><asp:Label id="lblCode" runat="server" Text="定单号" /></td>
<td><asp:TextBox id="txtId" runat="server" /><asp:TextBox id="txtCode" runat="server" Visible="False" />
<asp:RequiredFieldValidator id="reqId" runat="server" ControlToValidate="txtId" ErrorMessage="请输入定单号" Display="Dynamic">*</asp:RequiredFieldValidator></td>
<td><asp:Label id="Label9" runat="server" Text="客户" /></td>
<td><asp:DropDownList id="ddlCustom" runat="server" />
<asp:RequiredFieldValidator id="ReqPWD" runat="server" ControlToValidate="ddlCustom" ErrorMessage="请选择客户" Display="Dynamic">*</asp:RequiredFieldValidator></td>
</tr>
<tr>
<td><asp:Label id="Label3" runat="server" Text="是否有效" /></td>
<td colspan="3"><asp:CheckBox id="chkFlag" runat="server" Text="有效" /></td>
</tr>
<tr>
<td><asp:Label id="Label1" runat="server" Text="备注" /></td>
<td colspan="3"><asp:TextBox id="txtRemark" runat="server" TextMode="MultiLine" Rows="3" Columns="60" /></td>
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
<br /><asp:Label id="Label2" runat="server" Text="定单成品" Font-Bold="True" />
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:BoundColumn DataField="BOMCode" HeaderText="成品编号" />
<asp:BoundColumn DataField="BOMName" HeaderText="成品名称" />
<asp:BoundColumn DataField="Quantity" HeaderText="数量" />
<asp:BoundColumn DataField="DeliDate" HeaderText="申请交货日期" DataFormatString="{0:d}" />
</Columns>
</asp:DataGrid>
<asp:Button id="Button1" runat="server" Text="添加成品" CausesValidation="False" />
<table id="tableBOM" class="Table_General" runat="server">
<tr><td colspan="4"><asp:Label id="Label6" runat="server" Text="定单成品" Font-Bold="True" /></td></tr>
<tr style="display:none"><td colspan="4"><asp:TextBox id="txtOrderId" runat="server" /></td></tr>
<tr>
<td><asp:Label id="Label7" runat="server" Text="成品编号" /></td>
<td><asp:TextBox id="txtBOMCode" runat="server" AutoPostBack="True" />
<asp:DropDownList id="ddlBOMCode" runat="server" AutoPostBack="True" /></td>
<td><asp:Label id="Label8" runat="server" Text="数量" /></td>
<td><asp:TextBox id="txtQuantity" runat="server" Columns="10" AutoPostBack="True" />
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
<td><asp:Label id="Label12" runat="server" Text="备注" /></td>
<td colspan="3"><asp:TextBox id="txtOrderRemark" runat="server" TextMode="MultiLine" Rows="2" Columns="60" /></td>
</tr>
<tr><td colspan="4"><asp:Label id="Label13" runat="server" Text="成品物料" /></td></tr>
<tr><td colspan="4">
<asp:DataGrid id="gridOrderLine" runat="server" CssClass="Grid" AutoGenerateColumns="False" DataKeyField="Id">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:BoundColumn DataField="MaterielId" HeaderText="物料编码" />
<asp:BoundColumn DataField="Quantity" HeaderText="单位用量" />
<asp:BoundColumn DataField="UnitId" HeaderText="单位" />
<asp:TemplateColumn HeaderText="选择">
<ItemTemplate><asp:CheckBox id="chkTake" runat="server" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td></tr>
<tr><td colspan="4">
<asp:Button id="Button2" runat="server" Text="保存成品" />
<asp:Button id="Button3" runat="server" Text="取消" CausesValidation="False" />
</td></tr>
</table>
</form>
</body>
</html>
