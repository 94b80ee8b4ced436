<%@ Page Language="C#" %>
<%@ Register TagPrefix="twitter" Assembly="Garvorix.WebParts.Twitter" Namespace="Garvorix.WebParts.Twitter.TweetWebPart" %>
<%@ Register TagPrefix="remote" Assembly="Garvorix.WebParts.RemoteAccess" Namespace="Garvorix.WebParts.RemoteAccess.RemoteAccessWebPart" %>
<%-- The SharePoint stand-in's example page: one of each web part, as they are when first added. --%>
<script runat="server">
    void Page_PreInit(object sender, EventArgs e)
    {
        Request.Browser.Adapters[typeof(Garvorix.WebParts.Twitter.TweetWebPart.TweetWebPart)] = typeof(Microsoft.SharePoint.WebControls.WebPartChromeAdapter);
    }
</script>
<html>
<head runat="server"><title>Garvorix web parts</title></head>
<body>
    <form id="form1" runat="server">
        <twitter:TweetWebPart ID="twitter" Title="Twitter" runat="server" />
        <remote:RemoteAccessWebPart ID="remoteAccess" Title="Remote Access" runat="server" />
    </form>
</body>
</html>
