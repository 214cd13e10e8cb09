<%@ Page language="c#" Codebehind="login.aspx.cs" AutoEventWireup="false" Inherits="book.login" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="localhost/footer.ascx" %>
<html>
<head><meta charset="utf-8"><title>登录</title></head>
<body>
<form runat="server">
<h3>用户登录</h3>
<table>
<tr><td>用户名：</td><td><asp:TextBox id="UserName" runat="server" /></td></tr>
<tr><td>密码：</td><td><asp:TextBox id="Password" runat="server" TextMode="Password" /></td></tr>
<tr><td></td><td><asp:CheckBox id="Persist" runat="server" Text="记住我" /></td></tr>
<tr><td></td><td><asp:Button id="Button1" runat="server" Text="登录" /></td></tr>
</table>
<input type="hidden" id="ReturnUrl" runat="server">
<asp:Label id="Message" runat="server" ForeColor="#660000" /><br>
还没有帐户？<asp:HyperLink id="RegisterUser" runat="server" NavigateUrl="Register.aspx">注册</asp:HyperLink>
<uc:footer runat="server" />
</form>
</body>
</html>
