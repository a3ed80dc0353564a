<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.ReturnTicketAdd2" %>
<%@ Register TagPrefix="uc1" TagName="ReturnTicket_C" Src="~/Controls/ReturnTicket_C.ascx" %>
<html>
<head><title>退料明细</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="填写退料明细" Font-Bold="True" />
<uc1:ReturnTicket_C id="ReturnTicket_C1" runat="server" />
<table class="Table_General">
<tr style="display:none"><td colspan="6"><asp:Label id="Label6" runat="server" Text="单据" /><asp:TextBox id="txtRTId" runat="server" /><asp:TextBox id="txtIId" runat="server" /></td></tr>
<tr>
<td><asp:Label id="Label7" runat="server" Text="生产指令" /></td>
<td><asp:DropDownList id="ddlInstruction" runat="server" AutoPostBack="True" /></td>
<td><asp:Label id="Label1" runat="server" Text="开始日期" /></td>
<td><asp:Label id="lblFromDate" runat="server" /></td>
<td><asp:Label id="Label2" runat="server" Text="结束日期" /></td>
<td><asp:Label id="lblEndDate" runat="server" /></td>
</tr>
</table>
<table id="tableBOM" class="Table_General" runat="server">
<tr><td><asp:Label id="Label13" runat="server" Text="指令物料明细（在退料数量中填写需退料的数量）" /></td></tr>
<tr><td>
<asp:DataGrid id="gridOrderLine" runat="server" CssClass="Grid" AutoGenerateColumns="False" DataKeyField="Id">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:BoundColumn DataField="MaterielId" HeaderText="物料编号" />
<asp:BoundColumn DataField="BOMCode" HeaderText="产品" />
<asp:BoundColumn DataField="UnitId" HeaderText="单位" />
<asp:BoundColumn DataField="ActualQuantity" HeaderText="已领数量" />
<asp:BoundColumn DataField="OverTake" HeaderText="已超领数量" />
<asp:BoundColumn DataField="ReturnQuantity" HeaderText="已退数量" />
<asp:TemplateColumn HeaderText="库位" />
<asp:TemplateColumn HeaderText="退料数量">
<ItemTemplate><asp:TextBox id="txtNums" runat="server" Columns="8" />
<asp:RangeValidator id="RangeNums" runat="server" ControlToValidate="txtNums" Type="Double" MinimumValue="0" ErrorMessage="退料数量必须在0和已领数量之间，最多为" Display="Dynamic">*</asp:RangeValidator></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td></tr>
<tr><td>
<asp:Button id="Button2" runat="server" Text="保存" />
<asp:Button id="btnContinue" runat="server" Text="继续退料" Visible="False" CausesValidation="False" />
<asp:Button id="btnOTOut" runat="server" Text="退料入库" Visible="False" CausesValidation="False" />
<asp:Button id="btnGoBack" runat="server" Text="返回" CausesValidation="False" />
</td></tr>
</table>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:ValidationSummary id="ErrorSummary" runat="server" />
</form>
</body>
</html>
