using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace OfficeImageExtractor
{
    /// <summary>
    /// The command line: extracts the pictures of a Word document and stamps a watermark on them.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("Usage: OfficeImageExtractor.exe <document> [<watermark text>]");
                return 1;
            }
            Console.WriteLine(Read.isDemo() ? "Demo copy" : "Registered copy");
            WordExtractor extractor = WordExtractor.GetWordExtractor();
            try
            {
                Image[] images = extractor.ExtractImages(Path.GetFullPath(args[0]));
                Console.WriteLine("Document: " + extractor.DocumentName);
                Console.WriteLine("Pictures: " + images.Length + " in " + extractor.TemporaryFolder);
                if (args.Length > 1)
                {
                    WaterMarkProperties properties = new WaterMarkProperties();
                    properties.Text = args[1];
                    properties.Font = new Font(FontFamily.GenericSansSerif, 72, FontStyle.Bold);
                    properties.Color = Color.Red;
                    properties.Transparency = 128;
                    WaterMark waterMark = new WaterMark(properties.Text, properties.Font.Name, (int)properties.Font.Size,
                        properties.Font.Style, properties.Color, properties.Transparency);
                    for (int i = 0; i < images.Length; i++)
                    {
                        string fileName = Path.Combine(extractor.TemporaryFolder, i + ".png");
                        using (Bitmap bitmap = new Bitmap(Path.Combine(extractor.TemporaryFolder, i + "." + ImageFormat.Wmf)))
                            waterMark.Apply(bitmap).Save(fileName, ImageFormat.Png);
                        Console.WriteLine(fileName);
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: " + ex.Message);
                return 1;
            }
            finally
            {
                extractor.Quit();
            }
        }
    }
}
