// The jobs that run here, over HTTP against the site that `./run.sh test` starts: Default.aspx,
// the example page, and TestPage.aspx beside this file.
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Garvorix.WebParts.Tests;

public class SiteTests
{
    /// <summary>
    /// One client is shared by every test, and the proxy is turned off so that each request goes
    /// straight to the local site.
    /// </summary>
    private static readonly HttpClient Client =
        new(new HttpClientHandler { UseProxy = false }) { BaseAddress = new Uri("http://127.0.0.1:8080/") };

    /// <summary>
    /// This matches an id attribute followed directly by a value attribute. If the field is absent,
    /// the failed match's group value is an empty string, not null.
    /// </summary>
    private static string Hidden(string page, string name) =>
        Regex.Match(page, $"id=\"{name}\" value=\"([^\"]*)\"").Groups[1].Value;

    // One web part of TestPage.aspx: the content of its <section>.
    private static string Part(string page, string id) =>
        Regex.Match(page, $"<section id=\"{id}\">(.*?)</section>", RegexOptions.Singleline).Groups[1].Value;

    /// <summary>
    /// This yields each digit run after "/statuses/" in document order, so a link ending
    /// "/statuses/1000000005" gives "1000000005".
    /// </summary>
    private static IEnumerable<string> TweetNumbers(string part) =>
        Regex.Matches(part, @"/statuses/(\d+)").Select(match => match.Groups[1].Value);

    [Fact]
    public async Task FirstViewAsksForActivationAndRemoteAccessAsksForSettings()
    {
        string page = await Client.GetStringAsync("");

        Assert.Contains("name=\"twitter$TweetWebPartUserControl$hdnActiveStatus\" value=\"2\"", page);
        Assert.Contains("twitter_TweetWebPartUserControl_txtRegCode", page);
        Assert.DoesNotContain("pnlTweet", page);
        Assert.Contains("Please configure Remote Access Settings in the Tool Part", page);
    }

    [Fact]
    public async Task ActivateWithAnEmptyCodeShowsTheRequiredMarkOnly()
    {
        string page = await Client.GetStringAsync("Default.aspx");
        // The postback must carry the view state and event validation taken from the GET, or
        // ASP.NET rejects it. Sending the btnActivate field is what raises that button's click.
        var form = new FormUrlEncodedContent(new Dictionary<string, string>
        {
            ["__VIEWSTATE"] = Hidden(page, "__VIEWSTATE"),
            ["__EVENTVALIDATION"] = Hidden(page, "__EVENTVALIDATION"),
            ["twitter$TweetWebPartUserControl$txtRegCode"] = "",
            ["twitter$TweetWebPartUserControl$btnActivate"] = "Activate",
        });

        HttpResponseMessage response = await Client.PostAsync("Default.aspx", form);
        string result = await response.Content.ReadAsStringAsync();

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        // The validator's asterisk appears with no activation message, so the empty code stops at
        // validation before any activation is tried.
        Assert.Matches("<span id=\"twitter_TweetWebPartUserControl_rfvRegCode\"[^>]*>\\*</span>", result);
        Assert.DoesNotContain("lblActivationMessage", result);
    }

    [Fact]
    public async Task SearchTextShowsEachMatchingTweetOnceNewestFirstWithLinks()
    {
        // Two requests in a row must render the same list. A tweet added again on the second
        // request would show its number twice in the sequence.
        foreach (int request in new[] { 1, 2 })
        {
            string page = await Client.GetStringAsync("TestPage.aspx");
            string part = Part(page, "searchText");

            // Assert.Equal compares sequences, so both the order (newest first) and the absence of
            // duplicates are checked.
            Assert.Equal(new[] { "1000000005", "1000000003", "1000000001" }, TweetNumbers(part));
            Assert.Contains("<a href=\"http://www.twitter.com/annadev\" target=\"_blank\">@annadev</a>", part);
            Assert.Contains("<a href=\"http://blog.example/toolparts\" target=\"_blank\">http://blog.example/toolparts</a>", part);
            // Line endings become spaces because "." in this pattern doesn't match a newline, and
            // the head element spans several lines.
            Assert.Matches("<head>.*<link href=\"[^\"]*_layouts/Garvorix.WebParts.Twitter/css/twitter.css\"[^>]*>.*</head>",
                page.ReplaceLineEndings(" "));
        }
    }

    [Fact]
    public async Task NoMatchAndNoSettingsShowTheirMessages()
    {
        string page = await Client.GetStringAsync("TestPage.aspx");

        Assert.Contains("No tweets found for the above search text.", Part(page, "noMatch"));
        Assert.Empty(TweetNumbers(Part(page, "noMatch")));
        Assert.Contains("Please configure Twitter WebPart Settings properties in Tool part", Part(page, "notSet"));
    }

    [Fact]
    public async Task RemoteAccessWritesItsSettingsIntoTheScriptAndObject()
    {
        string part = Part(await Client.GetStringAsync("TestPage.aspx"), "remote");

        Assert.Contains("RDP.Server = \"rds.example\"", part);
        Assert.Contains("RDP.UserName = \"alice\"", part);
        // The password pa"ss is written with its quote doubled inside the string literal.
        Assert.Contains("RDP.AdvancedSettings.ClearTextPassword = \"pa\"\"ss\"", part);
        Assert.Contains("RDP.Domain = \"CORP\"", part);
        Assert.Contains("RDP.FullScreen = True", part);
        Assert.Contains("<OBJECT ID=\"MsRdpClient\"", part);
        Assert.Contains("WIDTH=\"80%\"", part);
    }
}
