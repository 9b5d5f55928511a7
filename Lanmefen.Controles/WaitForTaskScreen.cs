/*
 * Shows a borderless, always-on-top wait window as soon as it is constructed, with a wait image at
 * the left, a bold title and a regular caption. Constructors chain down to the four-argument one.
 * Those without a size use 260 by 50, and an empty title becomes a loading message. Each Paint
 * draws the text, then a dark four-pixel frame with two lighter inner lines and touched-up corner
 * pixels. Setting Caption repaints at once, and the two fonts are made on first use and freed on
 * closing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Lanmefen.Controles.Properties;

namespace Lanmefen.Controles
{
	public class WaitForTaskScreen : XtraForm
	{
		private Font boldFont;
		private string caption = "";
		private Font regularFont;
		private PictureBox pic;
		private string title = "";
        private System.Drawing.Rectangle rectBorderOuter;
        private Pen borderExtCentral;
        private System.Drawing.Drawing2D.LinearGradientBrush bgGradient2;
        private System.Drawing.Rectangle FondoRect;
        private Pen borderInferior;
        private int x1;
        private System.ComponentModel.IContainer components;

        Color clrBgInicialSup = Color.FromArgb(255,255, 238, 168);
        Color clrBgFinalSup = Color.FromArgb(255, 255, 226, 118);
        Color clrBgInicialInf = Color.FromArgb(255, 255, 226, 118);
        Color clrBgFinalInf = Color.FromArgb(255, 255, 255, 237);

        /// <summary>
        /// Colors of the two frame lines: the first is drawn four pixels in from the edge, the
        /// second one pixel further in.
        /// </summary>
        Color clrBorderExtCentral = Color.FromArgb(255, 248, 207, 50);
        Color clrBorderInferior = Color.FromArgb(255, 255, 247, 216);
        /// <summary>
        /// A 2x2 scratch bitmap whose top-left pixel is recolored to stamp single corner pixels in
        /// Paint; Dispose frees it.
        /// </summary>
        Bitmap bm = new Bitmap(2, 2);

		public WaitForTaskScreen(string caption):this(caption, "")
		{}
		public WaitForTaskScreen(string caption, Size size):this(caption, "", size, null)
		{}
		public WaitForTaskScreen(string caption, string title):this(caption, title, new Size(260,50), null)
		{}
		public WaitForTaskScreen(string caption, string title, Size size):this(caption, title, size, null)
		{}

		/// <summary>
		/// Show and Refresh at the end make the window visible and painted before the constructor
		/// returns. With a parent, it is centered on that parent's bounds: a parent at Left 100 and
		/// Width 800 puts a 260-wide window at Left 100 + (800 - 260) / 2 = 370.
		/// </summary>
		public WaitForTaskScreen(string caption, string title, Size size, Form parent)
		{
			this.caption = caption;
            this.title = title == "" ? "Loading Data. Please Wait." : title;
			this.pic = new PictureBox();

			this.FormBorderStyle = FormBorderStyle.None;
			this.ControlBox      = false;

			this.ClientSize      = size;
			this.BackColor       = Color.AliceBlue;
			if (parent == null)
				this.StartPosition   = FormStartPosition.CenterScreen;
			else
			{
				this.StartPosition   = FormStartPosition.Manual;
				this.Left            = parent.Left + (parent.Width  - this.Width )/2;
				this.Top             = parent.Top  + (parent.Height - this.Height)/2;
			}

			this.ShowInTaskbar   = false;
			this.TopMost         = true;
			this.Paint          +=new PaintEventHandler(this.WaitForTaskScreen_Paint);

			pic.Size     = new Size(16, 16);
			// The 16x16 image sits 8 pixels from the left with its bottom at mid-height, so for a
			// height of 50 its top is at 25 - 16 = 9.
			pic.Location = new     Point(8, this.ClientSize.Height/2 - 16);
			pic.Image    = Resources.wait;
			this.Controls.Add(pic);

			this.Show();
			this.Refresh();
		}

		public string GetCaption()
		{
			return this.Caption;
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Clearing the image and fonts here makes BoldFont and RegularFont build fresh fonts
			// if a paint happens after closing; the fonts are freed first.
			this.pic.Image = null;
			if (this.boldFont != null) this.boldFont.Dispose();
			if (this.regularFont != null) this.regularFont.Dispose();
			this.boldFont  = null;
			this.regularFont = null;
			base.OnClosing(e);
		}

		public void SetCaption(string newCaption)
		{
			this.Caption = newCaption;
		}
	
		/// <summary>
		/// Text is drawn first and the frame over it. Frame coordinates come from Width and Height
		/// rather than from ClientRectangle.
		/// </summary>
		private void WaitForTaskScreen_Paint(object sender, PaintEventArgs e)
		{
			// Layout is based on the whole window, so a partial repaint places the text as a full one.
			Rectangle r = this.ClientRectangle;
			using (StringFormat sf = new StringFormat())
			using (Brush brush = new SolidBrush(SystemColors.WindowText))
			{
				sf.Alignment = sf.LineAlignment = StringAlignment.Center;
				sf.Trimming  = StringTrimming.EllipsisCharacter;
				ControlPaint.DrawBorder3D(e.Graphics, r, Border3DStyle.RaisedInner);
				// For the 260x50 default, the text area starts 30 pixels in and is 230 wide, and
				// each band is 50 / 3 = 16 high. Y moves to 8, so the title fills rows 8 to 24 and
				// the caption rows 24 to 40.
				r.X     += 30;
				r.Width -= 30;
				r.Height/= 3;
				r.Y     += r.Height/2;
				e.Graphics.DrawString(this.title, this.BoldFont, brush, r, sf);
				r.Y     += r.Height;
				e.Graphics.DrawString(this.caption, this.RegularFont, brush, r, sf);
			}

            // Four solid strips, 4 pixels thick, go along the left, top, bottom and right edges;
            // Width - (Width - 4) is simply 4. Start and end colors are the same, so each gradient
            // paints a flat fill.
            FondoRect = new Rectangle(0, 0, this.Width - (this.Width - 4), this.Height);
            bgGradient2 = new LinearGradientBrush(FondoRect, Color.FromArgb(1, 44, 60), Color.FromArgb(1, 44, 60), LinearGradientMode.Vertical);
            e.Graphics.FillRectangle(bgGradient2, FondoRect);
            bgGradient2.Dispose();

            FondoRect = new Rectangle(0, 0, this.Width, this.Height - (this.Height - 4));
            bgGradient2 = new LinearGradientBrush(FondoRect, Color.FromArgb(1, 44, 60), Color.FromArgb(1, 44, 60), LinearGradientMode.Vertical);
            e.Graphics.FillRectangle(bgGradient2, FondoRect);
            bgGradient2.Dispose();

            FondoRect = new Rectangle(0, this.Height - 4, this.Width, this.Height - (this.Height - 4));
            bgGradient2 = new LinearGradientBrush(FondoRect, Color.FromArgb(1, 44, 60), Color.FromArgb(1, 44, 60), LinearGradientMode.Vertical);
            e.Graphics.FillRectangle(bgGradient2, FondoRect);
            bgGradient2.Dispose();

            FondoRect = new Rectangle(this.Width - 4, 0, this.Width - (this.Width - 4), this.Height);
            bgGradient2 = new LinearGradientBrush(FondoRect, Color.FromArgb(1, 44, 60), Color.FromArgb(1, 44, 60), LinearGradientMode.Vertical);
            e.Graphics.FillRectangle(bgGradient2, FondoRect);
            bgGradient2.Dispose();

            borderExtCentral = new Pen(this.clrBorderExtCentral);
            borderInferior = new Pen(this.clrBorderInferior);

            rectBorderOuter = new Rectangle(0, 0, this.Width, this.Height);
            // The gold lines run 4 pixels in from each edge and the paler lines at 5. From the
            // outside in, the frame reads dark strip, gold line, pale line, then the AliceBlue
            // body.
            e.Graphics.DrawLine(borderExtCentral, 4, rectBorderOuter.Y + 4, 4, rectBorderOuter.Bottom - 5);
            e.Graphics.DrawLine(borderExtCentral, rectBorderOuter.Right - 5, rectBorderOuter.Y + 4, rectBorderOuter.Right - 5, rectBorderOuter.Bottom - 5);
            e.Graphics.DrawLine(borderExtCentral, 4, rectBorderOuter.Y + 4, rectBorderOuter.Width - 7, rectBorderOuter.Y + 4);
            e.Graphics.DrawLine(borderExtCentral, 4, rectBorderOuter.Bottom - 5, rectBorderOuter.Width - 5, rectBorderOuter.Bottom - 5);

            e.Graphics.DrawLine(borderInferior, 5, rectBorderOuter.Y + 4, 5, rectBorderOuter.Bottom - 5);
            e.Graphics.DrawLine(borderInferior, rectBorderOuter.Right - 6, rectBorderOuter.Y + 4, rectBorderOuter.Right - 6, rectBorderOuter.Bottom - 5);
            e.Graphics.DrawLine(borderInferior, 4, rectBorderOuter.Y + 5, rectBorderOuter.Width - 7, rectBorderOuter.Y + 5);
            e.Graphics.DrawLine(borderInferior, 4, rectBorderOuter.Bottom - 6, rectBorderOuter.Width - 5, rectBorderOuter.Bottom - 6);
            borderExtCentral.Dispose();
            borderInferior.Dispose();

            // Only pixel (0,0) of bm is set, then drawn where the gold lines meet at the four
            // corners, painting each in the strip color. AliceBlue is then stamped one pixel
            // further in at the pale lines' corners, rounding the frame's inner corners.
            bm.SetPixel(0, 0, Color.FromArgb(1, 44, 60));

            e.Graphics.DrawImageUnscaled(bm, 4, rectBorderOuter.Y + 4);
            e.Graphics.DrawImageUnscaled(bm, 4, rectBorderOuter.Bottom - 5);
            e.Graphics.DrawImageUnscaled(bm, rectBorderOuter.Right - 5, rectBorderOuter.Y + 4);
            e.Graphics.DrawImageUnscaled(bm, rectBorderOuter.Right - 5, rectBorderOuter.Bottom - 5);

            bm.SetPixel(0, 0, Color.AliceBlue);

            e.Graphics.DrawImageUnscaled(bm, 5, rectBorderOuter.Y + 5);
            e.Graphics.DrawImageUnscaled(bm, 5, rectBorderOuter.Bottom - 6);
            e.Graphics.DrawImageUnscaled(bm, rectBorderOuter.Right - 6, rectBorderOuter.Y + 5);
            e.Graphics.DrawImageUnscaled(bm, rectBorderOuter.Right - 6, rectBorderOuter.Bottom - 6);
        }

		/// <summary>
		/// Created on first use and cached in boldFont; RegularFont works the same way.
		/// </summary>
		private Font BoldFont
		{
			get
			{
				if (this.boldFont == null)
				{
					this.boldFont = new Font("Trebuchet MS", 9F, FontStyle.Bold);
				}
				return this.boldFont;
			}
		}

		/// <summary>
		/// Refresh repaints synchronously, so the new caption shows before the setter returns.
		/// </summary>
		public string Caption
		{
			get
			{
				return this.caption;
			}
			set
			{
				this.caption = value;
				this.Refresh();
			}
		}

		private Font RegularFont
		{
			get
			{
				if (this.regularFont == null)
				{
					this.regularFont = new Font("Trebuchet MS", 9F, FontStyle.Regular);
				}
				return this.regularFont;
			}
		}

        private void WaitForTaskScreen_Load(object sender, EventArgs e)
        {

        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // bm is created with the form rather than through components, so it needs its own
            // release here.
            if (disposing)
            {
                bm.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // WaitForTaskScreen
            // 
            this.Appearance.Options.UseTextOptions = true;
            this.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.FormBorderEffect = DevExpress.XtraEditors.FormBorderEffect.Shadow;
            this.Name = "WaitForTaskScreen";
            this.Text = "WaitForTaskScreen";
            this.ResumeLayout(false);


        }
    }
}
