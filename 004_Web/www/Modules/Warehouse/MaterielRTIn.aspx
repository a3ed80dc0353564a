<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.MaterielRTIn" %>
<%@ Register TagPrefix="uc1" TagName="ReceiveTicket_C" Src="~/Controls/ReceiveTicket_C.ascx" %>
<html>
<head><title>物料入库</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="物料入库" Font-Bold="True" />
<uc1:ReceiveTicket_C id="ReceiveTicket_C1" runat="server" />
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:ValidationSummary id="ErrorSummary" runat="server" />
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" DataKeyField="Id">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:BoundColumn DataField="MaterielId" HeaderText="物料编码" />
<asp:BoundColumn DataField="UnitCost" HeaderText="单位成本" />
<asp:BoundColumn DataField="ReferenceQuantity" HeaderText="应入数量" />
<asp:BoundColumn DataField="ActualQuantity" HeaderText="已入数量" />
<asp:TemplateColumn HeaderText="本次入库数量">
<ItemTemplate><asp:TextBox id="txtInNums" runat="server" Columns="10" />
<asp:RangeValidator id="RangeInNums" runat="server" ControlToValidate="txtInNums" Type="Double" MinimumValue="0" MaximumValue="999999999" ErrorMessage="入库数量必须是不小于零的数字" Display="Dynamic">*</asp:RangeValidator></ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn HeaderText="存放位置" />
</Columns>
</asp:DataGrid>
<asp:Button id="btnIn" runat="server" Text="入库" />
<asp:Button id="btnGoBack" runat="server" Text="返回" CausesValidation="False" />
</form>
</body>
</html>
