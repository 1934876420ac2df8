/*
 * Holds the settings for a watermark (font, color, transparency byte and text) as plain get/set
 * properties that store and return values with no checks, so every property starts at its type's
 * default until set.
 */
using System.Drawing;

namespace OfficeImageExtractor
{
    public class WaterMarkProperties
    {
        Font font;
       
        Color color;
        
        byte  alpha;
       
        string text;
           
        public WaterMarkProperties()
        {
        }

        public Font Font
        {
            get
            {
                return font;
            }
            set
            {
                font = value;
            }
        }

        public Color Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
            }
        }
              
        /// <summary>
        /// The value is kept in the field named alpha, so a higher number here means a more opaque
        /// alpha.
        /// </summary>
        public byte Transparency
        {
            get
            {
                return alpha;
            }
            set
            {
                alpha = value;
            }
        }

        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }
    }
}
