namespace Brivotix.VTSuite.Core
{
    /**
    * Helpers to write text values into SQL statements.
    */
    internal static class SqlText
    {
        /**
        * Doubles the single quotes of a value placed inside a quoted SQL literal.
        *
        * @param value
        * @return
        */
        public static string Escape(string value)
        {
            // A null value stays null; otherwise each quote is doubled, so O'Neil becomes O''Neil
            // and the literal stays closed.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
