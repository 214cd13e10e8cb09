/*
 * Checks pages that anonymous visitors browse: the home pages' category links and the missing hot
 * book section, a catalogue with its order button, and the sale mark on details.
 */
namespace Book.Tests;

public class BrowsingTests
{
    [Fact]
    public void HomePagesListTheCategoriesAndHideAMissingHotBook()
    {
        foreach (var page in new[] { "index.aspx", "Default.aspx" })
        {
            var html = new Site().Get(page);
            Assert.Contains("<a href='Catalogue.aspx?ProductType=Computer'>Computer</a>", html);
            Assert.Contains("<a href='Catalogue.aspx?ProductType=Literature'>Literature</a>", html);
            Assert.Contains("登录 / 注册", html);
            Assert.DoesNotContain("热门图书", html);
        }
    }

    [Fact]
    public void CatalogueListsTheBooksOfOneTypeAndItsOrderButtonFillsTheCart()
    {
        var site = new Site();
        site.Get("Catalogue.aspx?ProductType=Literature");
        Assert.Contains("images/hd_Literature.gif", site.Html);
        Assert.Contains("唐诗选读", site.Html);
        Assert.Contains("宋词选读", site.Html);
        Assert.DoesNotContain("C#程序设计", site.Html);
        // The order button is an image button, so a click posts its x and y. MyList$ctl01 is the
        // catalogue's second row, whose book 宋词选读 ends up in the cart.
        site.Post(fields: [("MyList$ctl01$OrderButton.x", "3"), ("MyList$ctl01$OrderButton.y", "3")]);
        Assert.EndsWith("/book/ShoppingCart.aspx", site.Url.AbsolutePath);
        Assert.Contains("迄今您共选择了 1 件商品", site.Html);
        Assert.Contains("宋词选读", site.Html);
    }

    [Fact]
    public void DetailsShowTheTitleAndTheSaleMarkOnlyForABookOnSale()
    {
        var onSale = new Site().Get("details.aspx?ProductCode=C001");
        Assert.Contains("《C#程序设计》", onSale);
        // C001 is marked on sale and C002 is not, so the mark depends on the book.
        Assert.Contains("saleItem", onSale);
        var notOnSale = new Site().Get("details.aspx?ProductCode=C002");
        Assert.Contains("《ASP.NET网站开发》", notOnSale);
        Assert.DoesNotContain("saleItem", notOnSale);
    }
}
