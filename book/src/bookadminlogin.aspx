<%@ Page language="c#" Codebehind="bookadminlogin.aspx.cs" AutoEventWireup="false" Inherits="book.bookadminlogin" %>
<html>
<head><meta charset="utf-8"><title>管理员登录</title></head>
<body>
<form runat="server">
<h3>网上书店 管理员登录</h3>
<table>
<tr><td>用户名：</td><td><asp:TextBox id="UserName" runat="server" /></td></tr>
<tr><td>密码：</td><td><asp:TextBox id="Password" runat="server" TextMode="Password" /></td></tr>
<tr><td></td><td><asp:Button id="btnLogin" runat="server" Text="登录" /></td></tr>
</table>
<div id="loginerr" runat="server"></div>
</form>
</body>
</html>
