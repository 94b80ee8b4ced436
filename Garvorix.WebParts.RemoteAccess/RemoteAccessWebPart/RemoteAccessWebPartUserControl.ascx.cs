/*
 * Code-behind for the user control loaded by RemoteAccessWebPart, which stores the owning web part
 * in WebPart.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


namespace Garvorix.WebParts.RemoteAccess.RemoteAccessWebPart
{
    public class RemoteAccessWebPartUserControl : UserControl
    {
        public RemoteAccessWebPart WebPart { get; set; }
       

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    
    }
}
