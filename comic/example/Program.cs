// Creates the comic application's context and shows that it became the current one.
var context = new comic.WebContext();
System.Console.WriteLine("WebContext.Current: " + comic.WebContext.Current);
System.Console.WriteLine("is the new context: " + ReferenceEquals(context, comic.WebContext.Current));
