using System.Net;
using System.Text.RegularExpressions;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Book.Tests;

// One visitor of the running site (started by run.sh): its own cookies, the last page it got, and Web Forms postbacks.
public class Site
{
    public const string Root = "http://127.0.0.1:8080/book/";
    readonly HttpClient http = new(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(Root) };

    public string Html { get; private set; } = "";
    public Uri Url { get; private set; } = new(Root);

    public string Get(string path) => Send(new HttpRequestMessage(HttpMethod.Get, new Uri(Url, path)));

    // Posts the current page's form: its inputs as a browser would, then the given fields; a field whose name is not
    // on the page and holds no '$' is taken as the end of a control's name ("Quantity" for "MyList$ctl00$Quantity").
    // A target (the end of a control's name) is sent as __EVENTTARGET, as a link button or a postback list does.
    public string Post(string target = "", (string Name, string Value)[] fields = null, (string Name, string File, byte[] Data)? upload = null)
    {
        var form = new Dictionary<string, string>();
        foreach (Match input in Regex.Matches(Html, @"<input\b[^>]*>"))
        {
            string type = Attr(input.Value, "type") ?? "text", name = Attr(input.Value, "name");
            if (name == null || type is "submit" or "image" or "file" or "button") continue;
            if (type is "checkbox" or "radio" && !input.Value.Contains("checked")) continue;
            form[name] = WebUtility.HtmlDecode(Attr(input.Value, "value") ?? (type == "checkbox" ? "on" : ""));
        }
        foreach (Match select in Regex.Matches(Html, @"<select\b[^>]*name=""([^""]+)""[^>]*>(.*?)</select>", RegexOptions.Singleline))
        {
            var option = Regex.Match(select.Groups[2].Value, @"<option[^>]*selected[^>]*>");
            if (!option.Success) option = Regex.Match(select.Groups[2].Value, @"<option[^>]*>");
            if (option.Success) form[select.Groups[1].Value] = WebUtility.HtmlDecode(Attr(option.Value, "value"));
        }
        foreach (Match area in Regex.Matches(Html, @"<textarea\b[^>]*name=""([^""]+)""[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
            form[area.Groups[1].Value] = WebUtility.HtmlDecode(area.Groups[2].Value.TrimStart('\r', '\n'));
        form["__EVENTTARGET"] = target == "" ? "" : Name(target);
        foreach (var (name, value) in fields ?? [])
            form[form.ContainsKey(name) || name.Contains('$') ? name : Name(name)] = value;

        HttpContent content;
        if (upload is var (field, file, data))
        {
            var multipart = new MultipartFormDataContent();
            foreach (var (k, v) in form) multipart.Add(new StringContent(v), k);
            multipart.Add(new ByteArrayContent(data), Name(field), file);
            content = multipart;
        }
        else content = new FormUrlEncodedContent(form);
        var action = WebUtility.HtmlDecode(Regex.Match(Html, @"<form\b[^>]*action=""([^""]*)""").Groups[1].Value);
        return Send(new HttpRequestMessage(HttpMethod.Post, new Uri(Url, action)) { Content = content });
    }

    // The full name of the control whose name ends with the given text.
    public string Name(string end)
    {
        var m = Regex.Match(Html, @"(?:name=""|__doPostBack\(&#39;|__doPostBack\(')([^""&']*" + Regex.Escape(end) + @")[""&']");
        Assert.True(m.Success, "no control named ..." + end + " on " + Url);
        return m.Groups[1].Value;
    }

    string Send(HttpRequestMessage request)
    {
        var response = http.SendAsync(request).Result;
        Url = response.RequestMessage!.RequestUri!;
        Html = response.Content.ReadAsStringAsync().Result;
        Assert.True(response.IsSuccessStatusCode, Url + " answered " + (int)response.StatusCode + ": " + Html);
        return Html;
    }

    static string Attr(string tag, string name) =>
        Regex.Match(tag, @"\b" + name + @"=""([^""]*)""") is { Success: true } m ? m.Groups[1].Value : null;
}
