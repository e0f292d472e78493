namespace Brivotix.General.Core
{
    //This class manages the debug status 
    public static class DEBUG
    {
        //Variables
        private static bool modeDemo = false;
        /// <summary>
        /// Both switches are process-wide static state, shared by every caller and every Logger
        /// instance, and start off.
        /// </summary>
        private static bool modeLog = false;

        //Return if the debug is in demo mode
        public static bool isDemo()
        {
            return modeDemo;
        }

        //Set if the debug is in demo mode
        public static void setDemo(bool mDemo)
        {
            modeDemo = mDemo;
        }

        //Returns if the log is activated
        public static bool isLogging()
        {
            return modeLog;
        }

        //Sets if the log is activated
        public static void setLogging(bool mLogging)
        {
            // Turning this on is what makes Logger.Write produce output; while off, Write does
            // nothing.
            modeLog = mLogging;
        }
    } //DEBUG
} //Namespace
