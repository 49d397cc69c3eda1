/*
 * Builds a closed GraphicsPath for a rectangle whose chosen corners are rounded, walking clockwise
 * from the top-left corner. A rounded corner is a 90-degree arc inside a square of side 2*radius,
 * and a square corner is two lines that meet at the corner point. Straight edges join each corner
 * to the next, so the segments form one outline. The shorter overloads default to all four corners
 * and a radius of 5.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Jalveren.BigCalendar.Controls
{
    public abstract class RoundedRectangle
    {
        /// <summary>
        /// Example: x 0, width 100, radius 5 gives xw 100, xwr 95 and xwr2 90, so the top-right arc
        /// sits in a 10-by-10 box at (90, 0) and sweeps from 270 degrees.
        /// </summary>
        public static GraphicsPath Create(int x, int y, int width, int height,
            int radius, RectangleCorners corners)
        {
            int xw = x + width;
            int yh = y + height;
            int xwr = xw - radius;
            int yhr = yh - radius;
            int xr = x + radius;
            int yr = y + radius;
            int r2 = radius * 2;
            int xwr2 = xw - r2;
            int yhr2 = yh - r2;

            GraphicsPath GraphPath = new GraphicsPath();

            GraphPath.StartFigure();

            //Top Left Corner		
            if ((RectangleCorners.TopLeft & corners) == RectangleCorners.TopLeft)
                GraphPath.AddArc(x, y, r2, r2, 180, 90);
            else
            {
                GraphPath.AddLine(x, yr, x, y);
                GraphPath.AddLine(x, y, xr, y);
            }

            GraphPath.AddLine(xr, y, xwr, y);

            //Top Right Corner
            if ((RectangleCorners.TopRight & corners) == RectangleCorners.TopRight)
                GraphPath.AddArc(xwr2, y, r2, r2, 270, 90);
            else
            {
                GraphPath.AddLine(xwr, y, xw, y);
                GraphPath.AddLine(xw, y, xw, yr);
            }

            GraphPath.AddLine(xw, yr, xw, yhr);

            //Bottom Right Corner
            if ((RectangleCorners.BottomRight & corners) == RectangleCorners.BottomRight)
                GraphPath.AddArc(xwr2, yhr2, r2, r2, 0, 90);
            else
            {
                GraphPath.AddLine(xw, yhr, xw, yh);
                GraphPath.AddLine(xw, yh, xwr, yh);
            }

            GraphPath.AddLine(xwr, yh, xr, yh);

            //Bottom Left Corner
            if ((RectangleCorners.BottomLeft & corners) == RectangleCorners.BottomLeft)
                GraphPath.AddArc(x, yhr2, r2, r2, 90, 90);
            else
            {
                GraphPath.AddLine(xr, yh, x, yh);
                GraphPath.AddLine(x, yh, x, yhr);
            }

            GraphPath.AddLine(x, yhr, x, yr);

            // Closing the figure joins the last left-edge point back to the start of the top-left
            // corner.
            GraphPath.CloseFigure();

            return GraphPath;

        }

        public static GraphicsPath Create(Rectangle rect, int radius, RectangleCorners c)
        {
            return Create(rect.X, rect.Y, rect.Width, rect.Height, radius, c);
        }

        public static GraphicsPath Create(int x, int y, int width, int height,
            int radius)
        {
            return Create(x, y, width, height, radius, RectangleCorners.All);
        }

        public static GraphicsPath Create(Rectangle rect, int radius)
        {
            return Create(rect.X, rect.Y, rect.Width, rect.Height, radius);
        }

        public static GraphicsPath Create(int x, int y, int width, int height)
        {
            return Create(x, y, width, height, 5);
        }

        public static GraphicsPath Create(Rectangle rect)
        {
            return Create(rect.X, rect.Y, rect.Width, rect.Height);
        }

        /// <summary>
        /// Bit flags; All is 15, the four corner bits together.
        /// </summary>
        public enum RectangleCorners
        {
            None = 0,
            TopLeft = 1,
            TopRight = 2,
            BottomLeft = 4,
            BottomRight = 8,
            All = 15
        }
    }
}
