/*
 * Appends each message, plus an extra newline, to a fixed-name file in the directory given at
 * construction; if that write throws, the exception text goes to the Windows Application event log
 * instead.
 */
using System;
using Brivotix.General.Core;

namespace Brivotix.GarriVio.Core
{
    public class VisorLog : Logger
    {
         private string path;
         public VisorLog(String appName,string path)
             : base(appName)
        {
            this.path = path;
        }

         public void Write(String message)
         {
             try
             {
                 // A backslash is always inserted, so path should not end with a separator.
                 String lFileName = path+ @"\Log_digitalizacion.go";
                 // Closed on a failed write too, so the file is not left locked.
                 using (System.IO.StreamWriter lStream = new System.IO.StreamWriter(lFileName, true))
                     lStream.WriteLine(message + "\n");
             }
             catch (Exception exception)
             {
                 string eventSource = "Logger";
                 // Any exception thrown here is not caught and leaves Write.
                 if (!System.Diagnostics.EventLog.SourceExists(eventSource))
                     System.Diagnostics.EventLog.CreateEventSource(eventSource, "Application");

                 System.Diagnostics.EventLog.WriteEntry(eventSource, exception.ToString());
             }
         }
    }
}
