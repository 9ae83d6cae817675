/*
 * Returns a CyrylicTransliterator for "cyrylic" and for any other name, including null.
 */
namespace Transliterator
{
    public static class TransliteratorFactory
    {

        public static ITransliterator CreateTransliterator(string name)
        {
            switch (name)
            {
                case "cyrylic":
                    return new CyrylicTransliterator();
             
            }

            return new CyrylicTransliterator();
        }


    }
}
