using System;
using Obrefen.CalveLor.Rms.CsClient;

namespace Obrefen.CalveLor.Examples
{
    /// <summary>
    ///   Logs in to one repository connection of the repository service and lists its root
    ///   folder, as a COM or .NET caller of StringBasedCSClient does.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 4)
            {
                Console.WriteLine("usage: RmsClientExample <service URL> <connection> <user> <password> [domain]");
                return 2;
            }

            using (StringBasedCSClient client = new StringBasedCSClient())
            {
                try
                {
                    client.SetServerURL(args[0]);
                    Console.WriteLine("RepositoryServiceVersion: {0}", client.RepositoryServiceVersion);
                    client.ActiveConnector = args[1];
                    client.AuthenticateUser(args[2], args[3], args.Length > 4 ? args[4] : "");
                    Console.WriteLine("IsAuthenticated({0}): {1}", client.ActiveConnector, client.IsAuthenticated());
                    Console.WriteLine(client.ListFolders("", null, ListingLevel.First));
                    client.Disconnect();
                    return 0;
                }
                catch (Exception e)
                {
                    // The error properties are what a COM caller reads; RepositoryServiceVersion
                    // does not set them.
                    Console.WriteLine("{0}: {1}", e.GetType().Name, e.Message);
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
