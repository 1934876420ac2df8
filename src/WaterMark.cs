using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;

namespace OfficeImageExtractor
{
    /// <summary>
    /// Draws text along the image diagonal, using the largest font size that fits.
    /// </summary>
    class WaterMark
    {
        string waterMarkText;
        string fontName;
        Color color;
        FontStyle fontStyle;
        int maxFontSize;
        
        public WaterMark(string waterMarkText,string fontName, int maxFontSize, FontStyle fontStyle, Color color, byte alpha)
        {
            this.waterMarkText = waterMarkText;
            this.fontName = fontName;
            this.fontStyle = fontStyle;
            // The alpha byte replaces the colour's own alpha, so 128 gives about half
            // transparency.
            this.color = Color.FromArgb(alpha, color);
            this.maxFontSize = maxFontSize;
        }

        public Image Apply(Image image)
        {
            Graphics g = Graphics.FromImage(image);
            // The slope is height over width, so a 400x300 image gives atan(0.75), about 36.9
            // degrees.
            double slope = (double)image.Height / image.Width;
            double rotation = Math.Atan(slope) * 180 / Math.PI;//angle whose tangent is the quotient 
            // Half the diagonal, 250 for 400x300. It is the x of the draw point after rotation, so
            // the text is centred on the diagonal.
            double halfDiagonal = Math.Sqrt(image.Height * image.Height + image.Width * image.Width) / 2;
            double sinRotate = Math.Sin(rotation * (Math.PI / 180));
            double cosRotate = Math.Cos(rotation * (Math.PI / 180));
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            Font font = new Font(fontName, maxFontSize, fontStyle);
            // Counts down from maxFontSize and stops at the first size whose rotated box fits. If
            // none fits, the size-1 font is used.
            for (int i = maxFontSize; i > 0; i--)
            {
                font.Dispose();
                font = new Font(fontName, i, fontStyle);
                //To find the size of our string we use MeasureString
                SizeF stringSize = g.MeasureString(waterMarkText, font, int.MaxValue);
                double verticalOfWidth = sinRotate * stringSize.Width;
                double horizontalOfHeight = sinRotate * stringSize.Height;
                //Now we need to get the distance from our draw point
                //Sine is the opposite over the hypotenuse so --> SIN(θ) = OPPOSITE / HYPOTENUSE
                //Therefore OPPOSITE = SIN(θ) * HYPOTENUSE
                //Same deal for the width except using cosine intead of sine --> COS(θ) = ADJACENT / HYPOTENUSE
                // --> ADJACENT = COS(θ) * HYPOTENUSE
                double verticalOfHeight = cosRotate * stringSize.Height;
                double horizontalOfWidth = cosRotate * stringSize.Width;
                // The projected height and width of the rotated box must both be smaller than the
                // image.
                if (verticalOfWidth + verticalOfHeight < image.Height && horizontalOfHeight + horizontalOfWidth < image.Width) break;
            }
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.RotateTransform((float)rotation);
            // The graphics object draws directly onto the image passed in, and that same image is
            // returned.
            using (SolidBrush brush = new SolidBrush(color))
                g.DrawString(waterMarkText, font, brush, new Point((int)halfDiagonal, 0), format);
            format.Dispose();
            font.Dispose();
            g.Dispose();
            return image;
        }
    }
}
