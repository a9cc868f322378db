// Stand-in for the phone's web engine behind the app's CustomHybridWebView: it loads the page with
// the view's user agent, reports a failed load to the view (SendLoadError), shows the page's text,
// and offers each element whose onclick calls the JavaScript bridge (invokeCSharpAction('...')) as
// something to tap, which hands the message to the view (InvokeAction) as the platform bridge does.
// "type N {json}" sends any message. Not part of the app.
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using ZALTETOR.SPApp.MOBILE.Common;

namespace PhoneHost;

internal static class WebEngine
{
    private sealed class Loaded
    {
        public string Url;
        public int Status;
        public string Text = "(loading…)";
        public List<(string Caption, string Message)> Actions = new();
    }

    private static readonly ConditionalWeakTable<CustomHybridWebView, Loaded> Pages = new();
    private static readonly HttpClient Http = new() { Timeout = TimeSpan.FromSeconds(30) };

    /// <summary>Writes the page into the screen reading; returns the web view's own line.</summary>
    public static string Show(CustomHybridWebView web, ScreenShot shot, StringBuilder sb)
    {
        var url = web.Uri;
        if (!Pages.TryGetValue(web, out var page) || page.Url != url)
        {
            page = new Loaded { Url = url };
            Pages.AddOrUpdate(web, page);
            _ = LoadAsync(web, page);
        }
        var target = new Target { Text = "web page", Type = json => web.InvokeAction(json) };
        target.Number = shot.Targets.Count + 1;
        target.Element = web;
        shot.Targets.Add(target);
        sb.AppendLine($"  [{target.Number}] (web page) {url}  (type {target.Number} {{json}} sends a message to the app)");
        foreach (var line in page.Text.Split('\n', StringSplitOptions.RemoveEmptyEntries))
        {
            sb.AppendLine("    | " + line);
        }
        foreach (var (caption, message) in page.Actions)
        {
            var t = new Target { Text = caption, Parameter = message, Tap = () => web.InvokeAction(message), Element = web };
            t.Number = shot.Targets.Count + 1;
            shot.Targets.Add(t);
            sb.AppendLine($"    [{t.Number}] (web button) {caption}");
        }
        return null;
    }

    private static async Task LoadAsync(CustomHybridWebView web, Loaded page)
    {
        int status;
        string html = string.Empty;
        try
        {
            using var request = new HttpRequestMessage(HttpMethod.Get, page.Url);
            if (!string.IsNullOrEmpty(web.UserAgent)) request.Headers.TryAddWithoutValidation("User-Agent", web.UserAgent);
            using var response = await Http.SendAsync(request);
            status = (int)response.StatusCode;
            html = await response.Content.ReadAsStringAsync();
        }
        catch (Exception e)
        {
            status = 0;
            html = "page not reached: " + e.Message;
        }
        page.Status = status;
        page.Text = $"HTTP {status}\n" + PlainText(html);
        foreach (Match m in Regex.Matches(html, @"<(\w+)[^>]*onclick\s*=\s*""[^""]*invokeCSharpAction\(\s*'((?:[^'\\]|\\.)*)'\s*\)[^""]*""[^>]*>(.*?)</\1>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
        {
            page.Actions.Add((PlainText(m.Groups[3].Value).Trim(), WebUtility.HtmlDecode(m.Groups[2].Value).Replace("\\'", "'")));
        }
        // The platform reports a failed navigation to the view; 200 and 304 are loads that worked.
        if (status != 200 && status != 304)
        {
            web.Dispatcher.Dispatch(() => web.SendLoadError(status));
        }
    }

    public static string PlainText(string html)
    {
        var text = Regex.Replace(html, @"<(script|style)[^>]*>.*?</\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        text = Regex.Replace(text, @"<br\s*/?>|</p>|</div>|</h\d>|</li>|</title>|</button>", "\n", RegexOptions.IgnoreCase);
        text = Regex.Replace(text, "<[^>]+>", "");
        text = WebUtility.HtmlDecode(text);
        return string.Join("\n", text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0));
    }
}
