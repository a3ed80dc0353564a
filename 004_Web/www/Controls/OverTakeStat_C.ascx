<%@ Control Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.Controls.OverTakeStat_C" %>
<asp:DataGrid id="grid" runat="server" CssClass="Grid" AutoGenerateColumns="False" ShowFooter="True" Width="100%">
<HeaderStyle CssClass="GridHeader" />
<Columns>
<asp:BoundColumn DataField="LineId" HeaderText="生产线" />
<asp:BoundColumn DataField="MaterielId" HeaderText="物料编号" />
<asp:BoundColumn DataField="AllQ" HeaderText="超领数量" />
<asp:BoundColumn DataField="AllA" HeaderText="超领金额" />
</Columns>
</asp:DataGrid>
