<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.InstructionDetail" %>
<%@ Register TagPrefix="uc1" TagName="InstructionLineDetail_C" Src="~/Controls/InstructionLineDetail_C.ascx" %>
<html>
<head><title>生产指令明细</title></head>
<body>
<form id="Form1" method="post" runat="server">
<div align="center"><asp:Label id="lblCompanyName" runat="server" Font-Bold="True" /><br />
<asp:Label id="lblTitle" runat="server" Text="生产指令明细" Font-Bold="True" /></div>
<table class="Table_General">
<tr>
<td><asp:Label id="Label2" runat="server" Text="指令单号" /></td>
<td><asp:Label id="lblSerial" runat="server" /></td>
<td><asp:Label id="Label17" runat="server" Text="生产线" /></td>
<td><asp:Label id="lblLine" runat="server" /></td>
<td><asp:Label id="Label8" runat="server" Text="状态" /></td>
<td><asp:Label id="lblFlag" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label18" runat="server" Text="开始日期" /></td>
<td><asp:Label id="lblFromDate" runat="server" /></td>
<td><asp:Label id="Label19" runat="server" Text="结束日期" /></td>
<td><asp:Label id="lblEndDate" runat="server" /></td>
<td><asp:Label id="Label5" runat="server" Text="合计金额" /></td>
<td><asp:Label id="lblNetPrice" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label1" runat="server" Text="录入时间" /></td>
<td><asp:Label id="lblDate" runat="server" /></td>
<td><asp:Label id="Label7" runat="server" Text="录入人" /></td>
<td><asp:Label id="lblOperater" runat="server" /></td>
<td><asp:Label id="Label9" runat="server" Text="备注" /></td>
<td><asp:Label id="lblRemark" runat="server" /></td>
</tr>
</table>
<asp:DataList id="DataList1" runat="server" DataKeyField="Id" Width="100%">
<ItemTemplate><uc1:InstructionLineDetail_C id="InstructionLineDetail_C1" runat="server" /><hr /></ItemTemplate>
</asp:DataList>
</form>
</body>
</html>
