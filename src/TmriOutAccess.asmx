<%@ WebService Language="C#" Class="TmriOutAccess" %>
