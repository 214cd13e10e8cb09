<%@ Page language="c#" Codebehind="index.aspx.cs" AutoEventWireup="false" Inherits="book.index" %>
<%@ Register TagPrefix="uc" TagName="header" Src="usercontrol/header1.ascx" %>
<%@ Register TagPrefix="uc" TagName="categories" Src="categories.ascx" %>
<%@ Register TagPrefix="uc" TagName="special" Src="Special.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="localhost/footer.ascx" %>
<html>
<head><meta charset="utf-8"><title>网上书店</title></head>
<body>
<form runat="server">
<uc:header runat="server" />
<table width="100%"><tr>
<td valign="top" width="180"><uc:categories runat="server" /></td>
<td valign="top"><h3>欢迎光临网上书店</h3><uc:special runat="server" /></td>
</tr></table>
<uc:footer runat="server" />
</form>
</body>
</html>
