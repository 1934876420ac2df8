// Stand-in for Microsoft Word's interop assembly: Word is a host program and is not on this
// machine. It reads a .docx itself and holds only the members that OfficeImageExtractor calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// The Word application: its documents, its window and the current selection.
    /// </summary>
    public class ApplicationClass
    {
        Selection selection = new Selection();
        Window activeWindow = new Window();
        Documents documents;

        public ApplicationClass()
        {
            documents = new Documents(selection);
        }

        public bool Visible { get; set; }

        public Documents Documents
        {
            get
            {
                return documents;
            }
        }

        public Window ActiveWindow
        {
            get
            {
                return activeWindow;
            }
        }

        public Selection Selection
        {
            get
            {
                return selection;
            }
        }

        /// <summary>
        /// Ends Word; the stand-in holds no process, so nothing is left to end.
        /// </summary>
        public void Quit(ref object SaveChanges, ref object Option2, ref object Option3)
        {
        }
    }

    /// <summary>
    /// A document window.
    /// </summary>
    public class Window
    {
        public bool Visible { get; set; }
    }

    /// <summary>
    /// Opens documents.
    /// </summary>
    public class Documents
    {
        Selection selection;

        internal Documents(Selection selection)
        {
            this.selection = selection;
        }

        /// <summary>
        /// Reads the .docx named by FileName; the other arguments are not used.
        /// </summary>
        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly,
            ref object Option4, ref object Option5, ref object Option6, ref object Option7,
            ref object Option8, ref object Option9, ref object Option10, ref object Option11,
            ref object Option12, ref object Option13, ref object Option14, ref object Option15,
            ref object Option16)
        {
            return new Document((string)FileName, selection);
        }
    }

    /// <summary>
    /// An open document: each wp:inline drawing is an InlineShape and each wp:anchor a Shape.
    /// </summary>
    public class Document
    {
        static readonly XNamespace wp = "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing";
        static readonly XNamespace a = "http://schemas.openxmlformats.org/drawingml/2006/main";
        static readonly XNamespace r = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        static readonly XNamespace rel = "http://schemas.openxmlformats.org/package/2006/relationships";

        InlineShapes inlineShapes = new InlineShapes();
        Shapes shapes = new Shapes();

        internal Document(string fileName, Selection selection)
        {
            Name = Path.GetFileName(fileName);
            using (ZipArchive zip = ZipFile.OpenRead(fileName))
            {
                XDocument body = XDocument.Load(zip.GetEntry("word/document.xml").Open());
                XDocument rels = XDocument.Load(zip.GetEntry("word/_rels/document.xml.rels").Open());
                foreach (XElement drawing in body.Descendants().Where(e => e.Name == wp + "inline" || e.Name == wp + "anchor"))
                {
                    PictureFormat picture = null;
                    XElement blip = drawing.Descendants(a + "blip").FirstOrDefault();
                    if (blip != null)
                    {
                        string target = rels.Root.Elements(rel + "Relationship")
                            .Where(x => (string)x.Attribute("Id") == (string)blip.Attribute(r + "embed"))
                            .Select(x => (string)x.Attribute("Target")).FirstOrDefault();
                        ZipArchiveEntry entry = target == null ? null : zip.GetEntry("word/" + target);
                        if (entry != null && entry.FullName.StartsWith("word/media/"))
                        {
                            MemoryStream data = new MemoryStream();
                            using (Stream stream = entry.Open())
                                stream.CopyTo(data);
                            picture = new PictureFormat(entry.Name, data.ToArray());
                        }
                    }
                    if (drawing.Name == wp + "inline")
                        inlineShapes.Add(new InlineShape(picture, selection));
                    else
                        shapes.Add(new Shape(picture, selection));
                }
            }
        }

        public string Name { get; private set; }

        public InlineShapes InlineShapes
        {
            get
            {
                return inlineShapes;
            }
        }

        public Shapes Shapes
        {
            get
            {
                return shapes;
            }
        }

        /// <summary>
        /// Closes the document; the stand-in never writes it back.
        /// </summary>
        public void Close(ref object SaveChanges, ref object Option2, ref object Option3)
        {
        }
    }

    /// <summary>
    /// The pictures that stand in the text.
    /// </summary>
    public class InlineShapes : List<InlineShape>
    {
    }

    /// <summary>
    /// The drawings anchored to the page.
    /// </summary>
    public class Shapes : List<Shape>
    {
    }

    /// <summary>
    /// A picture's stored file.
    /// </summary>
    public class PictureFormat
    {
        internal PictureFormat(string name, byte[] data)
        {
            Name = name;
            Data = data;
        }

        internal string Name { get; private set; }

        internal byte[] Data { get; private set; }
    }

    /// <summary>
    /// A drawing in the text; PictureFormat is null when it is not a picture.
    /// </summary>
    public class InlineShape
    {
        Selection selection;

        internal InlineShape(PictureFormat pictureFormat, Selection selection)
        {
            PictureFormat = pictureFormat;
            this.selection = selection;
        }

        public PictureFormat PictureFormat { get; private set; }

        public void Select()
        {
            selection.Picture = PictureFormat;
        }
    }

    /// <summary>
    /// A floating drawing; PictureFormat is null when it is not a picture.
    /// </summary>
    public class Shape
    {
        Selection selection;

        internal Shape(PictureFormat pictureFormat, Selection selection)
        {
            PictureFormat = pictureFormat;
            this.selection = selection;
        }

        public PictureFormat PictureFormat { get; private set; }

        public void Select(ref object Replace)
        {
            selection.Picture = PictureFormat;
        }
    }

    /// <summary>
    /// The selected drawing.
    /// </summary>
    public class Selection
    {
        internal PictureFormat Picture { get; set; }

        /// <summary>
        /// Puts the selected picture on the clipboard as an enhanced metafile. Only a picture
        /// stored as .emf or .wmf can be given: the stand-in cannot turn others into metafiles.
        /// </summary>
        public void CopyAsPicture()
        {
            string extension = Path.GetExtension(Picture.Name).ToLowerInvariant();
            if (extension != ".emf" && extension != ".wmf")
                throw new NotSupportedException("The Word stand-in copies only pictures stored as .emf or .wmf, not " + Picture.Name);
            Clipboard.SetData(DataFormats.EnhancedMetafile, new MemoryStream(Picture.Data));
        }
    }
}
