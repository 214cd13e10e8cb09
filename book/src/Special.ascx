<%@ Control Language="c#" Codebehind="Special.ascx.cs" AutoEventWireup="false" Inherits="book.Special" %>
<table border="1" cellpadding="4"><tr><td colspan="2"><b>热门图书</b> <img id="sale" runat="server" alt="特价"></td></tr>
<tr><td><img id="ProductImageURL" runat="server" alt=""></td>
<td><b><asp:Label id="ProductName" runat="server" /></b><br>
<asp:Label id="ProductDescription" runat="server" /><br>
编号：<asp:Label id="ProductCode" runat="server" /><br>
价格：<asp:Label id="UnitPrice" runat="server" /><br>
<a id="OrderAnchor" runat="server">购买</a></td></tr></table>
