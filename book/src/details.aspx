<%@ Page language="c#" Codebehind="details.aspx.cs" AutoEventWireup="false" Inherits="book.details" %>
<%@ Register TagPrefix="uc" TagName="header" Src="usercontrol/header1.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="localhost/footer.ascx" %>
<html>
<head><meta charset="utf-8"><title>图书详情</title></head>
<body>
<form runat="server">
<uc:header runat="server" />
<div id="SectionTitle" runat="server"></div>
<asp:DataList id="MyList" runat="server" OnItemCreated="DataList_ItemCreated">
<ItemTemplate>
<table><tr><td><img src='images/<%# DataBinder.Eval(Container.DataItem, "ProductImageURL") %>' alt=""></td>
<td><font id="saleItem" runat="server" color="red">特价</font><br>
编号：<%# DataBinder.Eval(Container.DataItem, "ProductCode") %><br>
简介：<%# DataBinder.Eval(Container.DataItem, "ProductDescription") %><br>
开本：<%# DataBinder.Eval(Container.DataItem, "ProductSize") %><br>
价格：<%# DataBinder.Eval(Container.DataItem, "UnitPrice", "{0:C}") %><br>
<%# DataBinder.Eval(Container.DataItem, "ProductDetail") %><br>
<a href='ShoppingCart.aspx?ProductCode=<%# Server.UrlEncode(DataBinder.Eval(Container.DataItem, "ProductCode", "{0}")) %>'>购买</a></td></tr></table>
</ItemTemplate>
</asp:DataList>
<uc:footer runat="server" />
</form>
</body>
</html>
