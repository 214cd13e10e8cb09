/*
 * Drives the shopper's side of the site as separate Site visitors, each with its own cookies: the
 * cart, login and registration with their return URLs, checkout, order clearing and the ways of
 * signing out. Register, SignedUp, SignedIn and CheckedOut put a visitor into a known state, and
 * CheckedOut also serves AdminTests. Every account gets a random name and the password pw, which
 * is what SignedIn posts.
 */
using System.Net;
using System.Text.RegularExpressions;

namespace Book.Tests;

public class ShoppingTests
{
    // Fills in and posts the registration form on the visitor's current page; returns the new account's name.
    static string Register(Site site)
    {
        // Names are random because the site refuses to register a name that already exists.
        var name = "u" + Guid.NewGuid().ToString("N")[..10];
        site.Post(fields: [("emailAddr", name), ("Password", "pw"), ("ConfirmPassword", "pw"), ("Button1", "注册")]);
        return name;
    }

    // A visitor who registered a new account from the header's way in, and so is signed in.
    static (Site, string) SignedUp()
    {
        var site = new Site();
        site.Get("Register.aspx");
        var name = Register(site);
        Assert.EndsWith("/book/index.aspx", site.Url.AbsolutePath);
        return (site, name);
    }

    static Site SignedIn(string name)
    {
        var site = new Site();
        site.Get("login.aspx");
        site.Post(fields: [("UserName", name), ("Password", "pw"), ("Button1", "登录")]);
        return site;
    }

    // A new shopper with a book in the cart who checked out, was sent to login, registered there and came back.
    internal static Site CheckedOut()
    {
        var site = new Site();
        // An anonymous cart holding C002; checking out redirects to login with a ReturnUrl.
        site.Get("ShoppingCart.aspx?ProductCode=C002");
        site.Post(fields: [("Button2", "结算")]);
        Assert.Contains("login.aspx?ReturnUrl=", site.Url.ToString());
        // The register link carries that return URL HTML-encoded in its href. Following it after
        // decoding is what brings the new account back to Checkout.
        site.Get(WebUtility.HtmlDecode(Regex.Match(site.Html, @"id=""RegisterUser"" href=""([^""]+)""").Groups[1].Value));
        Register(site);
        Assert.EndsWith("/book/secure/Checkout.aspx", site.Url.AbsolutePath);
        return site;
    }

    [Fact]
    public void CartAddsIncrementsRecalculatesAndRemoves()
    {
        var site = new Site();
        site.Get("ShoppingCart.aspx?ProductCode=C001");
        site.Get("ShoppingCart.aspx?ProductCode=C002");
        site.Get("ShoppingCart.aspx?ProductCode=C001");
        // Adding C001 twice and C002 once gives two lines, C001 with quantity 2. With C002 at 58,
        // as the confirmation shows, 148.00 is 2 × 45 + 58, so C001 costs 45.
        Assert.Contains("迄今您共选择了 2 件商品", site.Html);
        Assert.Contains("value=\"2\"", site.Html);
        Assert.Contains("￥148.00", site.Html);

        // Removing the first line (C001) and setting the other to 3 leaves one line at 3 × 58 =
        // 174.00. An empty quantity then leaves it unchanged, and 0 empties the cart.
        site.Post(fields: [("MyList$ctl00$Remove", "on"), ("MyList$ctl01$Quantity", "3"), ("Button1", "重新计算")]);
        Assert.Contains("迄今您共选择了 1 件商品", site.Html);
        Assert.Contains("￥174.00", site.Html);
        site.Post(fields: [("MyList$ctl00$Quantity", ""), ("Button1", "重新计算")]);
        Assert.Contains("￥174.00", site.Html);
        site.Post(fields: [("MyList$ctl00$Quantity", "0"), ("Button1", "重新计算")]);
        Assert.Contains("您没有选择商品！", site.Html);
    }

    [Fact]
    public void LoginMovesTheAnonymousCartAndRefusesAWrongPassword()
    {
        var (_, name) = SignedUp();
        // A second visitor with L001 in an anonymous cart signs in to the account. The cart must
        // follow, so 唐诗选读 shows under the account.
        var site = new Site();
        site.Get("ShoppingCart.aspx?ProductCode=L001");
        site.Get("login.aspx?ReturnUrl=%2fbook%2fShoppingCart.aspx");
        // The login page passes its ReturnUrl on to the register link.
        Assert.Contains("Register.aspx?ReturnUrl=/book/ShoppingCart.aspx", site.Html);
        site.Post(fields: [("UserName", name), ("Password", "wrong"), ("Button1", "登录")]);
        Assert.Contains("登录失败，请重试！", site.Html);
        site.Post(fields: [("UserName", name), ("Password", "pw"), ("Button1", "登录")]);
        Assert.EndsWith("/book/ShoppingCart.aspx", site.Url.AbsolutePath);
        Assert.Contains("退出 (" + name + ")", site.Html);
        Assert.Contains("唐诗选读", site.Html);
        Assert.Contains("退出 (" + name + ")", SignedIn(name).Get("index.aspx"));
        var outside = new Site();
        // A return URL off the site is not followed: login lands on index instead.
        outside.Get("login.aspx?ReturnUrl=http%3a%2f%2fexample.com%2f");
        outside.Post(fields: [("UserName", name), ("Password", "pw"), ("Button1", "登录")]);
        Assert.EndsWith("/book/index.aspx", outside.Url.AbsolutePath);
    }

    [Fact]
    public void RegisterRefusesAnExistingNameAndMismatchedPasswordsAndReturnsOnlyWithinTheSite()
    {
        var (_, name) = SignedUp();
        var site = new Site();
        // The external ReturnUrl is kept through the two refused attempts and is still ignored
        // when registration succeeds.
        site.Get("Register.aspx?ReturnUrl=http%3a%2f%2fexample.com%2f");
        site.Post(fields: [("emailAddr", name), ("Password", "pw"), ("ConfirmPassword", "pw"), ("Button1", "注册")]);
        Assert.Contains("此帐户已经存在！！", site.Html);
        site.Post(fields: [("emailAddr", name + "x"), ("Password", "pw"), ("ConfirmPassword", "other"), ("Button1", "注册")]);
        Assert.Contains("密码不匹配！！", site.Html);
        Register(site);
        Assert.EndsWith("/book/index.aspx", site.Url.AbsolutePath);
    }

    [Fact]
    public void CheckoutStoresTheOrderBillsTheCartAndShowsIt()
    {
        var site = CheckedOut();
        Assert.Contains("ASP.NET网站开发", site.Html);
        site.Post(fields: [("txtAddress", "北京路1号"), ("txtPostalcode", "100000"), ("txtPhone", "12345"), ("btnConfirm", "确认订单")]);
        Assert.EndsWith("/book/secure/confirmed.aspx", site.Url.AbsolutePath);
        // The bill number has six digits, and the total for one C002 is 58.00.
        var billNo = Regex.Match(site.Html, @"订单号</td><td>(\d{6})<").Groups[1].Value;
        Assert.NotEqual("", billNo);
        Assert.Contains("<td>58.00</td>", site.Html);
        Assert.Contains("北京路1号", site.Html);
        // Confirming empties the cart, a new item can still be added afterwards, and page2 lists
        // the bill.
        Assert.Contains("您没有选择商品！", site.Get("/book/ShoppingCart.aspx"));
        Assert.Contains("迄今您共选择了 1 件商品", site.Get("/book/ShoppingCart.aspx?ProductCode=C002"));
        Assert.Contains("<td>" + billNo + "</td>", site.Get("/book/page2.aspx"));
        site.Get("/book/secure/payment.aspx");
        Assert.Contains("付款方式", site.Html);
    }

    [Fact]
    public void CheckoutWithAMissingFieldGivesAnAlert()
    {
        var site = CheckedOut();
        site.Post(fields: [("txtAddress", "北京路1号"), ("txtPostalcode", "100000"), ("btnConfirm", "确认订单")]);
        Assert.Contains("alert('信息填写不完整！')", site.Html);
        // Without a phone number, the page alerts and keeps the order with its total.
        Assert.Contains("总金额：<b>￥58.00", site.Html);
        Assert.EndsWith("/book/secure/Checkout.aspx", site.Url.AbsolutePath);
    }

    [Fact]
    public void CheckoutCancelEmptiesTheCartAndGoesHome()
    {
        var site = CheckedOut();
        site.Post(fields: [("btnCancel", "取消")]);
        Assert.EndsWith("/book/index.aspx", site.Url.AbsolutePath);
        Assert.Contains("您没有选择商品！", site.Get("ShoppingCart.aspx"));
    }

    [Fact]
    public void ConfirmedSignOutSignsOutAndClosesTheOrder()
    {
        var site = CheckedOut();
        site.Post(fields: [("txtAddress", "a"), ("txtPostalcode", "1"), ("txtPhone", "2"), ("btnConfirm", "确认订单")]);
        site.Post("btnOut");
        Assert.EndsWith("/book/index.aspx", site.Url.AbsolutePath);
        Assert.Contains("登录 / 注册", site.Html);
        site.Get("secure/Checkout.aspx");
        // After signing out, the secure checkout page sends the visitor to login.
        Assert.EndsWith("/book/login.aspx", site.Url.AbsolutePath);
    }

    [Fact]
    public void YourAccountClearDeletesTheOrders()
    {
        var site = CheckedOut();
        site.Post(fields: [("txtAddress", "a"), ("txtPostalcode", "1"), ("txtPhone", "2"), ("btnConfirm", "确认订单")]);
        site.Get("/book/page2.aspx");
        Assert.Contains("单号", site.Html);
        // Clearing deletes the account's orders, and with none left the clear button is not shown.
        site.Post(fields: [("ClearButton", "清除订单")]);
        Assert.Contains("您的购物清单为空！", site.Html);
        Assert.DoesNotContain("ClearButton", site.Html);
    }

    [Fact]
    public void AbandonEmptiesTheCartAndSignsOut()
    {
        var (site, name) = SignedUp();
        site.Get("ShoppingCart.aspx?ProductCode=L002");
        site.Get("index.aspx?Abandon=1");
        Assert.Contains("登录 / 注册", site.Get("index.aspx"));
        // The emptied cart belongs to the account, so signing in again as a new visitor still
        // finds it empty.
        Assert.Contains("您没有选择商品！", SignedIn(name).Get("ShoppingCart.aspx"));
    }

    [Fact]
    public void HeaderSignOutEmptiesTheCartAndAnonymousLinkGoesToLogin()
    {
        var (site, name) = SignedUp();
        site.Get("ShoppingCart.aspx?ProductCode=L002");
        site.Post("signInOutMsg");
        Assert.EndsWith("/book/index.aspx", site.Url.AbsolutePath);
        Assert.Contains("登录 / 注册", site.Html);
        Assert.Contains("您没有选择商品！", SignedIn(name).Get("ShoppingCart.aspx"));
        // Once signed out, the same header link leads to the login page instead.
        site.Post("signInOutMsg");
        Assert.EndsWith("/book/login.aspx", site.Url.AbsolutePath);
    }

    [Fact]
    public void SecureHeaderSignOutGoesHome()
    {
        var site = CheckedOut();
        site.Post("signInOutMsg");
        Assert.EndsWith("/book/index.aspx", site.Url.AbsolutePath);
        Assert.Contains("登录 / 注册", site.Html);
    }
}
