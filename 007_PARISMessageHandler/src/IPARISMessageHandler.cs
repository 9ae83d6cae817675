/*
 * Contract that takes a raw byte message and either produces a byte reply or parses it into a
 * message object.
 */
using System;
using System.Net.Sockets;
using PARISMessage;
using NLog;

namespace PARISMessageHandler
{
    public interface IPARISMessageHandler
    {
        Byte[] HandleMessage(Byte[] message);
        PARISMessage.PARISMessage GetMessage(Byte[] message);
    }
}
