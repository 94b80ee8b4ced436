namespace Garvorix.WebParts.Twitter.TweetWebPart {
    
    
    public partial class TweetWebPartUserControl {
        
        /// <summary>
        /// pnlTweet control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel pnlTweet;

        /// <summary>
        /// lblMsg control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblMsg;

        /// <summary>
        /// pnlActivation control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel pnlActivation;

        /// <summary>
        /// trActivationMsg control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trActivationMsg;

        /// <summary>
        /// lblActivationMessage control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblActivationMessage;

        /// <summary>
        /// txtRegCode control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtRegCode;

        /// <summary>
        /// rfvRegCode control.
        /// </summary>
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvRegCode;

        /// <summary>
        /// btnActivate control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Button btnActivate;

        /// <summary>
        /// hdnActiveStatus control.
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField hdnActiveStatus;
    }
}
