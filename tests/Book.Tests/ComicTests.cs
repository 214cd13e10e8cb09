namespace Book.Tests;

public class ComicTests
{
    [Fact]
    public void NewWebContextBecomesCurrent()
    {
        var context = new comic.WebContext();
        Assert.Same(context, comic.WebContext.Current);
    }
}
