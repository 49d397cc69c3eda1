/*
 * Turns theme XML nodes into drawing objects and paints them onto a GdiUtils canvas.
 * BaseElementRender supplies Render overloads that do nothing, plus attribute and color parsing
 * helpers. BackgroundRender and TextRender override LoadFromNode to read their attributes, and
 * override some Render overloads to paint. LoadFromNode must run before Render or Dispose, because
 * it creates the color, font and string format those methods use. A caller holding a base
 * reference gets no output from an overload the concrete class does not override; for example,
 * BackgroundRender only overrides the Render(Rectangle, GdiUtils) form.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Xml;
using DesktopiCalendar.Kernel;
namespace Jalveren.BigCalendar.Core
{
    /// <summary>
    /// Every member here is a no-op or a helper, so an instance draws nothing. ThemeRender hands
    /// one out when a section name has no renderer, which lets callers call Render without a null
    /// check.
    /// </summary>
    public class BaseElementRender
    {
        public virtual void Render(int x, int y, GdiUtils g)
        {

        }
        public virtual void Render(System.Drawing.Rectangle r, GdiUtils g, bool twoColor)
        {

        }
        public virtual void Render(Point start, Point end, GdiUtils g)
        {

        }
        public virtual void Render(System.Drawing.Rectangle r, GdiUtils g)
        {
        }
        public virtual void Render(string s, System.Drawing.Rectangle r, GdiUtils g)
        {
        }
        public virtual void Render(string s, System.Drawing.Rectangle r, GdiUtils g, string sfile)
        {
        }
        public virtual void RenderBackNumber(string s, System.Drawing.Rectangle r, GdiUtils g)
        {
        }
        public virtual void LoadFromNode(System.Xml.XmlNode node)
        {
        }
        /// <summary>
        /// Strips every "$", then parses the rest as hexadecimal ARGB. A value whose alpha byte is
        /// zero is made fully opaque: "$FF0000" parses with alpha 0 and becomes opaque red, while
        /// "$80FF0000" keeps alpha 0x80. "$FFFFFFFF" parses to -1, which is opaque white. Because
        /// of this rule, no fully transparent color can be written in a theme. Text that is not
        /// valid hex throws FormatException.
        /// </summary>
        public static Color ParseColor(string s)
        {
            Color color = Color.FromArgb(int.Parse(s.Replace("$", ""), System.Globalization.NumberStyles.HexNumber));
            if (color.A == 0)
                color = Color.FromArgb(255, color);


            return color;
        }
        /// <summary>
        /// Treats a missing attribute and an attribute set to "" the same way, so in both cases the
        /// caller gets defaultValue.
        /// </summary>
        public string GetNodeAttr(XmlNode node, string attrName, string defaultValue)
        {
            if (node.Attributes[attrName] != null)
            {
                string attr = node.Attributes[attrName].Value;
                if (attr == "")
                    return defaultValue;
                else
                    return attr;
            }
            else
                return defaultValue;

        }
        /// <summary>
        /// Subclasses override this to release GDI objects; ThemeRender calls it when it clears its
        /// render list.
        /// </summary>
        public virtual void Dispose()
        {

        }
    }

    /// <summary>
    /// Paints a section background as a solid color, a rounded solid shape or an image, depending
    /// on the attributes read by LoadFromNode.
    /// </summary>
    public class BackgroundRender : BaseElementRender
    {
        private Color backColor;
        public Color BackColor
        {
            get
            {
                return this.backColor;
            }
            set
            {
                this.backColor = value;
            }
        }
        private string imagePath;
        public string ImagePath
        {
            get
            {
                return this.imagePath;
            }
            set
            {
                this.imagePath = value;
            }
        }
        /// <summary>
        /// 0 stretches the image into the target rectangle; any other value tiles it. LoadFromNode
        /// only ever stores 0 or 1.
        /// </summary>
        int renderType;
        public int RenderType
        {
            get
            {
                return this.renderType;
            }
            set
            {
                this.renderType = value;
            }
        }
        /// <summary>
        /// The field starts at 0, but LoadFromNode defaults it to 1. A rounded path is therefore
        /// used unless the theme sets Radius="0" explicitly.
        /// </summary>
        private int radius = 0;
        public int Radius
        {

            get
            {
                return this.radius;
            }
            set
            {
                this.radius = value;
            }
        }
        public override void LoadFromNode(XmlNode node)
        {
            base.LoadFromNode(node);
            this.ImagePath = base.GetNodeAttr(node, "ImagePath", "");
            string colorStr = base.GetNodeAttr(node, "Color", "$FFFFFFFF");
            this.BackColor = BaseElementRender.ParseColor(colorStr);

            // Only the exact value "center" selects stretching; a missing attribute or any other
            // text selects tiling.
            if (base.GetNodeAttr(node, "RenderType", "") == "center")
                this.RenderType = 0;
            else
                this.RenderType = 1;
            // A Radius attribute that is not an integer throws FormatException here.
            this.Radius = int.Parse(base.GetNodeAttr(node, "Radius", "1"));

        }


        /// <summary>
        /// With no ImagePath, fills r with BackColor, either square-cornered or rounded, and
        /// ignores RenderType. With an ImagePath, it ignores BackColor and Radius and draws the
        /// image instead.
        /// </summary>
        public override void Render(System.Drawing.Rectangle r, GdiUtils g)
        {
            base.Render(r, g);
            if (this.ImagePath == "")
            {
                // A radius of 0 uses a plain rectangle fill instead of building a rounded path.
                if (this.Radius == 0)
                {
                    g.FillRect(r, this.BackColor);
                }
                else
                {
                    GraphicsPath path = g.CreateRoundedRectanglePath(r, this.Radius);
                    SolidBrush brush = new SolidBrush(this.BackColor);
                    g.Canvas.FillPath(brush, path);
                    path.Dispose();
                    brush.Dispose();
                }

            }
            else
            {
                // The image is decoded from disk on every call. A missing or unreadable file
                // throws from this constructor.
                Bitmap bg = new Bitmap(this.ImagePath);
                // RenderType values other than 0 and 1, which only the public setter can produce,
                // draw nothing.
                switch (this.RenderType)
                {
                    case 0:
                        {
                            g.Canvas.DrawImage(bg, r);
                            bg.Dispose();
                            break;
                        }
                    case 1:
                        {
                            // The texture brush repeats the bitmap at its natural size across r.
                            // Tiles are anchored at the canvas origin, not at r's corner.
                            TextureBrush b = new TextureBrush(bg);
                            g.Canvas.FillRectangle(b, r);
                            b.Dispose();
                            bg.Dispose();
                            break;
                        }

                }

            }
        }
    }



    /// <summary>
    /// Draws text in a rectangle using a font, color and StringFormat read from a theme node. One
    /// overload can also place an icon after the text.
    /// </summary>
    public class TextRender : BaseElementRender
    {
        private Font font;
        public Font Font
        {
            get { return font; }
            set { font = value; }
        }
        private Color color;
        public Color Color
        {
            get { return color; }
            set { color = value; }
        }
        /// <summary>
        /// Created in LoadFromNode and used by every Render overload; Dispose releases it.
        /// </summary>
        public StringFormat Format;
        bool UseAntiAlias;
        /// <summary>
        /// Settings singleton, read at each render so that a change to the anti-alias option
        /// applies on the next paint.
        /// </summary>
        private DesktopiCalendar.Kernel.Setting objSetting = DesktopiCalendar.Kernel.Setting.Instance();
        public override void LoadFromNode(XmlNode node)
        {
            base.LoadFromNode(node);
            string fontName = base.GetNodeAttr(node, "Font", "Arial");
            string sizeStr = base.GetNodeAttr(node, "Size", "10");
            // Size must be an integer; a value such as "9.5" throws FormatException.
            int size = int.Parse(sizeStr);
            UseAntiAlias = size > 10;
            string styleStr = base.GetNodeAttr(node, "Style", "normal");
            this.Color = BaseElementRender.ParseColor(base.GetNodeAttr(node, "Color", "$FFFFFFFF"));
            // Only one style can be chosen, and the comparison is case-sensitive; any unknown word
            // leaves Regular.
            FontStyle style = FontStyle.Regular;
            if (styleStr == "normal")
            {
                style = FontStyle.Regular;
            }
            else if (styleStr == "bold")
            {
                style = FontStyle.Bold;
            }
            else if (styleStr == "italic")
            {
                style = FontStyle.Italic;
            }
            else if (styleStr == "underline")
            {
                style = FontStyle.Underline;
            }
            else if (styleStr == "strikeout")
            {
                style = FontStyle.Strikeout;
            }

            // The Font constructor used here measures size in points.
            this.Font = new Font(fontName, size, style);
            this.Format = new StringFormat();
            // Text that does not fit is cut with an ellipsis instead of being clipped
            // mid-character.
            Format.Trimming = StringTrimming.EllipsisCharacter;
            string alignStr = base.GetNodeAttr(node, "Align", "left");
            string valignStr = base.GetNodeAttr(node, "VAlign", "center");
            string flagStr = base.GetNodeAttr(node, "FormatFlags", "");
            switch (alignStr)
            {
                case "left":
                    this.Format.Alignment = StringAlignment.Near;
                    break;
                case "center":
                    this.Format.Alignment = StringAlignment.Center;
                    break;
                case "right":
                    this.Format.Alignment = StringAlignment.Far;
                    break;
            }
            // VAlign reuses the horizontal keywords: "left" means top, "center" middle and "right"
            // bottom. Unknown Align or VAlign values leave StringFormat's default of Near.
            switch (valignStr)
            {
                case "left":
                    this.Format.LineAlignment = StringAlignment.Near;
                    break;
                case "center":
                    this.Format.LineAlignment = StringAlignment.Center;
                    break;
                case "right":
                    this.Format.LineAlignment = StringAlignment.Far;
                    break;
            }
            // "nowrap" is the only flag recognized; any other value keeps wrapping on.
            switch (flagStr)
            {
                case "nowrap":
                    this.Format.FormatFlags = StringFormatFlags.NoWrap;
                    break;
            }
        }
        /// <summary>
        /// Sets text and shape anti-aliasing on the shared canvas from the user setting before
        /// drawing, and leaves those modes set for later drawing.
        /// </summary>
        public override void Render(string s, System.Drawing.Rectangle r, GdiUtils g)
        {
            SolidBrush brush = new SolidBrush(this.Color);
            g.Canvas.TextRenderingHint = objSetting.ObjAppearenceSetting.AntiAlias ? TextRenderingHint.AntiAlias : TextRenderingHint.SystemDefault;
            g.Canvas.SmoothingMode = objSetting.ObjAppearenceSetting.AntiAlias ? SmoothingMode.AntiAlias : SmoothingMode.Default;
            g.Canvas.DrawString(s, this.Font, brush, r, this.Format);
            brush.Dispose();

        }
        /// <summary>
        /// Draws the text followed by a square icon whose side equals r.Height, keeping the text
        /// and icon together as one aligned block. If the rectangle is too narrow, only the text is
        /// drawn and sfile is not read.
        /// </summary>
        public override void Render(string s, System.Drawing.Rectangle r, GdiUtils g, string sfile)
        {
            SolidBrush brush = new SolidBrush(this.Color);
            int sw = TextRenderer.MeasureText(s, this.Font).Width;
            // Example: r is 200 wide and 20 high and the text measures 60, so 200 is not below 60
            // + 17 and the icon branch runs. The 3 pixels of slack let a slightly narrow rectangle
            // still take the icon.
            if (r.Width < sw + (r.Height - 3))
            {
                g.Canvas.DrawString(s, this.Font, brush, r, this.Format);
                brush.Dispose();

            }
            else
            {
                // Continuing the example with centered text, the offset is (200 - 60 - 20) / 2 =
                // 60 and the width becomes 60, so the text spans x+60 to x+120. For left alignment
                // r is neither moved nor narrowed, so the text starts at r.X.
                if (this.Format.Alignment == StringAlignment.Center)
                {
                    r.Offset((r.Width - sw - r.Height) / 2, 0);
                    r.Width = sw;
                }
                else if (this.Format.Alignment == StringAlignment.Far)
                {
                    r.Offset(r.Width - sw - r.Height, 0);
                    r.Width = sw;
                }
                g.Canvas.DrawString(s, this.Font, brush, r, this.Format);
                // Moves past the text and makes a square, so in the centered example the icon
                // occupies x+120 to x+140.
                r.Offset(sw, 0);
                r.Width = r.Height;
                // The icon file is read into memory first, and the Bitmap is decoded from those
                // bytes.
                Bitmap b = new Bitmap(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(sfile)));
                g.Canvas.DrawImage(b, r);
                b.Dispose();
                brush.Dispose();
            }
        }
        /// <summary>
        /// Draws the same way as Render, but changes only the text rendering hint and not
        /// SmoothingMode.
        /// </summary>
        public override void RenderBackNumber(string s, System.Drawing.Rectangle r, GdiUtils g)
        {
            SolidBrush brush = new SolidBrush(this.Color);
            g.Canvas.TextRenderingHint = objSetting.ObjAppearenceSetting.AntiAlias ? TextRenderingHint.AntiAlias : TextRenderingHint.SystemDefault;
            g.Canvas.DrawString(s, this.Font, brush, r, this.Format);
            brush.Dispose();


        }
        /// <summary>
        /// Font and Format are created only in LoadFromNode, so this may only be called after it
        /// has run.
        /// </summary>
        public override void Dispose()
        {
            this.Font.Dispose();
            this.Format.Dispose();
        }

    }
}
