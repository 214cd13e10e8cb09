<%@ Page language="c#" Codebehind="bookadd.aspx.cs" AutoEventWireup="false" Inherits="book.bookadd" ValidateRequest="false" %>
<html>
<head><meta charset="utf-8"><title>图书管理</title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<div id="toolbar" runat="server">
<asp:LinkButton id="lbRefresh" runat="server">添加图书</asp:LinkButton> |
<asp:LinkButton id="lboldbook" runat="server">图书列表</asp:LinkButton> |
<asp:LinkButton id="lbCategory" runat="server">图书分类</asp:LinkButton> |
<asp:LinkButton id="lbHotbook" runat="server">热门图书</asp:LinkButton> |
<asp:LinkButton id="lbLogOut" runat="server">返回订单管理</asp:LinkButton>
</div>
<div id="booksadd" runat="server">
<h3>添加图书</h3>
<table id="Table1" runat="server">
<tr><td>编号</td><td><asp:TextBox id="txtProductCode" runat="server" /></td></tr>
<tr><td>分类</td><td><asp:DropDownList id="ddlCata" runat="server" /></td></tr>
<tr><td>出版日期</td><td><asp:TextBox id="txtProductIntroductionDate" runat="server" /></td></tr>
<tr><td>书名</td><td><asp:TextBox id="txtProductName" runat="server" /></td></tr>
<tr><td>简介</td><td><asp:TextBox id="txtProductDescription" runat="server" /></td></tr>
<tr><td>详细介绍</td><td><textarea id="txtDetail" runat="server" rows="5" cols="40"></textarea></td></tr>
<tr><td>开本</td><td><asp:TextBox id="txtProductSize" runat="server" /></td></tr>
<tr><td>价格</td><td><asp:TextBox id="txtUnitPrice" runat="server" /></td></tr>
<tr><td>特价</td><td><asp:DropDownList id="ddlOnSale" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>图片（.gif/.jpg）</td><td><input type="file" id="newsimage" runat="server"></td></tr>
</table>
<asp:Button id="btnBookAdd" runat="server" Text="添加" />
<div id="wc" runat="server"></div>
</div>
<div id="oldbookAdmin" runat="server">
<h3>图书列表</h3>
分类：<asp:DropDownList id="ddlcataselect" runat="server" AutoPostBack="true" />
<asp:DataGrid id="Datagrid_oldbookAdmin" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
 OnDeleteCommand="Datagrid_oldbookAdmin_Delete" OnPageIndexChanged="Datagrid_oldbookAdmin_Page" CellPadding="3" BorderWidth="1">
<Columns>
<asp:ButtonColumn CommandName="Delete" Text="删除" />
<asp:BoundColumn DataField="ProductID" HeaderText="ID" />
<asp:BoundColumn DataField="ProductCode" HeaderText="编号" />
<asp:BoundColumn DataField="ProductName" HeaderText="书名" />
<asp:BoundColumn DataField="UnitPrice" HeaderText="价格" />
</Columns>
</asp:DataGrid>
</div>
<div id="cataAdmin" runat="server">
<h3>图书分类</h3>
<asp:DataGrid id="DetaGrid_bookcate" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
 OnPageIndexChanged="DetaGrid_bookcate_Page" OnItemCommand="DetaGrid_bookcate_ItemCommand" OnEditCommand="DetaGrid_bookcate_Edit"
 OnUpdateCommand="DetaGrid_bookcate_Update" OnCancelCommand="DetaGrid_bookcate_Cancel" OnDeleteCommand="DetaGrid_bookcate_Delete" CellPadding="3" BorderWidth="1">
<Columns>
<asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消" />
<asp:ButtonColumn CommandName="Delete" Text="删除" />
<asp:BoundColumn DataField="id" HeaderText="ID" ReadOnly="true" />
<asp:BoundColumn DataField="ProductType" HeaderText="分类" />
</Columns>
</asp:DataGrid>
新分类：<asp:TextBox id="txtCataAdd" runat="server" /> <asp:Button id="btnCataAdd" runat="server" Text="添加分类" />
</div>
<div id="hotbook" runat="server">
<h3>热门图书</h3>
当前图书编号：<asp:TextBox id="txtAmount_Old" runat="server" ReadOnly="true" /><br>
新图书编号：<asp:TextBox id="txtAmount_Now" runat="server" /><br>
<asp:Button id="AmountOk" runat="server" Text="修改" />
<asp:Button id="AmountNo" runat="server" Text="返回" />
<div id="amountmess" runat="server"></div>
</div>
</form>
</body>
</html>
