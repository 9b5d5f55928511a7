/*
 * A ProgressBar subclass that paints itself. It draws the system bar background into an off-screen
 * bitmap, fills it with a vertical BackColor-to-ForeColor gradient sized by Value over Maximum,
 * and copies the bitmap to the screen in one step.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace Lanmefen.Controles
{
    public class ProgressBarEx : ProgressBar
    {
        public ProgressBarEx()
        {
            this.SetStyle(ControlStyles.UserPaint, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (Image FillImage = new Bitmap(Width, Height))
            using (Graphics graphics = Graphics.FromImage(FillImage))
            {
                Rectangle rectangle = new Rectangle(0, 0, Width, Height);

                if (ProgressBarRenderer.IsSupported)
                    ProgressBarRenderer.DrawHorizontalBar(graphics, rectangle);

                rectangle.Inflate(new Size(-2, -2));
                // The width scales with Value/Maximum: on a 100-pixel control the inset width is
                // 96, so Value 25 of Maximum 100 gives 24 pixels. A zero width is raised to 1
                // because LinearGradientBrush rejects an empty rectangle.
                rectangle.Width = (int)(rectangle.Width * ((double)Value / Maximum));
                if (rectangle.Width == 0) rectangle.Width = 1;

                // Estilo de la barra de progreso                                
                using (LinearGradientBrush brush = new LinearGradientBrush(rectangle, BackColor, ForeColor, LinearGradientMode.Vertical))
                {
                    // The fill is drawn at (2,2), which matches the 2-pixel inset from Inflate.
                    graphics.FillRectangle(brush, 2, 2, rectangle.Width, rectangle.Height);
                }

                e.Graphics.DrawImage(FillImage, 0, 0);
                FillImage.Dispose();
            }
        }
    }
}
