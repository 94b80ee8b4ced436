/*
 * Builds an editing form for a RemoteAccessWebPart's settings: server, user name, password,
 * domain, program, display size in percent, desktop size in pixels, and three on/off options.
 * CreateChildControls creates the labels, text boxes, check boxes and validators and stores them
 * in fields. It lays them out as rows of HTML inside one panel and fills them from the edited
 * part. SyncChanges copies the part's current values back into those controls, and ApplyChanges
 * writes validated control values onto the selected part. All three methods share the control
 * fields, so the controls must exist before ApplyChanges reads them.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;

namespace Garvorix.WebParts.RemoteAccess.RemoteAccessWebPart
{
    /// <summary>
    /// Editor panel whose controls mirror the RemoteAccessWebPart properties one to one; the
    /// password is the one exception, because it is never shown back and is only overwritten when a
    /// new value is typed.
    /// </summary>
    public sealed class RemoteAccessToolPart : EditorPart
    {
        /// <summary>
        /// Opens the header block of a row; the row's label, if any, is added right after it.
        /// </summary>
        private const string constHead = "<div class=\"UserSectionHead\">";
        /// <summary>
        /// Closes the header block and opens the body and control-group blocks, leaving two divs
        /// open for the row's input and validators.
        /// </summary>
        private const string constBody = "</div><div class=\"UserSectionBody\"><div class=\"UserControlGroup\">";
        /// <summary>
        /// Closes the two divs opened by constBody and adds a full-width dotted separator, so each
        /// head/body/line triple leaves the markup balanced.
        /// </summary>
        private const string constLine = "</div></div><div class=\"UserDottedLine\" style=\"width: 100%;\"></div>";

        /// <summary>
        /// Single container for every row; it is the only control added to this editor's Controls
        /// collection.
        /// </summary>
        private Panel _panel;
        private Label _lblServer;
        private TextBox _txtServer;
        private Label _lblUsername;
        private TextBox _txtUsername;
        private Label _lblPassword;
        private TextBox _txtPassword;
        private Label _lblDomain;
        private TextBox _txtDomain;
        private Label _lblProgram;
        private TextBox _txtProgram;
        private Label _lblDisplayWidth;
        private TextBox _txtDisplayWidth;
        private Label _lblDisplayHeight;
        private TextBox _txtDisplayHeight;
        private Label _lblDesktopWidth;
        private TextBox _txtDesktopWidth;
        private Label _lblDesktopHeight;
        private TextBox _txtDesktopHeight;
        private CheckBox _chkFullScreen;
        private CheckBox _chkRedirectDrives;
        private CheckBox _chkRedirectPrinters;
        /// <summary>
        /// Required-field validators flag an empty box with "*"; only server, user name, password
        /// and the four size boxes get one, so domain and program may be left blank.
        /// </summary>
        private RequiredFieldValidator _rfvServer;
        private RequiredFieldValidator _rfvUsername;
        private RequiredFieldValidator _rfvPassword;
        private RequiredFieldValidator _rfvDisplayWidth;
        private RequiredFieldValidator _rfvDisplayHeight;
        private RequiredFieldValidator _rfvDesktopWidth;
        private RequiredFieldValidator _rfvDesktopHeight;
        /// <summary>
        /// Range validators limit the two display sizes to whole numbers from 0 to 100, matching
        /// the "%" suffix shown after those boxes.
        /// </summary>
        private RangeValidator _rvDisplayWidth;
        private RangeValidator _rvDisplayHeight;
        /// <summary>
        /// Compare validators only check that the desktop sizes parse as integers and set no
        /// numeric bounds; the boxes' MaxLength of 4 limits what a browser lets the user type.
        /// </summary>
        private CompareValidator _cvDesktopWidth;
        private CompareValidator _cvDesktopHeight;

        /// <summary>
        /// Builds the whole form once and then loads it from the part being edited. When
        /// WebPartToEdit is not a RemoteAccessWebPart it returns before creating anything, which
        /// leaves every control field null; SyncChanges guards against exactly that case.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            RemoteAccessWebPart RAWP = this.WebPartToEdit as RemoteAccessWebPart;
            // Returning here adds no panel at all, so nothing is rendered for a part of another
            // type.
            if (RAWP == null) return;

            this._panel = new Panel();
            this._panel.Width = Unit.Percentage(100);

            this._lblServer = new Label();
            this._lblServer.ID = "lblServer";
            this._lblServer.Text = "Server";

            this._txtServer = new TextBox();
            this._txtServer.ID = "txtServer";
            this._txtServer.CausesValidation = true;
            this._txtServer.CssClass = "UserInput";

            this._rfvServer = new RequiredFieldValidator();
            this._rfvServer.ID = "rfvServer";
            this._rfvServer.ErrorMessage = "*";
            // ControlToValidate is matched against the text box ID string, so renaming a box's ID
            // without updating this value breaks the validator.
            this._rfvServer.ControlToValidate = "txtServer";
            this._rfvServer.Display = ValidatorDisplay.Dynamic;

            this._lblUsername = new Label();
            this._lblUsername.ID = "lblUsername";
            this._lblUsername.Text = "Username";

            this._txtUsername = new TextBox();
            this._txtUsername.ID = "txtUsername";
            this._txtUsername.CausesValidation = true;
            this._txtUsername.CssClass = "UserInput";

            this._rfvUsername = new RequiredFieldValidator();
            this._rfvUsername.ID = "rfvUsername";
            this._rfvUsername.ErrorMessage = "*";
            this._rfvUsername.ControlToValidate = "txtUsername";
            this._rfvUsername.Display = ValidatorDisplay.Dynamic;

            this._lblPassword = new Label();
            this._lblPassword.ID = "lblPassword";
            this._lblPassword.Text = "Password";

            this._txtPassword = new TextBox();
            this._txtPassword.ID = "txtPassword";
            this._txtPassword.CausesValidation = true;
            this._txtPassword.CssClass = "UserInput";
            // Password mode keeps typed characters hidden, and nothing below writes the stored
            // password into this box.
            this._txtPassword.TextMode = TextBoxMode.Password;

            this._rfvPassword = new RequiredFieldValidator();
            this._rfvPassword.ID = "rfvPassword";
            this._rfvPassword.ErrorMessage = "*";
            this._rfvPassword.ControlToValidate = "txtPassword";
            this._rfvPassword.Display = ValidatorDisplay.Dynamic;

            this._lblDomain = new Label();
            this._lblDomain.ID = "lblDomain";
            this._lblDomain.Text = "Domain";

            this._txtDomain = new TextBox();
            this._txtDomain.ID = "txtDomain";
            this._txtDomain.CausesValidation = true;
            this._txtDomain.CssClass = "UserInput";

            this._lblProgram = new Label();
            this._lblProgram.ID = "lblProgram";
            this._lblProgram.Text = "Program";

            this._txtProgram = new TextBox();
            this._txtProgram.ID = "txtProgram";
            this._txtProgram.CssClass = "UserInput";

            this._lblDisplayWidth = new Label();
            this._lblDisplayWidth.ID = "lblDisplayWidth";
            this._lblDisplayWidth.Text = "Display Width";

            this._txtDisplayWidth = new TextBox();
            this._txtDisplayWidth.ID = "txtDisplayWidth";
            this._txtDisplayWidth.CausesValidation = true;
            // These "100", "800" and "600" defaults, like the check box defaults further down, are
            // replaced at the end of this method by the part's stored values.
            this._txtDisplayWidth.Text = "100";
            this._txtDisplayWidth.CssClass = "UserInput";
            this._txtDisplayWidth.Width = 50;
            // Three characters is enough for the largest accepted value, 100.
            this._txtDisplayWidth.MaxLength = 3;

            this._rfvDisplayWidth = new RequiredFieldValidator();
            this._rfvDisplayWidth.ID = "rfvDisplayWidth";
            this._rfvDisplayWidth.ErrorMessage = "*";
            this._rfvDisplayWidth.ControlToValidate = "txtDisplayWidth";
            this._rfvDisplayWidth.Display = ValidatorDisplay.Dynamic;

            this._rvDisplayWidth = new RangeValidator();
            // The range validator's ID differs in prefix from its field name; the ID is what
            // appears in the control tree.
            this._rvDisplayWidth.ID = "revDisplayWidth";
            this._rvDisplayWidth.ControlToValidate = "txtDisplayWidth";
            this._rvDisplayWidth.Display = ValidatorDisplay.Dynamic;
            // The leading <br> pushes the message onto its own line below the box and the "%"
            // suffix.
            this._rvDisplayWidth.ErrorMessage = "<br> Please enter Only Numbers between 0-100";
            this._rvDisplayWidth.MinimumValue = "0";
            this._rvDisplayWidth.MaximumValue = "100";
            this._rvDisplayWidth.Type = ValidationDataType.Integer;

            this._lblDisplayHeight = new Label();
            this._lblDisplayHeight.ID = "lblDisplayHeight";
            this._lblDisplayHeight.Text = "Display Height";

            this._txtDisplayHeight = new TextBox();
            this._txtDisplayHeight.ID = "txtDisplayHeight";
            this._txtDisplayHeight.CausesValidation = true;
            this._txtDisplayHeight.Text = "100";
            this._txtDisplayHeight.CssClass = "UserInput";
            this._txtDisplayHeight.Width = 50;
            this._txtDisplayHeight.MaxLength = 3;

            this._rfvDisplayHeight = new RequiredFieldValidator();
            this._rfvDisplayHeight.ID = "rfvDisplayHeight";
            this._rfvDisplayHeight.ErrorMessage = "*";
            this._rfvDisplayHeight.ControlToValidate = "txtDisplayHeight";
            this._rfvDisplayHeight.Display = ValidatorDisplay.Dynamic;

            this._rvDisplayHeight = new RangeValidator();
            this._rvDisplayHeight.ID = "revDisplayHeight";
            this._rvDisplayHeight.ControlToValidate = "txtDisplayHeight";
            this._rvDisplayHeight.Display = ValidatorDisplay.Dynamic;
            this._rvDisplayHeight.ErrorMessage = "<br> Please enter Only Numbers between 0-100";
            this._rvDisplayHeight.MinimumValue = "0";
            this._rvDisplayHeight.MaximumValue = "100";
            this._rvDisplayHeight.Type = ValidationDataType.Integer;

            this._lblDesktopWidth = new Label();
            this._lblDesktopWidth.ID = "lblDesktopWidth";
            this._lblDesktopWidth.Text = "Desktop Width";

            this._txtDesktopWidth = new TextBox();
            this._txtDesktopWidth.ID = "txtDesktopWidth";
            this._txtDesktopWidth.CausesValidation = true;
            this._txtDesktopWidth.Text = "800";
            this._txtDesktopWidth.CssClass = "UserInput";
            this._txtDesktopWidth.Width = 50;
            this._txtDesktopWidth.MaxLength = 4;

            this._rfvDesktopWidth = new RequiredFieldValidator();
            this._rfvDesktopWidth.ID = "rfvDesktopWidth";
            this._rfvDesktopWidth.ErrorMessage = "*";
            this._rfvDesktopWidth.ControlToValidate = "txtDesktopWidth";
            this._rfvDesktopWidth.Display = ValidatorDisplay.Dynamic;

            this._cvDesktopWidth = new CompareValidator();
            this._cvDesktopWidth.ID = "cvDesktopWidth";
            this._cvDesktopWidth.ControlToValidate = "txtDesktopWidth";
            this._cvDesktopWidth.ErrorMessage = "Please enter only numbers";
            // DataTypeCheck ignores ControlToCompare and ValueToCompare and only tests the
            // conversion, so "1024" passes while "12a" or "10.5" fails.
            this._cvDesktopWidth.Operator = ValidationCompareOperator.DataTypeCheck;
            this._cvDesktopWidth.Type = ValidationDataType.Integer;

            this._lblDesktopHeight = new Label();
            this._lblDesktopHeight.ID = "lblDesktopHeight";
            this._lblDesktopHeight.Text = "Desktop Height";

            this._txtDesktopHeight = new TextBox();
            this._txtDesktopHeight.ID = "txtDesktopHeight";
            this._txtDesktopHeight.CausesValidation = true;
            this._txtDesktopHeight.Text = "600";
            this._txtDesktopHeight.CssClass = "UserInput";
            this._txtDesktopHeight.Width = 50;
            this._txtDesktopHeight.MaxLength = 4;

            this._rfvDesktopHeight = new RequiredFieldValidator();
            this._rfvDesktopHeight.ID = "rfvDesktopHeight";
            this._rfvDesktopHeight.ErrorMessage = "*";
            this._rfvDesktopHeight.ControlToValidate = "txtDesktopHeight";
            this._rfvDesktopHeight.Display = ValidatorDisplay.Dynamic;

            this._cvDesktopHeight = new CompareValidator();
            this._cvDesktopHeight.ID = "cvDesktopHeight";
            this._cvDesktopHeight.ControlToValidate = "txtDesktopHeight";
            this._cvDesktopHeight.ErrorMessage = "Please enter only numbers";
            this._cvDesktopHeight.Operator = ValidationCompareOperator.DataTypeCheck;
            this._cvDesktopHeight.Type = ValidationDataType.Integer;

            this._chkFullScreen = new CheckBox();
            this._chkFullScreen.ID = "chkFullScreen";
            this._chkFullScreen.Text = "Full Screen";
            this._chkFullScreen.Checked = false;

            this._chkRedirectDrives = new CheckBox();
            this._chkRedirectDrives.ID = "chkRedirectDrives";
            this._chkRedirectDrives.Text = "Redirect Drives";
            this._chkRedirectDrives.Checked = false;

            this._chkRedirectPrinters = new CheckBox();
            this._chkRedirectPrinters.ID = "chkRedirectPrinters";
            this._chkRedirectPrinters.Text = "Redirect Printers";
            this._chkRedirectPrinters.Checked = true;

            // Each row follows the same order: header, label, body, input, unit suffix if any,
            // validators, then the closing separator. Changing that order would unbalance the div
            // nesting set up by the three constants.
            _panel.Controls.Add(new LiteralControl(constHead));
            _panel.Controls.Add(this._lblServer);
            _panel.Controls.Add(new LiteralControl(constBody));
            _panel.Controls.Add(this._txtServer);
            _panel.Controls.Add(this._rfvServer);
            _panel.Controls.Add(new LiteralControl(constLine));

            _panel.Controls.Add(new LiteralControl(constHead));
            _panel.Controls.Add(this._lblUsername);
            _panel.Controls.Add(new LiteralControl(constBody));
            _panel.Controls.Add(this._txtUsername);
            _panel.Controls.Add(this._rfvUsername);
            _panel.Controls.Add(new LiteralControl(constLine));

            _panel.Controls.Add(new LiteralControl(constHead));
            _panel.Controls.Add(this._lblPassword);
            _panel.Controls.Add(new LiteralControl(constBody));
            _panel.Controls.Add(this._txtPassword);
            _panel.Controls.Add(this._rfvPassword);
            _panel.Controls.Add(new LiteralControl(constLine));

            _panel.Controls.Add(new LiteralControl(constHead));
            _panel.Controls.Add(this._lblDomain);
            _panel.Controls.Add(new LiteralControl(constBody));
            _panel.Controls.Add(this._txtDomain);
            _panel.Controls.Add(new LiteralControl(constLine));

            _panel.Controls.Add(new LiteralControl(constHead));
            _panel.Controls.Add(this._lblProgram);
            _panel.Controls.Add(new LiteralControl(constBody));
            _panel.Controls.Add(this._txtProgram);
            _panel.Controls.Add(new LiteralControl(constLine));

            _panel.Controls.Add(new LiteralControl(constHead));
            _panel.Controls.Add(this._lblDisplayWidth);
            _panel.Controls.Add(new LiteralControl(constBody));
            _panel.Controls.Add(this._txtDisplayWidth);
            // Unit text sits between the box and its validators, so a validator message appears
            // after the "%".
            _panel.Controls.Add(new LiteralControl("%"));
            _panel.Controls.Add(this._rfvDisplayWidth);
            _panel.Controls.Add(this._rvDisplayWidth);
            _panel.Controls.Add(new LiteralControl(constLine));

            _panel.Controls.Add(new LiteralControl(constHead));
            _panel.Controls.Add(this._lblDisplayHeight);
            _panel.Controls.Add(new LiteralControl(constBody));
            _panel.Controls.Add(this._txtDisplayHeight);
            _panel.Controls.Add(new LiteralControl("%"));
            _panel.Controls.Add(this._rfvDisplayHeight);
            _panel.Controls.Add(this._rvDisplayHeight);
            _panel.Controls.Add(new LiteralControl(constLine));

            _panel.Controls.Add(new LiteralControl(constHead));
            _panel.Controls.Add(this._lblDesktopWidth);
            _panel.Controls.Add(new LiteralControl(constBody));
            _panel.Controls.Add(this._txtDesktopWidth);
            _panel.Controls.Add(new LiteralControl("px"));
            _panel.Controls.Add(this._rfvDesktopWidth);
            _panel.Controls.Add(this._cvDesktopWidth);
            _panel.Controls.Add(new LiteralControl(constLine));

            _panel.Controls.Add(new LiteralControl(constHead));
            _panel.Controls.Add(this._lblDesktopHeight);
            _panel.Controls.Add(new LiteralControl(constBody));
            _panel.Controls.Add(this._txtDesktopHeight);
            _panel.Controls.Add(new LiteralControl("px"));
            _panel.Controls.Add(this._rfvDesktopHeight);
            _panel.Controls.Add(this._cvDesktopHeight);
            _panel.Controls.Add(new LiteralControl(constLine));

            // Check box rows have an empty header block, because the check box carries its own
            // caption text.
            _panel.Controls.Add(new LiteralControl(constHead));
            _panel.Controls.Add(new LiteralControl(constBody));
            _panel.Controls.Add(this._chkFullScreen);
            _panel.Controls.Add(new LiteralControl(constLine));

            _panel.Controls.Add(new LiteralControl(constHead));
            _panel.Controls.Add(new LiteralControl(constBody));
            _panel.Controls.Add(this._chkRedirectDrives);
            _panel.Controls.Add(new LiteralControl(constLine));

            _panel.Controls.Add(new LiteralControl(constHead));
            _panel.Controls.Add(new LiteralControl(constBody));
            _panel.Controls.Add(this._chkRedirectPrinters);
            _panel.Controls.Add(new LiteralControl(constLine));

            // String properties are copied only when non-null, so a null leaves the box empty.
            // Numbers and flags below are always copied and overwrite the defaults set earlier.
            if (RAWP.Server != null)
            {
                this._txtServer.Text = RAWP.Server;
            }
            if (RAWP.UserName != null)
            {
                this._txtUsername.Text = RAWP.UserName;
            }
            // The password is required only while the part has none stored. Once one exists the
            // box can stay blank, and ApplyChanges then keeps the old value. Example: with a
            // stored password, saving with the box empty skips the validator and leaves the
            // password unchanged.
            this._rfvPassword.Enabled = string.IsNullOrEmpty(RAWP.Password);
            if (RAWP.Domain != null)
            {
                this._txtDomain.Text = RAWP.Domain;
            }
            if (RAWP.Program != null)
            {
                this._txtProgram.Text = RAWP.Program;
            }
            this._txtDisplayWidth.Text = RAWP.DisplayWidth.ToString();
            this._txtDisplayHeight.Text = RAWP.DisplayHeight.ToString();
            this._txtDesktopWidth.Text = RAWP.DesktopWidth.ToString();
            this._txtDesktopHeight.Text = RAWP.DesktopHeight.ToString();
            this._chkFullScreen.Checked = RAWP.FullScreen;
            this._chkRedirectDrives.Checked = RAWP.RedirectDrives;
            this._chkRedirectPrinters.Checked = RAWP.RedirectPrinters;

            // Added last so the controls are fully configured and filled before they join the
            // control tree.
            this.Controls.Add(this._panel);
        }

        /// <summary>
        /// Copies the form back onto the part and reports success. It returns false without
        /// touching the part when any enabled validator failed. Because of that check, every
        /// Convert.ToInt32 call below receives text that passed the required, range or integer
        /// checks. For example, "75" in the display width box becomes DisplayWidth 75.
        /// </summary>
        public override bool ApplyChanges()
        {
            if (!this.Page.IsValid)
            {
                return false;
            }

            // The target is the manager's selected part rather than WebPartToEdit. This is a
            // direct cast, so a selected part of another type raises an exception instead of
            // producing null; only a null selection skips the copy.
            RemoteAccessWebPart webPart = (RemoteAccessWebPart)WebPartManager.SelectedWebPart;

            if (webPart != null)
            {
                webPart.Server = this._txtServer.Text;
                webPart.UserName = this._txtUsername.Text;
                // A blank password box means "keep the stored password", which pairs with the
                // validator being disabled once a password exists.
                if (!string.IsNullOrEmpty(this._txtPassword.Text))
                {
                    webPart.Password = this._txtPassword.Text;
                }
                // Domain and program are assigned even when blank, so clearing a box stores an
                // empty string.
                webPart.Domain = this._txtDomain.Text;
                webPart.Program = this._txtProgram.Text;
                webPart.DisplayWidth = Convert.ToInt32(this._txtDisplayWidth.Text);
                webPart.DisplayHeight = Convert.ToInt32(this._txtDisplayHeight.Text);
                webPart.DesktopWidth = Convert.ToInt32(this._txtDesktopWidth.Text);
                webPart.DesktopHeight = Convert.ToInt32(this._txtDesktopHeight.Text);
                webPart.FullScreen = this._chkFullScreen.Checked;
                webPart.RedirectDrives = this._chkRedirectDrives.Checked;
                webPart.RedirectPrinters = this._chkRedirectPrinters.Checked;
            }

            // True is returned even when no part was selected and nothing was copied.
            return true;
        }

        /// <summary>
        /// Reloads the form from the selected part, mirroring the final loading steps of
        /// CreateChildControls. It returns early when nothing is selected. Each control is
        /// null-checked individually because none of them exist when CreateChildControls returned
        /// early.
        /// </summary>
        public override void SyncChanges()
        {
            RemoteAccessWebPart webPart = (RemoteAccessWebPart)WebPartManager.SelectedWebPart;
            if (webPart == null)
            {
                return;
            }

            if (this._txtServer != null)
            {
                // Assigning a null string here shows an empty box, whereas CreateChildControls
                // skips the assignment and keeps the existing text.
                this._txtServer.Text = webPart.Server;
            }
            if (this._txtUsername != null)
            {
                this._txtUsername.Text = webPart.UserName;
            }
            if (this._rfvPassword != null)
            {
                // As at creation, the password box is never filled; only whether it is required is
                // refreshed from the part.
                this._rfvPassword.Enabled = string.IsNullOrEmpty(webPart.Password);
            }
            if (this._txtDomain != null)
            {
                this._txtDomain.Text = webPart.Domain;
            }
            if (this._txtProgram != null)
            {
                this._txtProgram.Text = webPart.Program;
            }
            if (this._txtDisplayWidth != null)
            {
                // Integers are shown in their default ToString form, which is what ApplyChanges
                // later parses back with Convert.ToInt32.
                this._txtDisplayWidth.Text = webPart.DisplayWidth.ToString();
            }
            if (this._txtDisplayHeight != null)
            {
                this._txtDisplayHeight.Text = webPart.DisplayHeight.ToString();
            }
            if (this._txtDesktopWidth != null)
            {
                this._txtDesktopWidth.Text = webPart.DesktopWidth.ToString();
            }
            if (this._txtDesktopHeight != null)
            {
                this._txtDesktopHeight.Text = webPart.DesktopHeight.ToString();
            }
            if (this._chkFullScreen != null)
            {
                // Check boxes take the part's flags directly, replacing the creation defaults of
                // unchecked, unchecked and checked.
                this._chkFullScreen.Checked = webPart.FullScreen;
            }
            if (this._chkRedirectDrives != null)
            {
                this._chkRedirectDrives.Checked = webPart.RedirectDrives;
            }
            if (this._chkRedirectPrinters != null)
            {
                this._chkRedirectPrinters.Checked = webPart.RedirectPrinters;
            }
        }

    }
}
