<%@ Control Language="c#" Codebehind="categories_usingdatabinder.ascx.cs" AutoEventWireup="false" Inherits="book.categories_usingdatabinder" %>
<b>图书分类</b>
<asp:DataList id="CategoryList" runat="server">
<ItemTemplate><a href='Catalogue.aspx?ProductType=<%# Server.UrlEncode(DataBinder.Eval(Container.DataItem, "ProductType", "{0}")) %>'><%# DataBinder.Eval(Container.DataItem, "ProductType") %></a></ItemTemplate>
</asp:DataList>
