<%@ Application Language="C#" Inherits="OgrenciEklemeUygulamaProjesi.UI.Global" %>
