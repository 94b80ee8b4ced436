/*
 * Code-behind for the web part's user control. Depending on the part's IsActivated value, it shows
 * either an activation form or the tweets. OnPreRender picks the panel. For an activated part,
 * LoadTweets checks that a query is configured, adds the stylesheet and calls TweetsDisplay.
 * TweetsDisplay fetches tweets through TweetStream and writes them as HTML into panels appended to
 * this control. The activation button checks a registration code with the web service and stores
 * the outcome on the part, marking its properties for saving.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;

namespace Garvorix.WebParts.Twitter.TweetWebPart
{
    public partial class TweetWebPartUserControl : UserControl
    {
        /// <summary>
        /// Set by the hosting part when it loads this control; OnPreRender renders nothing while it
        /// is null.
        /// </summary>
        public TweetWebPart WebPart { get; set; }

        /// <summary>
        /// Matches "@" followed by word characters; capture 1 is the name without the "@".
        /// </summary>
        private static readonly Regex m_TwitterName = new Regex("@([\\w_]+)", RegexOptions.Compiled);
        /// <summary>
        /// Matches an http or https address up to the next space; capture 1 is the whole address.
        /// </summary>
        private static readonly Regex m_Url = new Regex("(https?://([\\w-]+\\.)+[\\w-]+([^ ]*))", RegexOptions.Compiled);

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (WebPart == null)
                return;

            // The hidden field carries the raw state value into the page markup.
            hdnActiveStatus.Value = WebPart.IsActivated.ToString();
            // Only the value 1 shows tweets; 0, 2 or any other value shows the activation form.
            if (WebPart.IsActivated == 1)
            {
                pnlActivation.Visible = false;
                pnlTweet.Visible = true;
                LoadTweets();
            }
            else
            {
                pnlActivation.Visible = true;
                pnlTweet.Visible = false;
                this.txtRegCode.Focus();
            }
        }

        protected void BtnActivateOnClick(object sender, System.EventArgs e)
        {
            /// If web part is not activated, then show menu options in web part level.
            /// On OnClick event of activation, check web part properties values and show 
            /// appropriate messages.

            lblActivationMessage.Text = String.Empty;
            // Red is the default. The text turns green only when the message contains "activated",
            // which the default success setting does and the default failure setting does not.
            lblActivationMessage.Style["color"] = "red";
            trActivationMsg.Visible = false;

            SPSite objSite = SPContext.Current.Site;
            WebPart.HostName = objSite.HostName;
            // If validation fails, no call is made, and the message row stays hidden because the
            // text is still empty.
            if (this.Page.IsValid)
            {
                WS_Registration.Activation objWS = new WS_Registration.Activation();
                bool blResult = objWS.Validate(txtRegCode.Text.Trim(), WebPart.ProductCode, WebPart.HostName);
                string status;
                // Both outcomes are saved, so a rejected code stores 2, and the activation form is
                // still shown on the next render.
                if (blResult)
                {
                    status = Twitter.TweetSetting.Default.MsgActivationSuccess;
                    WebPart.IsActivated = 1;
                    WebPart.SaveProperties();
                }
                else
                {
                    status = Twitter.TweetSetting.Default.MsgActivationFail;
                    WebPart.IsActivated = 2;
                    WebPart.SaveProperties();
                }
                lblActivationMessage.Text = status;
                if (status.Contains("activated"))
                    lblActivationMessage.Style["color"] = "green";
                lblActivationMessage.Visible = true;
            }
            if (lblActivationMessage.Text != String.Empty)
                trActivationMsg.Visible = true;
        }

        protected void LoadTweets()
        {
            lblMsg.Visible = false;

            // Any exception from fetching or parsing, such as a feed entry missing required
            // elements, is shown as its message in lblMsg.
            try
            {
                if (this.WebPart != null)
                {
                    if (!string.IsNullOrEmpty(WebPart.TwitterQueryString) || !string.IsNullOrEmpty(WebPart.SearchText))
                    {
                        AddStylesheet();
                        TweetsDisplay();
                    }
                    else
                        this.ShowMessage(Twitter.TweetSetting.Default.MsgConfigure);
                }
            }
            catch (Exception ex)
            {
                this.ShowMessage(ex.Message);
            }
        }

        protected void ShowMessage(string message)
        {
            lblMsg.Text = message;
            lblMsg.Visible = true;
        }

        protected void TweetsDisplay()
        {
            var stream = new TweetStream();
            List<Tweet> tweets = stream.GetTweets(this.WebPart.TwitterQueryString, this.WebPart.SearchText);
            var output = new Literal();
            var builder = new StringBuilder();

            Panel panel = new Panel();
            panel.CssClass = "tweet-searchheader";
            // Repeats the query choice made in GetTweets so the header shows the same search. The
            // value is decoded, then HTML-encoded for display, so "sharepoint+news" shows as
            // "sharepoint news".
            string query = string.Empty;
            if (!string.IsNullOrEmpty(this.WebPart.TwitterQueryString))
                query = this.WebPart.TwitterQueryString;
            else
            {
                if (!string.IsNullOrEmpty(this.WebPart.SearchText))
                    query = this.WebPart.SearchText;
                query = HttpUtility.UrlEncode(query);
            }

            if (!string.IsNullOrEmpty(query))
            {
                builder.Append("<div class='tweet-search'>" +
                          "<strong>Search Text:</strong> " + HttpUtility.HtmlEncode(HttpUtility.UrlDecode(query)) + "</div>");
            }

            // With no tweets, only the header panel with this notice is added.
            if (tweets.Count == 0)
                builder.Append("<div class=\"tweet-emptysearch\">No tweets found for the above search text.</div>");

            output.Text = builder.ToString();
            panel.Controls.Add(output);
            // Panels are appended after the controls declared in the markup.
            this.Controls.Add(panel);
            if (tweets.Count == 0)
                return;

            builder = new StringBuilder();
            builder.Append("<ol class=\"tweet-statuses\">");

            foreach (Tweet tweet in tweets)
            {
                // Remove all single quotes from the user name.
                string profileName = tweet.Author.Name.Replace("'", "");
                string profileLink = tweet.Author.Uri;
                // "G" is the current culture's general pattern: short date with long time.
                string statusDateTime = tweet.Published.ToString("G");
                string twiturl = tweet.Link;
                string title = AddHyperlinks(tweet.Title);


                builder.Append("<li class=\"tweet-status\">");
                string profileImage = tweet.ProfileImage;

                builder.AppendFormat("<span class=\"tweet-thumb\"><a class=\"tweet-url\" href=\"{0}\" target=\"_blank\"><img class=\"tweet-photo\" " +
                      "src=\"{1}\" alt=\"{2}\" border=\"0\" /></a></span>", profileLink, profileImage, profileName);

                builder.AppendFormat("&nbsp;<span class=\"{0}\"><strong><a class=\"screenname\" href=\"{1}\" target=\"_blank\">{2}</a></strong> ",
                   "tweet-statusbody", profileLink, profileName);

                builder.AppendFormat("<span class=\"tweet-entrycontent\">{0}</span> ", title);
                builder.AppendFormat("<br><span class=\"tweet-entrymeta\"><a href=\"{0}\" class=\"tweet-entrydate\" target=\"_blank\">Posted at {1}</a></span></span>", 
                    twiturl, statusDateTime);
                
                builder.Append("<div class=\"clear\"></div>");
                builder.Append("</li>");
            }

            builder.Append("</ol>");
            panel = new Panel();
            panel.CssClass = "tweet-container";
            output = new Literal()
            {
                Text = builder.ToString()
            };
            panel.Controls.Add(output);
            this.Controls.Add(panel);
        }

        protected string AddHyperlinks(string text)
        {
            // Addresses are linked before names. Text such as "@bob" becomes an anchor to bob's
            // profile whose text stays "@bob".
            text = m_Url.Replace(text, "<a href=\"$1\" target=\"_blank\">$1</a>");
            text = m_TwitterName.Replace(text, "<a href=\"http://www.twitter.com/$1\" target=\"_blank\">@$1</a>");

            return text;
        }

        protected void AddStylesheet()
        {
            // Added to the page header on each LoadTweets call that has a configured query;
            // Page.Header is used directly, so the page needs a server-side head.
            HtmlLink linkTag = new HtmlLink();
            linkTag.Href = "~/_layouts/Garvorix.WebParts.Twitter/css/twitter.css";
            linkTag.Attributes.Add("rel", "Stylesheet");
            linkTag.Attributes.Add("type", "text/css");
            linkTag.Attributes.Add("media", "all");
            Page.Header.Controls.Add(linkTag);
        }
    }
}
