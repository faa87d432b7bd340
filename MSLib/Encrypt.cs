namespace MSLib.Utility
{
    /// <summary>
    /// The database password is hidden by the product; nothing is decoded here. The stand-in
    /// database has no password, so the text is returned as given.
    /// </summary>
    public static class Encrypt
    {
        public static string DecryptString(string strText)
        {
            return strText;
        }
    }
}
