using System.Drawing;

namespace DBMapper
{
    /// <summary>
    /// What the program tells the library about itself.
    /// </summary>
    public static class App
    {
        /// <summary>
        /// The application's icon, set by the program; null leaves a form its own icon.
        /// </summary>
        public static Icon Icon;
    }
}
