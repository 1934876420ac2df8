using System;
using System.Collections;
using System.Drawing;
using System.IO;

namespace OfficeImageExtractor
{
    /// <summary>
    /// Base of the extractors: the values passed to Office, the temporary folder that holds the
    /// extracted pictures and the thumbnails of the last document.
    /// </summary>
    public abstract class OfficeImageExtractor
    {
        /// <summary>
        /// Passed for every optional Office argument.
        /// </summary>
        protected object oMissing = System.Reflection.Missing.Value;
        /// <summary>
        /// Documents are opened read-only.
        /// </summary>
        protected object oReadOnly = true;
        /// <summary>
        /// Thumbnails of the extracted pictures.
        /// </summary>
        protected ArrayList m_ImageArray;
        /// <summary>
        /// Folder where the full pictures are written.
        /// </summary>
        protected string m_TemporaryFolder;

        string documentName;

        /// <summary>
        /// Creates the temporary folder.
        /// </summary>
        protected OfficeImageExtractor()
        {
            m_TemporaryFolder = Path.Combine(Path.GetTempPath(), "OfficeImageExtractor");
            Directory.CreateDirectory(m_TemporaryFolder);
        }

        /// <summary>
        /// Name of the last document opened.
        /// </summary>
        public string DocumentName
        {
            get
            {
                return documentName;
            }
            protected set
            {
                documentName = value;
            }
        }

        /// <summary>
        /// Folder where the full pictures are written.
        /// </summary>
        public string TemporaryFolder
        {
            get
            {
                return m_TemporaryFolder;
            }
        }

        /// <summary>
        /// Draws the image into a new bitmap that fits 128 x 128 and keeps its aspect ratio.
        /// </summary>
        /// <param name="image">picture to reduce</param>
        /// <returns>the thumbnail</returns>
        public static Image GetThumbnail(Image image)
        {
            double scale = Math.Min(128.0 / image.Width, 128.0 / image.Height);
            return new Bitmap(image, Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale)));
        }
    }
}
