<%@ Page language="c#" Codebehind="confirmed.aspx.cs" AutoEventWireup="false" Inherits="book.confirmed" %>
<%@ Register TagPrefix="uc" TagName="header" Src="../usercontrol/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="../localhost/footer.ascx" %>
<html>
<head><meta charset="utf-8"><title>订单已确认</title></head>
<body>
<form runat="server">
<uc:header runat="server" />
<h3>您的订单已确认</h3>
<div id="ordermess" runat="server"></div>
<table border="1" cellpadding="4">
<tr><td>商户号</td><td><%= Server.HtmlEncode(CoNo) %></td></tr>
<tr><td>分店号</td><td><%= BrachID %></td></tr>
<tr><td>订单号</td><td><%= Server.HtmlEncode(BillNo) %></td></tr>
<tr><td>金额</td><td><%= Server.HtmlEncode(Amount) %></td></tr>
<tr><td>日期</td><td><%= Server.HtmlEncode(Date) %></td></tr>
<tr><td>送货地址</td><td><%= Server.HtmlEncode(address) %></td></tr>
<tr><td>邮政编码</td><td><%= Server.HtmlEncode(postalcode) %></td></tr>
<tr><td>联系电话</td><td><%= Server.HtmlEncode(phone) %></td></tr>
<tr><td>电子邮件</td><td><%= Server.HtmlEncode(email) %></td></tr>
<tr><td>备注</td><td><%= Server.HtmlEncode(remark) %></td></tr>
</table>
<asp:Button id="btnConfirm" runat="server" Text="去付款" OnClientClick="location.href='payment.aspx'; return false;" />
<button id="btnOut" runat="server">退出登录</button>
<uc:footer runat="server" />
</form>
</body>
</html>
