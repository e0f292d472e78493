/*
 * Writes and checks license files. CreateLicence serializes an identity hash, start and end dates,
 * app code, name, quantity and customer as newline-separated lines, then appends a HashManager
 * hash of those lines salted with KEY. ValidateLicence given a file name reads the file and passes
 * its text to the overload taking data. That overload parses quantity and company, recomputes the
 * trailing hash, then checks the dates, the app code and optionally this machine's CPU id against
 * the first line. Each failure stores its message in description and logs it, and the getters
 * expose the values from the most recent call.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using Brivotix.General.Core;
using Brivotix.HardwareInfo;

namespace Brivotix.LicenseManager
{
    public class LicenseManager
    {
        /// <summary>
        /// Salt for every hash here; a license validates only if it was created with the same
        /// value.
        /// </summary>
        private const string KEY = "LICENSE_SALT_PLACEHOLDER";
        private string description;
        private Logger logger;
        /// <summary>
        /// CreateLicence sets quantity, and ValidateLicence sets both it and company while parsing,
        /// before any check, so a rejected license still updates them.
        /// </summary>
        private int quantity = 0;
        private string company;
        
        public LicenseManager()
        {
            description = "";
            logger = new Logger("LicenseManager");
        }

        public string getDescription()
        {
            return this.description;
        }

        public int getLicenseQuantity()
        {
            return this.quantity;
        }

        public string getCompany()
        {
            return this.company;
        }

        /// <summary>
        /// Create the licence
        /// </summary>
        public void CreateLicence(String AppCode,String AppName, String uniqueId, int quantity, String customer, String strFileName, DateTime Init, DateTime Finish)
        {
            this.quantity = quantity;
            HashManager hashManager = new HashManager();
            // Builds seven newline-terminated lines: hashed identity, start and end dates as
            // yyyyMMdd (month 3 becomes 03), then app code, name, quantity and customer; a value
            // containing a newline would shift every later line.
            String tmp = hashManager.Encode("ID_UNIQUE=" + uniqueId, KEY) + "\n" + 
                         Init.Year.ToString("0000")+Init.Month.ToString("00")+Init.Day.ToString("00") +"\n" +
                         Finish.Year.ToString("0000")+ Finish.Month.ToString("00") + Finish.Day.ToString("00") + "\n" +
                         "APP_CODE=" + AppCode + "\n"+ 
                         "APP_NAME=" + AppName + "\n"+
                         "QUANTITY="+ quantity + "\n" +
                         "CUSTOMER="+ customer + "\n";


            // The signature covers all seven lines and has no trailing newline, so it parses back
            // as the eighth field.
            tmp = tmp + hashManager.Encode(tmp, KEY);

            StreamWriter sw = new StreamWriter(strFileName, false);
            sw.Write(tmp);
            sw.Close();
        }        

        /// <summary>
        /// Validate a licence
        /// </summary>
        public bool ValidateLicence(String AppCode,String AppName,DateTime today, String data,bool checkCPUId)
        {
            HardwareInfo.HardwareInfo hwinfo = new HardwareInfo.HardwareInfo();            
            // A file from CreateLicence splits into eight parts, with Words[7] holding the
            // signature; fewer parts throw an index exception here or below.
            String[] Words = data.Split(new char[] {'\n'});
            DateTime cInit, cFinish;

            String[] qtd = Words[5].Split(new char[] { '='});
            quantity = Convert.ToInt32(qtd[1]);
            // Only the text between the first and second '=' is kept, so a customer name
            // containing '=' is cut short.
            String[] company = Words[6].Split(new char[] { '=' });
            this.company=company[1];

            // Validate signature.
            String pwd = Words[0] + "\n" +
                         Words[1] + "\n" +
                         Words[2] + "\n" +
                         Words[3] + "\n" +
                         Words[4] + "\n" +
                         Words[5] + "\n" +
                         Words[6] + "\n";

            HashManager hash = new HashManager();
            // Recomputing over the first seven lines makes any edit to them fail this check.
            if (!hash.Encode(pwd, KEY).Equals(Words[7]))
            {                
                description = "LicenseKey Changed";
                WriteLog(description);
                return false;
            }
            
            // Validate dates.
            cInit = new DateTime(Convert.ToInt16(Words[1].Substring(0, 4)), Convert.ToInt16(Words[1].Substring(4, 2)), Convert.ToInt16(Words[1].Substring(6, 2)));
            cFinish = new DateTime(Convert.ToInt16(Words[2].Substring(0, 4)), Convert.ToInt16(Words[2].Substring(4, 2)), Convert.ToInt16(Words[2].Substring(6, 2)));
            
            // The parsed dates are midnight, so adding a day keeps the whole finish day valid:
            // with finish day D, D at 23:59 and D+1 at 00:00 pass, while D+1 at 00:01 fails.
            if (today.CompareTo(cInit) < 0 || today.CompareTo(cFinish.AddDays(1))>0) 
            {
                description = "License has caducated. Your license is from " + cInit.ToString() + " To " + cFinish.ToString();
                WriteLog(description);
                return false;
            }

            // Validate application code.
            if (!Words[3].Equals("APP_CODE=" + AppCode))
            { 
                description = "Licenses is not for Application";
                WriteLog(description);
                return false;
            }

            // Validate if CPUId is licensed.
            if (checkCPUId)
            {
                // This passes only if the license was created with this machine's CPU id as
                // uniqueId.
                if (!hash.Encode("ID_UNIQUE=" + hwinfo.GetCPUId(), KEY).Equals(Words[0]))
                {
                    description = "CPU ID is not licensed";
                    WriteLog(description);
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Validate a license
        /// </summary>
        public bool ValidateLicence(String AppCode, String AppName, String strFileName, DateTime today,bool checkCPUId)
        {
            // Any parse, date or index exception from the data overload lands in the catch and
            // returns false.
            try
            {

                if (!File.Exists(strFileName))
                {
                    description = "LicenseKey File not found :" + strFileName;
                    WriteLog(description);
                    return false;
                }

                string data = System.Text.Encoding.UTF8.GetString(System.IO.File.ReadAllBytes(strFileName));
                return ValidateLicence(AppCode, AppName, today, data, checkCPUId);
            }
            catch (Exception ex)
            {
                description = "Error on License validation:"+ex.ToString();
                WriteLog(description);
                return false;
            }

        }

        public override string ToString()
        {
            return " Licensed to " + this.company + " - " + this.quantity + " concurrent users";
        }

        /// <summary>
        /// Write logs
        /// </summary>
        internal void WriteLog(String message)
        {
            try
            {
                // Logger failures are swallowed so that logging never changes a validation result.
                logger.Write(message);
            }
            catch (Exception)
            {
            }
        }
    }
}
