<%@ Control Language="c#" Codebehind="header1.ascx.cs" AutoEventWireup="false" Inherits="book.usercontrol.header1" %>
<table width="100%" bgcolor="#660000"><tr>
<td><font color="white" size="4"><b>网上书店</b></font></td>
<td align="right"><a href="/book/index.aspx"><font color="white">首页</font></a> |
<a href="/book/ShoppingCart.aspx"><font color="white">购物车</font></a> |
<a href="/book/page2.aspx"><font color="white">我的订单</font></a> |
<a href="/book/help.aspx"><font color="white">帮助</font></a> |
<asp:LinkButton id="signInOutMsg" runat="server" ForeColor="White" CausesValidation="false" /></td>
</tr></table>
