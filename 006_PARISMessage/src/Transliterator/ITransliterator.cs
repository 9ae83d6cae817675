/*
 * Declares three string-to-string conversions, named for readable and internal text forms.
 */
namespace Transliterator
{
    public interface ITransliterator
    {
        string TransliterateToReadable(string input);
        string TransliterateToInternal(string input);
        string TransliterateFromInternal(string input);
    }
}
