<%@ Application Codebehind="global.asax.cs" Inherits="book.Global" %>
