/*
 * Drives the book site's administration as separate Site visitors: admin login and logout, order
 * detail, payment and dispatch, the merchant number, books with images, category paging, category
 * editing and the hot book. Admin logs a visitor in, and BookAdmin also opens a panel of the book
 * editing page. Ordered reuses ShoppingTests.CheckedOut to create real orders. Rows are found by
 * matching the page's HTML, and new books and categories get Guid-based names so they cannot clash
 * with earlier data.
 */
using System.Text.RegularExpressions;

namespace Book.Tests;

public class AdminTests
{
    /// <summary>
    /// Gets the login page first because Post rebuilds the form, hidden fields included, from the
    /// visitor's current HTML and resolves the short field names against it.
    /// </summary>
    static Site Admin(string user = "admin", string password = "admin")
    {
        var site = new Site();
        site.Get("bookadminlogin.aspx");
        site.Post(fields: [("UserName", user), ("Password", password), ("btnLogin", "登录")]);
        return site;
    }

    /// <summary>
    /// The panel name is sent as __EVENTTARGET, which switches the book editing page to that panel.
    /// </summary>
    static Site BookAdmin(string panel)
    {
        var site = Admin();
        site.Get("bookadd.aspx");
        site.Post(panel);
        return site;
    }

    // The postback target of the link with the given text in the grid row that the pattern finds.
    static string Link(Site site, string row) => Regex.Match(site.Html, @"__doPostBack\(&#39;([^&]+)&#39;,&#39;&#39;\)"">" + row).Groups[1].Value;

    // The name of the check box in the row of the given bill in a list of orders; "" where the bill is not listed.
    static string Check(Site site, string box, string billNo) => Regex.Match(site.Html, @"name=""([^""]+\$" + box + @")"" />\s*" + billNo).Groups[1].Value;

    // A new shopper who ordered a book and sees the confirmation.
    static Site Ordered()
    {
        // Filling all three fields is what reaches the confirmation; a missing one keeps the
        // shopper on Checkout with an alert.
        var site = ShoppingTests.CheckedOut();
        site.Post(fields: [("txtAddress", "a"), ("txtPostalcode", "1"), ("txtPhone", "2"), ("btnConfirm", "确认订单")]);
        return site;
    }

    [Fact]
    public void AdminLoginLetsAdminsInAndSendsOthersBack()
    {
        var admin = Admin();
        Assert.EndsWith("/book/bookadmin.aspx", admin.Url.AbsolutePath);
        Assert.Contains("全部订单", admin.Html);
        admin.Post("lbLogOut");
        Assert.EndsWith("/book/index.aspx", admin.Url.AbsolutePath);
        // After logout, the admin page sends the visitor back to its login page.
        admin.Get("bookadmin.aspx");
        Assert.EndsWith("/book/bookadminlogin.aspx", admin.Url.AbsolutePath);

        Assert.EndsWith("/book/bookadminlogin.aspx", Admin("clerk", "clerk").Url.AbsolutePath);
        Assert.Contains("登录失败，请重试", Admin("admin", "wrong").Html);
    }

    [Fact]
    public void OrderAdminShowsTheDetailThenMarksPaidAndSent()
    {
        // Two orders, so that marking paid and sent is checked on more than one row at once; each
        // bill number is read from its own confirmation page.
        string[] bills = [.. new[] { Ordered(), Ordered() }.Select(order => Regex.Match(order.Html, @"订单号</td><td>(\d+)<").Groups[1].Value)];
        var billNo = bills[0];
        var site = Admin();
        while (!site.Html.Contains("<td>" + billNo + "</td>")) site.Post(Link(site, "&gt;"));
        // Opens the first postback link after the bill's cell; the pattern is matched without
        // Singleline, so it cannot cross a line break.
        site.Post(Regex.Match(site.Html, "<td>" + billNo + @"</td>.*?__doPostBack\(&#39;([^&]+)&#39;").Groups[1].Value);
        Assert.Matches("id=\"txtBillNo\"[^>]*value=\"" + billNo + "\"|value=\"" + billNo + "\"[^>]*id=\"txtBillNo\"", site.Html);
        Assert.Contains("<td>C002</td><td>ASP.NET网站开发</td><td>58</td><td>1</td>", site.Html);

        site.Post("lbOrder");
        // Ticks each bill's check box in the payment list. Once paid, the bills must appear in the
        // dispatch list, and after dispatch Check finds none of them there.
        site.Post(fields: [.. bills.Select(bill => (Check(site, "select1", bill), "on")), ("btnSubmit_OrderAdmin", "确认付款")]);
        site.Post("lbSend");
        Assert.All(bills, bill => Assert.NotEqual("", Check(site, "select2", bill)));
        site.Post(fields: [.. bills.Select(bill => (Check(site, "select2", bill), "on")), ("btnSubmit_SendAdmin", "确认发货")]);
        site.Post("lbSend");
        Assert.Contains("发货确认（", site.Html);
        Assert.All(bills, bill => Assert.Equal("", Check(site, "select2", bill)));
    }

    [Fact]
    public void MerchantNumberShowsOnTheNextConfirmation()
    {
        var site = Admin();
        site.Post("lbCoNo");
        site.Post(fields: [("txtCoNo_Now", "654321"), ("btnSubmint_CoNo", "修改")]);
        Assert.Contains("修改成功！", site.Html);
        Assert.Contains("商户号</td><td>654321</td>", Ordered().Html);
    }

    [Fact]
    public void BookAddedWithAnImageAppearsInItsCatalogueAndIsDeleted()
    {
        // A fresh code for each run, so the added book and its catalogue row can be told apart
        // from any other.
        var code = "T" + Guid.NewGuid().ToString("N")[..8];
        var site = Admin();
        site.Get("bookadd.aspx");
        byte[] gif = [.. "GIF89a"u8, 1, 0, 1, 0, 0x80, 0, 0, 0, 0, 0, 255, 255, 255, 0x2c, 0, 0, 0, 0, 1, 0, 1, 0, 0, 2, 2, 0x44, 1, 0, 0x3b];
        site.Post(fields: [("txtProductCode", code), ("ddlCata", "Literature"), ("txtProductName", "测试之书" + code), ("txtUnitPrice", "12"), ("btnBookAdd", "添加")],
            upload: ("newsimage", "cover.gif", gif));
        Assert.Contains("添加成功！", site.Html);

        var catalogue = new Site();
        catalogue.Get("Catalogue.aspx?ProductType=Literature");
        // Finds the image cell of the row whose details link carries the new code. Fetching the
        // image checks that the upload is served, since Send asserts a success status.
        var image = Regex.Match(catalogue.Html, @"<img src='(images/[^']+\.gif)' alt=""""></td>\s*<td><a href='details.aspx\?ProductCode=" + code).Groups[1].Value;
        Assert.Matches(@"^images/\d+\.gif$", image);
        catalogue.Get(image);

        site.Post("lboldbook");
        site.Post("ddlcataselect", [("ddlcataselect", "Literature")]);
        site.Post(Link(site, @"删除</a></td><td>\d+</td><td>" + code + "<"));
        Assert.DoesNotContain(code, site.Html);
        Assert.DoesNotContain(code, new Site().Get("Catalogue.aspx?ProductType=Literature"));
    }

    [Fact]
    public void BookListOfAnotherCategoryStartsAtItsFirstPage()
    {
        var name = "K" + Guid.NewGuid().ToString("N")[..8];
        var site = BookAdmin("lbCategory");
        site.Post(fields: [("txtCataAdd", name), ("btnCataAdd", "添加分类")]);
        site.Post("lbRefresh");
        // Eleven books in a new category: the second page then shows exactly one of them. Choosing
        // another category must then show that category's first page, where 唐诗选读 is listed.
        for (var i = 0; i < 11; i++)
            site.Post(fields: [("txtProductCode", name + i), ("ddlCata", name), ("txtProductName", "书" + i), ("btnBookAdd", "添加")]);
        site.Post("lboldbook");
        site.Post("ddlcataselect", [("ddlcataselect", name)]);
        site.Post(Link(site, "&gt;"));
        Assert.Single(Regex.Matches(site.Html, "<td>" + name + @"\d+</td>"));
        site.Post("ddlcataselect", [("ddlcataselect", "Literature")]);
        Assert.Contains("唐诗选读", site.Html);
    }

    [Fact]
    public void CategoryIsAddedRenamedAndDeleted()
    {
        var name = "K" + Guid.NewGuid().ToString("N")[..8];
        var site = BookAdmin("lbCategory");
        site.Post(fields: [("txtCataAdd", name), ("btnCataAdd", "添加分类")]);
        Assert.Contains("<td>" + name + "</td>", site.Html);

        site.Post(Link(site, @"编辑</a></td><td><a[^>]*>删除</a></td><td>\d+</td><td>" + name + "<"));
        // The text box's name may come before or after its value, so one alternative fills group 1
        // and the other fills group 2; joining both gives the name.
        var box = Regex.Match(site.Html, @"<input[^>]*name=""([^""]+)""[^>]*value=""" + name + @"""|<input[^>]*value=""" + name + @"""[^>]*name=""([^""]+)""");
        site.Post(Link(site, "更新"), [(box.Groups[1].Value + box.Groups[2].Value, name + "x")]);
        Assert.Contains("<td>" + name + "x</td>", site.Html);

        site.Post(Link(site, @"删除</a></td><td>\d+</td><td>" + name + "x<"));
        Assert.DoesNotContain(name, site.Html);
    }

    [Fact]
    public void HotBookSetInBookAdminShowsOnTheHomePage()
    {
        var site = BookAdmin("lbHotbook");
        site.Post(fields: [("txtAmount_Now", "L001"), ("AmountOk", "修改")]);
        Assert.Contains("修改成功！", site.Html);
        var home = new Site().Get("index.aspx");
        Assert.Contains("热门图书", home);
        Assert.Contains("唐诗选读", home);
        Assert.Contains("/book/ShoppingCart.aspx?ProductCode=L001", home);
        // Setting the hot book back to none leaves the home page without the section, as
        // BrowsingTests expects.
        site.Post(fields: [("txtAmount_Now", "none"), ("AmountOk", "修改")]);
        Assert.DoesNotContain("热门图书", new Site().Get("index.aspx"));
    }
}
