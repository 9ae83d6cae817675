using System;

namespace PARISMessage.RemoteExceptions
{
    /// <summary>
    /// An error that the message server reports back to its client.
    /// </summary>
    [Serializable]
    public class RemoteException : Exception
    {
        public RemoteException(string message) : base(message) { }
    }
}
