/*
 * Appends timestamped messages to a per-application, per-day file in a "Logs" folder under the
 * application base directory, but only while DEBUG.isLogging() is true. The constructor creates
 * the folder. Each Write opens the day's file in append mode, writes one entry and closes it. The
 * one-argument Write reports its own failures to the Windows "Application" event log, while the
 * two-argument overload ignores them.
 */
using System;
using System.IO;

namespace Brivotix.General.Core
{
    public class Logger
        {
            private string appName;

            //Constructor
            public Logger(string appName)
            {
                // Used as the prefix of each log file name.
                this.appName = appName;
                //Check if the Logs folder exists
                if (!System.IO.Directory.Exists(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs")))
                    System.IO.Directory.CreateDirectory(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs"));
            }

            //Write a message into a .log file
            public void Write(String message)
            {
                try
                {
                    // The flag is read on every call, so DEBUG.setLogging takes effect on the next
                    // message.
                    if (DEBUG.isLogging())
                    {
                        // Slashes in the culture-formatted short date become '-' so the date can
                        // sit in a file name, giving one file per day per application.
                        String FilePath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs\\" + this.appName + "_Log_" + DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-") + ".log");
                        // Opening with append set to true creates the file if it is missing and
                        // keeps earlier entries.
                        System.IO.StreamWriter fichero = new System.IO.StreamWriter(FilePath, true);
                        // WriteLine adds its own line end after the "\n", so each entry is
                        // followed by a blank line.
                        fichero.WriteLine(DateTime.Now + "[" + message + "]\n");
                        fichero.Close();
                    } //isLogging
                }//try
                catch (Exception e)
                {
                    String sSource = "Application";
                    String sLog = "Application";
                    if (!System.Diagnostics.EventLog.SourceExists(sSource))
                        System.Diagnostics.EventLog.CreateEventSource(sSource, sLog);

                    // Anything thrown while writing to the event log escapes this catch and
                    // reaches the caller.
                    System.Diagnostics.EventLog.WriteEntry(sSource, e.ToString());
                }//catch
            }//Write

            //Write a message into a .log file with the exact line where the method has been invoked
            public void Write(String message, String position)
            {
                // Unlike the other overload, a failure here is dropped with no report.
                try
                {
                    if (DEBUG.isLogging())
                    {
                        String FilePath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs\\" + this.appName + "_Log_" + DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-") + ".log");
                        System.IO.StreamWriter fichero = new System.IO.StreamWriter(FilePath, true);
                        fichero.WriteLine(DateTime.Now + "[" + message + "][" + position + "]\n");
                        fichero.Close();
                    }//isLogging
                }//try
                catch (Exception)
                {}//catch
            }//Write
        }//Logger class
}//namespace
