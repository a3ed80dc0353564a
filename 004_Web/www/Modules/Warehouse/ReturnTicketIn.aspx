<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.ReturnTicketIn" %>
<%@ Register TagPrefix="uc1" TagName="ReturnTicket_C" Src="~/Controls/ReturnTicket_C.ascx" %>
<html>
<head><title>退料入库</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="退料单入库" Font-Bold="True" />
<uc1:ReturnTicket_C id="ReturnTicket_C1" runat="server" />
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" DataKeyField="Id">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:BoundColumn DataField="MaterielId" HeaderText="物料编号" />
<asp:BoundColumn DataField="UnitId" HeaderText="单位" />
<asp:BoundColumn DataField="StructionId" HeaderText="生产指令" />
<asp:BoundColumn DataField="Quantity" HeaderText="指令需求数量" />
<asp:BoundColumn DataField="ReturnTicketQuantity" HeaderText="退料数量" />
<asp:TemplateColumn HeaderText="入库数量">
<ItemTemplate><asp:TextBox id="txtInNums" runat="server" Columns="8" />
<asp:RangeValidator id="RangeInNums" runat="server" ControlToValidate="txtInNums" Type="Double" MinimumValue="0" ErrorMessage="入库数量必须在0和退料数量之间，最多为" Display="Dynamic">*</asp:RangeValidator></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="库位" />
</Columns>
</asp:DataGrid>
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:ValidationSummary id="ErrorSummary" runat="server" />
<br />
<asp:Button id="btnIn" runat="server" Text="入库" />
<asp:Button id="btnGoBack" runat="server" Text="返回" CausesValidation="False" />
</form>
</body>
</html>
