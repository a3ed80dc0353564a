<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.MaterielSTOut" %>
<%@ Register TagPrefix="uc1" TagName="Instruction_C" Src="~/Controls/Instruction_C.ascx" %>
<html>
<head><title>生产领料</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" Text="生产领料" Font-Bold="True" />
<uc1:Instruction_C id="Instruction_C1" runat="server" />
<asp:Label id="Label1" runat="server" Text="领料明细" Font-Bold="True" />
<asp:Label id="lblMessage" runat="server" CssClass="Alert" />
<asp:ValidationSummary id="ErrorSummary" runat="server" />
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" DataKeyField="Id">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:BoundColumn DataField="MaterielId" HeaderText="物料编码" />
<asp:BoundColumn DataField="BOMCode" HeaderText="产品编码" />
<asp:BoundColumn DataField="Quantity" HeaderText="指令用量" />
<asp:BoundColumn DataField="ActualQuantity" HeaderText="已领数量" />
<asp:BoundColumn HeaderText="库存数量" />
<asp:TemplateColumn HeaderText="本次领料数量">
<ItemTemplate><asp:TextBox id="txtInNums" runat="server" Columns="10" />
<asp:RangeValidator id="RangeInNums" runat="server" ControlToValidate="txtInNums" Type="Double" MinimumValue="0" MaximumValue="999999999" ErrorMessage="领料数量必须在零与库存数量之间，库存数量：" Display="Dynamic">*</asp:RangeValidator></ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn HeaderText="存放位置" />
</Columns>
</asp:DataGrid>
<asp:Button id="btnIn" runat="server" Text="领料" />
<asp:Button id="btnGoBack" runat="server" Text="返回" CausesValidation="False" />
</form>
</body>
</html>
