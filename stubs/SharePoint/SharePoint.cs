// Stand-in for SharePoint 2010 (the Microsoft.SharePoint assembly), which is the host of the web
// parts and is not served anywhere. It holds only what the web parts and the example page call:
// the current site, whose host name is that of the current request, and a chrome adapter that
// renders a web part's child controls where Mono's WebPart cannot render itself.
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.Adapters;

namespace Microsoft.SharePoint
{
    public class SPContext
    {
        public static SPContext Current
        {
            get { return HttpContext.Current == null ? null : new SPContext(); }
        }

        public SPSite Site
        {
            get { return new SPSite(HttpContext.Current.Request.Url); }
        }
    }

    public class SPSite
    {
        private readonly Uri _url;

        internal SPSite(Uri url)
        {
            _url = url;
        }

        public string HostName
        {
            get { return _url.Host; }
        }
    }
}

namespace Microsoft.SharePoint.WebControls
{
    /// <summary>
    /// Renders a web part as its child controls, without WebPart's own chrome.
    /// </summary>
    public class WebPartChromeAdapter : ControlAdapter
    {
        protected override void Render(HtmlTextWriter writer)
        {
            RenderChildren(writer);
        }
    }
}
