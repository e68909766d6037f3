/*
 * Gives fixed texts by method: each method takes no input and returns a string literal equal to
 * its own name. Every call therefore returns the same interned string, and no two methods give
 * equal texts.
 */
namespace JPEGmicro.Properties
{
    /// <summary>
    /// The program's messages. The texts are hidden and not shipped: each gives a placeholder of its
    /// own name.
    /// </summary>
    internal static class Message
    {
        public static string ep() { return "ep"; }
        public static string eo() { return "eo"; }
        public static string tw() { return "tw"; }
        public static string en() { return "en"; }
        public static string em() { return "em"; }
        public static string eq() { return "eq"; }
        public static string er() { return "er"; }
        public static string ew() { return "ew"; }
        /// <summary>
        /// Like the short names above, each status text is its method name unchanged, such as
        /// StatusWaiting giving the text StatusWaiting.
        /// </summary>
        public static string StatusWaiting() { return "StatusWaiting"; }
        public static string StatusConverting() { return "StatusConverting"; }
        public static string StatusQueued() { return "StatusQueued"; }
        public static string StatusRetry() { return "StatusRetry"; }
        public static string StatusSuccess() { return "StatusSuccess"; }
        public static string StatusSkipped() { return "StatusSkipped"; }
        public static string StatusFailed() { return "StatusFailed"; }
        public static string StatusError() { return "StatusError"; }
    }
}
