/*
 * Derives a machine-bound license key. The WMI processor id is hashed with MD5 into an activation
 * key, and that key's bytes are hashed with SHA-256 and then MD5 into an authorization key.
 * GetSecurityInfo compares the result with the first line of Serial.txt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using Zalvivia.Logs;
using System.Management;
using System.Windows.Forms;

namespace SyncTimeDevices
{
    public static class SystemInfo
    {
        public static string GetActivationKey(string idKey)         // По id процессора выдачем ключ активации
        {
            // BitConverter yields pairs joined by hyphens, such as "AB-CD-EF-01". The regex
            // removes every second hyphen, so this becomes "ABCD-EF01", groups of four hex digits.
            return Regex.Replace(BitConverter.ToString(MD5.Create().ComputeHash(Encoding.ASCII.GetBytes(idKey))), @"(..)-(..)(-?)", "$1$2$3");
        }

        public static string GetAutorizationKey(string activationKey)          // По ключу активации получаем ключ авторизации.
        {
            MD5 md5 = MD5.Create();
            SHA256 sha256Key = SHA256.Create();

            // Hyphens are dropped and each two hex digits are parsed into one byte, so "ABCD-EF01"
            // gives the bytes AB, CD, EF and 01.
            string s = activationKey.Replace("-", "");
            List<byte> byteActivationKey = new List<byte>();
            for (int i = 0; i < s.Length; i += 2)
            {
                byteActivationKey.Add(byte.Parse(s[i] + "" + s[i + 1], System.Globalization.NumberStyles.HexNumber));
            }

            return Regex.Replace(BitConverter.ToString(md5.ComputeHash(sha256Key.ComputeHash(byteActivationKey.ToArray()))), @"(..)-(..)(-?)", "$1$2$3");         // Преобразовали в md5 секретный ключ

        }
        public static string GetId()                                               // Получает id процессора. По этому id выдается ключ активации.
        {
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_processor");
            foreach (ManagementObject mo in searcher.Get())
            {
                // Returns the id of the first processor the query yields, or an empty string if it
                // yields none.
                return mo["processorId"].ToString();
            }
            return "";
        }

        public static bool GetSecurityInfo()
        {
            string id = GetId();
            // Creates an empty Serial.txt if it is absent, so a fresh install reads zero lines and
            // the check returns false.
            if (!File.Exists(Application.StartupPath + "//Serial.txt"))
            {
                using (StreamWriter sw = new StreamWriter(Application.StartupPath + "//Serial.txt"))
                {
                }
            }

            string[] allLines = File.ReadAllLines(Application.StartupPath + "//Serial.txt",System.Text.Encoding.Default);

            return allLines.Length > 0 ? allLines[0] == GetAutorizationKey(GetActivationKey(id)) : false;
        }
    }
}
