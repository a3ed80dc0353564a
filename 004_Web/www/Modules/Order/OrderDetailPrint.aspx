<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.OrderDetailPrint" %>
<html>
<head><title>定单打印</title></head>
<body>
<form id="Form1" method="post" runat="server">
<div align="center"><b>定 单</b></div>
<table class="Table_General" width="100%">
<tr>
<td>定单号</td><td><asp:Label id="lblCode" runat="server" /></td>
<td>日期</td><td><asp:Label id="lblInsertDate" runat="server" /></td>
</tr>
<tr>
<td>客户编号</td><td><asp:Label id="txtCustomCode" runat="server" /></td>
<td>客户名称</td><td><asp:Label id="txtCustomName" runat="server" /></td>
</tr>
<tr>
<td>联系人</td><td><asp:Label id="txtLinkman" runat="server" /></td>
<td>电话</td><td><asp:Label id="txtPhone" runat="server" /></td>
</tr>
<tr><td>地址</td><td colspan="3"><asp:Label id="lblAddress" runat="server" /></td></tr>
<tr><td>备注</td><td colspan="3"><asp:Label id="lblRemark" runat="server" /></td></tr>
</table>
<a href="#" onclick="window.print();return false;">打印</a>
</form>
</body>
</html>
