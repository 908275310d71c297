using System.Drawing;

namespace RenbeRix.Properties
{
    /// <summary>
    /// The program's image resources. The art itself is missing, so each image is a blank placeholder
    /// of the size the filter button shows.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap filter_applied
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap filter_null
        {
            get { return new Bitmap(16, 16); }
        }
    }
}
