namespace JALNEDOR
{
    public static class ApplicationExtensions
    {
        /// <summary>
        /// Compares two dotted versions number by number: -1 when a is older than b, 0 when they
        /// are the same, 1 when a is newer ("1.10" is newer than "1.9"; a missing number is 0).
        /// </summary>
        public static int CompareVersion(string a, string b)
        {
            string[] aParts = (a ?? string.Empty).Split('.');
            string[] bParts = (b ?? string.Empty).Split('.');
            for (int i = 0; i < aParts.Length || i < bParts.Length; i++)
            {
                int x = 0;
                int y = 0;
                if (i < aParts.Length)
                {
                    int.TryParse(aParts[i], out x);
                }
                if (i < bParts.Length)
                {
                    int.TryParse(bParts[i], out y);
                }
                if (x != y)
                {
                    return x < y ? -1 : 1;
                }
            }
            return 0;
        }
    }
}
