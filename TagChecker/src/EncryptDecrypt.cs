/*
 * Encrypts and decrypts text with Rijndael, deriving the key and IV from a password with
 * PasswordDeriveBytes and a fixed salt. The string methods convert text to UTF-16 bytes and
 * ciphertext to Base64, then call the byte methods. Every exception is logged with LogFile and
 * swallowed: the byte methods then return null and the string methods return an empty string.
 * Decryption succeeds only with the same password, salt and derivation order used to encrypt.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Selromex.Utility;

namespace TagChecker
{
    class EncryptDecrypt
    {
        /// <summary>
        /// Encrypts through a CryptoStream into a MemoryStream. If Key or IV has a length Rijndael
        /// rejects, the assignment throws, and the method logs it and returns null.
        /// </summary>
        public static byte[] EncryptByte(byte[] clearData, byte[] Key, byte[] IV)
        {
            byte[] encryptedBytes = null;

            try
            {
                LogFile.LogToFile("TagChecker:EncryptDecrypt:EncryptByte() - Start");
                MemoryStream ms = new MemoryStream();
                Rijndael rij = Rijndael.Create();
                rij.Key = Key;
                rij.IV = IV;
                CryptoStream cs = new CryptoStream(ms, rij.CreateEncryptor(), CryptoStreamMode.Write);
                cs.Write(clearData, 0, clearData.Length);
                // Closing flushes the final padded block into ms; reading ms.ToArray() before this
                // would drop that block.
                cs.Close();
                encryptedBytes = ms.ToArray();
            }
            catch (Exception e)
            {
                LogFile.LogToFile("TagChecker:EncryptDecrypt:EncryptByte() - EXCEPTION: " + e.ToString());
            }

            return encryptedBytes;
        }

        /// <summary>
        /// Returns "" for empty text or an empty password. A null argument throws on .Length, is
        /// caught and logged, and also yields "".
        /// </summary>
        public static string EncryptString(string clearText, string Password)
        {
            byte[] clearBytes = null;
            string cipherText = string.Empty;

            try
            {
                //Only encrypt if we have some text and a password
                if (clearText.Length > 0 && Password.Length > 0)
                {
                    LogFile.LogToFile("TagChecker:EncryptDecrypt:EncryptString() - Start");
                    clearBytes = Encoding.Unicode.GetBytes(clearText);
                    // The 32-byte key is taken before the 16-byte IV from the same
                    // PasswordDeriveBytes instance. DecryptString repeats this exact order and
                    // salt, and changing either side breaks decryption of existing ciphertext.
                    PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c });
                    // If EncryptByte fails and returns null, Convert.ToBase64String throws, which
                    // the catch below turns into an empty result.
                    byte[] encryptedData = EncryptByte(clearBytes, pdb.GetBytes(32), pdb.GetBytes(16));
                    cipherText = Convert.ToBase64String(encryptedData);
                }
            }
            catch (Exception e)
            {
                LogFile.LogToFile("TagChecker:EncryptDecrypt:EncryptString() - EXCEPTION: " + e.ToString());
            }

            return cipherText;
        }

        /// <summary>
        /// Mirrors EncryptByte with a decryptor. A wrong key or IV or corrupted data usually
        /// surfaces as a padding error when cs.Close() flushes, which is caught and returns null.
        /// </summary>
        public static byte[] DecryptByte(byte[] cipherData, byte[] Key, byte[] IV)
        {
            byte[] clearBytes = null;

            try
            {
                LogFile.LogToFile("TagChecker:EncryptDecrypt:DecryptByte() - Start");
                MemoryStream ms = new MemoryStream();
                Rijndael rij = Rijndael.Create();
                rij.Key = Key;
                rij.IV = IV;
                CryptoStream cs = new CryptoStream(ms, rij.CreateDecryptor(), CryptoStreamMode.Write);
                cs.Write(cipherData, 0, cipherData.Length);
                cs.Close();
                clearBytes = ms.ToArray();
            }
            catch (Exception e)
            {
                LogFile.LogToFile("TagChecker:EncryptDecrypt:DecryptByte() - EXCEPTION: " + e.ToString());
            }

            return clearBytes;
        }

        /// <summary>
        /// Reverses EncryptString. Empty input or an empty password returns "" without logging a
        /// start entry.
        /// </summary>
        public static string DecryptString(string cipherText, string Password)
        {
            byte[] cipherBytes = null;
            string clearText = string.Empty;

            try
            {
                //Only decrypt if we have some text and a password
                if (cipherText.Length > 0 && Password.Length > 0)
                {
                    LogFile.LogToFile("TagChecker:EncryptDecrypt:DecryptString() - Start");
                    // Text that is not valid Base64 throws FormatException here, which is caught
                    // and gives "".
                    cipherBytes = Convert.FromBase64String(cipherText);
                    PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c });
                    byte[] decryptedData = DecryptByte(cipherBytes, pdb.GetBytes(32), pdb.GetBytes(16));
                    
                    // If DecryptByte returned null, GetString throws and the catch yields "". The
                    // bytes are decoded as UTF-16 to match the encoding EncryptString used.
                    clearText = Encoding.Unicode.GetString(decryptedData);
                }
            }

            catch (Exception e)
            {
                LogFile.LogToFile("TagChecker:EncryptDecrypt:DecryptString() - EXCEPTION: " + e.ToString());
            }

            return clearText;
        }
    }
}
