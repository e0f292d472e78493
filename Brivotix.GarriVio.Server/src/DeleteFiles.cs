/*
 * Runs as a background cleaner that, on each pass, deletes the immediate subfolders of the
 * configured roots that were created on a calendar day other than today. Each entry of
 * configurator.pathsToDelete has the form root;flag. A flag of exactly Y limits the pass to
 * subfolders whose name starts with 'E', the letter SenderFiles writes into a folder's name once
 * it has been sent. Passes repeat until Stop clears running, with base.sleep(20000) between them.
 */
using System;
using Brivotix.General.Core.Threading;
using Brivotix.General.Core;
using System.IO;
using Brivotix.GarriVio.Core;


namespace Brivotix.GarriVio.Server
{
    public class DeleteFiles : Thread
    {
        private Config configurator;
        private Logger logger;
        /// <summary>
        /// Checked once per pass by run; Stop clears it so the loop ends after the current pass and
        /// sleep.
        /// </summary>
        bool running;
        public DeleteFiles(Config configurator)
        {
            this.configurator = configurator;
            logger = new Logger("GarriVio.DeleteFiles");
            this.running = true;
            logger.Write("DeleteFiles created!");
        }
        public void Stop()
        {
            this.running = false;
            base.stop();
        }
        private void doDeleteFolder(string pathFolder)
        {
            // Files must go first because Directory.Delete without the recursive flag fails on a
            // non-empty folder; a nested subfolder or a file that can't be deleted still makes it
            // fail, and that failure is only logged, so the other folders are still cleaned.
            try
            {
                foreach (string f in Directory.GetFiles(pathFolder))
                    File.Delete(f);

                logger.Write("Deleting " + pathFolder);
                Directory.Delete(pathFolder);
            }
            catch (System.Exception e)
            {
                logger.Write("Error deleting " + pathFolder + ":" + e);
            }


        }
        /// <summary>
        /// Walks only the immediate subfolders of pathToDelete. The date test compares calendar
        /// days with the time of day cut off, so a folder made at 23:59 yesterday goes on the first
        /// pass after midnight, while one made a minute ago stays. With filter set, folders whose
        /// name starts with any letter other than 'E' are left alone.
        /// </summary>
        private void doDeleteFolders(string pathToDelete, bool filter)
        {
            try
            {
                string[] dirs = Directory.GetDirectories(pathToDelete);
                foreach (string dir in dirs)
                {
                    if (filter)
                    {
                        // Character right after the last separator, the first letter of the folder
                        // name; the test is case-sensitive.
                        if (dir[dir.LastIndexOf(Path.DirectorySeparatorChar) + 1] == 'E')
                        {
                            logger.Write("Procesando " + dir + ":" + Directory.GetCreationTime(dir).ToString() + "-NOW:" + DateTime.Now.ToString());
                            DateTime dateFolder = Directory.GetCreationTime(dir);
                            DateTime folderDate = new DateTime(dateFolder.Year, dateFolder.Month, dateFolder.Day);
                            DateTime nowDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                            if (folderDate.CompareTo(nowDate) != 0)
                                doDeleteFolder(dir);
                        }
                    }
                    else
                    {
                        logger.Write("Procesando " + dir + ":" + Directory.GetCreationTime(dir).ToString() + "-NOW:" + DateTime.Now.ToString());
                        DateTime dateFolder = Directory.GetCreationTime(dir);
                        DateTime folderDate = new DateTime(dateFolder.Year, dateFolder.Month, dateFolder.Day);
                        DateTime nowDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                        if (folderDate.CompareTo(nowDate) != 0)
                            doDeleteFolder(dir);
                    }
                    
                }

            }
            catch (System.Exception e)
            {
                // A failure here, such as a missing root, skips the remaining subfolders of this
                // root only.
                logger.Write("Error envio automático:" + e);
            }
        }
        private string[] getPathToDelete()
        {
            return this.configurator.pathsToDelete;
        }
        public override void run()
        {
            string[] pathToDelete = getPathToDelete();


            try
            {
                while (running)
                {
                    for (int i = 0; i < pathToDelete.Length; i++)
                    {
                        // An entry without ';' makes parameters[1] throw; that lands in the outer
                        // catch and ends the cleaner's loop.
                        string[] parameters = pathToDelete[i].Split(';');
                        //Removing with Att Delete = Y
                        doDeleteFolders(parameters[0], (parameters[1].Equals("Y")));
                    }
                    base.sleep(20000);
                }
            }
            catch (System.Exception e)
            {
                logger.Write("Error DeleteFiles.run:" + e);
            }

        }
    }
}
