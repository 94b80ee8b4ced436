using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;


namespace Garvorix.WebParts.Twitter.TweetWebPart
{
    [ToolboxItemAttribute(false)]
    public class TweetWebPart : WebPart, IWebEditable
    {
        private const string _ascxPath = @"~/_CONTROLTEMPLATES/Garvorix.WebParts.Twitter/TweetWebPart/TweetWebPartUserControl.ascx";
        #region Properties
        private string _ProductCode = Twitter.TweetSetting.Default.ProductCode;

        #region Search Text properties

        [WebDescription("Search Text")]
        [Personalizable(PersonalizationScope.Shared)]
        [WebBrowsable(false)]
        public string SearchText
        {
            get;
            set;
        }

        #endregion

        #region Twitter QueryString properties

        [WebBrowsable(false)]
        [WebDescription("QueryString Variable")]
        [Personalizable(PersonalizationScope.Shared)]
        public string TwitterQueryString
        {
            get;
            set;
        }

        #endregion

        #region ProductCode properties

        [WebBrowsable(false)]
        [Personalizable(PersonalizationScope.Shared)]
        public string ProductCode
        {
            get { return (this._ProductCode); }
            set { this._ProductCode = value; }
        }

        #endregion

        #region HostName Properties
        [Personalizable(PersonalizationScope.Shared)]
        [WebBrowsable(false)]
        [WebDescription("Host name in which the web part is installed.")]
        public string HostName 
        {
            get;
            set;
        }
        #endregion

        #region IsActivated Properties
        /// To control entire functionality from site level to single inactive WebPart level
        /// Value is:
        ///   0-default, 1- Web Part Activate, 2- Web Part Inactivate
        [WebBrowsable(false)]
        [Personalizable(PersonalizationScope.Shared)]
        [WebDescription("Value indicates whether this web part is activated or not.")]
        public int IsActivated
        {
            get;
            set;
        }
        #endregion

        #endregion
        /// <summary>
        /// Helper method to save web part properties
        /// </summary>
        public void SaveProperties()
        {
            this.SetPersonalizationDirty();
        }

        /// <summary>
        /// Creates constituent controls of this WebPart.
        /// </summary>
        protected override void CreateChildControls()
        {
            TweetWebPartUserControl tweetUserControl = this.Page.LoadControl(_ascxPath) as TweetWebPartUserControl;
            if (tweetUserControl != null)
            {
                //Add the control to the controls collection
                tweetUserControl.ID = "TweetWebPartUserControl";
                tweetUserControl.WebPart = this;
                this.Controls.Add(tweetUserControl);

                if (this.IsActivated == 0)
                {
                    /// Get host name in which web part is added for first time.
                    /// Check with Registration web service webpart is registered with this host.
                    /// Activate webpart based on resultant flag.

                    SPSite objSite = SPContext.Current.Site;
                    this.HostName = objSite.HostName;
                    WS_Registration.Activation objTwitter =  new WS_Registration.Activation();
                    bool flag = objTwitter.Validate(String.Empty, this.ProductCode, this.HostName);
                    this.IsActivated = flag ? 1 : 2;
                }
            }
        }

        #region IWebEditable Members

        EditorPartCollection IWebEditable.CreateEditorParts()
        {
            var editorParts = new List<EditorPart>();
            //Create an instance of our new EditorPart called ConfigureTweetEditPart.
            var tweetEditorPart = new ConfigureTweetEditPart();
            //Give it an id so that ASP.NET can manage it.
            tweetEditorPart.ID = this.ID + "ConfigureTweetEditPart";
            //Title shown in collapsable tray.
            tweetEditorPart.Title = "Twitter Settings";
            //Add it to our local collection.
            editorParts.Add(tweetEditorPart);
            //Create the actual collection from our local collection.
            return new EditorPartCollection(editorParts);
        }

        object IWebEditable.WebBrowsableObject
        {
            get { return this; }
        }

        #endregion
    }

}
