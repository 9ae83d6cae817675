/*
 * Implements ITransliterator for Cyrillic text in two unrelated ways. One is a readable Latin
 * spelling built by string replacement from a static letter table. The other is a reversible
 * internal form that is simply Base64 of the UTF-8 bytes. The table is filled once in the static
 * constructor and shared by every instance, which holds no state of its own.
 * TransliterateToInternal and TransliterateFromInternal are inverses, while the readable form is
 * lossy because several letters share a spelling (й, ъ and ы become j or i).
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Transliterator
{
    public class CyrylicTransliterator : ITransliterator
    {
        /// <summary>
        /// Keys are single Cyrillic letters. Values are their Latin spelling, which can be several
        /// letters long or empty.
        /// </summary>
        static Dictionary<string, string> cyr2lat;

        static CyrylicTransliterator()
        {
            cyr2lat = new Dictionary<string, string>();

            FeedCyrylic2Latin();
        }

        public string TransliterateToReadable(string input)
        {
            // Each pair replaces every occurrence in the string. Keys are Cyrillic and values are
            // Latin only, so no replacement produces text a later key matches, and the enumeration
            // order does not change the result. Other characters pass through unchanged, and a
            // null input throws. Example: "Щука" becomes "SSHuka".
            foreach (KeyValuePair<string, string> item in cyr2lat)
            {
                input = input.Replace(item.Key, item.Value);
            }
            return input;
        }

        public string TransliterateToInternal(string input)
        {
            // Example: "Да" is the UTF-8 bytes D0 94 D0 B0, which encode to "0JTQsA==".
            return Convert.ToBase64String ( Encoding.UTF8.GetBytes ( input ) ) ;
        }

        public string TransliterateFromInternal(string input)
        {
            // Throws FormatException when the input is not valid Base64, such as text that never
            // went through TransliterateToInternal.
            return Encoding.UTF8.GetString ( Convert.FromBase64String ( input ) ) ;
        }

        
        /// <summary>
        /// Dictionary.Add throws on a duplicate key. A repeated letter here would make the static
        /// constructor fail, leaving the type unusable with TypeInitializationException.
        /// </summary>
        private static void FeedCyrylic2Latin()
        {
            cyr2lat.Add("а", "a");
            cyr2lat.Add("б", "b");
            cyr2lat.Add("в", "v");
            cyr2lat.Add("г", "g");
            cyr2lat.Add("д", "d");
            cyr2lat.Add("е", "e");
            cyr2lat.Add("ё", "yo");
            cyr2lat.Add("ж", "zh");
            cyr2lat.Add("з", "z");
            cyr2lat.Add("и", "i");
            cyr2lat.Add("й", "j");
            cyr2lat.Add("к", "k");
            cyr2lat.Add("л", "l");
            cyr2lat.Add("м", "m");
            cyr2lat.Add("н", "n");
            cyr2lat.Add("о", "o");
            cyr2lat.Add("п", "p");
            cyr2lat.Add("р", "r");
            cyr2lat.Add("с", "s");
            cyr2lat.Add("т", "t");
            cyr2lat.Add("у", "u");
            cyr2lat.Add("ф", "f");
            cyr2lat.Add("х", "h");
            cyr2lat.Add("ц", "c");
            cyr2lat.Add("ч", "ch");
            cyr2lat.Add("ш", "sh");
            cyr2lat.Add("щ", "sch");
            cyr2lat.Add("ъ", "j");
            cyr2lat.Add("ы", "i");
            cyr2lat.Add("ь", "j");
            cyr2lat.Add("э", "e");
            cyr2lat.Add("ю", "yu");
            cyr2lat.Add("я", "ya");
            cyr2lat.Add("А", "A");
            cyr2lat.Add("Б", "B");
            cyr2lat.Add("В", "V");
            cyr2lat.Add("Г", "G");
            cyr2lat.Add("Д", "D");
            cyr2lat.Add("Е", "E");
            cyr2lat.Add("Ё", "YO");
            cyr2lat.Add("Ж", "Zh");
            cyr2lat.Add("З", "Z");
            cyr2lat.Add("И", "I");
            cyr2lat.Add("Й", "J");
            cyr2lat.Add("К", "K");
            cyr2lat.Add("Л", "L");
            cyr2lat.Add("М", "M");
            cyr2lat.Add("Н", "N");
            cyr2lat.Add("О", "O");
            cyr2lat.Add("П", "P");
            cyr2lat.Add("Р", "R");
            cyr2lat.Add("С", "S");
            cyr2lat.Add("Т", "T");
            cyr2lat.Add("У", "U");
            cyr2lat.Add("Ф", "F");
            cyr2lat.Add("Х", "H");
            cyr2lat.Add("Ц", "C");
            cyr2lat.Add("Ч", "CH");
            cyr2lat.Add("Ш", "SH");
            cyr2lat.Add("Щ", "SSH");
            // The upper-case hard and soft signs are dropped, while the lower-case ones become j.
            cyr2lat.Add("Ъ", "");
            cyr2lat.Add("Ы", "I");
            cyr2lat.Add("Ь", "");
            cyr2lat.Add("Э", "E");
            cyr2lat.Add("Ю", "YU");
            cyr2lat.Add("Я", "YA");
        }

        public  CyrylicTransliterator()
        {
            
        }
    }
}
