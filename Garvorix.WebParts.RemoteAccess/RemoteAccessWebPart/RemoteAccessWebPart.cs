/*
 * Renders a remote desktop session viewer for a configured server. The shared personalizable
 * properties, edited through the custom editor part returned by CreateEditorParts, are written by
 * RenderControl into an inline VBScript block and an ActiveX object tag. When the object's ready
 * state changes, the script copies those values onto the client and calls Connect. A disconnect
 * handler shows the client's error description for most disconnect codes. If Server is empty, only
 * a configuration prompt is rendered. CreateChildControls separately loads a user control from the
 * .ascx path and gives it a reference back to this web part.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;

namespace Garvorix.WebParts.RemoteAccess.RemoteAccessWebPart
{
    [ToolboxItem(false)]
    public class RemoteAccessWebPart : WebPart, IWebEditable //- Important the WebPart implements IWebEditable
    {
        // Visual Studio might automatically update this path when you change the Visual Web Part project item.
        private const string constAscxPath = 
            @"~/_CONTROLTEMPLATES/Garvorix.WebParts.RemoteAccess/RemoteAccessWebPart/RemoteAccessWebPartUserControl.ascx";

        /// <summary>
        /// Server starts empty, so a new instance shows the configuration prompt until a server is
        /// set.
        /// </summary>
        public RemoteAccessWebPart()
        {
            Program = string.Empty;
            RedirectPrinters = true;
            RedirectDrives = false;
            DesktopHeight = 600;
            DesktopWidth = 800;
            DisplayHeight = 100;
            DisplayWidth = 100;
            FullScreen = false;
            Domain = string.Empty;
            Password = string.Empty;
            UserName = string.Empty;
            Server = string.Empty;
        }

        /// <summary>
        /// WebBrowsable(false) keeps each of these properties out of the default property grid, so
        /// they are edited only through RemoteAccessToolPart. Shared scope stores one value for all
        /// users.
        /// </summary>
        [WebBrowsable(false)]
        [WebDescription("The name of the Terminal Services server.")]
        [Personalizable(PersonalizationScope.Shared)]
        public string Server { get; set; }

        [Personalizable(PersonalizationScope.Shared)]
        [WebDescription("The username to connect to Terminal Services.")]
        [WebBrowsable(false)]
        public string UserName { get; set; }

        [Personalizable(PersonalizationScope.Shared)]
        [WebDescription("The Password to connect to Terminal Services.")]
        [WebBrowsable(false)]
        public string Password { get; set; }

        [Personalizable(PersonalizationScope.Shared)]
        [WebDescription("The Domain name.")]
        [WebBrowsable(false)]
        public string Domain { get; set; }

        [WebDescription("The Program to open to with Terminal Services.")]
        [Personalizable(PersonalizationScope.Shared)]
        [WebBrowsable(false)]
        public string Program { get; set; }

        [WebBrowsable(false)]
        [Personalizable(PersonalizationScope.Shared)]
        [WebDescription("Determines if the Terminal Services session runs in full screen mode.")]
        public bool FullScreen { get; set; }

        /// <summary>
        /// Written as a percentage of the container: 100 becomes WIDTH="100%".
        /// </summary>
        [WebBrowsable(false)]
        [WebDescription("Specifies the relative width of the session viewer.")]
        [Personalizable(PersonalizationScope.Shared)]
        public int DisplayWidth { get; set; }

        [Personalizable(PersonalizationScope.Shared)]
        [WebBrowsable(false)]
        [WebDescription("Specifies the relative height of the session viewer.")]
        public int DisplayHeight { get; set; }

        /// <summary>
        /// Unlike DisplayWidth, this is a pixel size passed to the client inside script quotes.
        /// </summary>
        [WebBrowsable(false)]
        [WebDescription("Specifies the width of the Terminal Services desktop.")]
        [Personalizable(PersonalizationScope.Shared)]
        public int DesktopWidth { get; set; }

        [WebBrowsable(false)]
        [Personalizable(PersonalizationScope.Shared)]
        [WebDescription("Specifies the height of the Terminal Services desktop.")]
        public int DesktopHeight { get; set; }

        [Personalizable(PersonalizationScope.Shared)]
        [WebDescription("Determines if the client drives are mapped to the Terminal Services session.")]
        [WebBrowsable(false)]
        public bool RedirectDrives { get; set; }

        [WebBrowsable(false)]
        [Personalizable(PersonalizationScope.Shared)]
        [WebDescription("Determines if the client printers are mapped to the Terminal Services session.")]
        public bool RedirectPrinters { get; set; }

        // Makes a value safe to place inside a VBScript string literal
        private static string EscapeVbString(string value)
        {
            // Null becomes an empty literal, so the script receives "" rather than a formatting
            // error.
            if (value == null)
                return string.Empty;
            // Quotes are doubled (a"b becomes a""b) and line breaks become spaces because a
            // VBScript literal cannot span lines. "</" is split into concatenated parts so the
            // value cannot end the surrounding script element.
            return value.Replace("\"", "\"\"").Replace("\r", " ").Replace("\n", " ").Replace("</", "<\" & \"/");
        }

        /// <summary>
        /// Writes only the markup below. Every string property is passed through EscapeVbString
        /// before it is placed inside a quoted literal.
        /// </summary>
        public override void RenderControl(HtmlTextWriter output)
        {
            // Display the properties that are set using the EditorPart
            if (!string.IsNullOrEmpty(Server))
            {
                output.Write("\n");
                output.Write("<script language=\"VBScript\">\n");
                output.Write("<!--\n");
                // StateChange is bound through the object's OnReadyStateChange attribute, so it
                // assigns all settings and then calls Connect.
                output.Write("Sub StateChange\n");
                output.Write("  set RDP = Document.getElementById(\"MsRdpClient\")\n");
                output.Write("    RDP.Server = \"{0}\"\n", EscapeVbString(Server));
                output.Write("    RDP.UserName = \"{0}\"\n", EscapeVbString(UserName));
                output.Write("    RDP.AdvancedSettings.ClearTextPassword = \"{0}\"\n", EscapeVbString(Password));
                output.Write("    RDP.Domain = \"{0}\"\n", EscapeVbString(Domain));
                output.Write("    RDP.SecuredSettings.StartProgram = \"{0}\"\n", EscapeVbString(Program));
                // The boolean formats as True or False, which VBScript reads as a boolean literal,
                // so it stays unquoted.
                output.Write("    RDP.FullScreen = {0}\n", FullScreen);
                output.Write("    RDP.DesktopWidth = \"{0}\"\n", DesktopWidth);
                output.Write("    RDP.DesktopHeight = \"{0}\"\n", DesktopHeight);
                output.Write("    RDP.AdvancedSettings2.RedirectDrives = {0}\n", RedirectDrives);
                output.Write("    RDP.AdvancedSettings2.RedirectPrinters = {0}\n", RedirectPrinters);
                // Title comes from the WebPart base class and is escaped like the other strings.
                output.Write("    RDP.FullScreenTitle = \"{0}\"\n", EscapeVbString(Title));
                output.Write("    RDP.Connect\n");
                output.Write("End Sub\n");
                // VBScript binds this sub to the object's event through the ID_Event naming, so
                // the prefix must match the OBJECT ID.
                output.Write("Sub MsRdpClient_OnDisconnected(disconnectCode) \n");
                output.Write("    set RDP = Document.getElementById(\"MsRdpClient\")\n");
                output.Write("    extendedDiscReason = RDP.ExtendedDisconnectReason \n");
                // Keeps the low byte only. For example, &h204 And &hFF gives 4.
                output.Write("    majorDiscReason = disconnectCode And &hFF \n");
                // Exits without a message when the code equals &hB08 or its low byte is 1 or 2,
                // unless the extended reason is 5. Every other disconnect goes on to the error
                // lookup.
                output.Write("    If (disconnectCode = &hB08 or majorDiscReason = 2 or majorDiscReason = 1) and not (extendedDiscReason = 5) then \n");
                output.Write("       Exit sub \n");
                output.Write("    End if \n");
                output.Write("    errMsgText = RDP.GetErrorDescription(disconnectCode, extendedDiscReason) \n");
                // An empty description shows no message box.
                output.Write("    If Len(errMsgText) > 0 Then \n");
                output.Write("        Msgbox errMsgText,0,\"Remote Desktop Error\" \n");
                output.Write("    End If \n");
                output.Write("End Sub \n");
                output.Write("-->\n");
                output.Write("</script>\n");
                output.Write("\n");
                // This ID is what both getElementById and the MsRdpClient_ event sub refer to.
                output.Write("<OBJECT ID=\"MsRdpClient\" Language=\"VBScript\"\n");
                output.Write("CLASSID=\"CLSID:7584c670-2274-4efb-b00b-d6aaba6d3850\"\n");
                output.Write("CODEBASE=\"msrdp.cab#version=5,2,3790,0\"\n");
                output.Write("OnReadyStateChange=\"StateChange\"\n");
                output.Write("WIDTH=\"{0}\"\n", DisplayWidth + "%");
                output.Write("HEIGHT=\"{0}\">\n", DisplayHeight + "%");
                output.Write("</OBJECT>\n");
                       
            }
            else
            {
                // Rendered whenever Server is null or empty, regardless of the other settings.
                output.Write("<br><span style=\"color:red\">Please configure Remote Access Settings in the Tool Part</span>");
            }

           
        }
        protected override void CreateChildControls()
        {
            // The as-cast gives null if the loaded control is not this type. In that case no child
            // is added.
            RemoteAccessWebPartUserControl c = Page.LoadControl(constAscxPath) as 
                RemoteAccessWebPartUserControl;

            if (null == c)
                return;

            c.ID = "RemoteAccessWebPartUserControl";
            // Back-reference so the user control can reach this web part's settings.
            c.WebPart = this;
            Controls.Add(c);
        }

        EditorPartCollection IWebEditable.CreateEditorParts()
        {
            List<EditorPart> editors = new List<EditorPart>();
            // Prefixing with this web part's ID keeps the editor part ID distinct when several
            // instances are on one page.
            editors.Add(new RemoteAccessToolPart() { ID = this.ID + "RemoteAccessToolPart", Title = "Remote Access Settings" }); // show our custom editor part

            return new EditorPartCollection(editors);
        }

        //You need to implement IWebEditable.WebBrowsableObject so your EditorParts get added and displayed as Tool Part
        object IWebEditable.WebBrowsableObject
        {
            // Returning this makes the editor parts read and write this instance's properties.
            get { return this; }
        }
    }
}
