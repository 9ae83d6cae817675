/*
 * Round-trips PARISMessage and NHibernate criteria through the binary and XML serializers, and
 * checks the string form of array results. It also checks row-version signatures that walk from a
 * booking into its study.
 */
using System;
using System.Collections;
using NHibernate.Criterion;
using PARISMessage.Model;
using Xunit;

namespace PARISMessage.Tests
{
    public class UtilityTests
    {
        [Fact]
        public void MessagesAndQueriesRoundTripAndSignaturesCoverChildren()
        {
            var query = QueryOver.Of<TblStudies>().Where(x => x.StudyUID == "1.2.3");
            // The query travels inside the message as binary, and GetCriteria rebuilds it on the
            // receiving side.
            var message = new PARISMessage { Command = "GET_DATA", MessageId = "m1", ParameterBinary = new byte[] { 1, 2 }, SerialzedNHQuery = Utility.SerializeObjectBinary(query) };

            var binary = Utility.DeserializeObjectFromBinary<PARISMessage>(Utility.SerializeObjectBinary(message));
            var xml = Utility.DeserializeObject<PARISMessage>(Utility.SerializeObject(message));
            Assert.Equal(("GET_DATA", "m1"), (binary.Command, binary.MessageId));
            Assert.Equal(("GET_DATA", "m1"), (xml.Command, xml.MessageId));
            Assert.Equal(new byte[] { 1, 2 }, binary.ParameterBinary);
            Assert.Equal(new byte[] { 1, 2 }, xml.ParameterBinary);
            Assert.Equal(query.DetachedCriteria.ToString(), binary.GetCriteria().DetachedCriteria.ToString());
            // After the XML route only the restriction text is compared, not the whole criteria
            // string.
            Assert.Contains("StudyUID = 1.2.3", xml.GetCriteria().DetachedCriteria.ToString());
            Assert.Null(new PARISMessage().GetCriteria());

            var criteria = DetachedCriteria.For<TblDocuments>().Add(Restrictions.Eq("DocFilename", "a.pdf"));
            Assert.Equal(criteria.ToString(), Utility.DeserializeCriteria(Utility.SerializeCriteria(criteria)).ToString());
            Assert.Equal(criteria.ToString(), Utility.DeserializeQueryFromBinary(Utility.SerializeQueryToBinary(criteria)).ToString());
            // Unreadable bytes and an object of a type other than the expected one both give null
            // instead of throwing.
            Assert.Null(Utility.DeserializeObjectFromBinary(new byte[] { 1, 2, 3 }));
            Assert.Null(Utility.DeserializeObjectFromBinary(Utility.SerializeObjectBinary(new System.Text.StringBuilder("not a message type"))));

            Assert.Equal("5", Utility.GetStringFromArray(new ArrayList { 5 }));
            // Each row's fields are each followed by |, a null field is left empty, and rows are
            // joined by newlines. A lone scalar gets no separator.
            Assert.Equal("a|1|" + Environment.NewLine + "b||", Utility.GetStringFromArray(new ArrayList { new object[] { "a", 1 }, new object[] { "b", null } }));
            Assert.Equal("3|" + Environment.NewLine + "4|", Utility.GetStringFromArray(new ArrayList { 3, 4 }));

            // On a little-endian host, 0x10 becomes the bytes 10 00 00 00 00 00 00 00, whose hex
            // string is 1000000000000000.
            var study = new TblStudies { RowVersion = BitConverter.GetBytes(0x10UL) };
            var booking = new TblTermine { RowVersion = BitConverter.GetBytes(0x0200UL), Study = study };
            ulong sum = 0;
            // The sum adds the booking's 0x200 and the study's 0x10 as 64-bit numbers, giving
            // 0x210. The string signature joins their hex bytes, booking first.
            Utility.GetObjectSignature<IEntityBase>(booking, ref sum);
            Assert.Equal(0x210UL, sum);
            sum = 0;
            Utility.GetObjectSignature(booking, ref sum);
            Assert.Equal(0x210UL, sum);
            string signature = "";
            Utility.GetObjectStringSignature<IEntityBase>(booking, ref signature);
            Assert.Equal("0002000000000000" + "1000000000000000", signature);
            Assert.Equal(signature, booking.GetDeepSignature());

            // Without the study, only the booking's own version counts.
            booking.Study = null;
            sum = 0;
            signature = "";
            Utility.GetObjectSignature(booking, ref sum);
            Utility.GetObjectStringSignature(booking, ref signature);
            Assert.Equal((0x200UL, "0002000000000000", "0002000000000000"), (sum, signature, booking.GetDeepSignature()));
        }
    }
}
