<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.OrderTicketMod1" %>
<html>
<head><title>修改定单</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="修改定单" Font-Bold="True" />
<table id="tableMod" class="Table_General" runat="server">
<tr style="display:none"><td colspan="4"><asp:TextBox id="txtId" runat="server" ReadOnly="True" /><asp:TextBox id="txtCodeHide" runat="server" ReadOnly="True" /></td></tr>
<tr>
<td><asp:Label id="lblCode" runat="server" Text="定单号" /></td>
<td><asp:TextBox id="txtCode" runat="server" />
<asp:RequiredFieldValidator id="reqId" runat="server" ControlToValidate="txtCode" ErrorMessage="请输入定单号" Display="Dynamic">*</asp:RequiredFieldValidator></td>
<td><asp:Label id="Label1" runat="server" Text="客户" /></td>
<td><asp:DropDownList id="ddlCustom" runat="server" />
<asp:RequiredFieldValidator id="ReqPWD" runat="server" ControlToValidate="ddlCustom" ErrorMessage="请选择客户" Display="Dynamic">*</asp:RequiredFieldValidator></td>
</tr>
<tr>
<td><asp:Label id="Label3" runat="server" Text="状态" /></td>
<td colspan="3"><asp:CheckBox id="chkFlag" runat="server" Text="已完成" /></td>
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
<asp:Button id="btnAdd" runat="server" Text="保存" />
<asp:Button id="Button1" runat="server" Text="添加成品" CausesValidation="False" />
<asp:Button id="btnGoBack" runat="server" Text="返回" CausesValidation="False" />
</td></tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:ValidationSummary id="ErrorSummary" runat="server" />
<br /><asp:Label id="Label2" runat="server" Text="定单成品" Font-Bold="True" />
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" DataKeyField="Id">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:BoundColumn DataField="BOMCode" HeaderText="成品编号" />
<asp:BoundColumn DataField="BOMName" HeaderText="成品名称" />
<asp:BoundColumn DataField="Quantity" HeaderText="数量" />
<asp:BoundColumn DataField="CompleteQuantity" HeaderText="已下指令数" />
<asp:BoundColumn DataField="DeliDate" HeaderText="申请交货日期" DataFormatString="{0:d}" />
<asp:BoundColumn DataField="Flag" HeaderText="状态" />
<asp:ButtonColumn CommandName="Edit" Text="编辑" CausesValidation="False" />
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton runat="server" CommandName="Delete" Text="删除" CausesValidation="False" OnClientClick="return Delete();" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
