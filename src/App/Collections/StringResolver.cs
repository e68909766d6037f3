using System.Globalization;

namespace App.Collections
{
    /// <summary>
    /// Looks up the program's texts by number. The texts themselves are hidden and not shipped: a
    /// lookup gives its own key as text, so keys stay distinct and names built from them still match.
    /// </summary>
    internal static class StringResolver
    {
        public static string Lookup(int key)
        {
            return key.ToString(CultureInfo.InvariantCulture);
        }
    }
}
