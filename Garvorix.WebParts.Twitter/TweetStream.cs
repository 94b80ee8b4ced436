/*
 * Fetches tweets for a search from an Atom feed, merges them with what the ASP.NET cache already
 * holds for the same query, and writes the merged list and the newest id back to the cache.
 * GetTweets first fixes the query in m_Query, which both cache properties use as their key. Those
 * properties must therefore be read or written only after that step. Each call asks the feed only
 * for entries after the cached id, and each write keeps its entry for five minutes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Web.Caching;
using System.Web;

namespace Garvorix.WebParts.Twitter
{
    public class TweetStream
    {
        public string QueryUri { get; set; }
        public List<Tweet> Tweets { get; set; }
        public List<Tweet> CachedTweets
        {
            get
            {
                if (HttpContext.Current.Cache[m_Query] != null)
                    return HttpContext.Current.Cache[m_Query] as List<Tweet>;

                // Returns an empty list when nothing is cached, so the merge in GetTweets can
                // concatenate without a null check.
                return new List<Tweet>();
            }
            set
            {
                // Add is used for a new key and Insert for an existing one. Either way the entry
                // gets an absolute expiry five minutes from this write, with no sliding renewal.
                if (HttpContext.Current.Cache[m_Query] == null)
                    HttpContext.Current.Cache.Add(m_Query, value, null,
                       DateTime.Now.AddMinutes(5), Cache.NoSlidingExpiration,
                       CacheItemPriority.Normal, null);
                else
                    HttpContext.Current.Cache.Insert(m_Query, value, null,
                       DateTime.Now.AddMinutes(5), Cache.NoSlidingExpiration);
            }
        }

        /// <summary>
        /// Stored under the query prefixed with "SinceId::", so it never collides with the tweet
        /// list entry for the same query.
        /// </summary>
        public string CachedSinceId
        {
            get
            {
                if (HttpContext.Current.Cache[m_SinceIdPrefix + m_Query] != null)
                    return (string)HttpContext.Current.Cache[m_SinceIdPrefix + m_Query];

                // A null here is formatted as an empty since_id value in the feed address.
                return null;
            }
            set
            {
                if (HttpContext.Current.Cache[m_SinceIdPrefix + m_Query] == null)
                    HttpContext.Current.Cache.Add(m_SinceIdPrefix + m_Query, value, null,
                       DateTime.Now.AddMinutes(5), Cache.NoSlidingExpiration,
                       CacheItemPriority.Normal, null);
                else
                    HttpContext.Current.Cache.Insert(m_SinceIdPrefix + m_Query, value, null,
                       DateTime.Now.AddMinutes(5), Cache.NoSlidingExpiration);
            }
        }

        private const string m_DefaultProfileImage = "http://static.twitter.com/images/default_profile_normal.png";
        private const string m_SinceIdPrefix = "SinceId::";
        private const string m_UrlTemplate = "http://search.twitter.com/search.atom?q={0}&since_id={1}";
        private string m_Query;
        private static readonly XNamespace m_AtomNS = "http://www.w3.org/2005/Atom";

        /// <summary>
        /// A non-empty queryString is used as given, without encoding; otherwise searchText is
        /// URL-encoded, so "sharepoint news" becomes "sharepoint+news". If both are null or empty,
        /// an empty list is returned and neither the feed nor the cache is touched.
        /// </summary>
        public List<Tweet> GetTweets(string queryString, string searchText)
        {
            m_Query = string.Empty;
            if (!string.IsNullOrEmpty(queryString))
                m_Query = queryString;
            else
            {
                if (!string.IsNullOrEmpty(searchText))
                    m_Query = searchText;
                m_Query = HttpUtility.UrlEncode(m_Query);
            }

            var tweetList = new List<Tweet>();
            if (string.IsNullOrEmpty(m_Query))
            {
                return tweetList;
            }

            // Read before the request, so the merge below combines earlier results with only the
            // entries the feed returns after the cached id.
            List<Tweet> cTweets = CachedTweets; 
            XDocument xml;
            // With DTD processing prohibited, a feed that declares a DTD throws instead of being
            // parsed.
            var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit };
            using (XmlReader reader = XmlReader.Create(string.Format(m_UrlTemplate, m_Query, CachedSinceId), readerSettings))
                xml = XDocument.Load(reader);
            // Each Atom entry becomes a Tweet. An entry without an alternate link or an author
            // makes First throw, and a missing published element makes DateTime.Parse throw. A
            // missing image link falls back to the default profile image.
            var tweets = xml
               .Descendants(m_AtomNS + "entry")
               .Select(tweet => new Tweet
               {
                   Title = (string)tweet.Element(m_AtomNS + "title"),
                   Published = DateTime.Parse((string)tweet.Element(m_AtomNS + "published")),
                   Id = (string)tweet.Element(m_AtomNS + "id"),
                   Link = tweet.Elements(m_AtomNS + "link")
                           .Where(link => (string)link.Attribute("rel") == "alternate")
                           .Select(link => (string)link.Attribute("href"))
                           .First(),
                   ProfileImage = tweet.Elements(m_AtomNS + "link")
                           .Where(link => (string)link.Attribute("rel") == "image")
                           .Select(link => (string)link.Attribute("href"))
                           .DefaultIfEmpty(m_DefaultProfileImage)
                           .First(),
                   Author = tweet.Descendants(m_AtomNS + "author")
                           .Select(author => new Author
                           {
                               Name = (string)author.Element(m_AtomNS + "name"),
                               Uri = (string)author.Element(m_AtomNS + "uri")
                           }).First()
               }).ToList();
            // Sorted newest first by comparing the Id strings, so tweetList[0] is the entry whose
            // id sorts highest.
            tweetList = cTweets.Concat(tweets).OrderByDescending(tweet => tweet.Id).ToList();
            if (tweetList.Count > 0)
            {
                // The since id is the text after the last colon; an Id ending in ":12345" gives
                // "12345", and an Id with no colon is used whole.
                string[] updatedID = tweetList[0].Id.Split(new char[] { ':' });
                CachedSinceId = updatedID[updatedID.Length - 1];
                // Written only when there is something to store, so an empty result leaves
                // existing cache entries until they expire.
                CachedTweets = tweetList;
            }
            return tweetList;
        }
    }

    public class Author
    {
        public string Name { get; set; }
        public string Uri { get; set; }
    }

    public class Tweet
    {
        public string Id { get; set; }
        public DateTime Published { get; set; }
        public string Link { get; set; }
        public string Title { get; set; }
        public string ProfileImage { get; set; }
        public Author Author { get; set; }
        public string Source { get; set; }
    }
}
