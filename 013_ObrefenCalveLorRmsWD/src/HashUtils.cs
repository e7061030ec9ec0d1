using System;
using System.Text;

namespace Obrefen.CalveLor.Rms.WD
{
    /// <summary>
    /// Turns WebDAV URLs into object IDs and back. The ID is the URL-safe Base64 (no padding) of
    /// the unescaped path without a trailing slash, so a folder has one ID whether its URL ends in
    /// "/" or not, the server root has the empty ID, and IDs stay valid across sessions.
    /// </summary>
    internal static class HashUtils
    {
        internal static string GetHashID(string url)
        {
            Uri uri;
            string path = Uri.TryCreate(url, UriKind.Absolute, out uri) ? uri.AbsolutePath : url;
            path = Uri.UnescapeDataString(path).TrimEnd('/');
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(path)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        /// <summary>
        /// Rebuilds the URL of an ID on the server (scheme and authority of serverUrl).
        /// </summary>
        internal static string GetUrl(string id, string serverUrl)
        {
            string base64 = id.Replace('-', '+').Replace('_', '/');
            base64 = base64.PadRight(base64.Length + (4 - base64.Length % 4) % 4, '=');
            string[] segments = Encoding.UTF8.GetString(Convert.FromBase64String(base64)).Split('/');
            for (int i = 0; i < segments.Length; i++)
            {
                segments[i] = Uri.EscapeDataString(segments[i]);
            }
            return new Uri(serverUrl).GetLeftPart(UriPartial.Authority) + String.Join("/", segments);
        }
    }
}
