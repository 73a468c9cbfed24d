namespace Norvirex.AppDevKit.Query2.ETC.Logger
{
    /// <summary>
    /// Writes the library's debug trace.
    /// </summary>
    public static class QueryDebug
    {
        /// <summary>
        /// Writes one line to the debug trace.
        /// </summary>
        public static void WriteLine(string message)
        {
            System.Diagnostics.Debug.WriteLine(message);
        }
    }
}
