<%@ Control Language="c#" Codebehind="categories.ascx.cs" AutoEventWireup="false" Inherits="book.Categories" %>
<%@ Import Namespace="System.Data" %>
<b>图书分类</b>
<asp:DataList id="CategoryList" runat="server">
<ItemTemplate><a href='Catalogue.aspx?ProductType=<%# Server.UrlEncode((string)((DataRowView)Container.DataItem)["ProductType"]) %>'><%# Server.HtmlEncode((string)((DataRowView)Container.DataItem)["ProductType"]) %></a></ItemTemplate>
</asp:DataList>
