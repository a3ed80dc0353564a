<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.InstructionMod1" %>
<html>
<head><title>修改生产指令</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="修改生产指令" Font-Bold="True" />
<table id="tableMod" class="Table_General" runat="server">
<tr style="display:none"><td colspan="4"><asp:TextBox id="txtId" runat="server" /></td></tr>
<tr>
<td><asp:Label id="lblCode" runat="server" Text="指令单号" /></td>
<td><asp:TextBox id="txtSerialNO" runat="server" ReadOnly="True" />
<asp:RequiredFieldValidator id="reqId" runat="server" ControlToValidate="txtSerialNO" ErrorMessage="请输入指令单号" Display="Dynamic">*</asp:RequiredFieldValidator></td>
<td><asp:Label id="Label1" runat="server" Text="生产线" /></td>
<td><asp:DropDownList id="ddlLine" runat="server" />
<asp:RequiredFieldValidator id="ReqPWD" runat="server" ControlToValidate="ddlLine" ErrorMessage="请选择生产线" Display="Dynamic">*</asp:RequiredFieldValidator></td>
</tr>
<tr>
<td><asp:Label id="Label2" runat="server" Text="开始日期" /></td>
<td><asp:DropDownList id="drpYear" runat="server" AutoPostBack="True" />年<asp:DropDownList id="drpMonth" runat="server" AutoPostBack="True" />月<asp:DropDownList id="drpDay" runat="server" />日</td>
<td><asp:Label id="Label6" runat="server" Text="结束日期" /></td>
<td><asp:DropDownList id="drpEYear" runat="server" AutoPostBack="True" />年<asp:DropDownList id="drpEMonth" runat="server" AutoPostBack="True" />月<asp:DropDownList id="drpEDay" runat="server" />日</td>
</tr>
<tr>
<td><asp:Label id="Label3" runat="server" Text="状态" /></td>
<td colspan="3"><asp:DropDownList id="ddlInstructionFlag" runat="server">
<asp:ListItem Value="Y" Text="未领料" />
<asp:ListItem Value="T" Text="领料生产中" />
<asp:ListItem Value="B" Text="部分送检" />
<asp:ListItem Value="C" Text="全部送检" />
<asp:ListItem Value="O" Text="生产完成" />
<asp:ListItem Value="A" Text="指令结束" />
<asp:ListItem Value="N" Text="取消作废" />
</asp:DropDownList></td>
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
<asp:Button id="Button1" runat="server" Text="添加生产任务" CausesValidation="False" />
<asp:Button id="btnGoBack" runat="server" Text="返回" CausesValidation="False" />
</td></tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:ValidationSummary id="ErrorSummary" runat="server" />
<br /><asp:Label id="Label7" runat="server" Text="生产任务" Font-Bold="True" />
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" DataKeyField="Id">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:BoundColumn DataField="BOMCode" HeaderText="成品编号" />
<asp:BoundColumn DataField="Quantity" HeaderText="指令数量" />
<asp:BoundColumn DataField="JGPrice" HeaderText="加工金额" />
<asp:BoundColumn DataField="OrderHeadId" HeaderText="定单号" />
<asp:ButtonColumn CommandName="Edit" Text="编辑" CausesValidation="False" />
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton runat="server" CommandName="Delete" Text="删除" CausesValidation="False" OnClientClick="return Delete();" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
