/*
 * A Button subclass that draws its own look over the base rendering: a one-pixel light band, a
 * white interior, a rounded outline and centred text, with any Image drawn at a fixed offset near
 * the top-left. A press with the left mouse button moves the control down 2 pixels, and the
 * release moves it back up, which gives a pressed look. Key presses act on the containing form:
 * Escape closes the form, and Enter moves focus to the next control when the button has text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lanmefen.Controles
{
    [Author("Empresa Ejemplo", Url = "http://www.empresa-ejemplo.example", Version = 1.0)]
    [Author("desarrollo@empresa-ejemplo.example", Version = 1.00001)]
    [ToolboxBitmap(typeof(Button))]
    public class BtnMaestro : Button
    {
        private int offsetx = 0;
        private int offsety = 0;
        private int imageheight;
        private int imagewidth;

        /// <summary>
        /// Escape closes the form only when FindForm finds one, since FindForm returns null for a
        /// control not placed on a form. Enter does nothing when Text is empty, so focus stays on
        /// the button.
        /// </summary>
        void BtnMaestro_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == Convert.ToChar(Keys.Escape))
            {
                if (this.FindForm() != null)
                {
                    this.FindForm().Close();
                }
            }

            if (e.KeyChar == '\r')
            {
                if (!string.IsNullOrEmpty(this.Text))
                {
                    this.FindForm().SelectNextControl(this, true, true, true, true);
                }
            }
        }

        void BtnMaestro_Layout(object sender, LayoutEventArgs e)
        {
        }

        public BtnMaestro()
        {
            this.Layout += new LayoutEventHandler(BtnMaestro_Layout);
            this.KeyPress += new KeyPressEventHandler(BtnMaestro_KeyPress);
            this.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// The +2 shift here and the -2 shift in OnMouseUp cancel out, so the button returns to its
        /// layout position after a full left click.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);
            if ((mevent.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                this.Location = new Point(this.Location.X, this.Location.Y + 2);
            }
            this.Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
            if ((mevent.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                this.Location = new Point(this.Location.X, this.Location.Y - 2);
            }
        }

        /// <summary>
        /// ItemRect is the client area less one pixel, so the outline's right and bottom edges stay
        /// visible: a 75x23 button gives a 74x22 outline. FillRect starts one pixel in and
        /// FillRect2 two pixels in, which leaves a one-pixel band of the first fill between the
        /// outline and the white interior.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);

            Rectangle ItemRect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            Rectangle FillRect = new Rectangle(ItemRect.X + 1, ItemRect.Y + 1, ItemRect.Width - 1, ItemRect.Height - 1);

            using (SolidBrush FillBrush = new SolidBrush(Color.FromArgb(235, 236, 239)))
            {
                pevent.Graphics.FillRectangle(FillBrush, FillRect);
            }

            Rectangle FillRect2 = new Rectangle(ItemRect.X + 2, ItemRect.Y + 2, ItemRect.Width - 3, ItemRect.Height - 3);

            using (SolidBrush FillBrush2 = new SolidBrush(Color.White))
            {
                pevent.Graphics.FillRectangle(FillBrush2, FillRect2);
            }

            using (Pen p = new Pen(Color.FromArgb(194, 196, 203)))
            {
                CommonDrawing.DrawRoundedRectangle(pevent.Graphics, p, ItemRect.X, ItemRect.Y, ItemRect.Width, ItemRect.Height, 2);
            }

            if (this.Image != null)
            {
                // The image is drawn at its own size at (5,4) and is not scaled to fit the button.
                Rectangle ImageRect = new Rectangle(5, 4, this.Image.Width, this.Image.Height);
                pevent.Graphics.DrawImage(this.Image, ImageRect);
            }
            using (StringFormat sf = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            using (SolidBrush brush = new SolidBrush(ForeColor))
            {
                // The text box starts at x=10 but keeps the full control Size, so the centred text
                // sits 10 pixels right of the control's centre.
                pevent.Graphics.DrawString(Text, Font, brush, new RectangleF(new PointF(10, 0), Size), sf);
            }
        }
    }
}
