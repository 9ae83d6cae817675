/*
 * Sends requests to a remote server over TCP and turns the answers into typed results. Each public
 * operation builds a PARISMessage with a fresh GUID MessageId, a command name and
 * assembly-qualified type names, encrypts it when the static UseEncryption flag is set, serializes
 * it and passes the bytes to SendDataBinary. SendDataBinary and SendData open a new connection per
 * call, write a 4-byte length prefix followed by the payload, read until the length-prefixed
 * answer is complete, then disconnect. The reply is deserialized back into a PARISMessage,
 * decrypted if it says it is encrypted, and its ReturnValue or ReturnValueBinary is returned or
 * deserialized into the requested type.
 */
using System.Net.Sockets;
using System.Net;
using PARISMessage;
using NLog;

namespace PARISClient
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;

    using global::PARISMessage.Model;
    using global::PARISMessage.RemoteExceptions;
    using NHibernate.Criterion;
    using System.Linq.Expressions;
    using Serialize.Linq.Serializers;

    [Guid("02FBF61A-5837-4987-84CA-7F19AF0FB34A")]
    public class PARISClient : IPARISClient
    {
        /// <summary>
        /// Remote address; the sockets are created for IPv4 (InterNetwork), so this must be an IPv4
        /// endpoint.
        /// </summary>
        IPEndPoint _endPoint;

        /// <summary>
        /// Receive timeout in milliseconds handed to InitSocket; the 30000 default never survives,
        /// because the only constructor overwrites it.
        /// </summary>
        int _timeOut = 30000;

        /// <summary>
        /// Static, so it applies to every instance at once; it only decides whether outgoing
        /// requests are encrypted, while replies are decrypted according to their own IsEncrypted
        /// flag.
        /// </summary>
        public static bool UseEncryption = false;

        /// <summary>
        /// Shared logger named "message", used for trace output of return values and for the errors
        /// caught in the table queries.
        /// </summary>
        private static Logger logger = LogManager.GetLogger("message");

        public PARISClient(IPEndPoint remoteEndPoint, int TimeOut)
        {
            _endPoint = remoteEndPoint;
            _timeOut = TimeOut;
        }

        /// <summary>
        /// Fetches all rows of T, or those matching criterion, in one round trip; with no criterion
        /// an unrestricted QueryOver.Of&lt;T&gt;() is sent. Any SystemException raised while
        /// building, sending or decoding is logged and yields null instead of propagating.
        /// </summary>
        public List<T> GetTable<T>(QueryOver criterion = null)
        {
            try
            {
                if (criterion == null)
                {
                    criterion = QueryOver.Of<T>();
                }

                // The query travels in SerialzedNHQuery, serialized with the same binary
                // serializer as the message, and the reply's ReturnValueBinary is expected to hold
                // a List<T>.
                var messageToSend = new PARISMessage.PARISMessage
                                        {
                                            MessageId = Guid.NewGuid().ToString(),
                                            Command = "GET_TABLE",
                                            RequestValueType = typeof(List<T>).AssemblyQualifiedName,
                                            RequestSingleElementType = typeof(T).AssemblyQualifiedName,
                                            SerialzedNHQuery = criterion == null ? null : Utility.SerializeObjectBinary(criterion),
                                            IsBinary = true
                                        };

                // Encryption comes after every field is set and before serialization, because the
                // serialized message is what goes on the wire.
                if (UseEncryption)
                {
                    messageToSend.EncryptMe();
                }

                // SendDataBinary returns null on connection failure, timeout or early close; what
                // deserialization then does depends on Utility.
                var resultMessage = SendDataBinary(Utility.SerializeObjectBinary(messageToSend));
                var retMessage = Utility.DeserializeObjectFromBinary<PARISMessage.PARISMessage>(resultMessage);

                if (retMessage.IsEncrypted)
                {
                    retMessage.DecryptMe();
                }

                // ReturnValue is only logged here; the result comes from ReturnValueBinary.
                logger.Trace("Message retval: " + retMessage.ReturnValue);

                return Utility.DeserializeObjectFromBinary<List<T>>(retMessage.ReturnValueBinary);
            }
            catch (SystemException ex)
            {
               logger.Error(ex.Message);
               return null;
            }
        }

        /// <summary>
        /// Sends both ids in one ParameterString joined by "|", e.g. "123" and "A-7" become
        /// "123|A-7", so a pipe inside either id lands in the same string as the separator. The
        /// server's text ReturnValue is returned as is, and errors are not caught.
        /// </summary>
        public string UpdatePatientID(string patInternalID, string patID1ToSet)
        {
            var messageToSend = new PARISMessage.PARISMessage
            {
                MessageId = Guid.NewGuid().ToString(),
                Command = "UPDATEPATID",
                IsBinary = false,
                ParameterString = patInternalID + "|" + patID1ToSet
            };

            if (UseEncryption)
            {
                messageToSend.EncryptMe();
            }

            var resultMessage = SendDataBinary(Utility.SerializeObjectBinary(messageToSend));
            var retMessage = Utility.DeserializeObjectFromBinary<PARISMessage.PARISMessage>(resultMessage);

            if (retMessage.IsEncrypted)
            {
                retMessage.DecryptMe();
            }

            return retMessage.ReturnValue;
        }

        /// <summary>
        /// Like GetTable, but the filter is a LINQ expression serialized by Serialize.Linq into
        /// bytes instead of an NHibernate query. That serialization runs before the try block, so
        /// its exceptions propagate, while later SystemExceptions are logged and give null. The
        /// List&lt;T&gt; result is returned as IEnumerable&lt;T&gt;.
        /// </summary>
        public IEnumerable<T> GetTableFiltered<T>(Expression<Func<T, bool>> criterion)
        {
            var exprSerializer = new ExpressionSerializer(new Serialize.Linq.Serializers.BinarySerializer());

            byte[] criterionSerial = exprSerializer.SerializeBinary(criterion);

            try
            {
               
                var messageToSend = new PARISMessage.PARISMessage
                {
                    MessageId = Guid.NewGuid().ToString(),
                    Command = "GET_TABLE_FILTERED",
                    RequestValueType = typeof(List<T>).AssemblyQualifiedName,
                    RequestSingleElementType = typeof(T).AssemblyQualifiedName,
                    SerialzedNHQuery = criterionSerial,
                    IsBinary = true
                };

                if (UseEncryption)
                {
                    messageToSend.EncryptMe();
                }

                var resultMessage = SendDataBinary(Utility.SerializeObjectBinary(messageToSend));
                var retMessage = Utility.DeserializeObjectFromBinary<PARISMessage.PARISMessage>(resultMessage);

                if (retMessage.IsEncrypted)
                {
                    retMessage.DecryptMe();
                }

                logger.Trace("Message retval: " + retMessage.ReturnValue);

                return Utility.DeserializeObjectFromBinary<List<T>>(retMessage.ReturnValueBinary);
            }
            catch (SystemException ex)
            {
                logger.Error(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Requests one object of type T by key. The key is sent as its ToString() text, and
        /// RequestSingleElementType carries the key's runtime type rather than T, e.g. an int id 42
        /// sends "42" with the Int32 type name. A null Id throws NullReferenceException before
        /// anything is sent; errors here are not caught.
        /// </summary>
        public T GetObjectById<T>(object Id)
        {
            var messageToSend = new PARISMessage.PARISMessage
                                    {
                                        MessageId = Guid.NewGuid().ToString(),
                                        Command = "GET_OBJECT",
                                        ParameterString = Id.ToString(),
                                        RequestValueType = typeof(T).AssemblyQualifiedName,
                                        RequestSingleElementType = Id.GetType().AssemblyQualifiedName,
                                        IsBinary = true
                                    };

            if (UseEncryption)
            {
                messageToSend.EncryptMe();
            }

            var resultMessage = SendDataBinary(Utility.SerializeObjectBinary(messageToSend));
            var retMessage = Utility.DeserializeObjectFromBinary<PARISMessage.PARISMessage>(resultMessage);

            if (retMessage.IsEncrypted)
            {
                retMessage.DecryptMe();
            }

            logger.Trace("Message retval: " + retMessage.ReturnValue);

            return Utility.DeserializeObjectFromBinary<T>(retMessage.ReturnValueBinary);
        }

        /// <summary>
        /// Sends the object itself, binary-serialized in ParameterBinary, under DELETE_ME and
        /// returns the server's text ReturnValue; T must be serializable by
        /// Utility.SerializeObjectBinary.
        /// </summary>
        public string DeleteObject<T>(T objectToDelete)
        {
            var messageToSend = new PARISMessage.PARISMessage
            {
                MessageId = Guid.NewGuid().ToString(),
                Command = "DELETE_ME",
                RequestValueType = typeof(T).AssemblyQualifiedName,
                RequestSingleElementType = typeof(T).AssemblyQualifiedName,
                IsBinary = true,
                ParameterBinary = Utility.SerializeObjectBinary(objectToDelete)
            };

            if (UseEncryption)
            {
                messageToSend.EncryptMe();
            }

            //// send message
            var resultMessage = SendDataBinary(Utility.SerializeObjectBinary(messageToSend));
            var retMessage = Utility.DeserializeObjectFromBinary<PARISMessage.PARISMessage>(resultMessage);

            if (retMessage.IsEncrypted)
            {
                retMessage.DecryptMe();
            }

            return retMessage.ReturnValue;
        }

        /// <summary>
        /// Stores an object via SAVE_ME and returns the reply's text ReturnValue typed as object,
        /// not the saved object.
        /// </summary>
        public object SaveObject<T>(T objectToSave)
        {
            var messageToSend = new PARISMessage.PARISMessage
                                    {
                                        MessageId = Guid.NewGuid().ToString(),
                                        Command = "SAVE_ME",
                                        RequestValueType = typeof(T).AssemblyQualifiedName,
                                        RequestSingleElementType = typeof(T).AssemblyQualifiedName,
                                        IsBinary = true,
                                        ParameterBinary = Utility.SerializeObjectBinary(objectToSave)
                                    };

            if (UseEncryption)
            {
                messageToSend.EncryptMe();
            }

            //// send message
            var resultMessage = SendDataBinary(Utility.SerializeObjectBinary(messageToSend));
            var retMessage = Utility.DeserializeObjectFromBinary<PARISMessage.PARISMessage>(resultMessage);

            if (retMessage.IsEncrypted)
            {
                retMessage.DecryptMe();
            }

            return retMessage.ReturnValue;
        }

        /// <summary>
        /// Same request shape as SaveObject under SAVE_ME2, but the result is read from
        /// ReturnValueBinary and deserialized as T, so the caller gets an object instance back from
        /// the server.
        /// </summary>
        public T SaveObject2<T>(T objectToSave)
        {
            var messageToSend = new PARISMessage.PARISMessage
                                    {
                                        MessageId = Guid.NewGuid().ToString(),
                                        Command = "SAVE_ME2",
                                        RequestValueType = typeof(T).AssemblyQualifiedName,
                                        RequestSingleElementType = typeof(T).AssemblyQualifiedName,
                                        IsBinary = true,
                                        ParameterBinary = Utility.SerializeObjectBinary(objectToSave)
                                    };

            if (UseEncryption)
            {
                messageToSend.EncryptMe();
            }

            var resultMessage = SendDataBinary(Utility.SerializeObjectBinary(messageToSend));
            var retMessage = Utility.DeserializeObjectFromBinary<PARISMessage.PARISMessage>(resultMessage);

            if (retMessage.IsEncrypted)
            {
                retMessage.DecryptMe();
            }

            return Utility.DeserializeObjectFromBinary<T>(retMessage.ReturnValueBinary);
        }

        /// <summary>
        /// Identical to SaveObject2 apart from the SAVE_ME3 command name; any difference in effect
        /// lies on the receiving side.
        /// </summary>
        public T SaveObject3<T>(T objectToSave)
        {
            var messageToSend = new PARISMessage.PARISMessage
            {
                MessageId = Guid.NewGuid().ToString(),
                Command = "SAVE_ME3",
                RequestValueType = typeof(T).AssemblyQualifiedName,
                RequestSingleElementType = typeof(T).AssemblyQualifiedName,
                IsBinary = true,
                ParameterBinary = Utility.SerializeObjectBinary(objectToSave)
            };

            if (UseEncryption)
            {
                messageToSend.EncryptMe();
            }

            var resultMessage = SendDataBinary(Utility.SerializeObjectBinary(messageToSend));
            var retMessage = Utility.DeserializeObjectFromBinary<PARISMessage.PARISMessage>(resultMessage);

            if (retMessage.IsEncrypted)
            {
                retMessage.DecryptMe();
            }

            return Utility.DeserializeObjectFromBinary<T>(retMessage.ReturnValueBinary);
        }

        /// <summary>
        /// Sends two things in one message under CHECK_OBJECT_STATE2: the dictionary,
        /// binary-serialized in ParameterBinary, and the filter expression, serialized by
        /// Serialize.Linq into SerialzedNHQuery. The reply's ReturnValueBinary is deserialized as
        /// List&lt;T&gt;, with T limited to IEntityBase.
        /// </summary>
        public List<T> CheckObjectVersions<T>(Dictionary<object, string> listToCheck, Expression<Func<T, bool>> criteria) where T:IEntityBase
        {
            var exprSerializer = new ExpressionSerializer(new Serialize.Linq.Serializers.BinarySerializer());

            byte[] criterionSerial = exprSerializer.SerializeBinary(criteria);

            var messageToSend = new PARISMessage.PARISMessage
            {
                MessageId = Guid.NewGuid().ToString(),
                Command = "CHECK_OBJECT_STATE2",
                RequestValueType = typeof(T).AssemblyQualifiedName,
                RequestSingleElementType = typeof(T).AssemblyQualifiedName,
                IsBinary = true,
                ParameterBinary = Utility.SerializeObjectBinary(listToCheck),
                SerialzedNHQuery = criterionSerial
            };

            if (UseEncryption)
            {
                messageToSend.EncryptMe();
            }

            var resultMessage = SendDataBinary(Utility.SerializeObjectBinary(messageToSend));
            var retMessage = Utility.DeserializeObjectFromBinary<PARISMessage.PARISMessage>(resultMessage);

            if (retMessage.IsEncrypted)
            {
                retMessage.DecryptMe();
            }

            return Utility.DeserializeObjectFromBinary<List<T>>(retMessage.ReturnValueBinary);
        }

        /// <summary>
        /// Shared path of the two ExecuteCommand overloads. Unlike the typed methods it uses
        /// Utility's text serializer, turns the text into UTF-8 bytes for the binary transport and
        /// decodes the answer as UTF-8 text before deserializing it. Request and element type names
        /// are always string, and the whole decrypted reply is returned so each overload can pick
        /// ReturnValue or ReturnValueBinary.
        /// </summary>
        private PARISMessage.PARISMessage ExecuteCommandBase(string Command, string Parameter1, byte[] Parameter2 = null )
        {
            var messageToSend = new PARISMessage.PARISMessage
            {
                MessageId = Guid.NewGuid().ToString(),
                Command = Command,
                RequestValueType = typeof(string).AssemblyQualifiedName,
                RequestSingleElementType = typeof(string).AssemblyQualifiedName,
                ParameterBinary = Parameter2,
                ParameterString = Parameter1,
                SerialzedNHQuery = null,
                IsBinary = false
            };

            if (UseEncryption)
            {
                messageToSend.EncryptMe();
            }

            // If SendDataBinary returns null, Encoding.UTF8.GetString throws
            // ArgumentNullException, and nothing in this method catches it.
            var resultMessage = Encoding.UTF8.GetString(SendDataBinary(Encoding.UTF8.GetBytes(Utility.SerializeObject(messageToSend))));
            var retMessage = Utility.DeserializeObject<PARISMessage.PARISMessage>(resultMessage);

            if (retMessage.IsEncrypted)
            {
                retMessage.DecryptMe();
            }

            return retMessage;
        }

        /// <summary>
        /// Sends the command in the text format used by ExecuteCommandBase but with T's type names,
        /// then reads ReturnValueBinary as a binary-serialized List&lt;T&gt;, so the reply combines
        /// a text envelope with a binary payload.
        /// </summary>
        public IList<T> ExecuteCommandTyped<T>(string Command, string Parameter)
        {
            var messageToSend = new PARISMessage.PARISMessage
            {
                MessageId = Guid.NewGuid().ToString(),
                Command = Command,
                RequestValueType = typeof(T).AssemblyQualifiedName,
                RequestSingleElementType = typeof(T).AssemblyQualifiedName,
                ParameterBinary = null,
                ParameterString = Parameter,
                SerialzedNHQuery = null,
                IsBinary = false
            };

            if (UseEncryption)
            {
                messageToSend.EncryptMe();
            }

            var resultMessage = Encoding.UTF8.GetString(SendDataBinary(Encoding.UTF8.GetBytes(Utility.SerializeObject(messageToSend))));
            var retMessage = Utility.DeserializeObject<PARISMessage.PARISMessage>(resultMessage);

            if (retMessage.IsEncrypted)
            {
                retMessage.DecryptMe();
            }

            return Utility.DeserializeObjectFromBinary<List<T>>(retMessage.ReturnValueBinary);
        }

        /// <summary>
        /// Reaches ExecuteCommandTyped when the element type is known only at run time: reflection
        /// builds ExecuteCommandTyped&lt;returnType&gt; and invokes it with Command and Parameter.
        /// GetMethod by name works only while one public method has that name, and exceptions
        /// thrown inside arrive wrapped in TargetInvocationException. The list comes back typed as
        /// object.
        /// </summary>
        public object ExecuteCommandTyped2(Type returnType, string Command, string Parameter)
        {
            return typeof(PARISClient).GetMethod("ExecuteCommandTyped").MakeGenericMethod(new [] { returnType }).Invoke(this, new string[] { Command, Parameter });
        }

        /// <summary>
        /// Returns the text result. A call with only two arguments does not bind here, since C#
        /// prefers the overload below that needs no default value, so this one is reached only when
        /// Parameter2 is passed, even as null.
        /// </summary>
        public string ExecuteCommand(string Command, string Parameter1, byte[] Parameter2 = null)
        {
            return ExecuteCommandBase(Command , Parameter1, Parameter2).ReturnValue;
        }

        /// <summary>
        /// Two-argument form; returns the binary result of the same request.
        /// </summary>
        public byte[] ExecuteCommand(string Command, string Parameter1)
        {
            return ExecuteCommandBase(Command, Parameter1, null).ReturnValueBinary;
        }

        #region RemoteCommunicationInterface

        /// <summary>
        /// Text counterpart of SendDataBinary with the same framing: a 4-byte length in
        /// BitConverter's machine byte order, then the UTF-8 payload. A connect error, socket error
        /// or timeout, early close, or unconnected socket each make it return the string "ERROR"
        /// instead of throwing.
        /// </summary>
        public string SendData(string messageToSend)
        {
            int sizeofint = sizeof(int);

            int messageLength = 0;

            byte[] recbuffer = new byte[1024];

            byte[] intBytes = new byte[sizeofint];

            byte[] msgToSend;

            // Sized by UTF-8 byte count, not character count, e.g. "é" is one char but two bytes,
            // giving a 6-byte frame.
            msgToSend = new byte[sizeofint + Encoding.UTF8.GetByteCount(messageToSend)];

            // encode string

            var messageBytes = Encoding.UTF8.GetBytes(messageToSend);


            // Length header first, payload copied after it at offset 4.
            System.Buffer.BlockCopy(BitConverter.GetBytes(messageBytes.Length), 0, msgToSend, 0, sizeofint);
            System.Buffer.BlockCopy(messageBytes, 0, msgToSend, sizeofint, messageBytes.Length);

            var messageReceived = new System.IO.MemoryStream();

            using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                InitSocket(socket);

                try
                {
                    // Returning here still disposes the socket through the using block.
                    socket.Connect(_endPoint);

                }
                catch (SocketException)
                {
                    return "ERROR";
                }

                int bytes = 0;

                int totalbytes = 0;

                if (socket.Connected)
                {
                    try
                    {
                       
                        socket.Send(msgToSend, msgToSend.Length, SocketFlags.None);

                        // Loops until header plus declared length have arrived, e.g. a 5000-byte
                        // answer needs 5004 bytes, at least five reads of up to 1024 bytes.
                        do
                        {
                            bytes = socket.Receive(recbuffer, recbuffer.Length, SocketFlags.None);
                            if (bytes == 0)     // the server closed the connection before the whole answer came
                                return "ERROR";
                            totalbytes += bytes;

                            // Nothing is stored until the running total reaches four bytes; the
                            // chunk that gets there supplies the length from its own first four
                            // bytes and contributes only the bytes after them.
                            if (totalbytes >= sizeofint)
                            {

                                if (messageLength == 0)
                                {
                                    Buffer.BlockCopy(recbuffer, 0, intBytes, 0, sizeofint);
                                    messageLength = BitConverter.ToInt32(intBytes, 0);
                                    messageReceived.Write(recbuffer, sizeofint, bytes - sizeofint);

                                }
                                else
                                {
                                    messageReceived.Write(recbuffer, 0, bytes);
                                }
                            }
                        }
                        while (totalbytes < (messageLength + sizeofint));

                        // Each call ends its connection here and opens a fresh one next time.
                        socket.Disconnect(false);

                        return Encoding.UTF8.GetString(messageReceived.ToArray());
                    }
                    catch (SocketException)
                    {
                        return "ERROR";
                    }

                }
                else
                {
                    socket.Close();
                    return "ERROR";
                }
            }
        }

        /// <summary>
        /// Sends one length-prefixed binary request and returns the reply payload without its
        /// header, or null on connect failure, socket error or receive timeout, early close by the
        /// server, or an unconnected socket.
        /// </summary>
        public byte[] SendDataBinary(byte[] messageToSend)
        {
            int sizeofint = sizeof(int);

            int messageLength = 0;

            byte[] recbuffer = new byte[1024];

            // Outgoing frame is 4 length bytes followed by the payload, e.g. a 10-byte message
            // becomes 14 bytes starting with the length 10.
            byte[] msgToSend = new byte[sizeofint + messageToSend.Length];

            byte[] recData = null;

            // 4096-byte staging area that holds received bytes until the 4-byte header is known
            // and the full-size buffer can be allocated.
            byte[] dataTempAll = new byte[4 * recbuffer.Length];

            System.Buffer.BlockCopy(BitConverter.GetBytes(messageToSend.Length), 0, msgToSend, 0, sizeofint);
            System.Buffer.BlockCopy(messageToSend, 0, msgToSend, sizeofint, messageToSend.Length);

            using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                InitSocket(socket);

                try
                {
                    socket.Connect(_endPoint);

                }
                catch (SocketException)
                {
                    return null;
                }

                int nBytes = 0;

                int totNBytesReceived = 0;

                if (socket.Connected)
                {
                    try
                    {

                        socket.Send(msgToSend, msgToSend.Length, SocketFlags.None);

                        do
                        {
                            nBytes = socket.Receive(recbuffer, recbuffer.Length, SocketFlags.None);
                            if (nBytes == 0)    // the server closed the connection before the whole answer came
                                return null;

                            totNBytesReceived += nBytes;

                            // Each chunk is placed at the offset equal to the bytes received
                            // before it; until recData exists it goes into dataTempAll, afterwards
                            // straight into recData.
                            System.Buffer.BlockCopy(recbuffer, 
                                                    0,
                                                    recData == null ? dataTempAll : recData,
                                                    totNBytesReceived - nBytes,
                                                    nBytes);

                            if (totNBytesReceived >= sizeofint)
                            { 
                                // Runs once: reads the length from the first four staged bytes,
                                // sizes recData to header plus payload and copies everything
                                // staged so far. E.g. a first read of 1024 bytes whose header says
                                // 3000 creates a 3004-byte recData, copies those 1024 bytes, and
                                // later reads fill offsets 1024 to 3003.
                                if (messageLength == 0)
                                {
                                    var dataLen = dataTempAll.Take(sizeofint).ToArray();

                                    messageLength = BitConverter.ToInt32(dataLen, 0);

                                    recData = new byte[messageLength + sizeofint];
                                  
                                    System.Buffer.BlockCopy(dataTempAll, 
                                                            0,
                                                            recData,
                                                            0,
                                                            totNBytesReceived);
                                }
                            }
                        }
                        while (totNBytesReceived < (messageLength + sizeofint));

                        socket.Disconnect(false);

                        // Drops the 4-byte header so the caller gets only the payload.
                        return recData.Skip(sizeofint).ToArray();
                    }
                    catch (SocketException)
                    {
                        return null;
                    }

                }
                else
                {
                    socket.Close();
                    return null;
                }
            }
        }

        /// <summary>
        /// Applied to each new socket before Connect: blocking mode with a receive timeout of
        /// _timeOut milliseconds, so a silent server makes Receive throw a SocketException, which
        /// the send methods turn into null or "ERROR".
        /// </summary>
        private void InitSocket(Socket socket)
        {
            socket.Blocking = true;

            socket.ReceiveTimeout = _timeOut;

            socket.UseOnlyOverlappedIO = true;
        }
        #endregion

    }
}
