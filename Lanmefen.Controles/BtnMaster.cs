/*
 * A Button subclass that paints a fill chosen by a PushButtonState field, then a rounded outline
 * and centred text. Normal gives one fill color with white text, and Hot gives another. Any other
 * state leaves the base rendering under the outline and text. Mouse enter and leave switch the
 * field between Hot and Normal and repaint, while the PushState property lets callers set the
 * state directly. A left press moves the control 2 pixels down, and the release moves it back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Lanmefen.Controles
{
    [Author("Empresa Ejemplo", Url = "http://www.empresa-ejemplo.example", Version = 1.0)]
    [Author("desarrollo@empresa-ejemplo.example", Version = 1.00001)]
    [ToolboxBitmap(typeof(Button))]
    public class BtnMaster : Button
    {
        /// <summary>
        /// Selects the fill branch in OnPaint; PushState, OnMouseEnter and OnMouseLeave change it.
        /// </summary>
        private PushButtonState state = PushButtonState.Normal;

        public BtnMaster()
        {
            this.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Setting the state invalidates the control, so the new fill shows at the next paint. The
        /// value holds until the mouse next enters or leaves.
        /// </summary>
        public PushButtonState PushState
        {
            set
            {
                state = value;
                this.Invalidate();
            }
            get
            {
                return state;
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            /* Dibujar Boton */
            base.OnPaint(pevent);

            // One pixel comes off the width and height so the outline's right and bottom edges
            // fall inside the client area.
            Rectangle ItemRect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            Rectangle FillRect = new Rectangle(ItemRect.X + 1, ItemRect.Y + 1, ItemRect.Width - 1, ItemRect.Height - 1);
            if (state == PushButtonState.Normal)
            {
                using (SolidBrush FillBrush = new SolidBrush(Color.FromArgb(104, 33, 122)))
                {
                    pevent.Graphics.FillRectangle(FillBrush, FillRect);
                }
                // ForeColor is assigned before the text brush below reads it, so the text color
                // follows the state for Normal and Hot. Other states keep whatever ForeColor was
                // last assigned.
                this.ForeColor = Color.White;                
            }
            else if (state == PushButtonState.Hot)
            {
                using (SolidBrush FillBrush = new SolidBrush(Color.FromArgb(33, 33, 33)))
                {
                    pevent.Graphics.FillRectangle(FillBrush, FillRect);
                }
                this.ForeColor = Color.FromArgb(255, 255, 255);                                
            }

            using (Pen p = new Pen(Color.FromArgb(104, 33, 122)))
            {
                CommonDrawing.DrawRoundedRectangle(pevent.Graphics, p, ItemRect.X, ItemRect.Y, ItemRect.Width, ItemRect.Height, 2);
            }

            using (StringFormat sf = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            using (SolidBrush brush = new SolidBrush(ForeColor))
            {
                // The layout box starts at the origin, so the text is centred in the full control.
                pevent.Graphics.DrawString(Text, Font, brush, new RectangleF(new PointF(0, 0), Size), sf);
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Entering sets Hot whatever the prior state was, which replaces any value set through
            // PushState.
            this.state = PushButtonState.Hot;
            this.Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.state = PushButtonState.Normal;
            this.Invalidate();
        }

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

    }
}
