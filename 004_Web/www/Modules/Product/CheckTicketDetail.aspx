<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.CheckTicketDetail" %>
<html>
<head><title>送检单</title></head>
<body>
<form id="Form1" method="post" runat="server">
<div align="center"><asp:Label id="lblCompanyName" runat="server" Font-Bold="True" Font-Size="Large" /><br />
<asp:Label id="lblTitle" runat="server" Text="成品送检单" Font-Bold="True" /></div>
<table border="1" cellspacing="0" cellpadding="3" width="100%">
<tr>
<td><asp:Label id="Label13" runat="server" Text="送检单号" /></td>
<td><asp:Label id="lblCode" runat="server" /></td>
<td><asp:Label id="Label15" runat="server" Text="状态" /></td>
<td><asp:Label id="lblFlag" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label1" runat="server" Text="生产线" /></td>
<td><asp:Label id="lblLine" runat="server" /></td>
<td><asp:Label id="Label2" runat="server" Text="品名" /></td>
<td><asp:Label id="lblName" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label3" runat="server" Text="送检数量" /></td>
<td><asp:Label id="lblQuantity" runat="server" /></td>
<td><asp:Label id="Label4" runat="server" Text="最后需求日期" /></td>
<td><asp:Label id="lblPeriod" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label5" runat="server" Text="生产指令" /></td>
<td><asp:Label id="lblInstruction" runat="server" /></td>
<td><asp:Label id="Label6" runat="server" Text="订单" /></td>
<td><asp:Label id="lblOrderHead" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label7" runat="server" Text="包装" /></td>
<td colspan="3">每箱 <asp:Label id="lblUntiBox" runat="server" /> &nbsp; 箱数 <asp:Label id="lblBoxs" runat="server" /> &nbsp; 尾数 <asp:Label id="lblOther" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label8" runat="server" Text="当日出货" /></td>
<td colspan="3"><asp:CheckBox id="chkTodayY" runat="server" Text="是" Enabled="False" /> <asp:CheckBox id="chkTodayN" runat="server" Text="否" Enabled="False" /></td>
</tr>
<tr>
<td><asp:Label id="Label9" runat="server" Text="第一次检验" /></td>
<td><asp:CheckBox id="chkValue1Y" runat="server" Text="合格" Enabled="False" /> <asp:CheckBox id="chkValue1N" runat="server" Text="不合格" Enabled="False" /></td>
<td><asp:Label id="lblCheckOperater1" runat="server" /></td>
<td><asp:Label id="lblCheckDate1" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label10" runat="server" Text="第二次检验" /></td>
<td><asp:CheckBox id="chkValue2Y" runat="server" Text="合格" Enabled="False" /> <asp:CheckBox id="chkValue2N" runat="server" Text="不合格" Enabled="False" /></td>
<td><asp:Label id="lblCheckOperater2" runat="server" /></td>
<td><asp:Label id="lblCheckDate2" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label11" runat="server" Text="第三次检验" /></td>
<td><asp:CheckBox id="chkValue3Y" runat="server" Text="合格" Enabled="False" /> <asp:CheckBox id="chkValue3N" runat="server" Text="不合格" Enabled="False" /></td>
<td><asp:Label id="lblCheckOperater3" runat="server" /></td>
<td><asp:Label id="lblCheckDate3" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label12" runat="server" Text="入库时间" /></td>
<td colspan="3"><asp:Label id="lblYear" runat="server" />年<asp:Label id="lblMonth" runat="server" />月<asp:Label id="lblDay" runat="server" />日<asp:Label id="lblHour" runat="server" />时</td>
</tr>
<tr>
<td><asp:Label id="Label14" runat="server" Text="备注" /></td>
<td colspan="3"><asp:Label id="lblRemark" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label16" runat="server" Text="录入人" /></td>
<td><asp:Label id="lblInsertOperater" runat="server" /></td>
<td><asp:Label id="Label18" runat="server" Text="录入时间" /></td>
<td><asp:Label id="lblInsertDate" runat="server" /></td>
</tr>
</table>
</form>
</body>
</html>
