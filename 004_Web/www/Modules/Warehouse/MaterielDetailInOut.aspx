<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.MaterielDetailInOut" %>
<html>
<head><title>物料进出明细</title></head>
<body>
<form id="Form1" method="post" runat="server">
<p align="center"><asp:Label id="lblCompanyName" runat="server" Font-Bold="True" /><br>
<asp:Label id="lblTitle" runat="server" Text="物料资料卡" Font-Bold="True" /></p>
<table class="Table_General" width="100%">
<tr>
<td><asp:Label id="Label2" runat="server" Text="物料编码：" /><asp:Label id="lblCode" runat="server" /></td>
<td><asp:Label id="Label5" runat="server" Text="物料类别：" /><asp:Label id="lblMaterialCat" runat="server" /></td>
<td><asp:Label id="Label1" runat="server" Text="单位：" /><asp:Label id="lblUnit" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label7" runat="server" Text="规格：" /><asp:Label id="lblSpec" runat="server" /></td>
<td><asp:Label id="Label6" runat="server" Text="标准成本：" /><asp:Label id="lblCost" runat="server" /></td>
<td><asp:Label id="Label8" runat="server" Text="有效：" /><asp:Label id="lblFlag" runat="server" /></td>
</tr>
<tr>
<td colspan="3"><asp:Label id="Label4" runat="server" Text="描述：" /><asp:Label id="lblDescription" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label9" runat="server" Text="默认库位：" /><asp:Label id="lblLocation" runat="server" /></td>
<td colspan="2"><asp:Label id="Label12" runat="server" Text="现存库位：" /><asp:Label id="lblNowLocation" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label10" runat="server" Text="录入时间：" /><asp:Label id="lblInsertDate" runat="server" /></td>
<td colspan="2"><asp:Label id="label11" runat="server" Text="录入人：" /><asp:Label id="lblInsertOperater" runat="server" /></td>
</tr>
</table>
<asp:Label id="Label3" runat="server" Text="物料交易明细" Font-Bold="True" />
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" Width="100%">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:BoundColumn DataField="TransType" HeaderText="交易类型" />
<asp:BoundColumn DataField="Reference" HeaderText="单号" />
<asp:BoundColumn DataField="CustomId" HeaderText="客户" />
<asp:BoundColumn DataField="LineId" HeaderText="线别" />
<asp:BoundColumn DataField="ActualQuantity" HeaderText="数量" />
<asp:BoundColumn DataField="UnitCost" HeaderText="单位成本" />
<asp:BoundColumn DataField="InsertDate" HeaderText="交易时间" />
<asp:BoundColumn DataField="InsertOperater" HeaderText="操作员" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
