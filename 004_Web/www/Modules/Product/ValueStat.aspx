<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.ValueStat" %>
<html>
<head><title>产值统计</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="产值统计" Font-Bold="True" />
<table class="Table_General">
<tr>
<td>统计名称</td>
<td><asp:TextBox id="txtName" runat="server" />
<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtName" ErrorMessage="请输入统计名称" Display="Dynamic">*请输入统计名称</asp:RequiredFieldValidator></td>
</tr>
<tr>
<td>起始日期</td>
<td><asp:DropDownList id="drpYear" runat="server" AutoPostBack="True" />年<asp:DropDownList id="drpMonth" runat="server" AutoPostBack="True" />月<asp:DropDownList id="drpDay" runat="server" />日</td>
</tr>
<tr>
<td>终止日期</td>
<td><asp:DropDownList id="drpEYear" runat="server" AutoPostBack="True" />年<asp:DropDownList id="drpEMonth" runat="server" AutoPostBack="True" />月<asp:DropDownList id="drpEDay" runat="server" />日</td>
</tr>
<tr>
<td>生产线</td>
<td><asp:DropDownList id="ddlLine" runat="server" /></td>
</tr>
<tr><td colspan="2">
<asp:Button id="Button1" runat="server" Text="产值汇总表" CausesValidation="False" />
<asp:Button id="Button2" runat="server" Text="产量明细表" CausesValidation="False" />
<asp:Button id="btnSave" runat="server" Text="保存统计" />
</td></tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" DataKeyField="Id">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:BoundColumn DataField="Name" HeaderText="统计名称" />
<asp:TemplateColumn HeaderText="统计期间">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "FromDate", "{0:d}") %> --- <%# DataBinder.Eval(Container.DataItem, "EndDate", "{0:d}") %></ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="LineId" HeaderText="生产线" />
<asp:HyperLinkColumn Text="产值汇总表" DataNavigateUrlField="Id" DataNavigateUrlFormatString="ValueStatDetail.aspx?Id={0}" Target="_blank" />
<asp:HyperLinkColumn Text="产量明细表" DataNavigateUrlField="Id" DataNavigateUrlFormatString="ValueStatDetailAll.aspx?Id={0}" Target="_blank" />
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton runat="server" CommandName="Delete" Text="删除" CausesValidation="False" OnClientClick="return Delete();" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
