<%@ Page language="c#" Codebehind="Register.aspx.cs" AutoEventWireup="false" Inherits="book.Register" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="localhost/footer.ascx" %>
<html>
<head><meta charset="utf-8"><title>注册</title></head>
<body>
<form runat="server">
<h3>注册新帐户</h3>
<table>
<tr><td>用户名：</td><td><asp:TextBox id="emailAddr" runat="server" /></td></tr>
<tr><td>密码：</td><td><asp:TextBox id="Password" runat="server" TextMode="Password" /></td></tr>
<tr><td>确认密码：</td><td><asp:TextBox id="ConfirmPassword" runat="server" TextMode="Password" /></td></tr>
<tr><td></td><td><asp:CheckBox id="Persist" runat="server" Text="记住我" /></td></tr>
<tr><td></td><td><asp:Button id="Button1" runat="server" Text="注册" OnClick="RegisterBtn_Click" /></td></tr>
</table>
<input type="hidden" id="ReturnUrl" runat="server" value="index.aspx">
<asp:Label id="Message" runat="server" ForeColor="#660000" />
<uc:footer runat="server" />
</form>
</body>
</html>
