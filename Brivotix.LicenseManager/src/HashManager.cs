/*
 * Salts a key, MD5-hashes its ASCII bytes and renders the digest as uppercase hex; LicenseManager
 * uses this to sign licenses and to check them. Encode and Decode build their input the same way
 * and overwrite the shared sSourceData and tmpSource fields on every call.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace Brivotix.LicenseManager
{
    public class HashManager
    {

        String sSourceData;
        Byte[] tmpSource;

        public String Encode(String KeyTopEncript,String strSalt)
        {

            Byte[] tmpHash=null;

            sSourceData = KeyTopEncript + strSalt;

            tmpSource = System.Text.Encoding.ASCII.GetBytes(sSourceData);
            // Every pass rehashes the same unchanged tmpSource, so the result equals one MD5 of
            // it, which is why Decode's single hash can match.
            for (int i = 0; i <= 999; i++)
            {
                tmpHash = new MD5CryptoServiceProvider().ComputeHash(tmpSource);
            }

            return ByteArrayToString(tmpHash); 
        }



        public Boolean Decode(String KeyToDecrypt, String strSalt, String KeyEncripted)
        {
            sSourceData = KeyToDecrypt + strSalt;
            tmpSource = System.Text.Encoding.ASCII.GetBytes(sSourceData);
            Byte[] tmpHash = new MD5CryptoServiceProvider().ComputeHash(tmpSource);
            // The comparison is ordinal and case-sensitive, so KeyEncripted must be uppercase hex.
            if (ByteArrayToString(tmpHash).Equals(KeyEncripted))
                return true;
            else
                return false;
        }
        


        private static String ByteArrayToString(Byte[] arrInput)
        {
            int i;
            StringBuilder sOutput = new StringBuilder(arrInput.Length);
            for (i = 0; i < arrInput.Length - 1; i++)
            {
                sOutput.Append(arrInput[i].ToString("X2"));
            }
            return sOutput.ToString();
        }

    }
}
