namespace Obrefen.CalveLor.Infrastructure
{
    /// <summary>
    /// The install helpers the WebDAV connector calls by this name; they live in the Rms core's
    /// Utils.
    /// </summary>
    internal static class Utils
    {
        internal static string GetRmsTempDirectory()
        {
            return Obrefen.CalveLor.Rms.Utils.GetRmsTempDirectory();
        }

        internal static string GetConfigPropertyValue(string name)
        {
            return Obrefen.CalveLor.Rms.Utils.GetConfigPropertyValue(name);
        }
    }
}
