<%@ Application Inherits="BrareTra.RALNOTEC.Web.MvcApplication" Language="C#" %>
