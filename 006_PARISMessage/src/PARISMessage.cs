/*
 * A serializable request/response envelope: a command with string or binary parameters, an
 * optionally serialized NHibernate query, and a string or binary return value. EncryptMe and
 * DecryptMe transform only the two binary payloads and flip IsEncrypted. ParameterString,
 * ReturnValue and the query bytes are left as they are.
 */
using System;
using PARISMessage.Encryption;
using NHibernate;
using NHibernate.Criterion;

namespace PARISMessage
{
    [Serializable]
    public class PARISMessage

    {
        public string Command;
        public byte[] ParameterBinary;
        public byte[] SerialzedNHQuery;
        public string ParameterString;


        
        public string MessageId;


        public string ReturnValue;


        public string ReturnValueType;
        public string RequestValueType;
        public string RequestSingleElementType;


        public byte[] ReturnValueBinary;

        public bool IsBinary;

        public bool IsEncrypted;

        public QueryOver GetCriteria()
        {

            if (SerialzedNHQuery == null) return null;

            // The bytes go through Utility's binder-checked deserializer. Any failure, or a result
            // that is not a QueryOver, yields null.
            return Utility.DeserializeObjectFromBinary(SerialzedNHQuery) as QueryOver;
  
        }

        public void EncryptMe()
        {
            // BCEngine returns null for null, so an absent payload stays absent after encryption.
            ParameterBinary = BCEngine.Encrypt(ParameterBinary);
            ReturnValueBinary = BCEngine.Encrypt(ReturnValueBinary);

            IsEncrypted = true;
        }


        public void DecryptMe()
        {
            ParameterBinary = BCEngine.Decrypt(ParameterBinary);
            ReturnValueBinary = BCEngine.Decrypt(ReturnValueBinary);

            IsEncrypted = false;
        }

    }
}
