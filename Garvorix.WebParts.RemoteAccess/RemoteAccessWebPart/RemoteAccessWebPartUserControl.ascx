<%@ Control Language="C#" Inherits="Garvorix.WebParts.RemoteAccess.RemoteAccessWebPart.RemoteAccessWebPartUserControl" %>
