<%@ Control Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.Controls.Materiel_C" %>
<table class="Table_General" width="100%">
<tr>
<td><asp:Label id="Label1" runat="server" Text="物料编号" /></td>
<td><asp:Label id="lblCode" runat="server" /></td>
<td><asp:Label id="Label2" runat="server" Text="物料种类" /></td>
<td><asp:Label id="lblMaterielCat" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label3" runat="server" Text="规格型号" /></td>
<td><asp:Label id="lblSpec" runat="server" /></td>
<td><asp:Label id="Label4" runat="server" Text="计量单位" /></td>
<td><asp:Label id="lblUnit" runat="server" /></td>
</tr>
<tr>
<td><asp:Label id="Label5" runat="server" Text="物料描述" /></td>
<td><asp:Label id="lblDes" runat="server" /></td>
<td><asp:Label id="Label6" runat="server" Text="是否有效" /></td>
<td><asp:Label id="lblFlag" runat="server" /></td>
</tr>
</table>
