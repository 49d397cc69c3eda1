/*
 * Draws element borders with GDI+ pens, configured from XML attributes. LoadFromNode reads two
 * colors, a pen width and a corner radius, with defaults; the rectangle overload strokes a full
 * square or rounded outline, the two-color overload draws only the top and bottom edges, and the
 * point overload draws one segment. Each render call creates and disposes its own pens and path.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;

namespace Jalveren.BigCalendar.Core
{
    /// <summary>
    /// 绘制边框
    /// </summary>
    public class BorderRender : BaseElementRender
    {
        public Color Color { get; set; }
        public Color Color2 { get; set; }

        /// <summary>
        /// 边框的大小
        /// </summary>
        public int Size { get; set; }

        /// <summary>
        /// 边角的圆角弧度
        /// </summary>
        public int Radius { get; set; }

        public override void LoadFromNode(XmlNode node)
        {
            base.LoadFromNode(node);
            // Missing attributes fall back to the given defaults; int.Parse throws on a
            // non-numeric Size or Radius.
            Color = ParseColor(GetNodeAttr(node, "Color", "$FF000000"));
            Color2 = ParseColor(GetNodeAttr(node, "Color2", "$FF000000"));
            Size = int.Parse(GetNodeAttr(node, "Size", "1"));
            Radius = int.Parse(GetNodeAttr(node, "Radius", "0"));
        }
        /// <summary>
        /// Top edge uses Color, bottom edge Color2, both one pixel wide; for r=(0,0,100,20) that is
        /// (0,0)-(100,0) and (0,20)-(100,20).
        /// </summary>
        public override void Render(Rectangle r, GdiUtils g, bool twoColor)
        {
            base.Render(r, g);
            Pen p1 = new Pen(this.Color);
            Pen p2 = new Pen(this.Color2);
            g.Canvas.DrawLine(p1, r.Location, new Point(r.Right, r.Y));
            g.Canvas.DrawLine(p2, new Point(r.X, r.Y + r.Height), new Point(r.Right, r.Y + r.Height));
            p1.Dispose();
            p2.Dispose();
        }


        public override void Render(Point start, Point end, GdiUtils g)
        {
            Pen p = new Pen(this.Color);
            g.Canvas.DrawLine(p, start, end);
            p.Dispose();
        }
        public override void Render(Rectangle r, GdiUtils g)
        {
            base.Render(r, g);
            GraphicsPath gp = new GraphicsPath();
            Pen p = new Pen(this.Color);
            p.Width = this.Size;
            // Any non-zero radius, negative included, discards the empty path and uses the
            // helper's rounded one.
            if (this.Radius != 0)
            {
                gp.Dispose();
                gp = g.CreateRoundedRectanglePath(r, this.Radius);
            }
            else
            {
                gp.AddRectangle(r);
            }
            g.Canvas.DrawPath(p, gp);
            p.Dispose();
            gp.Dispose();
        }
    }
}
