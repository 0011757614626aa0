using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace GaldeZo
{
    /// <summary>
    /// Prints the text of a RichTextBox in the box's font, line by line within the page's margins: the
    /// printable area that the printer leaves inside its edges.
    /// A form feed ('\f') starts a new page, and so does a full page.
    /// </summary>
    public class RichTextBoxPrinter
    {
        private readonly RichTextBox _box;
        private readonly PrintDocument _document = new PrintDocument();
        private readonly StringFormat _oneLine = new StringFormat(StringFormatFlags.NoWrap);
        private string[][] _pages;
        private int _page;
        private int _line;

        public RichTextBoxPrinter(RichTextBox box)
        {
            _box = box;
            _document.BeginPrint += Document_BeginPrint;
            _document.PrintPage += Document_PrintPage;
        }

        /// <summary>
        /// Shows the print dialog owned by owner and prints when the user confirms.
        /// </summary>
        public void Print(IWin32Window owner)
        {
            using (PrintDialog dialog = new PrintDialog())
            {
                dialog.Document = _document;
                if (dialog.ShowDialog(owner) == DialogResult.OK)
                    _document.Print();
            }
        }

        private void Document_BeginPrint(object sender, PrintEventArgs e)
        {
            string[] blocks = _box.Text.Split('\f');
            _pages = new string[blocks.Length][];
            for (int i = 0; i < blocks.Length; i++)
                _pages[i] = blocks[i].Replace("\r\n", "\n").Split('\n');
            _page = 0;
            _line = 0;
        }

        private void Document_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Draws in points, which the printers of Mono's System.Drawing use whatever the page
            // unit; the page comes in hundredths of an inch, and the graphics start at the printable
            // area. Mono draws a font given in points a third larger, so the box's size is given
            // in world units, which are points here too.
            e.Graphics.PageUnit = GraphicsUnit.Point;
            RectangleF area = new RectangleF(0, 0, (e.PageBounds.Width - 2 * e.PageSettings.HardMarginX) * 0.72f, (e.PageBounds.Height - 2 * e.PageSettings.HardMarginY) * 0.72f);
            float lineHeight = _box.Font.GetHeight(e.Graphics);
            float y = area.Top;
            string[] lines = _pages[_page];
            using (Font font = new Font(_box.Font.FontFamily, _box.Font.SizeInPoints, _box.Font.Style, GraphicsUnit.World))
                while (_line < lines.Length && y + lineHeight <= area.Bottom)
                {
                    e.Graphics.DrawString(lines[_line++], font, Brushes.Black, new RectangleF(area.Left, y, area.Width, area.Bottom - y), _oneLine);
                    y += lineHeight;
                }
            if (_line == lines.Length)
            {
                _page++;
                _line = 0;
            }
            e.HasMorePages = _page < _pages.Length;
        }
    }
}
