/*
 * Runs one session against the repository service and returns an exit code: 2 for too few
 * arguments, 1 for any exception, 0 on success. The client sits in a using block, so it is
 * disposed on every path. The order of steps matters: the URL comes first, then the connector,
 * then authentication. The root listing's XML supplies the parent for a new folder, and a temp
 * file is uploaded there, downloaded again and its attributes printed. On failure the client's own
 * error properties are printed when it flags the exception.
 */
using System;
using System.IO;
using System.Xml;
using Obrefen.CalveLor.Rms.CsClient;

namespace Obrefen.CalveLor.Examples
{
    /// <summary>
    ///   Logs in to one repository connection of the repository service, lists its root folder,
    ///   adds a folder (under the first folder listed, else the root) and a document in it, gets
    ///   the document back and reads its attributes, as a COM or .NET caller of
    ///   StringBasedCSClient does.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 4)
            {
                Console.WriteLine("usage: RmsClientExample <service URL> <connection> <user> <password> [domain]");
                // Exit code 2 keeps a usage error apart from 1, the code for a failed run.
                return 2;
            }

            using (StringBasedCSClient client = new StringBasedCSClient())
            {
                try
                {
                    client.SetServerURL(args[0]);
                    Console.WriteLine("RepositoryServiceVersion: {0}", client.RepositoryServiceVersion);
                    client.ActiveConnector = args[1];
                    // The domain is optional; without a fifth argument an empty string is passed.
                    client.AuthenticateUser(args[2], args[3], args.Length > 4 ? args[4] : "");
                    Console.WriteLine("IsAuthenticated({0}): {1}", client.ActiveConnector, client.IsAuthenticated());
                    string root = client.ListFolders("", null, ListingLevel.First);
                    Console.WriteLine(root);

                    XmlDocument listing = new XmlDocument();
                    listing.LoadXml(root);
                    // The "//ObjectID" path finds the first ObjectID element anywhere in the
                    // listing, in document order; it is null when the listing holds none.
                    XmlNode first = listing.SelectSingleNode("//ObjectID");
                    // The second-resolution timestamp keeps the folder names of separate runs
                    // apart, unless two runs fall in the same second.
                    string folderId = client.AddFolder(first == null ? "" : first.InnerText, "RmsClientExample " + DateTime.Now.ToString("yyyyMMddHHmmss"));
                    Console.WriteLine("AddFolder: {0}", folderId);
                    string local = Path.Combine(Path.GetTempPath(), "RmsClientExample");
                    // CreateDirectory also creates the parent RmsClientExample folder that the
                    // write below needs, and does nothing if the folders already exist.
                    Directory.CreateDirectory(Path.Combine(local, "out"));
                    string file = Path.Combine(local, "hello.txt");
                    File.WriteAllText(file, "Hello from the repository service client example.");
                    string documentId = client.AddDocument(folderId, file, false);
                    Console.WriteLine("AddDocument: {0}", documentId);
                    // The returned value is used as the local path of the downloaded copy and is
                    // read back on the next line.
                    string copy = client.GetDocument(documentId, Path.Combine(local, "out"));
                    Console.WriteLine("GetDocument: {0}: {1}", copy, File.ReadAllText(copy));
                    Console.WriteLine(client.GetAttributes(documentId, null));
                    // Reached only on success; on failure the using block still disposes the
                    // client.
                    client.Disconnect();
                    return 0;
                }
                catch (Exception e)
                {
                    // The error properties are what a COM caller reads; RepositoryServiceVersion
                    // does not set them.
                    Console.WriteLine("{0}: {1}", e.GetType().Name, e.Message);
                    // Exceptions from local steps such as writing the file or parsing the XML may
                    // leave this flag unset; then only the type and message are printed.
                    if (client.LastOperationThrewException)
                    {
                        Console.WriteLine("ExceptionType: {0}", client.ExceptionType);
                        Console.WriteLine("ServerExceptionErrorCode: {0}", client.ServerExceptionErrorCode);
                        Console.WriteLine("ServerExceptionDetailedMessage: {0}", client.ServerExceptionDetailedMessage);
                        Console.WriteLine("ClientExceptionErrorName: {0} ({1})", client.ClientExceptionErrorName, client.ClientExceptionErrorCode);
                    }
                    return 1;
                }
            }
        }
    }
}
