<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.MaterialDetail" %>
<%@ Register TagPrefix="uc1" TagName="DateBegToEnd" Src="~/Controls/DateBegToEnd.ascx" %>
<html>
<head><title>物料资料卡</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table class="Table_General" width="100%">
<tr><td align="center" colspan="4"><asp:Label id="lblCompanyName" runat="server" Font-Bold="True" /></td></tr>
<tr><td align="center" colspan="4"><asp:Label id="lblTitle" runat="server" Text="物料资料卡" Font-Bold="True" /></td></tr>
<tr>
<td><asp:Label id="Label2" runat="server" Text="物料编号" /></td>
<td><asp:Label id="lblCode" runat="server" /></td>
<td><asp:Label id="Label8" runat="server" Text="是否有效" /></td>
<td><asp:Label id="lblFlag" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label1" runat="server" Text="物料种类" /></td>
<td><asp:Label id="lblMaterialCat" runat="server" /></td>
<td><asp:Label id="Label7" runat="server" Text="计量单位" /></td>
<td><asp:Label id="lblUnit" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label6" runat="server" Text="规格型号" /></td>
<td><asp:Label id="lblSpec" runat="server" /></td>
<td><asp:Label id="Label5" runat="server" Text="成本" /></td>
<td><asp:Label id="lblCost" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label9" runat="server" Text="物料描述" /></td>
<td colspan="3"><asp:Label id="lblDescription" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label4" runat="server" Text="默认库位" /></td>
<td><asp:Label id="lblLocation" runat="server" /></td>
<td><asp:Label id="Label14" runat="server" Text="库存数量" /></td>
<td><asp:Label id="lblInventory" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label3" runat="server" Text="存放库位" /></td>
<td colspan="3"><asp:Label id="lblNowLocation" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label10" runat="server" Text="录入人" /></td>
<td><asp:Label id="lblInsertOperater" runat="server" /></td>
<td><asp:Label id="label11" runat="server" Text="录入时间" /></td>
<td><asp:Label id="lblInsertDate" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label12" runat="server" Text="出入库记录" /></td>
<td colspan="3"><asp:DropDownList id="txtLastUpdate" runat="server" AutoPostBack="True">
<asp:ListItem Value="T">今天</asp:ListItem>
<asp:ListItem Value="W">最近一周</asp:ListItem>
<asp:ListItem Value="M">最近一月</asp:ListItem>
<asp:ListItem Value="Y">最近一年</asp:ListItem>
<asp:ListItem Value="L">指定期间</asp:ListItem>
</asp:DropDownList>
<asp:Button id="Button1" runat="server" Text="查询" /></td>
</tr>
</table>
<uc1:DateBegToEnd id="DateBegToEnd1" runat="server" Visible="False" />
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" AllowSorting="True" Width="100%">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:BoundColumn DataField="TransType" HeaderText="类型" SortExpression="TransType" />
<asp:BoundColumn DataField="Reference" HeaderText="单据号" SortExpression="Reference" />
<asp:BoundColumn DataField="LineId" HeaderText="生产线" SortExpression="LineId" />
<asp:BoundColumn DataField="InsertDate" HeaderText="日期" SortExpression="InsertDate" />
<asp:BoundColumn DataField="InsertOperater" HeaderText="经办人" SortExpression="InsertOperater" />
<asp:BoundColumn DataField="Code" HeaderText="物料编号" SortExpression="Code" />
<asp:BoundColumn DataField="ReferenceQuantity" HeaderText="应收发数量" SortExpression="ReferenceQuantity" />
<asp:BoundColumn DataField="ActualQuantity" HeaderText="实收发数量" SortExpression="ActualQuantity" />
<asp:BoundColumn DataField="UnitCost" HeaderText="单价" SortExpression="UnitCost" />
</Columns>
</asp:DataGrid>
<asp:Label id="lblTime" runat="server" Text="打印时间：" />
</form>
</body>
</html>
