<%@ Application Inherits="AlneDex.Web.BLTemplate.MvcApplication" Language="C#" %>
