<%@ Application Language="C#" Inherits="Obrefen.CalveLor.Rms.RepositoryService.Global" %>
