using System.Drawing;
using Xunit;

namespace OfficeImageExtractor.Tests
{
    public class WaterMarkTests
    {
        static Bitmap Stamp(string text, int width, int height)
        {
            WaterMarkProperties properties = new WaterMarkProperties();
            properties.Text = text;
            properties.Font = new Font(FontFamily.GenericSansSerif, 72, FontStyle.Bold);
            properties.Color = Color.Red;
            properties.Transparency = 128;
            WaterMark waterMark = new WaterMark(properties.Text, properties.Font.Name, (int)properties.Font.Size,
                properties.Font.Style, properties.Color, properties.Transparency);
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bitmap))
                g.Clear(Color.White);
            Assert.Same(bitmap, waterMark.Apply(bitmap));
            return bitmap;
        }

        [Fact]
        public void ApplyDrawsTheTextAlongTheDiagonal()
        {
            Bitmap bitmap = Stamp("Sample", 400, 300);
            bool red = false;
            for (int x = 180; x < 220; x++)
                for (int y = 130; y < 170; y++)
                    red |= bitmap.GetPixel(x, y).R - bitmap.GetPixel(x, y).G > 50;
            Assert.True(red);
            Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(399, 0).ToArgb());
            Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(0, 299).ToArgb());
        }

        [Fact]
        public void ApplyDrawsATextTooLongForAnySize()
        {
            Stamp(new string('W', 400), 40, 30);
        }
    }
}
