// Stand-in for sharpPDF (assembly and namespace sharpPDF), which no package registry serves.
// It keeps only the members Easy Create Card calls and hands the PDF work on to PDFsharp.
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace sharpPDF
{
    public class pdfDocument
    {
        private readonly PdfDocument document = new PdfDocument();

        public pdfDocument(string title, string author)
        {
            document.Info.Title = title;
            document.Info.Author = author;
        }

        /// <summary>Adds a page of the given size in points, height first.</summary>
        public pdfPage addPage(int height, int width)
        {
            PdfPage page = document.AddPage();
            page.Width = XUnit.FromPoint(width);
            page.Height = XUnit.FromPoint(height);
            return new pdfPage(page);
        }

        public void createPDF(string fileName)
        {
            document.Save(fileName);
        }
    }

    public class pdfPage
    {
        private readonly PdfPage page;

        internal pdfPage(PdfPage page)
        {
            this.page = page;
        }

        /// <summary>Draws the image stretched into the box whose top-left corner is (x, y) from the page's top-left corner, in points.</summary>
        public void addImage(System.Drawing.Image image, int x, int y, int height, int width)
        {
            MemoryStream stream = new MemoryStream();
            image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            stream.Position = 0;
            using (XGraphics graphics = XGraphics.FromPdfPage(page, XGraphicsPdfPageOptions.Append))
            {
                graphics.DrawImage(XImage.FromStream(stream), x, y, width, height);
            }
        }
    }
}
