/*
 * Returns one of two texts fetched through StringResolver, choosing MatchedText only when the
 * current thread's UI culture name starts with a prefix that StringResolver also supplies.
 */
using System.Threading;

namespace App.Collections
{
    internal sealed class CultureStrings
    {
        public static string DefaultText = StringResolver.Lookup(12408);
        public static string MatchedText = StringResolver.Lookup(12413);

        public static string PickLocalizedText()
        {
            string lang = Thread.CurrentThread.CurrentUICulture.Name;
            if(!lang.StartsWith(StringResolver.Lookup(12391)))
            {
                return DefaultText;
            }else {
                return MatchedText;
            }
        }
    }
}
