using System.Net;

namespace Obrefen.CalveLor.Rms.Net
{
	/// <summary>
	/// Classifies HTTP status codes returned by repository servers.
	/// </summary>
	public sealed class HttpStatus
	{
		private HttpStatus()
		{
		}

		/// <summary>
		/// TRUE for a 2xx status, including 207 Multi-Status.
		/// </summary>
		/// <param name="statusCode">The status of a response</param>
		/// <returns></returns>
		public static bool IsSuccessful(HttpStatusCode statusCode)
		{
			return (int) statusCode >= 200 && (int) statusCode < 300;
		}
	}
}
