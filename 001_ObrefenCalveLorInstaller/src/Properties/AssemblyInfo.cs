using Obrefen.CalveLor.Installer.Support;

[assembly: BuildInfo("7.0 [7.0.0.0]")]
