<%@ Page language="c#" Codebehind="ShoppingCart.aspx.cs" AutoEventWireup="false" Inherits="book.ShoppingCart" %>
<%@ Register TagPrefix="uc" TagName="header" Src="usercontrol/header1.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="localhost/footer.ascx" %>
<html>
<head><meta charset="utf-8"><title>购物车</title></head>
<body>
<form runat="server">
<uc:header runat="server" />
<h3>购物车</h3>
<asp:Label id="status" runat="server" />
<table border="1" cellpadding="4">
<tr><th>书名</th><th>单价</th><th>数量</th><th>删除</th></tr>
<asp:Repeater id="MyList" runat="server">
<ItemTemplate>
<tr><td><%# DataBinder.Eval(Container.DataItem, "ProductName") %></td>
<td><%# DataBinder.Eval(Container.DataItem, "UnitPrice", "{0:C}") %></td>
<td><asp:TextBox id="Quantity" runat="server" Columns="4" Text='<%# DataBinder.Eval(Container.DataItem, "Quantity") %>' /></td>
<td><asp:CheckBox id="Remove" runat="server" />
<input type="hidden" id="ShoppingCartID" runat="server" value='<%# DataBinder.Eval(Container.DataItem, "ShoppingCartID") %>'></td></tr>
</ItemTemplate>
</asp:Repeater>
</table>
<p>总金额：<b><%= String.Format("{0:C}", fTotal) %></b></p>
<asp:Button id="Button1" runat="server" Text="重新计算" OnClick="Recalculate_Click" />
<asp:Button id="Button2" runat="server" Text="结算" OnClick="Checkout_Click" />
<uc:footer runat="server" />
</form>
</body>
</html>
