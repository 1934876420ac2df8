using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace OfficeImageExtractor
{
    /// <summary>
    /// Reads pictures from the clipboard.
    /// </summary>
    public static class ClipboardAPI
    {
        /// <summary>
        /// Returns the enhanced metafile on the clipboard, or null when there is none.
        /// </summary>
        /// <returns>the metafile</returns>
        public static Image ExtractImage()
        {
            Stream stream = Clipboard.GetData(DataFormats.EnhancedMetafile) as Stream;
            if (stream == null)
                return null;
            return new Metafile(stream);
        }
    }
}
