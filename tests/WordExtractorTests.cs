using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace OfficeImageExtractor.Tests
{
    public class WordExtractorTests
    {
        static void AssertColour(string fileName, Color colour)
        {
            using (Bitmap bitmap = new Bitmap(fileName))
                Assert.Equal(colour.ToArgb(), bitmap.GetPixel(bitmap.Width / 2, bitmap.Height / 2).ToArgb());
        }

        [Fact]
        public void ExtractImagesWritesEachPictureAndReturnsThumbnails()
        {
            WordExtractor extractor = WordExtractor.GetWordExtractor();
            File.Delete(Path.Combine(extractor.TemporaryFolder, "0.Wmf"));
            File.Delete(Path.Combine(extractor.TemporaryFolder, "1.Wmf"));

            Image[] thumbnails = extractor.ExtractImages(Path.GetFullPath("sample.docx"));

            Assert.Equal(new[] { new Size(128, 64), new Size(128, 128) }, new[] { thumbnails[0].Size, thumbnails[1].Size });
            Assert.Equal("sample.docx", extractor.DocumentName);
            AssertColour(Path.Combine(extractor.TemporaryFolder, "0.Wmf"), Color.Blue);
            AssertColour(Path.Combine(extractor.TemporaryFolder, "1.Wmf"), Color.FromArgb(0, 160, 0));
        }

        [Fact]
        public void ExtractImagesPassesAnErrorUpAndClosesTheProgressWindow()
        {
            Assert.Throws<FileNotFoundException>(() => WordExtractor.GetWordExtractor().ExtractImages(Path.GetFullPath("missing.docx")));
            Assert.Empty(Application.OpenForms);
        }
    }
}
