/*
 * Serialization helpers for messages. Binary formatter round trips are checked on the reading side
 * by a type-filtering binder, and there are XML round trips as well. DetachedCriteria is wrapped
 * as binary inside XML so a query can travel as a string. Each converter catches all exceptions
 * and returns null or default instead of throwing, so callers must treat null as failure. The
 * class also flattens query result lists into pipe-separated text and computes change signatures
 * by walking entity graphs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;
using NHibernate.Criterion;
using System.Collections;

namespace PARISMessage
{
    public class Utility
    {

        /// <summary>
        /// Null input, truncated bytes or a type the binder rejects all give null rather than an
        /// exception.
        /// </summary>
        public static object DeserializeObjectFromBinary(byte[] toDeserialize)
        {
            try
            {
                // The binder is attached before Deserialize, so every type named in the stream is
                // checked before an instance of it is built.
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter() { Binder = new MessageTypesBinder() };


                //convert the byte array back to a memory stream which can then be deserialized…
                MemoryStream ms = new MemoryStream(toDeserialize);
                return formatter.Deserialize(ms);
            }
            catch { return null; }
        }


        /// <summary>
        /// The cast sits inside the try, so a wrong type also returns default(T): null for
        /// reference types, zero for value types.
        /// </summary>
        public static T DeserializeObjectFromBinary<T>( byte[] toDeserialize)
        {
            try
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter() { Binder = new MessageTypesBinder() };


                //convert the byte array back to a memory stream which can then be deserialized…
                MemoryStream ms = new MemoryStream(toDeserialize);
                return (T)formatter.Deserialize(ms);
            }
            catch { return default(T) ; }
        }

        /// <summary>
        /// Writing uses no binder. A non-serializable object anywhere in the graph makes the whole
        /// call return null.
        /// </summary>
        public static byte[] SerializeObjectBinary(Object toSerialize)
        {
            try
            {

                MemoryStream ms = new MemoryStream();
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                formatter.Serialize(ms, toSerialize);
                return ms.ToArray();
            }
            catch { return null; }
        }

        /// <summary>
        /// Malformed XML, or a root element that does not match T, gives default(T).
        /// </summary>
        public static T DeserializeObject<T>(string toDeserialize)
        {
            try
            {
                var serializer = new XmlSerializer(typeof(T));
                var reader = new StringReader(toDeserialize);


                return (T)serializer.Deserialize(reader);
            }
            catch
            {
                return default(T);
            }
        }

        public static string SerializeObject<T>(T toSerialize)
        {
            try
            {
                // Fails, and so returns null, when T lacks a public parameterless constructor.
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                StringWriter textWriter = new StringWriter();

                xmlSerializer.Serialize(textWriter, toSerialize);

                return textWriter.ToString();
            }
            catch
            {
                return null;
            }
        }

        public static string SerializeCriteria(DetachedCriteria criterion)
        {
            try
            {
                // The criteria is binary-serialized first, then XmlSerializer writes the byte
                // array as Base64 text inside a base64Binary element. If the first step yields
                // null, MemoryStream throws and the catch returns null.
                var stream = new MemoryStream(SerializeQueryToBinary(criterion));
                using (TextWriter tw = new StringWriter())
                {
                    var serializer = new XmlSerializer(typeof(byte[]));
                    serializer.Serialize(tw, stream.ToArray());

                    return tw.ToString();
                }
            }
            catch { return null; }
        }

        /// <summary>
        /// Inverse of SerializeCriteria: reads the Base64 element back to bytes and hands them to
        /// the binder-checked deserializer.
        /// </summary>
        public static DetachedCriteria DeserializeCriteria(string serializedCriterion)
        {
            try
            {
                var serializer = new XmlSerializer(typeof(byte[]));

                using (StringReader reader = new StringReader(serializedCriterion))
                {
                    return DeserializeQueryFromBinary((byte[])serializer.Deserialize(reader));
                }
            }
            catch { return null; }
        }


        public static byte[] SerializeQueryToBinary(DetachedCriteria  criterion)
        {
            try
            {
                return SerializeObjectBinary(criterion);
            }
            catch { return null; }
        }

        public static DetachedCriteria DeserializeQueryFromBinary(byte[] queryBytes)
        {

            try
            {
                // Returns null when the bytes hold anything other than a DetachedCriteria.
                return DeserializeObjectFromBinary<DetachedCriteria>(queryBytes);
            }
            catch { return null; }
        }

        /// <summary>
        /// A single non-list element returns its plain text with no separator. Otherwise each
        /// element becomes one line, and each value in it is followed by "|", with nulls written as
        /// empty. Example: [[1,null],[2,"x"]] gives "1||" and "2|x|" joined by Environment.NewLine.
        /// An empty list gives "".
        /// </summary>
        public static string GetStringFromArray(IList list)
        {
            string[] result = new string[list.Count];

            if (list.Count == 1 && !(list[0] is IList))
            {
                return list[0].ToString();
            }
            else
                for (int i = 0; i < list.Count; i++)
                {
                    // Scalars are wrapped as one-element rows so they share the row formatting. A
                    // string is not an IList, so it is not split into characters.
                    IList row = list[i] as IList ?? new[] { list[i] };
                    string row_result = "";

                    foreach (var el in row)
                    {
                        row_result += ( el == null ? "" : el.ToString())+"|";
                    }

                    result[i] = row_result;
                }

            return String.Join(Environment.NewLine, result);

        }

        /// <summary>
        /// This function takes an entity and calculates this entity signature based on Version 
        /// values of all internal objects that implement IEntityBase interface.
        /// </summary>
        /// <typeparam name="T">Type that must be an implementor of IEntityBase</typeparam>
        public static void GetObjectSignature<T>(T entity, ref ulong signature) where T : Model.IEntityBase
        {
            // Adds this entity's Version, then recurses into each non-null public property whose
            // type implements IEntityBase. Example: an entity with Version 3 linking one entity
            // with Version 5 adds 8. Visited entities are not tracked, so entities that refer to
            // each other recurse without end.
            signature += entity.Version;
            // A property declared as IEntityBase itself is skipped, because GetInterfaces does not
            // list the type itself. Collection properties are followed only if their type
            // implements IEntityBase.
            var assignables = from x in entity.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                              where x.PropertyType.GetInterfaces().Contains(typeof(Model.IEntityBase)) && x.GetValue(entity, null) != null
                              select x;

            foreach (var property in assignables) { GetObjectSignature( (Model.IEntityBase) property.GetValue(entity, null), ref signature); }
        }

        public static void GetObjectStringSignature<T>(T entity, ref string signature) where T : Model.IEntityBase
        {
            // Appends RowVersion as uppercase hex without dashes, so bytes 00 00 07 D1 become
            // "000007D1". The walk matches GetObjectSignature, giving a depth-first concatenation,
            // and a null RowVersion throws.
            signature += BitConverter.ToString(entity.RowVersion).Replace("-","");
            var assignables = from x in entity.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                              where x.PropertyType.GetInterfaces().Contains(typeof(Model.IEntityBase)) && x.GetValue(entity, null) != null
                              select x;

            foreach (var property in assignables) { GetObjectStringSignature( (Model.IEntityBase) property.GetValue(entity, null), ref signature); }
        }


        /// <summary>
        /// Same steps as SerializeObjectBinary.
        /// </summary>
        public static byte[] SerializeObjectBinary2(Object toSerialize)
        {
            try
            {
               
                MemoryStream ms = new MemoryStream();
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                formatter.Serialize(ms, toSerialize);
                return ms.ToArray();
            }
            catch { return null; }
        }

        /// <summary>
        /// Lets the binary formatter build only the types that messages carry: this library's messages and entities,
        /// NHibernate's queries and collections, and the framework's plain values and collections (no delegates).
        /// </summary>
        class MessageTypesBinder : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// Type.GetType returns null for a name it cannot resolve, and that case is refused
            /// too. The SerializationException aborts Deserialize, which the methods above turn
            /// into null or default.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                var type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsMessageType(type))
                    throw new System.Runtime.Serialization.SerializationException("Type not allowed in a message: " + typeName);
                return type;
            }

            static bool IsMessageType(Type type)
            {
                // Arrays are judged by their element type, and generic types by each type argument
                // as well as their own assembly or namespace. For example, List<DetachedCriteria>
                // passes, but a List of a System.IO type fails.
                if (type.IsArray)
                    return IsMessageType(type.GetElementType());
                if (type.IsGenericType && !type.GetGenericArguments().All(IsMessageType))
                    return false;
                // Accepts any type from this library's assembly or from the assembly that defines
                // DetachedCriteria.
                if (type.Assembly == typeof(Utility).Assembly || type.Assembly == typeof(DetachedCriteria).Assembly)
                    return true;
                // Other types pass only from these three core namespaces, and never when their
                // full name starts with System.DelegateSerializationHolder, the type the formatter
                // writes for a delegate.
                return (type.Namespace == "System" || type.Namespace == "System.Collections" || type.Namespace == "System.Collections.Generic")
                    && !type.FullName.StartsWith("System.DelegateSerializationHolder");
            }
        }
    }
}
