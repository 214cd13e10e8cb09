<%@ Page language="c#" Codebehind="page2.aspx.cs" AutoEventWireup="false" Inherits="book.YourAccount" %>
<%@ Register TagPrefix="uc" TagName="header" Src="usercontrol/header1.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="localhost/footer.ascx" %>
<html>
<head><meta charset="utf-8"><title>我的订单</title></head>
<body>
<form runat="server">
<uc:header runat="server" />
<h3>我的订单</h3>
<asp:Label id="Status" runat="server" />
<asp:Repeater id="MyList" runat="server">
<HeaderTemplate><table border="1" cellpadding="4"><tr><th>单号</th><th>日期</th><th>金额</th><th>地址</th><th>电话</th></tr></HeaderTemplate>
<ItemTemplate>
<tr><td><%# DataBinder.Eval(Container.DataItem, "BillNo") %></td>
<td><%# DataBinder.Eval(Container.DataItem, "Ordered") %></td>
<td><%# DataBinder.Eval(Container.DataItem, "TotalValue", "{0:C}") %></td>
<td><%# DataBinder.Eval(Container.DataItem, "address") %></td>
<td><%# DataBinder.Eval(Container.DataItem, "phone") %></td></tr>
</ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<asp:Button id="ClearButton" runat="server" Text="清除订单" />
<uc:footer runat="server" />
</form>
</body>
</html>
