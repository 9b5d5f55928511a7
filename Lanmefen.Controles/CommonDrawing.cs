/*
 * Strokes a rounded-rectangle outline made of four straight lines and four quarter-circle arcs,
 * with anti-aliasing switched on only for the stroke.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Lanmefen.Controles
{
    public class CommonDrawing
    {
        /// <summary>
        /// Each arc uses a 2*radius bounding square and sweeps 90 degrees from 270, 0, 90 and 180,
        /// going clockwise from the top-right corner. SmoothingMode is set back to Default rather
        /// than to its prior value, so a caller that needs another mode must set it again.
        /// </summary>
        public static void DrawRoundedRectangle(Graphics g, Pen p, float x, float y, float width, float height, float radius)
        {
            using (GraphicsPath gp = new GraphicsPath())
            {
                gp.AddLine(x + radius, y, x + width - (radius * 2), y);
                gp.AddArc(x + width - (radius * 2), y, radius * 2, radius * 2, 270, 90);
                gp.AddLine(x + width, y + radius, x + width, y + height - (radius * 2));
                gp.AddArc(x + width - (radius * 2), y + height - (radius * 2), radius * 2, radius * 2, 0, 90);
                gp.AddLine(x + width - (radius * 2), y + height, x + radius, y + height);
                gp.AddArc(x, y + height - (radius * 2), radius * 2, radius * 2, 90, 90);
                gp.AddLine(x, y + height - (radius * 2), x, y + radius);
                gp.AddArc(x, y, radius * 2, radius * 2, 180, 90);
                gp.CloseFigure();
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.DrawPath(p, gp);
                g.SmoothingMode = SmoothingMode.Default;
            }
        }        
    }
}
