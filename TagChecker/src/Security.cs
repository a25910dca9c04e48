namespace LowLevelLibWrapper
{
    public class Security
    {
        private static string encryptedpwd = string.Empty;

        /// <summary>
        /// The encrypted password, as AppGlobals.DESPassword keeps it.
        /// </summary>
        public static string EncryptedPwd
        {
            get { return encryptedpwd; }
            set { encryptedpwd = value; }
        }
    }
}
