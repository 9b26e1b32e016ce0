/*
 * Shows a grid of emoji pictures and reports which one was clicked. The panel sizes itself to a
 * fixed number of columns and rows. Grid is a child control that grows to hold every item, so
 * AutoScroll scrolls the rest into view. Paint and click handling both use the same cell
 * arithmetic, which keeps what is drawn and what is hit in step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Wassapp
{
    /// <summary>
    /// The emoji picker: a grid of columns x rows pictures, scrolled for the rest. Its bottom left
    /// corner sits at the location it is given. A click raises ItemClick with the EmojiItem as
    /// sender.
    /// </summary>
    public class EmojiBox : Panel
    {
        private const int CellSize = 24;

        public event EventHandler ItemClick;

        private List<EmojiItem> Items = new List<EmojiItem>();
        private Control Grid = new Control();
        private int Columns;

        public EmojiBox(Point location, int columns, int rows)
        {
            Columns = columns;
            AutoScroll = true;
            BackColor = Color.White;
            BorderStyle = BorderStyle.FixedSingle;
            Visible = false;
            // The scroll bar width is added so the vertical bar never covers the last column.
            // Height is exactly rows cells.
            ClientSize = new Size(columns * CellSize + SystemInformation.VerticalScrollBarWidth, rows * CellSize);
            // Height already includes the border, so the panel's bottom edge lands on location.Y.
            Location = new Point(location.X, location.Y - Height);
            Anchor = AnchorStyles.Bottom | AnchorStyles.Left;

            Grid.Paint += new PaintEventHandler(Grid_Paint);
            Grid.MouseClick += new MouseEventHandler(Grid_MouseClick);
            Controls.Add(Grid);
        }

        public void AddItems(List<Emoji> emojis)
        {
            foreach (Emoji emoji in emojis)
                Items.Add(new EmojiItem(emoji));

            // Rows round up, so 10 items in 8 columns give (10+7)/8 = 2 rows, 48 px tall. Items
            // accumulate over repeated calls.
            Grid.Size = new Size(Columns * CellSize, (Items.Count + Columns - 1) / Columns * CellSize);
            Grid.Invalidate();
        }

        private void Grid_Paint(object sender, PaintEventArgs e)
        {
            for (int i = 0; i < Items.Count; i++)
                e.Graphics.DrawImage(Items[i].Bitmap, i % Columns * CellSize + 2, i / Columns * CellSize + 2);
        }

        private void Grid_MouseClick(object sender, MouseEventArgs e)
        {
            // The coordinates belong to Grid, so scrolling needs no correction here.
            int index = e.Y / CellSize * Columns + e.X / CellSize;
            // The X bound stops a click right of the last column from wrapping into the next row.
            // The Count bound ignores the empty cells at the end.
            if (e.X < Columns * CellSize && index < Items.Count && ItemClick != null)
                ItemClick(Items[index], EventArgs.Empty);
        }
    }

    public class EmojiItem
    {
        public Emoji Emoji;
        public Bitmap Bitmap;

        public EmojiItem(Emoji emoji)
        {
            Emoji = emoji;
            // The bitmap is fetched once here and reused on every paint.
            Bitmap = emoji.GetBitmap();
        }
    }
}
