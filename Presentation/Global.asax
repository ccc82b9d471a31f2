<%@ Application Inherits="Presentation.MvcApplication" Language="C#" %>
