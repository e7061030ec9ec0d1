<%@ WebService Language="C#" Class="Obrefen.CalveLor.Rms.RepositoryService.RepositoryService" %>
