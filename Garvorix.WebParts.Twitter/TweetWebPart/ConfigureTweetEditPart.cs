/*
 * Editor panel that lets a page editor set the tweet web part's search text and query string.
 * CreateChildControls builds two labelled text boxes inside a panel wrapped in literal div markup,
 * and prefills them from the part being edited. SyncChanges copies the part's values into the
 * boxes. ApplyChanges copies the boxes back onto the part. Both of those read the part from the
 * web part manager's SelectedWebPart, while CreateChildControls reads WebPartToEdit.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Garvorix.WebParts.Twitter.TweetWebPart
{
    /// <summary>
    /// Tool panel editor
    /// </summary>
    public class ConfigureTweetEditPart : EditorPart
    {
        /// <summary>
        /// The three fragments go around each label and box in the order head, label, body, box,
        /// line. Each fragment closes the divs the previous one opened, and the last one adds a
        /// dotted separator.
        /// </summary>
        private const string constHead = "<div class=\"UserSectionHead\">";
        private const string constBody = "</div><div class=\"UserSectionBody\"><div class=\"UserControlGroup\">";
        private const string constLine = "</div></div><div class=\"UserDottedLine\" style=\"width: 100%;\"></div>";

        #region Controls
        private Label _lblSearchText;
        private Label _lblTwitterQueryString;
        private Panel _panel;

        private TextBox _txtSearchText;
        private TextBox _txtTwitterQueryString;
        #endregion

        #region Overridden methods
        /// <summary>
        /// Create child controls.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            var objWP = this.WebPartToEdit as TweetWebPart;
            // When the edited part is not a TweetWebPart, nothing is built and the text-box fields
            // stay null.
            if (objWP == null) return;

            _panel = new Panel();
            _panel.Width = Unit.Percentage(100);

            this._lblSearchText = new Label();
            this._lblSearchText.ID = "lblSearchText";
            this._lblSearchText.Text = "Search Text";
            this._txtSearchText = new TextBox();
            this._txtSearchText.ID = "txtSearchText";
            this._txtSearchText.CausesValidation = true;
            this._txtSearchText.CssClass = "UserInput";

            this._lblTwitterQueryString = new Label();
            this._lblTwitterQueryString.ID = "lblTwitterQueryString";
            this._lblTwitterQueryString.Text = "Twitter QueryString";
            this._txtTwitterQueryString = new TextBox();
            this._txtTwitterQueryString.ID = "txtTwitterQueryString";
            this._txtTwitterQueryString.CausesValidation = true;
            this._txtTwitterQueryString.CssClass = "UserInput";

            _panel.Controls.Add(new LiteralControl(constHead));
            _panel.Controls.Add(_lblSearchText);
            _panel.Controls.Add(new LiteralControl(constBody));
            _panel.Controls.Add(_txtSearchText);
            _panel.Controls.Add(new LiteralControl(constLine));

            _panel.Controls.Add(new LiteralControl(constHead));
            _panel.Controls.Add(_lblTwitterQueryString);
            _panel.Controls.Add(new LiteralControl(constBody));
            _panel.Controls.Add(_txtTwitterQueryString);
            _panel.Controls.Add(new LiteralControl(constLine));

            // Null values are skipped, so each box keeps its empty default text.
            if (objWP.SearchText != null)
                _txtSearchText.Text = objWP.SearchText;
            if (objWP.TwitterQueryString != null)
                _txtTwitterQueryString.Text = objWP.TwitterQueryString;

            this.Controls.Add(_panel);
        }

        /// <summary>
        /// Apply changes.
        /// </summary>
        public override bool ApplyChanges()
        {
            // Returns false while any validator on the page fails, leaving the part's properties
            // unchanged.
            if (!Page.IsValid) return false;

            var objWP = (TweetWebPart)this.WebPartManager.SelectedWebPart;
            // A null selection is skipped, yet the method still reports success.
            if (objWP != null)
            {
                objWP.SearchText = _txtSearchText.Text;
                objWP.TwitterQueryString = _txtTwitterQueryString.Text;
            }
            return true;
        }

        /// <summary>
        /// Sync changes.
        /// </summary>
        public override void SyncChanges()
        {
            // Refreshes the boxes from the part. The null checks cover a call before
            // CreateChildControls has built the boxes, or after it returned early.
            var objWP = (TweetWebPart) this.WebPartManager.SelectedWebPart;
            if (objWP == null) return;
            
            if (_txtSearchText != null)
                _txtSearchText.Text = objWP.SearchText;
            if (_txtTwitterQueryString != null)
                _txtTwitterQueryString.Text = objWP.TwitterQueryString;
        }
        #endregion
    }
}
