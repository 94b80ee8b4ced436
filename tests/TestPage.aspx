<%@ Page Language="C#" %>
<%@ Register TagPrefix="twitter" Assembly="Garvorix.WebParts.Twitter" Namespace="Garvorix.WebParts.Twitter.TweetWebPart" %>
<%@ Register TagPrefix="remote" Assembly="Garvorix.WebParts.RemoteAccess" Namespace="Garvorix.WebParts.RemoteAccess.RemoteAccessWebPart" %>
<%-- The tests' page: its Twitter parts are declared activated, as SharePoint stores them after an activation. --%>
<script runat="server">
    void Page_PreInit(object sender, EventArgs e)
    {
        Request.Browser.Adapters[typeof(Garvorix.WebParts.Twitter.TweetWebPart.TweetWebPart)] = typeof(Microsoft.SharePoint.WebControls.WebPartChromeAdapter);
    }
</script>
<html>
<head runat="server"><title>Test page</title></head>
<body>
    <form id="form1" runat="server">
        <section id="searchText"><twitter:TweetWebPart ID="searchText" IsActivated="1" SearchText="SharePoint 2010" runat="server" /></section>
        <section id="noMatch"><twitter:TweetWebPart ID="noMatch" IsActivated="1" TwitterQueryString="nosuchword" runat="server" /></section>
        <section id="notSet"><twitter:TweetWebPart ID="notSet" IsActivated="1" runat="server" /></section>
        <section id="remote"><remote:RemoteAccessWebPart ID="remote" Title="Remote Access" Server="rds.example" UserName="alice"
            Password='pa"ss' Domain="CORP" FullScreen="true" DisplayWidth="80" runat="server" /></section>
    </form>
</body>
</html>
