using System.Collections.Generic;

namespace Utils
{
    public static class NetworkFile
    {
        /// <summary>
        /// Title -> folder path of the folders that scans arrive in; the program fills it.
        /// </summary>
        public static Dictionary<string, string> Folders = new Dictionary<string, string>();
    }
}
