<%@ Page language="c#" Codebehind="bookadmin.aspx.cs" AutoEventWireup="false" Inherits="book.bookadmin" %>
<html>
<head><meta charset="utf-8"><title>订单管理</title></head>
<body>
<form runat="server">
<div id="toolbar" runat="server">
<asp:LinkButton id="lbRefresh" runat="server">全部订单</asp:LinkButton> |
<asp:LinkButton id="lbOrder" runat="server">付款确认</asp:LinkButton> |
<asp:LinkButton id="lbSend" runat="server">发货确认</asp:LinkButton> |
<asp:LinkButton id="lbCoNo" runat="server">商户号</asp:LinkButton> |
<asp:LinkButton id="lbCategory" runat="server">图书管理</asp:LinkButton> |
<asp:LinkButton id="lbLogOut" runat="server">退出</asp:LinkButton>
</div>
<div id="orderinfo" runat="server">
<h3>全部订单</h3>
<asp:DataGrid id="Datagrid_orderinfo" runat="server" AutoGenerateColumns="false" DataKeyField="id" AllowPaging="true" PageSize="10"
 OnPageIndexChanged="Datagrid_orderinfo_page" OnItemCommand="Datagrid_orderinfo_ItemCommand" CellPadding="3" BorderWidth="1">
<Columns>
<asp:BoundColumn DataField="BillNo" HeaderText="订单号" />
<asp:BoundColumn DataField="CustomerName" HeaderText="顾客" />
<asp:BoundColumn DataField="Ordered" HeaderText="日期" />
<asp:BoundColumn DataField="TotalValue" HeaderText="金额" />
<asp:BoundColumn DataField="isPayment" HeaderText="已付款" />
<asp:BoundColumn DataField="isSend" HeaderText="已发货" />
<asp:ButtonColumn CommandName="detail" Text="详细" />
</Columns>
</asp:DataGrid>
</div>
<div id="orderdetail" runat="server">
<h3>订单详细</h3>
<table>
<tr><td>订单号</td><td><asp:TextBox id="txtBillNo" runat="server" /></td><td>日期</td><td><asp:TextBox id="txtOrdered" runat="server" /></td></tr>
<tr><td>金额</td><td><asp:TextBox id="txtTotalValue" runat="server" /></td><td>电子邮件</td><td><asp:TextBox id="txtEmail" runat="server" /></td></tr>
<tr><td>电话</td><td><asp:TextBox id="txtPhone" runat="server" /></td><td>邮编</td><td><asp:TextBox id="txtpostalcode" runat="server" /></td></tr>
<tr><td>地址</td><td><asp:TextBox id="txtAddress" runat="server" /></td><td>备注</td><td><asp:TextBox id="txtRemark" runat="server" /></td></tr>
</table>
<asp:DataGrid id="Datagrid_ShoppingCart" runat="server" AutoGenerateColumns="false" CellPadding="3" BorderWidth="1">
<Columns>
<asp:BoundColumn DataField="ProductCode" HeaderText="编号" />
<asp:BoundColumn DataField="ProductName" HeaderText="书名" />
<asp:BoundColumn DataField="UnitPrice" HeaderText="单价" />
<asp:BoundColumn DataField="Quantity" HeaderText="数量" />
</Columns>
</asp:DataGrid>
<asp:Button id="btnReturn" runat="server" Text="返回" />
</div>
<div id="orderAdmin" runat="server">
<h3>付款确认（选中已付款的订单）</h3>
<asp:Repeater id="RepeaterOrder" runat="server">
<ItemTemplate><asp:CheckBox id="select1" runat="server" /> <%# DataBinder.Eval(Container.DataItem, "BillNo") %>
 <%# DataBinder.Eval(Container.DataItem, "CustomerName") %> <%# DataBinder.Eval(Container.DataItem, "TotalValue") %>
<input type="hidden" id="id" runat="server" value='<%# DataBinder.Eval(Container.DataItem, "id") %>'><br></ItemTemplate>
</asp:Repeater>
<asp:Button id="btnSubmit_OrderAdmin" runat="server" Text="确认付款" />
<asp:Button id="Button4" runat="server" Text="返回" />
</div>
<div id="sendAdmin" runat="server">
<h3>发货确认（选中已发货的订单）</h3>
<asp:Repeater id="RepeaterSend" runat="server">
<ItemTemplate><asp:CheckBox id="select2" runat="server" /> <%# DataBinder.Eval(Container.DataItem, "BillNo") %>
 <%# DataBinder.Eval(Container.DataItem, "CustomerName") %> <%# DataBinder.Eval(Container.DataItem, "address") %>
<input type="hidden" id="Hidden1" runat="server" value='<%# DataBinder.Eval(Container.DataItem, "id") %>'><br></ItemTemplate>
</asp:Repeater>
<asp:Button id="btnSubmit_SendAdmin" runat="server" Text="确认发货" />
<asp:Button id="Button2" runat="server" Text="返回" />
</div>
<div id="CoNoAdmin" runat="server">
<h3>商户号</h3>
当前商户号：<asp:TextBox id="txtCoNo_Old" runat="server" ReadOnly="true" /><br>
新商户号：<asp:TextBox id="txtCoNo_Now" runat="server" /><br>
<asp:Button id="btnSubmint_CoNo" runat="server" Text="修改" />
<asp:Button id="AmountNo" runat="server" Text="返回" />
<div id="amountmess" runat="server"></div>
</div>
</form>
</body>
</html>
