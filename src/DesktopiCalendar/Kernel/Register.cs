/*
 * Keeps registration and trial data under a subkey of the current user's registry hive.
 * GetSerialCode derives a 15-character uppercase hex serial from an email plus the private key
 * constant via MD5; SaveSerial stores the email and serial, and GetEmail, GetLocalSerial and
 * ValidateSerial read and check them. SaveDate stores a DES-encrypted timestamp in the version
 * value, which GetRunPeriod decrypts to count the days since it was written, so GetRunPeriod
 * returns 0 until SaveDate has run. Two static helpers test a mail host name pattern and the UAC
 * registry flag.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

using Microsoft.Win32;

namespace DesktopiCalendar.Kernel
{
    class Register
    {
        public static string PassKey = "PASS_KEY";
        private const string key = "SERIAL_SALT_PLACEHOLDER";
        /// <summary>
        /// Encrypt and Decrypt use its ASCII bytes as both the DES key and the IV, so it must
        /// encode to the 8 bytes DES requires. Changing it makes already stored dates
        /// undecryptable.
        /// </summary>
        private const string dateKey = "DATE_KEY";

        public string GetSerialCode(string email, bool toUp)
        {
            // toUp uppercases the trimmed email before the key is appended, which gives a second
            // variant that ValidateSerial also accepts.
            email = email.Trim();
            string result;
            if (toUp)
                result = email.ToUpper() + key;
            else
                result = email + key;

            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            // ASCII encoding turns non-ASCII characters into '?', so emails that differ only in
            // such characters share a serial.
            byte[] buffer1 = Encoding.ASCII.GetBytes(result);
            buffer1 = md5.ComputeHash(buffer1);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < 15; i++)
            {
                sb.Append(buffer1[i].ToString("x2").ToUpper());
            }
            // Fifteen of the 16 hash bytes become 30 hex characters, and only the first 15 are
            // kept; a hash starting 3A 9F 0C gives a serial starting 3A9F0C.
            return sb.ToString().Substring(0, 15);
        }

        public void SaveSerial(string email, string serial)
        {
            RegistryKey rootKey, subKey;
            rootKey = Registry.CurrentUser;
            // Opened writable; the subkey is created on the first save if it does not exist.
            subKey = rootKey.OpenSubKey(@"Software\bridanex", true);
            if (subKey == null) subKey = rootKey.CreateSubKey(@"Software\bridanex");
            subKey.SetValue("UserName", email);
            subKey.SetValue("Code", serial);
            subKey.Close();
            rootKey.Close();
        }

        public void SaveDate()
        {
            RegistryKey rootKey, subKey;
            rootKey = Registry.CurrentUser;
            subKey = rootKey.OpenSubKey(@"Software\bridanex", true);
            if (subKey == null) subKey = rootKey.CreateSubKey(@"Software\bridanex");

            // The timestamp is written in invariant culture so GetRunPeriod can parse it under any
            // locale; the stored value is the hex ciphertext.
            subKey.SetValue("version", Register.Encrypt(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), dateKey));
            subKey.Close();
            rootKey.Close();
        }

        #region encrypt
        //加密
        public static string Encrypt(string pToEncrypt, string sKey)
        {
            System.Security.Cryptography.DESCryptoServiceProvider des = new System.Security.Cryptography.DESCryptoServiceProvider();
            // Encoding.Default is the system ANSI code page, which matches the decoding in
            // Decrypt.
            byte[] inputByteArray = System.Text.Encoding.Default.GetBytes(pToEncrypt);
            //建立加密对象的密钥和偏移量，此值重要，不能修改 
            des.Key = System.Text.ASCIIEncoding.ASCII.GetBytes(sKey);
            des.IV = System.Text.ASCIIEncoding.ASCII.GetBytes(sKey);
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(ms, des.CreateEncryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // FlushFinalBlock adds the default PKCS7 padding, so the ciphertext is a multiple of 8
            // bytes: a 19-character timestamp becomes 24 bytes, returned as 48 hex characters.
            cs.FlushFinalBlock();
            StringBuilder ret = new StringBuilder();
            foreach (byte b in ms.ToArray())
            {
                ret.AppendFormat("{0:X2}", b);
            }
            return ret.ToString();
        }

        #region DecryptPass
        public static string Decrypt(string pToDecrypt, string sKey)
        {
            System.Security.Cryptography.DESCryptoServiceProvider des = new System.Security.Cryptography.DESCryptoServiceProvider();
            // Each pair of hex characters becomes one byte. A trailing odd character is ignored,
            // and non-hex text throws FormatException.
            byte[] inputByteArray = new byte[pToDecrypt.Length / 2];
            for (int x = 0; x < pToDecrypt.Length / 2; x++)
            {
                int i = (Convert.ToInt32(pToDecrypt.Substring(x * 2, 2), 16));
                inputByteArray[x] = (byte)i;
            }
            //建立加密对象的密钥和偏移量 
            des.Key = System.Text.ASCIIEncoding.ASCII.GetBytes(sKey);
            des.IV = System.Text.ASCIIEncoding.ASCII.GetBytes(sKey);
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(ms, des.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // A wrong key or altered ciphertext can fail padding removal here and throw
            // CryptographicException.
            cs.FlushFinalBlock();
            return System.Text.Encoding.Default.GetString(ms.ToArray());
        }
        #endregion

        #endregion

        /// <summary>
        /// Get the number of days since the saved start date.
        /// </summary>
        public int GetRunPeriod()
        {
            RegistryKey rootKey, subKey;
            rootKey = Registry.CurrentUser;
            int period = 0;
            // Opened read-only; with no subkey the trial counts as just started.
            subKey = rootKey.OpenSubKey(@"Software\bridanex", false);
            if (subKey == null) return period;

            // When version is missing, the default DateTime.Now parses on the next check, is
            // encrypted and then decrypted again, and gives a period of 0.
            object obj = subKey.GetValue("version", DateTime.Now);

            // for version before 2.1.1.1
            DateTime dd;
            // A value stored as a plain date is converted to the encrypted form, so the following
            // Decrypt handles both formats.
            if (DateTime.TryParse(obj.ToString(), out dd))
            {
                obj = Encrypt(dd.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), Register.dateKey);
            }

            obj = Decrypt(obj.ToString(), Register.dateKey);
            if (obj != null)
            {
                DateTime dt = DateTime.Parse(obj.ToString(), CultureInfo.InvariantCulture);
                // Days counts whole elapsed days only, so a timestamp 2 days and 23 hours old
                // gives 2. Exceptions from Decrypt or Parse propagate to the caller.
                period = (DateTime.Now - dt).Days;
            }
            subKey.Close();
            rootKey.Close();

            return period;
        }

        /// <summary>
        /// get the saved local user email
        /// </summary>
        public string GetEmail()
        {
            RegistryKey rootKey, subKey;
            rootKey = Registry.CurrentUser;
            string email = null;
            subKey = rootKey.OpenSubKey(@"Software\bridanex", false);
            if (subKey == null) return email;

            object obj = subKey.GetValue("UserName");
            if (obj != null)
            {
                // The cast throws if UserName was stored as a non-string registry type.
                email = (string)obj;
            }
            subKey.Close();
            rootKey.Close();

            return email;
        }

        /// <summary>
        /// Get local register serial
        /// </summary>
        public string GetLocalSerial()
        {
            RegistryKey rootKey, subKey;
            rootKey = Registry.CurrentUser;
            string serial = null;
            subKey = rootKey.OpenSubKey(@"Software\bridanex", false);
            if (subKey == null) return serial;

            object obj = subKey.GetValue("Code");
            if (obj != null)
            {
                serial = (string)obj;
            }
            subKey.Close();
            rootKey.Close();

            return serial;
        }

        /// <summary>
        /// Validate the serial against the email
        /// </summary>
        public bool ValidateSerial(string email, string serial)
        {
            // Both the uppercased-email variant and the as-typed variant are accepted, and
            // upper-casing both sides makes the comparison case-insensitive. A null serial throws.
            string localSerial = GetSerialCode(email, true).ToUpper();
            string serverSerial = GetSerialCode(email, false).ToUpper();
            serial = serial.ToUpper();
            return localSerial == serial || serverSerial == serial;
        }

        /// <summary>
        /// Is date key exist
        /// </summary>
        public bool IsDateExist()
        {
            RegistryKey rootKey, subKey;
            rootKey = Registry.CurrentUser;
            subKey = rootKey.OpenSubKey(@"Software\bridanex", false);
            object obj = null;
            if (subKey != null)
            {
                // Only presence is checked; the value is neither decrypted nor parsed.
                obj = subKey.GetValue("version");
                subKey.Close();
            }

            rootKey.Close();

            if (obj == null) return false;

            return true;
        }

        /// <summary>
        /// Validate the email server format
        /// </summary>
        public static bool ValidateEmailServer(string smtpServer)
        {
            // The pattern needs at least two dot-separated labels, as in mail.example.com, so
            // localhost fails. IsMatch is unanchored, so a longer string also passes if any
            // substring matches.
            string ipPattern = @"[a-zA-Z0-9][-a-zA-Z0-9]{0,62}(\.[a-zA-Z0-9][-a-zA-Z0-9]{0,62})+\.?";
            if (Regex.IsMatch(smtpServer, ipPattern))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Is UAC enabled on the OS
        /// </summary>
        public static bool IsUACEnabledOS()
        {
            // GetValue returns the empty-string default when the key exists without EnableLUA, and
            // null when the key itself is missing. Null is not equal to "", but
            // Convert.ToInt32(null) gives 0, so that case also returns false.
            object regKeyValue = Microsoft.Win32.Registry.GetValue(
                "HKEY_LOCAL_MACHINE\\Software\\Microsoft\\Windows\\CurrentVersion\\Policies\\System",
                "EnableLUA",
                "");

            if ((regKeyValue as string) == "")
                return false; //WinXp and earlier. No UAC

            if (System.Convert.ToInt32(regKeyValue) == 0)
                return false; //UAC is disabled

            if (System.Convert.ToInt32(regKeyValue) == 1)
                return true; //UAC is enabled

            return false;
        }

    }
}
