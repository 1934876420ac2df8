/*
 * Extracts the pictures from a Word document by driving one hidden Word instance over COM. A first
 * pass over inline and floating shapes counts those with a picture, to size the progress bar. A
 * second pass selects each picture, copies it to the clipboard as a picture, reads it back as a
 * metafile, saves it as a numbered WMF file in the base class's temporary folder and keeps a
 * thumbnail. The thumbnails gather in the base class's shared image list, which each call clears
 * first. The document is always closed without saving, and Word is quit when the singleton is
 * finalized.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;

namespace OfficeImageExtractor
{
    internal sealed class WordExtractor : OfficeImageExtractor
    {
        /// <summary>
        /// Underlying Word Application
        /// </summary>
        private Word.ApplicationClass wdApp = null;
        #region COM constants
        /// <summary>
        /// Don't Save Any Changes
        /// </summary>
        object noSave = false;
        /// <summary>
        /// Document is not visible
        /// </summary>
        object oVisible = false;
        /// <summary>
        /// No Confirm Conversions
        /// </summary>
        object oConvert = false;
        #endregion

        #region Static Instance
        /// <summary>
        /// Single instance pattern because only one application instance is
        /// required anyway.
        /// </summary>
        private static readonly WordExtractor m_instance = new WordExtractor();
        #endregion
        #region Constructors
        /// <summary>
        /// Private Constructor.
        /// Ensures that no WordExtractor instances are constructed.
        /// </summary>
        private WordExtractor()
        {
            if (wdApp == null)
            {
                wdApp = new Word.ApplicationClass();
            }
            // Word stays hidden for the life of the instance, so automation never shows its
            // window.
            wdApp.Visible = false;
            // The list is created once and reused; ExtractImages clears it at the start of each
            // call.
            m_ImageArray = new ArrayList();
        }
        /// <summary>
        /// Finalization.
        /// </summary>
        ~WordExtractor()
        {
            // Runs Quit when the singleton is collected, so the Word process does not outlive the
            // extractor.
            Quit();
        }
        #endregion
        public void Quit()
        {
            // Any failure while quitting or releasing Word is swallowed, and the reference is then
            // set to null.
            try
            {
                if (wdApp != null)
                {
                    wdApp.Quit(ref noSave, ref oMissing, ref oMissing);
                }
                Marshal.ReleaseComObject(wdApp);
            }
            catch
            {
                wdApp = null;
            }
        }
        /// <summary>
        /// Returns a reference to the <see cref="WordExtractor"/> singleton.
        /// </summary>
        /// <returns>Singleton Instance</returns>
        public static WordExtractor GetWordExtractor()
        {
            // Always the same instance, built when the type is initialized, so Word is started
            // only once.
            return m_instance;
        }

        /// <summary>
        /// Sticks an image into the clipboard, and then pastes it onto
        /// a canvas, and grabs that image back off.
        /// </summary>
        /// <param name="filename">path to file</param>
        /// <returns>Extracted images</returns>
        public Image[] ExtractImages(object filename)
        {
            // The range 1 to 10000 only holds until the real shape counts are known at the first
            // pass.
            ProgressDisplay progressDisplay = new ProgressDisplay();
            progressDisplay.SetProgressDisplayTask("Initializing...");
            progressDisplay.ProgressBarMinimum = 1;
            progressDisplay.ProgressBarMaximum = 10000;

            Word.Document oDoc = null;
            try
            {
                progressDisplay.Show();
                Application.DoEvents();
                // Clearing here makes the returned array hold only this document's thumbnails.
                m_ImageArray.Clear();
                int imageCount = 0;
                
                try
                {
                    oDoc = wdApp.Documents.Open(ref filename, ref oConvert,
                                ref oReadOnly, ref oMissing, ref oMissing,
                                ref oMissing, ref oMissing, ref oMissing,
                                ref oMissing, ref oMissing, ref oMissing,
                                ref oMissing, ref oMissing, ref oMissing,
                                ref oMissing, ref oMissing);
                }
                catch (COMException comEx)
                {
                    // Only for this one COM error code is a new Word instance created and the open
                    // tried once more; any other COM error is rethrown.
                    if (comEx.ErrorCode == -2147023174)
                    {
                        wdApp = new Word.ApplicationClass();
                        oDoc = wdApp.Documents.Open(ref filename, ref oConvert,
                            ref oReadOnly, ref oMissing, ref oMissing,
                            ref oMissing, ref oMissing, ref oMissing,
                            ref oMissing, ref oMissing, ref oMissing,
                            ref oMissing, ref oMissing, ref oMissing,
                            ref oMissing, ref oMissing);
                    }
                    else
                    {
                        throw;
                    }
                }
                wdApp.ActiveWindow.Visible = false;
                DocumentName = oDoc.Name;
                // The first pass steps once per shape of either kind, e.g. 3 inline and 2 floating
                // shapes give a maximum of 5.
                progressDisplay.ProgressBarMaximum = oDoc.InlineShapes.Count + oDoc.Shapes.Count;
                foreach (Word.InlineShape oInlineShape in oDoc.InlineShapes)
                {
                    try
                    {
                        // Reading PictureFormat can throw for some shapes; the error is logged and
                        // the bar still steps, so it reaches its maximum.
                        if (oInlineShape.PictureFormat != null)
                            imageCount++;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.ToString());
                    }
                    progressDisplay.ProgressBarPerformStep();
                    progressDisplay.Refresh();
                }
                foreach (Word.Shape oShape in oDoc.Shapes)
                {
                    try
                    {
                        if (oShape.PictureFormat != null)
                            imageCount++;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.ToString());
                    }
                    progressDisplay.ProgressBarPerformStep();
                    progressDisplay.Refresh();
                }
                progressDisplay.SetProgressDisplayTask("Extracting Images...");
                progressDisplay.ProgressBarMinimum = 1;
                progressDisplay.ProgressBarMaximum = 10000;
                progressDisplay.InitializeProgress();
                progressDisplay.Refresh();
                // For the second pass the maximum becomes the number of pictures found, and the
                // bar steps once per saved image.
                progressDisplay.ProgressBarMaximum = imageCount;
                progressDisplay.Refresh();

                // The counter is reused as the file index, so files are named 0.Wmf, 1.Wmf and so
                // on, running on from the inline shapes into the floating ones.
                imageCount = 0;
                foreach (Word.InlineShape oInlineShape in oDoc.InlineShapes)
                {
                    try
                    {
                        if (oInlineShape.PictureFormat != null)
                        {
                            // Selecting the shape first is needed because CopyAsPicture works on
                            // the current Word selection.
                            oInlineShape.Select();
                            wdApp.Selection.CopyAsPicture();
                            // If the clipboard does not hold a metafile, the cast throws and the
                            // catch below skips this shape.
                            Metafile img = (Metafile)ClipboardAPI.ExtractImage();
                            // The index is taken before saving, so a shape that fails after this
                            // point still uses up its number.
                            string fileName = System.IO.Path.Combine(m_TemporaryFolder, imageCount++ + "." + ImageFormat.Wmf.ToString());
                            using (Bitmap bitmap = new Bitmap(img))
                                bitmap.Save(fileName, ImageFormat.Wmf);
                            if (img != null)
                            {
                                // Only the thumbnail is kept; the full metafile is disposed
                                // straight after.
                                m_ImageArray.Add(OfficeImageExtractor.GetThumbnail(img));
                                img.Dispose();
                                progressDisplay.ProgressBarPerformStep();
                                progressDisplay.Refresh();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.ToString());
                    }
                }
                // Floating shapes go through the same steps as inline ones, but any failure here
                // is dropped without logging.
                foreach (Word.Shape oShape in oDoc.Shapes)
                {
                    try
                    {
                        if (oShape.PictureFormat != null)
                        {
                            // Shape.Select takes a Replace argument by reference, passed here as
                            // the missing value.
                            oShape.Select(ref oMissing);
                            wdApp.Selection.CopyAsPicture();
                            Metafile img = (Metafile)ClipboardAPI.ExtractImage();
                            string fileName = System.IO.Path.Combine(m_TemporaryFolder, imageCount++ + "." + ImageFormat.Wmf.ToString());
                            using (Bitmap bitmap = new Bitmap(img))
                                bitmap.Save(fileName, ImageFormat.Wmf);
                            if (img != null)
                            {
                                m_ImageArray.Add(OfficeImageExtractor.GetThumbnail(img));
                                img.Dispose();
                                progressDisplay.ProgressBarPerformStep();
                                progressDisplay.Refresh();
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
                // On any failure the progress window is closed and the error rethrown; the finally
                // block still closes the document.
                progressDisplay.Close();
                throw;
            }
            finally
            {
                // Closing without saving keeps the source file untouched, also when anything above
                // throws.
                if (oDoc != null)
                    oDoc.Close(ref noSave, ref oMissing, ref oMissing);
            }
            // On success the progress window closes only after the finally block has closed the
            // document.
            progressDisplay.Close();
            // The ArrayList of thumbnails is copied into a typed Image array for the caller.
            return (Image[])m_ImageArray.ToArray(typeof(Image));
        }
    }
}
