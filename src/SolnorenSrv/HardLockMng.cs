/*
 * Reads a license serial from a hardware key through a COM object, and falls back to the
 * SoftLockMng machine id when the key yields nothing. The key counts only if it opens without
 * error and the MD5 of a data partition matches a stored hash. The wait cursor shows during the
 * read and is reset in a finally block. The MD5 helpers hash UTF-8 text to lowercase hex and
 * compare without regard to case.
 */
using System;
using System.Runtime.InteropServices;
using TINYLib;


namespace TstJWS.SolnorenSrv
{
    class HardLockMng : LockMng
    {
        public override String GetSerial()
        {
            String serial = ReadSerialNumber();
            // An empty string from ReadSerialNumber means no usable key, so the soft lock supplies
            // the serial.
            if (String.IsNullOrEmpty(serial))
                return new SoftLockMng().GetSerial();
            else
                return serial;
        }

        private String ReadSerialNumber()
        {

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                // Exceptions thrown while creating or using the COM object are not caught here.
                // They reach the caller after the finally block resets the cursor.
                Type tinyType = Type.GetTypeFromCLSID(new Guid("0CA5A93D-F6BD-4398-809A-9F767276EF77"));
                Tiny t = (Tiny)Activator.CreateInstance(tinyType);
                t.FirstTinyHID("<TINY_HID_KEY>");
                // Both conditions must hold. Otherwise the key is disconnected below and "" is
                // returned.
                if (t.TinyErrCode == 0 && VerifyMd5Hash(t.GetDataPartitionHID(0, 14), "271936d559fd16eeabf1037211b07928"))
                {
                    String s = t.GetSerialNumberHID();
                    // The key is disconnected on both return paths.
                    t.DisconnectFromTinyHID();
                    return s;
                }

                t.DisconnectFromTinyHID();

                return "";
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        private static bool VerifyMd5Hash(System.Security.Cryptography.MD5 md5Hash, string input, string hash)
        {
            // Hash the input.
            string hashOfInput = GetMd5Hash(md5Hash, input);

            // Create a StringComparer an compare the hashes.
            StringComparer comparer = StringComparer.OrdinalIgnoreCase;

            // Compares without regard to case, so an uppercase stored hash still matches the
            // lowercase output of GetMd5Hash.
            if (0 == comparer.Compare(hashOfInput, hash))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private static bool VerifyMd5Hash(String input, String hash)
        {
            return VerifyMd5Hash(System.Security.Cryptography.MD5.Create(), input, hash);
        }

        private static string GetMd5Hash(System.Security.Cryptography.MD5 md5Hash, string input)
        {
            // Convert the input string to a byte array and compute the hash.
            byte[] data = md5Hash.ComputeHash(System.Text.Encoding.UTF8.GetBytes(input));

            // Create a new Stringbuilder to collect the bytes
            // and create a string.
            System.Text.StringBuilder sBuilder = new System.Text.StringBuilder();

            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                // The "x2" format gives two lowercase hex digits per byte, so the 16-byte MD5
                // becomes 32 characters.
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string.
            return sBuilder.ToString();
        }

        private static String GetMd5Hash(String input)
        {
            return GetMd5Hash(System.Security.Cryptography.MD5.Create(), input);
        }
    }
}
