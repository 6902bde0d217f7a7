<%@ Application Inherits="BrareTra.RALNOTEC.ClientServices.WebApiApplication" Language="C#" %>
