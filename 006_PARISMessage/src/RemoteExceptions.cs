using System;

namespace PARISMessage.RemoteExceptions
{
    /// <summary>
    /// An error that the message server reports back to its client.
    /// </summary>
    public class RemoteException : Exception { }
}
