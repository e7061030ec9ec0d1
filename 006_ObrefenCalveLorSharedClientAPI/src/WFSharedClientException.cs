/*
 * Sealed exception carrying only a message, used by WFFactory to wrap remoting failures.
 */
using System;

namespace Obrefen.CalveLor.SharedClientAPI {
	public sealed class WFSharedClientException : ApplicationException
  {
    public WFSharedClientException(String msg) : base(msg) {} 
  }
}
