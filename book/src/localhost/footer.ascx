<%@ Control Language="c#" Codebehind="footer.ascx.cs" AutoEventWireup="false" Inherits="localhost.footer" %>
<hr>
<p align="center"><a href="/book/index.aspx">首页</a> | <a href="/book/help.aspx">购物帮助</a> | <a href="/book/Page1.aspx">关于本店</a><br>
网上书店 版权所有</p>
