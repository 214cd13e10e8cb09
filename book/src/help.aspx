<%@ Page language="c#" Codebehind="help.aspx.cs" AutoEventWireup="false" Inherits="book.help" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="localhost/footer.ascx" %>
<html>
<head><meta charset="utf-8"><title>购物帮助</title></head>
<body>
<h3>购物帮助</h3>
<ol>
<li>在首页的图书分类中选择一类图书，浏览该类的图书。</li>
<li>点击图书的购买按钮，图书即放入购物车；在购物车中可修改数量或删除图书。</li>
<li>点击“结算”，登录或注册后填写送货地址、邮编和电话，确认订单。</li>
<li>在“我的订单”中可查看您的订单。</li>
</ol>
<asp:HyperLink id="Hyperlink1" runat="server" NavigateUrl="index.aspx">返回主页</asp:HyperLink>
<uc:footer runat="server" />
</body>
</html>
