/*
 * Checks two static pages from Site.Get: the error page encodes its query message and links home,
 * and the help page links to index.aspx.
 */
namespace Book.Tests;

public class StaticPageTests
{
    [Fact]
    public void ErrorPageShowsTheMessageEncodedWithALinkHome()
    {
        // The query value URL-decodes to <b>x</b>, which the page must emit HTML-encoded rather
        // than as markup.
        var html = new Site().Get("Error.aspx?error=%3Cb%3Ex%3C%2Fb%3E");
        Assert.Contains("&lt;b&gt;x&lt;/b&gt;", html);
        Assert.DoesNotContain("<b>x</b>", html);
        Assert.Contains("<a href='/'>返回主页</a>", html);
    }

    [Fact]
    public void HelpPageServesItsLinkHome()
    {
        var html = new Site().Get("help.aspx");
        Assert.Matches("<a id=\"Hyperlink1\" href=\"index.aspx\">", html);
    }
}
