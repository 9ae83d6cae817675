/*
 * Interface exposed to COM through its attributes, letting callers run a named command with
 * parameters or send a raw binary message and get bytes back.
 */
using System;
using System.Runtime.InteropServices;

using PARISMessage.RemoteExceptions;



namespace PARISClient
{
    [Guid("A3DC3AFE-A622-41F5-A844-7B8F189A13E0")]
    [ComVisible( true )]
    public interface IPARISClient
    {

        string ExecuteCommand(string Command, string Parameter1, byte[] Parameter2 = null);

        byte[] ExecuteCommand(string Command, string Parameter1);

        byte[] SendDataBinary(byte[] messageToSend);
    }
}
