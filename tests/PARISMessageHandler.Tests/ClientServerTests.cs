/*
 * Integration tests drive the message server through the client over loopback TCP; each theory
 * runs once with client encryption off and once with it on. One fixture per test class points the
 * server at a MySQL database and a temporary folder, registers that folder as an archive path, and
 * starts the listener on a free port. Its Dispose stops the listener and deletes the folder. Tests
 * create their own rows and files named with a per-instance random suffix, so queries match only
 * what that test made. A few tests send hand-built messages, and one uses a fake server that cuts
 * a reply short.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Win32;
using NHibernate.Criterion;
using PARISMessage;
using PARISMessage.Model;
using PARISMessageHandler;
using Xunit;

namespace PARISMessageHandler.Tests
{
    /// <summary>
    /// The message server started by its own start method on a free port, against the MariaDB of db/schema.sql.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        /// <summary>
        /// A random name under the temp directory. The constructor creates it with an out subfolder
        /// for tickets, and Dispose deletes it recursively.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        public readonly IPEndPoint EndPoint;
        readonly TcpListener listener;

        public ServerFixture()
        {
            Directory.CreateDirectory(Path.Combine(Folder, "out"));
            // On Mono this variable relocates the registry store into the temp folder, so the
            // value written by ExecuteCommandOverXml is deleted along with it.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Folder, "registry"));
            // These static settings must be in place before OpenSession and Program.Start below,
            // because both read them.
            NHibernateSession.UseMySql = true;
            NHibernateSession.ConnectionString = "Server=127.0.0.1;Database=paris;User ID=paris;Password=paris-db";
            TicketHandler.TicketOutGoingPath = Path.Combine(Folder, "out");
            using (var session = NHibernateSession.OpenSession())       // the file commands reach the archive folders alone
            using (var tr = session.BeginTransaction())
            {
                // The ID comes from GetNewID for the table rather than from the database. The row
                // is committed before the server starts, so it exists when the first request
                // arrives.
                session.Save(new TblArchivePathes { ArchiveID = Convert.ToInt32(NHibernateSession.CreateExecutor(session).GetNewID("tblarchivepathes")), ArchivePath = Folder });
                tr.Commit();
            }
            // Port 0 lets the OS choose a free port. The port actually bound is then read back
            // from LocalEndpoint and paired with the loopback address.
            listener = Program.Start(0);
            EndPoint = new IPEndPoint(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
        }

        public void Dispose()
        {
            // The listener is stopped before the folder is deleted.
            listener.Stop();
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// xUnit runs tests that share a collection name one after another, not in parallel. This
    /// matters because UseEncryption and the handler settings are static.
    /// </summary>
    [Collection("MessageServer")]
    public class ClientServerTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture server;
        readonly PARISClient.PARISClient client;
        /// <summary>
        /// The first 12 hex digits of a new GUID. xUnit builds a new instance for each test, so
        /// every test gets its own suffix for names, IDs and file names.
        /// </summary>
        readonly string unique = Guid.NewGuid().ToString("N").Substring(0, 12);

        public ClientServerTests(ServerFixture server)
        {
            this.server = server;
            client = new PARISClient.PARISClient(server.EndPoint, 10000);
        }

        /// <summary>
        /// Sets the static encryption flag, runs the job and returns its result. The finally block
        /// resets the flag to false even when an assertion throws, so a failing encrypted case
        /// can't leave later tests encrypted. Callers return 0 only because Func needs a value.
        /// </summary>
        T WithEncryption<T>(bool encrypted, Func<T> job)
        {
            PARISClient.PARISClient.UseEncryption = encrypted;
            try
            {
                return job();
            }
            finally
            {
                PARISClient.PARISClient.UseEncryption = false;
            }
        }

        int NewPatient(string lastName)
        {
            // SaveObject returns the new key as an object, so it is converted to int here.
            var id = client.SaveObject(new TblPatienten { PATID1 = "P" + unique, PATNachname = lastName, PATVorname = "Anna" });
            return Convert.ToInt32(id);
        }

        TblStudies NewStudy(int patientId)
        {
            // SaveObject3 returns the saved entity. The tests below rely on it carrying the
            // generated StudyID and a RowVersion. Math.Abs keeps the hash digits free of a minus
            // sign inside the UID.
            return client.SaveObject3(new TblStudies { FKeyPATID = patientId, StudyUID = "1.2.3." + Math.Abs(unique.GetHashCode()), SendAET = "Unknown", StudyDescription = "first" });
        }

        [Theory, InlineData(false), InlineData(true)]
        public void GetTable_GetTableFiltered_GetObjectById(bool encrypted)
        {
            var lastName = "Table" + unique;
            // The patient is saved before WithEncryption, so only the reads below vary between the
            // plain and encrypted cases.
            var id = NewPatient(lastName);
            WithEncryption(encrypted, () =>
            {
                Assert.Contains(client.GetTable<TblPatienten>(), x => x.PATID == id);
                var byQuery = client.GetTable<TblPatienten>(QueryOver.Of<TblPatienten>().Where(x => x.PATNachname == lastName));
                Assert.Equal(id, byQuery.Single().PATID);
                // The filter mixes equality, StartsWith and a negated null comparison. The next
                // assertion checks that a StartsWith that fails gives an empty result, not every
                // row.
                var filtered = client.GetTableFiltered<TblPatienten>(x => x.PATNachname == lastName && x.PATVorname.StartsWith("An") && !(x.PATID1 == null)).ToList();
                Assert.Equal(id, filtered.Single().PATID);
                Assert.Empty(client.GetTableFiltered<TblPatienten>(x => x.PATNachname == lastName && x.PATVorname.StartsWith("B")));
                Assert.Equal(lastName, client.GetObjectById<TblPatienten>(id).PATNachname);
                return 0;
            });
        }

        [Theory, InlineData(false), InlineData(true)]
        public void SaveObject_SaveObject2_SaveObject3_DeleteObject(bool encrypted)
        {
            WithEncryption(encrypted, () =>
            {
                var patientId = NewPatient("Save" + unique);
                Assert.NotEqual(0, patientId);
                Assert.Equal("Save" + unique, client.GetObjectById<TblPatienten>(patientId).PATNachname);

                var study = NewStudy(patientId);
                Assert.NotEqual(0, study.StudyID);
                Assert.NotNull(study.RowVersion);

                study.StudyDescription = "with document";
                var doc = client.SaveObject2(new TblDocuments { FKeyStudyID = study.StudyID, DocFilename = unique + ".pdf", Study = study });
                Assert.NotEqual(0, doc.DocID);
                Assert.Equal("with document", client.GetObjectById<TblStudies>(study.StudyID).StudyDescription);
                Assert.Equal(unique + ".pdf", client.GetObjectById<TblDocuments>(doc.DocID).DocFilename);

                // After DeleteObject answers "OK", GetObjectById gives null for the deleted ID
                // rather than throwing.
                Assert.Equal("OK", client.DeleteObject(doc));
                Assert.Null(client.GetObjectById<TblDocuments>(doc.DocID));
                return 0;
            });
        }

        [Theory, InlineData(false), InlineData(true)]
        public void UpdatePatientID(bool encrypted)
        {
            var id = NewPatient("Update" + unique);
            WithEncryption(encrypted, () =>
            {
                Assert.Equal("OK", client.UpdatePatientID(id.ToString(), "NEW" + unique));
                Assert.Equal("NEW" + unique, client.GetObjectById<TblPatienten>(id).PATID1);
                // An ID of "-1" matches no patient, and the server answers "ERROR".
                Assert.Equal("ERROR", client.UpdatePatientID("-1", "NEW" + unique));
                return 0;
            });
        }

        [Theory, InlineData(false), InlineData(true)]
        public void CheckObjectVersions(bool encrypted)
        {
            var lastName = "Versions" + unique;
            var study = NewStudy(NewPatient(lastName));
            WithEncryption(encrypted, () =>
            {
                System.Linq.Expressions.Expression<Func<TblStudies, bool>> patientsStudies = x => x.Patient.PATNachname == lastName;
                // Maps the study's ID to its deep signature. When every held signature is current,
                // CheckObjectVersions returns null. With an empty map it returns all matching
                // rows, and after a change it returns the changed row.
                var held = new Dictionary<object, string> { { study.StudyID, study.GetDeepSignature() } };
                Assert.Null(client.CheckObjectVersions<TblStudies>(held, patientsStudies));

                Assert.Equal(study.StudyID, client.CheckObjectVersions<TblStudies>(new Dictionary<object, string>(), patientsStudies).Single().StudyID);

                study.StudyDescription = "changed";
                client.SaveObject3(study);
                var current = client.CheckObjectVersions<TblStudies>(held, patientsStudies);
                Assert.Equal("changed", current.Single().StudyDescription);
                return 0;
            });
        }

        [Theory, InlineData(false), InlineData(true)]
        public void ExecuteCommandOverXml(bool encrypted)
        {
            var file = Path.Combine(server.Folder, unique + ".bin");
            var copy = Path.Combine(server.Folder, unique + ".copy");
            // The value 250 is above 127, so the test would catch bytes altered on the way
            // through.
            var bytes = new byte[] { 1, 2, 3, 250 };
            Directory.CreateDirectory(Path.Combine(server.Folder, "cache", "1.2.3"));
            File.WriteAllBytes(Path.Combine(server.Folder, "cache", "1.2.3", "1.2.3.4"), bytes);
            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Wow6432Node\DALTATO\Medistore\PARISServer\01").SetValue("Site" + unique, "Radiology " + unique);
            WithEncryption(encrypted, () =>
            {
                Assert.Equal("OK", client.ExecuteCommand("PUT_FILE", file + ";" + copy, bytes));
                Assert.Equal(bytes, client.ExecuteCommand("GET_FILE", file));
                File.Delete(copy);
                Assert.Null(client.ExecuteCommand("COPY_FILE", file + ">" + copy, null));
                Assert.Equal(bytes, File.ReadAllBytes(copy));
                Assert.Equal("OK", client.ExecuteCommand("CHECK_CACHE", Path.Combine(server.Folder, "cache") + ">1.2.3.4", null));
                Assert.Equal("NOT", client.ExecuteCommand("CHECK_CACHE", Path.Combine(server.Folder, "cache") + ">1.2.3.5", null));
                Assert.Equal("OK", client.ExecuteCommand("TICKET", unique + ".xml", bytes));
                Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(server.Folder, "out", unique + ".xml")));
                // A single value comes back as plain text. Several columns come back with '|'
                // after each value, so "select 1, 'a'" gives "1|a|".
                Assert.Equal("2", client.ExecuteCommand("SQL", "select 1 + 1", null));
                Assert.Equal("1|a|", client.ExecuteCommand("SQL", "select 1, 'a'", null));
                Assert.Equal("Radiology " + unique, client.ExecuteCommand("GET_COMMON_SETTING", "Site" + unique, null));
                // The typed call yields the rows as objects. Convert.ToInt64 evens out whatever
                // integer type the database reports before comparing with 3 and 4.
                var stat = client.ExecuteCommandTyped<object>("SQL_STAT", "select 3 union select 4");
                Assert.Equal(new long[] { 3, 4 }, stat.Select(Convert.ToInt64));
                return 0;
            });
        }

        [Fact]
        public void GetTableOverXml_AnswersTheRowsAsXml()
        {
            var accession = "A" + unique;
            var id = Convert.ToInt32(client.SaveObject(new TblAccessions { Accession = accession }));
            // The type fields hold assembly-qualified names, and the query is binary-serialized.
            // The message itself is serialized to text and sent UTF-8 encoded through
            // SendDataBinary. ReturnValue in the reply holds the serialized list.
            var request = new PARISMessage.PARISMessage
            {
                MessageId = Guid.NewGuid().ToString(),
                Command = "GET_TABLE",
                RequestValueType = typeof(List<TblAccessions>).AssemblyQualifiedName,
                RequestSingleElementType = typeof(TblAccessions).AssemblyQualifiedName,
                SerialzedNHQuery = Utility.SerializeObjectBinary(QueryOver.Of<TblAccessions>().Where(x => x.Accession == accession))
            };
            var reply = Utility.DeserializeObject<PARISMessage.PARISMessage>(Encoding.UTF8.GetString(client.SendDataBinary(Encoding.UTF8.GetBytes(Utility.SerializeObject(request)))));
            Assert.Equal(id, Utility.DeserializeObject<List<TblAccessions>>(reply.ReturnValue).Single().AccessionID);
        }

        [Fact]
        public void SendData_KeepsLongMultiByteTextWhole()
        {
            // The 12-character phrase has 10 Cyrillic letters at 2 UTF-8 bytes each plus 2 spaces,
            // so 22 bytes. Repeated 125 times that gives 1500 characters but 2750 bytes, so
            // character count and byte count differ.
            var text = string.Concat(Enumerable.Repeat("Жёлтый свет ", 125));
            var request = new PARISMessage.PARISMessage
            {
                MessageId = Guid.NewGuid().ToString(),
                Command = "SQL",
                RequestValueType = typeof(string).AssemblyQualifiedName,
                RequestSingleElementType = typeof(string).AssemblyQualifiedName,
                ParameterString = "select '" + text + "'"
            };
            var reply = Utility.DeserializeObject<PARISMessage.PARISMessage>(client.SendData(Utility.SerializeObject(request)));
            Assert.Equal(text, reply.ReturnValue);
        }

        [Fact]
        public void SendData_ServerClosingBeforeTheWholeAnswer_GivesTheErrorResult()
        {
            // A fake server on a free port stands in for the message server.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var early = new PARISClient.PARISClient(new IPEndPoint(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port), 10000);
            Task.Run(() =>
            {
                // It accepts exactly two connections, one for SendData and one for SendDataBinary.
                for (int i = 0; i < 2; i++)
                    using (var peer = listener.AcceptSocket())
                    {
                        peer.Receive(new byte[1024]);
                        peer.Send(BitConverter.GetBytes(100).Concat(new byte[10]).ToArray());   // announces 100 bytes, sends 10 and closes
                        // Shutting down the send side gives the client end of stream after the 10
                        // bytes, instead of leaving it waiting for more.
                        peer.Shutdown(SocketShutdown.Send);
                    }
            });
            try
            {
                // Task.Run with a 20-second Wait bounds the test if the client hangs. The text
                // call should give "ERROR" and the binary call null.
                var text = Task.Run(() => early.SendData("<?xml?>"));
                Assert.True(text.Wait(20000));
                Assert.Equal("ERROR", text.Result);
                var binary = Task.Run(() => early.SendDataBinary(new byte[] { 1 }));
                Assert.True(binary.Wait(20000));
                Assert.Null(binary.Result);
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void UnservableRequestsGiveTheErrorText()
        {
            // Failures come back as reply text, not exceptions. The wording, including "inthe",
            // must match the server exactly.
            Assert.Equal("File not found inthe location specified.", client.ExecuteCommand("GET_FILE", Path.Combine(server.Folder, "missing"), null));
            Assert.Equal("There must be two filenames explicitly specified.", client.ExecuteCommand("COPY_FILE", "only-one", null));

            // the file commands keep to the archive folders, a ticket to the outgoing folder
            var inArchive = Path.Combine(server.Folder, unique + ".txt");
            // The temp directory is the parent of Folder, so this file is outside the archive
            // folder.
            var outside = Path.Combine(Path.GetTempPath(), unique + ".txt");
            File.WriteAllText(inArchive, "in the archive");
            File.WriteAllText(outside, "elsewhere");
            try
            {
                Assert.Equal("ERROR - " + outside + " is outside the server's folders.", client.ExecuteCommand("GET_FILE", outside, null));
                Assert.Equal(outside + ".put is outside the server's folders.", client.ExecuteCommand("PUT_FILE", outside + ".put", new byte[] { 1 }));
                Assert.Equal(outside + ".copy is outside the server's folders.", client.ExecuteCommand("COPY_FILE", inArchive + ">" + outside + ".copy", null));
                Assert.EndsWith(" is outside the server's folders.", client.ExecuteCommand("TICKET", "../" + unique + ".xml", new byte[] { 1 }));
                Assert.False(File.Exists(outside + ".put") || File.Exists(outside + ".copy"));
                Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(TicketHandler.TicketOutGoingPath), unique + ".xml")));
            }
            finally
            {
                File.Delete(outside);
            }

            // Three arbitrary bytes that are not a serialized criterion. The reply's ReturnValue
            // starts with the command name followed by " - ".
            var badCriterion = new PARISMessage.PARISMessage
            {
                MessageId = Guid.NewGuid().ToString(),
                Command = "GET_TABLE_FILTERED",
                RequestValueType = typeof(List<TblPatienten>).AssemblyQualifiedName,
                RequestSingleElementType = typeof(TblPatienten).AssemblyQualifiedName,
                SerialzedNHQuery = new byte[] { 1, 2, 3 },
                IsBinary = true
            };
            var reply = Utility.DeserializeObjectFromBinary<PARISMessage.PARISMessage>(client.SendDataBinary(Utility.SerializeObjectBinary(badCriterion)));
            Assert.StartsWith("GET_TABLE_FILTERED - ", reply.ReturnValue);
        }
    }
}
