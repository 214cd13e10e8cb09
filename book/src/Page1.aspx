<%@ Page language="c#" Codebehind="Page1.aspx.cs" AutoEventWireup="false" Inherits="book.page1" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="localhost/footer.ascx" %>
<html>
<head><meta charset="utf-8"><title>关于本店</title></head>
<body>
<h3>关于本店</h3>
<p>网上书店为您提供计算机、文学等各类图书，送货上门，货到付款。</p>
<a href="index.aspx">返回主页</a>
<uc:footer runat="server" />
</body>
</html>
