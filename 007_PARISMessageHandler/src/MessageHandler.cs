/*
 * Takes a request message as bytes, decodes it as XML or binary, runs one named command against
 * the database, registry or file system, and returns a reply in the same format. HandleMessage
 * picks the format from the first bytes, deserializes the request, decrypts it when flagged, and
 * dispatches on Command in ExecuteCommand; then it encrypts and serializes the reply. Each
 * database call opens its own short NHibernate session from NHibernateSession. That class builds
 * one shared session factory on first use from its static ConnectionString and UseMySql fields, so
 * both must be set before the first session opens. File commands pass every path through
 * InFolders, which throws when the path lies outside the archive folders stored in the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using PARISMessage;
using PARISMessage.Model;
using NLog;
using NHibernate;
using NHibernate.Linq;
using NHibernate.Criterion;
using NHibernate.Persister.Entity;
using System.Xml.Serialization;
using Serialize.Linq.Serializers;
using System.Reflection;
using System.Linq.Expressions;
using Microsoft.Win32;

namespace PARISMessageHandler
{
    /// <summary>
    /// Stateless request processor: apart from static fields, every call works only on its
    /// arguments and on sessions it opens and disposes itself.
    /// </summary>
    public class MessageHandler : IPARISMessageHandler
    {
        /// <summary>
        /// Shared by GetData and FilterBy for trace and error output.
        /// </summary>
        private static Logger logger = LogManager.GetLogger("message");

        // Time before and after study time that are taken for getting prior studies
        public static int DaysBackStudyDate = 14;

        public MessageHandler()
        {
        }

        /// <summary>
        /// Main Processing
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public byte[] HandleMessage(byte[] message)
        {
            // The format is decided before the try, so even a request that fails to deserialize
            // gets its error reply back in the format the caller sent.
            bool binary = IsMessageBinary(message);
            PARISMessage.PARISMessage messageObject;
            try
            {
                messageObject = (binary == true ? Utility.DeserializeObjectFromBinary<PARISMessage.PARISMessage>(message) : Utility.DeserializeObject<PARISMessage.PARISMessage>(System.Text.Encoding.UTF8.GetString(message)));
                // Recorded on the request because GET_TABLE chooses between its text and binary
                // paths by this flag.
                messageObject.IsBinary = binary;
                // Saved before DecryptMe, so the reply is encrypted exactly when the request
                // arrived encrypted; EncryptMe is then called on the new reply object, not on the
                // request.
                var encrypted = messageObject.IsEncrypted;

                if (encrypted)
                    messageObject.DecryptMe();

                // ExecuteCommand returns a new object with a freshly generated MessageId, not the
                // request's.
                messageObject = ExecuteCommand(messageObject);

                if (encrypted)
                    messageObject.EncryptMe();
            }
            catch (Exception ex)
            { 
                // Any exception not handled inside a command lands here, including
                // deserialization, decryption and registry failures. The reply then carries only a
                // new MessageId and "ERROR - " plus the message, and it is never encrypted.
                messageObject = new PARISMessage.PARISMessage() {MessageId = Guid.NewGuid().ToString()};
                messageObject.ReturnValue = "ERROR - " + ex.Message;
            }
            // The reply is serialized in the same format the request was detected in.
            if (!binary)
                return Encoding.UTF8.GetBytes(PARISMessage.Utility.SerializeObject<PARISMessage.PARISMessage>(messageObject));
            else
                return PARISMessage.Utility.SerializeObjectBinary(messageObject);
        }
        
        /// <summary>
        /// Xml Message Deserialization
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public PARISMessage.PARISMessage GetMessage(byte[] message)
        {
            // Accepts XML only and skips the format detection and decryption done by
            // HandleMessage; the as cast yields null when the root element deserializes to another
            // type.
            XmlSerializer xml = new XmlSerializer(typeof(PARISMessage.PARISMessage));
            return xml.Deserialize(new MemoryStream(message)) as PARISMessage.PARISMessage;
        }

        /// <summary>
        /// Determine if message is binary or presented in text (XML at the moment of writing) format.
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private bool IsMessageBinary(byte[] message)
        {
            // Up to five bytes are decoded, and only an exact "<?xml" prefix counts as text.
            // Example: a message starting with a three-byte UTF-8 byte-order mark decodes to the
            // mark plus "<?", so it is treated as binary; so are XML without a declaration and an
            // empty array.
            var first = message.Take(5).ToArray();

            if(!Encoding.UTF8.GetString(first).Contains("<?xml"))
                return true;
            else
                return false;
        }

        private PARISMessage.PARISMessage ExecuteCommand(PARISMessage.PARISMessage message)
        {
            // A Command that matches no case returns this object with only its MessageId set.
            PARISMessage.PARISMessage result = new PARISMessage.PARISMessage() { MessageId = Guid.NewGuid().ToString() };
            switch (message.Command)
            {
                case "GET_COMMON_SETTING":
                    // ParameterString names the value under a fixed HKLM key; a missing key or
                    // value makes the next lines throw NullReferenceException, which HandleMessage
                    // turns into an "ERROR - " reply.
                    var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\DALTATO\Medistore\PARISServer\01");
                    var value = key.GetValue(message.ParameterString);
                    result.ReturnValue = value.ToString();
                    break;
                case "GET_TABLE_FILTERED":
                    try
                    {
                        // The predicate arrives as a binary-serialized LINQ expression. Because
                        // the entity type is known only at runtime from RequestSingleElementType,
                        // FilterBy<T> is closed over that type by reflection, and the expression
                        // must be an Expression<Func<T,bool>> for that same T or Invoke throws.
                        ExpressionSerializer ser = new ExpressionSerializer(new BinarySerializer());
                        Type tp = ResolveType(message.RequestSingleElementType);
                        MethodInfo method = typeof(MessageHandler).GetMethod("FilterBy");
                        MethodInfo generic = method.MakeGenericMethod(tp);
                        System.Linq.Expressions.Expression exp = ser.DeserializeBinary(message.SerialzedNHQuery);
                        object data = generic.Invoke(this, new object[] { exp });
                        var serializedData = Utility.SerializeObjectBinary(data);
                        result.ReturnValueBinary = serializedData;
                        result.ReturnValue = "OK";
                    }
                    catch (SystemException ex)
                    {
                        result.ReturnValue = "GET_TABLE_FILTERED - " + ex.Message;
                    }
                    break;
                case "GET_OBJECT":
                    try
                    {
                        // RequestValueType is the entity class and RequestSingleElementType the id
                        // type; ParameterString is converted to the id type, e.g. "42" with
                        // System.Int32 becomes the boxed integer 42.
                        Type classType = ResolveType(message.RequestValueType);
                        Type idType = ResolveType(message.RequestSingleElementType);

                        var dataObj = GetObjectById(classType, Convert.ChangeType(message.ParameterString, idType));
                        var serializedData = Utility.SerializeObjectBinary(dataObj);
                        result.ReturnValueBinary = serializedData;
                        result.ReturnValue = "OK";
                    }
                    catch (SystemException ex)
                    {
                        result.ReturnValue = "GET_TABLE - " + ex.Message;
                    }
                    break;
                case "GET_TABLE":
                    // The text path has no local try, so its failures surface as HandleMessage's
                    // "ERROR - " reply. RequestValueType names the collection type to serialize as
                    // XML, while RequestSingleElementType names the entity type GetData<T> queries
                    // with the client's criteria.
                    if (!message.IsBinary)
                    {
                        Type tp = ResolveType(message.RequestValueType);
                        Type ctp = ResolveType(message.RequestSingleElementType);
                        MethodInfo serialize = typeof(Utility).GetMethod("SerializeObject");
                        MethodInfo serializeGeneric = serialize.MakeGenericMethod(tp);
                        MethodInfo m = typeof(MessageHandler).GetMethod("GetData");
                        MethodInfo generic = m.MakeGenericMethod(ctp);
                        object data = generic.Invoke(this, new object[] { message.GetCriteria() });
                        object retValue = serializeGeneric.Invoke(this, new object[] { data });
                        result.ReturnValue = retValue.ToString();
                    }
                    else
                    {
                        // The binary path needs only the entity type, because binary serialization
                        // works on the runtime list object.
                        try
                        {
                            Type classType = ResolveType(message.RequestSingleElementType);
                            MethodInfo m = typeof(MessageHandler).GetMethod("GetData");
                            MethodInfo generic = m.MakeGenericMethod(classType);
                            object data = generic.Invoke(this, new object[] { message.GetCriteria() });
                            var serializedData = Utility.SerializeObjectBinary(data);
                            result.ReturnValueBinary = serializedData;
                            result.ReturnValue = "OK";
                        }
                        catch (SystemException ex)
                        {
                            result.ReturnValue = "GET_TABLE - " + ex.Message;
                        }
                    }
                    break;
                case "GET_FILE":
                    // InFolders runs inside the if condition, outside the try, so a path outside
                    // the archive folders throws UnauthorizedAccessException up to HandleMessage
                    // and yields "ERROR - ... is outside the server's folders."
                    if (File.Exists(InFolders(message.ParameterString, ArchiveFolders())))
                    {
                        try
                        {
                            // InFolders returns its input unchanged, so the file read is the same
                            // path that was checked.
                            byte[] fileBytes = File.ReadAllBytes(message.ParameterString);
                            result.ReturnValueBinary = fileBytes;
                            result.ReturnValue = "OK";
                        }
                        catch (SystemException ex)
                        {
                            result.ReturnValue = ex.Message;
                        }
                    }
                    else
                        result.ReturnValue = "File not found inthe location specified.";                       
                    break;
                case "PUT_FILE":
                    // PUT_FILE needs the file content in ParameterBinary; ParameterString holds
                    // the target paths.
                    if (message.ParameterBinary == null)
                    {
                        result.ReturnValue = "Missing binary parameter or local directory not found";
                        break;
                    }
                    try
                    {
                        // Several targets are separated by ';' with empty entries dropped, e.g.
                        // "a;;b" gives two targets. A target whose directory does not exist is
                        // skipped silently and the reply is still "OK". A target outside the
                        // folders throws, which stops the loop, keeps the files already written
                        // and reports the exception message.
                        var pathNames = message.ParameterString.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        var archiveFolders = ArchiveFolders();
                        Array.ForEach(pathNames, delegate(string x) { if (Directory.Exists(Path.GetDirectoryName(InFolders(x, archiveFolders)))) File.WriteAllBytes(x, message.ParameterBinary); });
                        result.ReturnValue = "OK";
                    }
                    catch (SystemException ex)
                    {
                        result.ReturnValue = ex.Message;
                    }
                    break;
                case "SAVE_ME2":
                    // Saves the entity's versioned children first, then the entity itself.
                    // ReturnValueBinary holds the refreshed entity, or null when any save failed,
                    // and ReturnValue is "0" either way.
                    var entity = Utility.DeserializeObjectFromBinary<IEntityBase>(message.ParameterBinary);
                    object res =  SaveDataRecursive(entity);
                    result.ReturnValueBinary = Utility.SerializeObjectBinary(res);
                    result.ReturnValue = "0";
                    
                    break;
                case "SAVE_ME3":
                    // Same reply shape as SAVE_ME2 but saves only the given object, without
                    // walking its children.
                    result.ReturnValueBinary = Utility.SerializeObjectBinary(SaveData2(Utility.DeserializeObjectFromBinary(message.ParameterBinary)));
                    result.ReturnValue = "0";
                    break;
                case "UPDATEPATID":
                    // ParameterString is "PATID|PATID1", e.g. "17|ABC" sets PATID1 to 'ABC' on the
                    // row with PATID 17. The reply is "OK" only when exactly one row changed;
                    // fewer than two parts or a non-numeric first part throws to HandleMessage.
                    var patIds = message.ParameterString.Split('|');
                    using (var session = NHibernateSession.OpenSession())
                        result.ReturnValue = session.CreateQuery("update TblPatienten set PATID1 = :patId1 where PATID = :patId").SetString("patId1", patIds[1]).SetInt32("patId", Convert.ToInt32(patIds[0])).ExecuteUpdate() == 1 ? "OK" : "ERROR";
                    break;
                case "SAVE_ME":
                    // The reply is the saved identifier as text, or "0" when the commit failed.
                    result.ReturnValue = SaveData(Utility.DeserializeObjectFromBinary(message.ParameterBinary)).ToString();
                    break;
                case "DELETE_ME":
                    result.ReturnValue = DeleteData(Utility.DeserializeObjectFromBinary(message.ParameterBinary));
                    break;
                case "SQL":
                    // ParameterString is executed as native SQL; rows are flattened to text here,
                    // whereas SQL_STAT below returns the raw list in binary and leaves ReturnValue
                    // unset.
                    result.ReturnValue = Utility.GetStringFromArray(this.GetDataSQL(message.ParameterString));
                    break;
                case "SQL_STAT":
                    result.ReturnValueBinary = Utility.SerializeObjectBinary(this.GetDataSQL(message.ParameterString));
                    break;
                case "TICKET":
                    try
                    {
                        // The file name is appended to the outgoing ticket folder and must still
                        // resolve inside it; a name that climbs out, such as "..\x", throws
                        // UnauthorizedAccessException and its message becomes the reply.
                        File.WriteAllBytes(InFolders(TicketHandler.TicketOutGoingPath + @"\" + message.ParameterString, new[] { TicketHandler.TicketOutGoingPath }), message.ParameterBinary);
                        result.ReturnValue = "OK";
                    }
                    catch (SystemException ex)
                    {
                        result.ReturnValue = ex.Message;
                    }
                    break;
                case "COPY_FILE":
                    // ParameterString is "source>target"; both must lie in the archive folders and
                    // an existing target is overwritten. On success ReturnValue stays unset, and
                    // it holds the exception message on failure.
                    var pars = message.ParameterString.Split(new char[] { '>' });
                    if (pars.Length == 2)
                    {
                        try
                        {
                            var archiveFolders = ArchiveFolders();
                            File.Copy(InFolders(pars[0], archiveFolders), InFolders(pars[1], archiveFolders), true);
                        }
                        catch (SystemException ex)
                        {
                            result.ReturnValue = ex.Message;
                        }
                    }
                    else
                        result.ReturnValue = "There must be two filenames explicitly specified.";
                    break;
                case "CHECK_CACHE":
                    // ParameterString is "cacheDir>imageUid"; the reply is "OK" when some study
                    // folder directly under cacheDir holds a file named imageUid.
                    var cPars = message.ParameterString.Split(new char[] { '>' });
                    if (cPars.Length == 2)
                    {
                        result.ReturnValue = IsImageCached(cPars[0], cPars[1]) ? "OK" : "NOT";
                    }
                    else
                        result.ReturnValue = "Wrong number of parameters";
                    break;
                case "CHECK_OBJECT_STATE":
                    // Maps entity id to the client's deep signature. The as cast succeeds only for
                    // exactly Dictionary<object,string>, so a dictionary with other type arguments
                    // gets the error text.
                    var dict = Utility.DeserializeObjectFromBinary(message.ParameterBinary) as Dictionary<object, string>;
                    if (dict == null)
                        result.ReturnValue = "ERROR. Parameter must be of Dictionary<int,string> type.";
                    else
                    {
                        var newObj = new List<IEntityBase>();
                        Type classType = ResolveType(message.RequestValueType);
                        foreach (KeyValuePair<object, string> pair in dict)
                        {
                            // Entities whose current signature differs are returned; ids no longer
                            // found in the database are left out rather than reported.
                            var obj = GetObjectById(classType, pair.Key) as IEntityBase;
                            if (obj != null && obj.GetDeepSignature() != pair.Value)
                                newObj.Add(obj);
                        }
                        result.ReturnValueBinary = Utility.SerializeObjectBinary(newObj);
                        result.ReturnValue = "OK";
                    }
                    break;
                case "CHECK_OBJECT_STATE2":
                    var dict2 = Utility.DeserializeObjectFromBinary(message.ParameterBinary) as Dictionary<object, string>;
                    // The client's stored query is rerun, and the entire selection is returned as
                    // soon as anything differs. If every id matches, ReturnValueBinary stays
                    // unset, telling the client its copy is current.
                    var crit = new ExpressionSerializer(new BinarySerializer()).DeserializeBinary(message.SerialzedNHQuery);
                    if (dict2 == null || crit == null)
                        result.ReturnValue = "ERROR. Parameter must be of Dictionary<int,string> type. Or there is no query specified";
                    else
                    {
                        Type classType = ResolveType(message.RequestValueType);
                        var newSelection = (System.Collections.IList)typeof(MessageHandler).GetMethod("FilterBy").MakeGenericMethod(classType).Invoke(this, new object[] { crit });
                        // Example: the client sends 3 signatures and the query now yields 4 rows,
                        // so all 4 rows are sent without comparing signatures.
                        if (newSelection.Count != dict2.Count)  // Count didn't match - return all records
                            result.ReturnValueBinary = Utility.SerializeObjectBinary(newSelection);
                        else
                        {
                            foreach (KeyValuePair<object, string> pair in dict2)
                            {
                                var obj = GetObjectById(classType, pair.Key) as IEntityBase;
                                if (obj == null || obj.GetDeepSignature() != pair.Value)
                                {
                                    result.ReturnValueBinary = Utility.SerializeObjectBinary(newSelection);
                                    break;  // One mismatch is enough to return the entire selection
                                }
                            }
                        }
                        result.ReturnValue = "OK";
                    }
                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns the path when it lies inside one of the folders; any other path is refused.
        /// </summary>
        private static string InFolders(string path, IEnumerable<string> folders)
        {
            // The path and each folder are normalized to the platform separator and made absolute,
            // and every folder gets exactly one trailing separator. So "D:\Arch" does not admit
            // "D:\Archive2\f", and the folder path itself is not admitted. Example: folder
            // "D:\Arch", path "D:\Arch\..\Other\f" resolves to "D:\Other\f" and throws. Null or
            // empty folder entries are ignored, and the comparison ignores case.
            var fullPath = Path.GetFullPath(path.Replace('\\', Path.DirectorySeparatorChar));
            if (!folders.Any(x => !string.IsNullOrEmpty(x) && fullPath.StartsWith(Path.GetFullPath(x.Replace('\\', Path.DirectorySeparatorChar)).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase)))
                throw new UnauthorizedAccessException(path + " is outside the server's folders.");
            return path;
        }

        /// <summary>
        /// The archive folders (local and UNC) of tblArchivePathes: the only files that GET_FILE, PUT_FILE and COPY_FILE reach.
        /// </summary>
        private static string[] ArchiveFolders()
        {
            // Both columns of every row are flattened into one array, with null entries left for
            // InFolders to skip. Each call opens a session, so PUT_FILE and COPY_FILE fetch the
            // list once and reuse it for all their paths.
            using (var session = NHibernateSession.OpenSession())
                return session.QueryOver<TblArchivePathes>().List().SelectMany(x => new[] { x.ArchivePath, x.ArchiveUNC }).ToArray();
        }

        private static Type ResolveType(string assemblyQualifiedName)
        {
            // Type.GetType returns null for a name it cannot resolve; the reflection or conversion
            // that follows then throws.
            return Type.GetType(assemblyQualifiedName);
        }

        private System.Collections.IList GetDataSQL(string sql)
        {
            using (var session = NHibernateSession.OpenSession())
            {
                using (var transact = session.BeginTransaction())
                {
                    // Rows are read inside a transaction that is committed before the list is
                    // returned. Multi-column rows come back as object[] values.
                    var returned = session.CreateSQLQuery(sql).List();
                    transact.Commit();
                    return returned;
                }
            }// returned data may be accessed with statObj.Cast<TblStatBW>() when mapping is done or with standard enumeration through object[] objets in case no mapping is done
        }

        /// <summary>
        /// Client can use common criteria with parameters, or pass the ready detached NH criteria object
        /// </summary>
        /// <param name="criterion">The ready NH criteria object passed by the client side. Cannot be null if supplied by the client side.</param>
        /// <returns>List of requested objects</returns>
        public IList<T> GetData<T>(QueryOver criterion = null)
        {
            // The client's detached criteria are bound to this session and run; null is returned
            // both when no criteria were sent and when the query fails, with the failure logged.
            using (var session = NHibernateSession.OpenSession())
            {
                if (criterion != null)
                {
                    try
                    {
                        logger.Trace(criterion.RootCriteria.ToString());
                        IList<T> list = criterion.DetachedCriteria.GetExecutableCriteria(session).List<T>();
                        logger.Trace("Returned " + list.Count.ToString() + " records");
                        return list;
                    }
                    catch (Exception ex)
                    {
                        logger.Error("GETDATA - " + ex.Message);
                        return null;
                    }
                }
                else
                {
                    logger.Trace("No criteria found");
                    return null;
                }
            }
        }

        public object GetObjectById(Type clazz, object Id)
        {
            using (var session = NHibernateSession.OpenSession())
            {
                // Returns null when no row has that id; CHECK_OBJECT_STATE relies on this to skip
                // missing ids.
                return session.Get(clazz, Id);
            }
        }

        public object SaveData2(object objectToSave)
        {
            using (var session = NHibernateSession.OpenSession())
            {
                using (var transact = session.BeginTransaction())
                {
                    // For entities whose id generator is Assigned, an id of 0 means a new row, so
                    // a new id is fetched from the executor by the lower-case root table name and
                    // set before saving. Such ids must convert to int, or Convert.ToInt32 throws
                    // before the try.
                    var value = GetIdentifierValue(objectToSave, session);
                    bool idAssigned = IsTableIdentifierAssignedType(objectToSave, session);
                    if (idAssigned && Convert.ToInt32(value) == 0)
                    {
                        var tblName = GetTableName(objectToSave, session);
                        var idName = GetTableIdentifierName(objectToSave, session);
                        ISSTBWModelMethodsExecutor methExecutor = NHibernateSession.CreateExecutor(session);
                        var newId = methExecutor.GetNewID(tblName);
                        SetIdentifier(objectToSave, session, newId);
                    }

                    // SaveOrUpdate sits outside the try, so its errors go to the caller; only
                    // failures in Commit and Refresh lead to the rollback and a null result.
                    session.SaveOrUpdate(objectToSave);

                    try
                    {
                        transact.Commit();
                        // Reloads the committed row so values set by the database reach the client
                        // in the returned object.
                        session.Refresh(objectToSave);  // To refresh the node in the client network
                        return objectToSave;
                    }
                    catch
                    {
                        transact.Rollback();
                        return null;
                    }
                }
            }
        }

        public object SaveData(object objectToSave)
        {
            using (var session = NHibernateSession.OpenSession())
            {
                using (var transact = session.BeginTransaction())
                {
                    // Same id assignment as SaveData2, but the result is the identifier rather
                    // than the entity.
                    var value = GetIdentifierValue(objectToSave, session);
                    bool idAssigned = IsTableIdentifierAssignedType(objectToSave, session);
                    if (idAssigned && Convert.ToInt32(value) == 0)
                    {
                        var tblName = GetTableName(objectToSave, session);
                        var idName = GetTableIdentifierName(objectToSave, session);
                        ISSTBWModelMethodsExecutor methExecutor = NHibernateSession.CreateExecutor(session);
                        var newId = methExecutor.GetNewID(tblName);
                        SetIdentifier(objectToSave, session, newId);
                    }

                     session.SaveOrUpdate(objectToSave);

                    try
                    {
                        transact.Commit();
                        return session.GetIdentifier(objectToSave);
                    }
                    catch
                    {
                        transact.Rollback();
                        // On failure a boxed 0 is returned, which SAVE_ME sends as "0".
                        return 0;
                    }
                }
            }
        }

        public object SaveDataRecursive(IEntityBase objectToSave)
        {
            // Depth-first: every non-null child is saved before its parent, each in its own
            // session and transaction. If one child fails, the recursion stops and null is
            // returned, but children saved earlier stay committed.
            foreach (IEntityBase child in objectToSave.GetVersionedChildren())
            {
                if(child != null && SaveDataRecursive(child) == null)
                    return null;    // a child that could not be saved keeps its parent from being saved
            }
            return SaveData2(objectToSave);
        }

        public string DeleteData(object objectToDelete)
        {
            using (var session = NHibernateSession.OpenSession())
            {
                using (var transact = session.BeginTransaction())
                {
                    try
                    {
                        // Delete and commit share the try, so any failure is rolled back and
                        // reported as "ERROR" with the exception detail discarded.
                        session.Delete(objectToDelete);
                        transact.Commit();
                        return "OK";
                    }
                    catch
                    {
                        transact.Rollback();
                        return "ERROR";
                    }
                }
            }
        }

        private void SetIdentifier(object entity, ISession session, object value)
        {
            // Passing null as the entity name lets NHibernate find the persister from the object's
            // class; the helpers below use the same lookup.
            session.GetSessionImplementation().GetEntityPersister(null, entity).SetIdentifier(entity, value);
        }

        private string GetTableName(object entity, ISession session)
        {
            // The lower-cased root table name is the key SaveData and SaveData2 pass to GetNewID.
            return (session.GetSessionImplementation().GetEntityPersister(null, entity) as ILockable).RootTableName.ToLower();
        }

        private string GetTableIdentifierName(object entity, ISession session)
        {
            return session.GetSessionImplementation().GetEntityPersister(null, entity).IdentifierPropertyName.ToLower();
        }

        private bool IsTableIdentifierAssignedType(object entity, ISession session)
        {
            // The generator type must be exactly Assigned; a subclass would not count.
            return session.GetSessionImplementation().GetEntityPersister(null, entity).IdentifierGenerator.GetType() == typeof(NHibernate.Id.Assigned);
        }

        private object GetIdentifierValue(object entity, ISession session)
        {
            return session.GetSessionImplementation().GetEntityPersister(null, entity).GetIdentifier(entity);
        }

        private List<TblUserAuth> GetTestData()
        {
            List<TblUserAuth> auth = new List<TblUserAuth>();
            for(int i=0; i<10; i++)
                auth.Add(new TblUserAuth { ID=1, Username="dupa"});
            return auth; 
        }

        private bool IsImageCached(string localCacheDir, string imageUid)
        {
           // Only one level is searched: each immediate subdirectory of the cache folder is
           // checked for a file named imageUid, e.g. cache\studyA\imageUid.
           return Directory.Exists(localCacheDir) && Directory.GetDirectories(localCacheDir).Any(study => File.Exists(Path.Combine(study, imageUid)));
        }

        private long GetFileSizeFromString(string filename)
        {
            // Filename from dicomdir: ...\IM0000007^{3237451}^{3237451}^{158}^{4096}
            // Filename in local directory: f:\dicomdir\cache\1.3.46.670589.5.0.51.4.1.20.20090227162705234.4614393743331\1.3.46.670589.5.0.51.5.1.20.20090227193710777.50971728896761134
            long size = 0;

            try
            {
                // Splitting on braces with empty pieces removed puts the first braced number
                // second. Example: "...\IM0000007^{3237451}^{3237451}^{158}^{4096}" gives parts[1]
                // = "3237451". A name without braces has one part, and the resulting
                // IndexOutOfRangeException yields 0.
                var parts = filename.Split(new char[] { '{', '}' }, StringSplitOptions.RemoveEmptyEntries);
                Int64.TryParse(parts[1], out size);
            }
            catch
            {
                size = 0;
            }

            return size;
        }

        public IEnumerable<T> FilterBy<T>(Expression<Func<T, bool>> expression)
        {
            using (var session = NHibernateSession.OpenSession())
            {
                try
                {
                    // ToList runs the query before the session is disposed; returning the lazy
                    // query would fail once the session closes. The runtime List<T> is what
                    // CHECK_OBJECT_STATE2 casts to IList, and null is returned after a logged
                    // failure.
                    return session.Query<T>().Where(expression).ToList<T>();
                }
                catch (SystemException ex)
                {
                    logger.Error("FilterBy - " + ex.Message);
                    return null;
                }
            }
        }
    }

    /// <summary>
    /// Process-wide holder for the NHibernate session factory and for the choice between SQL Server
    /// and MySQL.
    /// </summary>
    public class NHibernateSession
    {
        /// <summary>
        /// Built once and then shared by every session opened through OpenSession.
        /// </summary>
        static ISessionFactory _sessionFactory = null;

        /// <summary>
        /// Read only when the factory is first built; changing it afterwards has no effect on
        /// sessions.
        /// </summary>
        public static string ConnectionString = "Server=dbhost.example\\SQLEXPRESS;initial catalog=SSTDB2_ORYGINAL;user=sa;password=<password>;";

        // true: ConnectionString names a MySQL/MariaDB server
        public static bool UseMySql = false;

        static ISessionFactory SessionFactory
        {
            get
            {
                // The factory is built on first access, so ConnectionString and UseMySql must be
                // set before any session is opened.
                if (_sessionFactory == null)
                    InitializeSessionFactory();

                return _sessionFactory;
            }
        }

        private static void InitializeSessionFactory()
        {
            // UseMySql selects the MySQL 5.7 dialect with the MySqlConnector driver, or else the
            // SQL Server 2005 configuration. Mappings come from the assembly holding
            // TblAccessions, and auto-quote makes NHibernate quote identifiers that are reserved
            // words.
            _sessionFactory = FluentNHibernate.Cfg.Fluently.Configure()
                .Database(UseMySql ? (FluentNHibernate.Cfg.Db.IPersistenceConfigurer)FluentNHibernate.Cfg.Db.MySQLConfiguration.Standard.Dialect<NHibernate.Dialect.MySQL57Dialect>().Driver<NHibernate.Driver.MySqlConnector.MySqlConnectorDriver>().ConnectionString(ConnectionString) : FluentNHibernate.Cfg.Db.MsSqlConfiguration.MsSql2005.ConnectionString(ConnectionString))
                .Mappings(m => m.FluentMappings.AddFromAssemblyOf<TblAccessions>())
                .ExposeConfiguration(c => c.SetProperty(NHibernate.Cfg.Environment.Hbm2ddlKeyWords, "auto-quote"))
                .BuildConfiguration().BuildSessionFactory();
        }

        public static ISession OpenSession()
        {
            // Each call returns a new session that the caller must dispose; every method above
            // wraps it in using.
            return SessionFactory.OpenSession();
        }

        public static ISSTBWModelMethodsExecutor CreateExecutor(ISession session)
        {
            // Chosen by the same UseMySql flag as the dialect, so the id generation used by the
            // save methods matches the configured database.
            return UseMySql ? (ISSTBWModelMethodsExecutor)new GALDEDEXModelMethodsExecutorMySQL(session) : new GALDEDEXModelMethodsExecutor(session);
        }
    }
}
