/*
 * Checks the rating meter page, with five cells, a proportional red fill and a no-votes message,
 * and that constructing a comic WebContext makes it WebContext.Current.
 */
namespace Book.Tests;

public class LibraryPartsTests
{
    [Fact]
    public void RatingMeterFillsCellsInProportionAndSaysWhenThereAreNoVotes()
    {
        var html = new Site().Get("rating.aspx");
        Assert.Equal(5, System.Text.RegularExpressions.Regex.Matches(html, "<td width=20").Count);
        Assert.Contains("<img src='images/reddot.gif' width=10 height=5 border='0' /><img src='images/whitedot.gif' width=10", html);
        Assert.Contains("No votes for this item yet", html);
    }

    [Fact]
    public void NewWebContextBecomesCurrent()
    {
        var context = new comic.WebContext();
        Assert.Same(context, comic.WebContext.Current);
    }
}
