<%@ Page language="c#" Codebehind="payment.aspx.cs" AutoEventWireup="false" Inherits="book.payment" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="../localhost/footer.ascx" %>
<html>
<head><meta charset="utf-8"><title>付款方式</title></head>
<body>
<h3>付款方式</h3>
<ol>
<li>银行汇款：请在汇款附言中注明订单号。</li>
<li>邮局汇款：请在汇款单附言中注明订单号。</li>
<li>货到付款：送货时付款。</li>
</ol>
<p>我们收到货款后即为您发货。</p>
<uc:footer runat="server" />
</body>
</html>
