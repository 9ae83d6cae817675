/*
 * Checks the Cyrillic transliterator and the IsDoTransliterate switches of the patient and booking
 * rows. With a switch on, setting an original-script property also fills the readable Latin
 * property.
 */
using PARISMessage.Model;
using Xunit;

namespace PARISMessage.Tests
{
    public class TransliteratorTests
    {
        [Fact]
        public void CyrillicNamesGetReadableAndInternalFormsAndComeBack()
        {
            var transliterator = Transliterator.TransliteratorFactory.CreateTransliterator("cyrylic");
            Assert.Equal("SSHukin YUrij", transliterator.TransliterateToReadable("Щукин Юрий"));
            // These flags are static and shared by every instance, so the finally block resets
            // them for other tests.
            TblPatienten.IsDoTransliterate = true;
            TblTermine.IsDoTransliterate = true;
            try
            {
                var patient = new TblPatienten { PATNachname3 = "Щукина", PATVorname3 = "Жанна" };
                Assert.Equal(("SSHukina", "Zhanna"), (patient.PATNachname, patient.PATVorname));
                Assert.Equal(("Щукина", "Жанна"), (patient.PATNachname3, patient.PATVorname3));
                // PATNachnameTrans holds an internal form that converts back to the original
                // script.
                Assert.Equal("Щукина", transliterator.TransliterateFromInternal(patient.PATNachnameTrans));

                var booking = new TblTermine { TerminBodyPart3 = "Грудь" };
                Assert.Equal("Grudj", booking.TerminBodypart);
                Assert.Equal("Грудь", booking.TerminBodyPart3);
                // With plain Latin input set on the readable property, the original-script
                // property returns the same text.
                Assert.Equal("Plain", new TblTermine { TerminBodypart = "Plain" }.TerminBodyPart3);
            }
            finally
            {
                TblPatienten.IsDoTransliterate = false;
                TblTermine.IsDoTransliterate = false;
            }
        }
    }
}
