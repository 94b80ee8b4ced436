// Stand-in for two servers that the Twitter web part calls and that can't be had here: the
// vendor's registration web service, a licence server that always refuses, and Twitter's search
// feed, answered from the tweets in tweets.xml beside this file. The site's web.config names this
// program as its HTTP proxy, so each request arrives with the absolute URL of the server it was
// meant for, and the URL's host tells the two apart.
using System.Xml.Linq;

XNamespace atom = "http://www.w3.org/2005/Atom";
var tweets = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "tweets.xml"));

var app = WebApplication.CreateBuilder(args).Build();
app.Run(async context =>
{
    var request = context.Request;
    var response = context.Response;
    if (request.Host.Host == "registration.vendor.example")
    {
        // The Validate call of WS_Registration.Activation, answered false whatever it was sent.
        response.ContentType = "text/xml; charset=utf-8";
        await response.WriteAsync(
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
            "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
            "<ValidateResponse xmlns=\"http://products.vendor.example/webservices/\">" +
            "<ValidateResult>false</ValidateResult></ValidateResponse></soap:Body></soap:Envelope>");
    }
    else if (request.Host.Host == "search.twitter.com" && request.Path == "/search.atom")
    {
        // The entries whose title holds every word of q and whose number is above since_id,
        // newest first.
        string[] words = request.Query["q"].ToString().ToLowerInvariant()
            .Split(' ', StringSplitOptions.RemoveEmptyEntries);
        long.TryParse(request.Query["since_id"], out long sinceId);
        var entries = tweets.Root!.Elements(atom + "entry")
            .Select(entry => new { entry, number = long.Parse(((string)entry.Element(atom + "id")!).Split(':').Last()) })
            .Where(e => e.number > sinceId
                && words.All(((string)e.entry.Element(atom + "title")!).ToLowerInvariant().Contains))
            .OrderByDescending(e => e.number)
            .Select(e => e.entry);
        var feed = new XElement(atom + "feed", tweets.Root.Element(atom + "title"), entries);
        response.ContentType = "application/atom+xml; charset=utf-8";
        await response.WriteAsync(new XDocument(feed).ToString());
    }
    else
    {
        response.StatusCode = StatusCodes.Status404NotFound;
    }
});
app.Run("http://127.0.0.1:8081");
