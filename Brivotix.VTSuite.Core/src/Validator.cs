namespace Brivotix.VTSuite.Core
{
    /// <summary>
    /// Checks of the values typed into the configurator.
    /// </summary>
    public static class Validator
    {
        /// <summary>
        /// True when the text is a whole number that fits an Int32, such as a quota.
        /// </summary>
        public static bool isNumeric(string text)
        {
            int number;
            return int.TryParse(text, out number);
        }
    }
}
