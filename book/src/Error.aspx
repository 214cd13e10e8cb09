<%@ Page language="c#" Codebehind="Error.aspx.cs" AutoEventWireup="false" Inherits="book.Error" ValidateRequest="false" %>
<html>
<head><meta charset="utf-8"><title>错误</title></head>
<body>
<h3>出错了</h3>
<div id="mess" runat="server"></div>
</body>
</html>
