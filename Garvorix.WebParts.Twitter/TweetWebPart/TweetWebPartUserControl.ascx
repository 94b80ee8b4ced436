<%@ Control Language="C#" Inherits="Garvorix.WebParts.Twitter.TweetWebPart.TweetWebPartUserControl" %>
<asp:HiddenField ID="hdnActiveStatus" runat="server" />
<asp:Panel ID="pnlTweet" runat="server">
    <asp:Label ID="lblMsg" runat="server" />
</asp:Panel>
<asp:Panel ID="pnlActivation" runat="server">
    <table>
        <tr id="trActivationMsg" runat="server" visible="false">
            <td colspan="3"><asp:Label ID="lblActivationMessage" runat="server" /></td>
        </tr>
        <tr>
            <td>Registration Code</td>
            <td>
                <asp:TextBox ID="txtRegCode" runat="server" />
                <asp:RequiredFieldValidator ID="rfvRegCode" runat="server" ControlToValidate="txtRegCode" ErrorMessage="*" />
            </td>
            <td><asp:Button ID="btnActivate" runat="server" Text="Activate" OnClick="BtnActivateOnClick" /></td>
        </tr>
    </table>
</asp:Panel>
