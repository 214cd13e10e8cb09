<%@ Page language="c#" Codebehind="Catalogue.aspx.cs" AutoEventWireup="false" Inherits="book.Catalogue" %>
<%@ Register TagPrefix="uc" TagName="header" Src="usercontrol/header1.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="localhost/footer.ascx" %>
<html>
<head><meta charset="utf-8"><title>图书目录</title></head>
<body>
<form runat="server">
<uc:header runat="server" />
<img id="CatalogueSectionImage" runat="server" alt="">
<asp:DataList id="MyList" runat="server" RepeatColumns="2" OnItemDataBound="DataList_ItemBound">
<ItemTemplate>
<table><tr><td><img src='images/<%# DataBinder.Eval(Container.DataItem, "ProductImageURL") %>' alt=""></td>
<td><a href='details.aspx?ProductCode=<%# Server.UrlEncode(DataBinder.Eval(Container.DataItem, "ProductCode", "{0}")) %>'><%# DataBinder.Eval(Container.DataItem, "ProductName") %></a><br>
<%# DataBinder.Eval(Container.DataItem, "ProductDescription") %><br>
价格：<%# DataBinder.Eval(Container.DataItem, "UnitPrice", "{0:C}") %><br>
<asp:ImageButton id="OrderButton" runat="server" CommandName="Order" OnCommand="OrderButton_Command" /></td></tr></table>
</ItemTemplate>
</asp:DataList>
<uc:footer runat="server" />
</form>
</body>
</html>
