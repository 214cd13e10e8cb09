<%@ Page language="c#" Codebehind="Checkout.aspx.cs" AutoEventWireup="false" Inherits="book.Checkout" %>
<%@ Register TagPrefix="uc" TagName="header" Src="../usercontrol/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="../localhost/footer.ascx" %>
<html>
<head><meta charset="utf-8"><title>结算</title></head>
<body>
<form runat="server">
<uc:header runat="server" />
<h3>结算</h3>
<asp:Label id="status" runat="server" />
<table border="1" cellpadding="4">
<tr><th>书名</th><th>单价</th><th>数量</th></tr>
<asp:Repeater id="MyList" runat="server">
<ItemTemplate>
<tr><td><%# DataBinder.Eval(Container.DataItem, "ProductName") %></td>
<td><%# DataBinder.Eval(Container.DataItem, "UnitPrice", "{0:C}") %></td>
<td><%# DataBinder.Eval(Container.DataItem, "Quantity") %></td></tr>
</ItemTemplate>
</asp:Repeater>
</table>
<p>总金额：<b><%= String.Format("{0:C}", fTotal) %></b></p>
<table>
<tr><td>送货地址：</td><td><asp:TextBox id="txtAddress" runat="server" Columns="40" /> *</td></tr>
<tr><td>邮政编码：</td><td><asp:TextBox id="txtPostalcode" runat="server" /> *</td></tr>
<tr><td>联系电话：</td><td><asp:TextBox id="txtPhone" runat="server" /> *</td></tr>
<tr><td>电子邮件：</td><td><asp:TextBox id="txtEmail" runat="server" />
<asp:RegularExpressionValidator id="Regularexpressionvalidator3" runat="server" ControlToValidate="txtEmail"
 ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="电子邮件格式不正确" /></td></tr>
<tr><td>备注：</td><td><asp:TextBox id="txtRemark" runat="server" Columns="40" /></td></tr>
</table>
<asp:Button id="btnConfirm" runat="server" Text="确认订单" />
<asp:Button id="btnCancel" runat="server" Text="取消" CausesValidation="false" />
<uc:footer runat="server" />
</form>
</body>
</html>
