/*
 * Holds the theme singleton that maps the section names of a skin XML document to element
 * renderers, and GdiUtils, a wrapper around a Graphics canvas with helpers for rounded rectangles,
 * shadows, tinting, text and simple shapes. ThemeRender loads its skin document once, when the
 * class first initializes, choosing the file by whether Segoe UI is installed. LoadRenderList must
 * then be called for a component before GetRender returns that component's renderers. Renderers
 * draw through a GdiUtils, using its Canvas and CreateRoundedRectanglePath. Several GdiUtils
 * methods set SmoothingMode or TextRenderingHint on the shared Canvas from the anti-alias setting
 * and leave that state in place for later calls.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Linq;
using DesktopiCalendar.Kernel;
namespace Jalveren.BigCalendar.Core
{
    /// <summary>
    /// Process-wide singleton created by the static field initializer. Its render list holds the
    /// renderers of only one component at a time.
    /// </summary>
    internal class ThemeRender
    {
        private static ThemeRender _ThemeRender = new ThemeRender();
        /// <summary>
        /// Maps a child node name of the current component to its BaseElementRender.
        /// </summary>
        Hashtable renderList;
        System.Xml.XmlDocument dom;
        /// <summary>
        /// Returns the single instance; the private constructor prevents any other.
        /// </summary>
        public static ThemeRender _Instance()
        {
            return _ThemeRender;
        }
        public static BaseElementRender GetRender(string sectionName)
        {
            return _ThemeRender.GetRenderFromList(sectionName);
        }
        /// <summary>
        /// Replaces the current renderers with those of componentName. GetRender returns empty
        /// renderers until this has been called for the wanted component.
        /// </summary>
        public static void LoadRenderList(string componentName)
        {
            _ThemeRender.loadRenderList(componentName);
        }
        /// <summary>
        /// The skin file is chosen by font availability: explorerskin.xml when Segoe UI Regular is
        /// installed, explorerskin_xp.xml otherwise. Both are under the Default folder of the skin
        /// root.
        /// </summary>
        private ThemeRender()
        {
            DesktopiCalendar.Kernel.Setting objSetting = DesktopiCalendar.Kernel.Setting.Instance();
            if (DoesFontExist("Segoe UI", FontStyle.Regular))
            {
                LoadFromFile(objSetting.AppSkinRootPath + @"\Default\explorerskin.xml");
            }
            else
            {
                LoadFromFile(objSetting.AppSkinRootPath + @"\Default\explorerskin_xp.xml");
            }

            renderList = new Hashtable();

        }
        /// <summary>
        /// Falls back to the skin embedded in resources when the file is absent. A file that exists
        /// but is not well-formed XML makes Load throw.
        /// </summary>
        public void LoadFromFile(string fileName)
        {
            dom = new System.Xml.XmlDocument();
            if (System.IO.File.Exists(fileName))
            {
                dom.Load(fileName);
            }
            else
            {
                dom.LoadXml(global::DesktopiCalendar.Properties.Resources.ExplorerSkinDefault);
            }

        }
        /// <summary>
        /// Constructing a FontFamily throws ArgumentException for a family that is not installed,
        /// and that exception is turned into false.
        /// </summary>
        public bool DoesFontExist(string fontFamilyName, FontStyle fontStyle)
        {
            bool fontExists;
            try
            {
                using (FontFamily fontFamily = new FontFamily(fontFamilyName))
                {
                    fontExists = fontFamily.IsStyleAvailable(fontStyle);
                }
            }
            catch (ArgumentException)
            {
                fontExists = false;
            }
            return fontExists;
        }
        /// <summary>
        /// Clears and disposes the old renderers first, so a component missing from the document
        /// leaves the list empty rather than stale. The path is
        /// CalendarTheme/&lt;componentName&gt;. Every child node becomes one entry keyed by its
        /// name; two children with the same name make Hashtable.Add throw ArgumentException.
        /// </summary>
        private void loadRenderList(string componentName)
        {
            this.clearRenderList();
            System.Xml.XmlNode calendarNode = dom.SelectSingleNode("CalendarTheme/" + componentName);
            if (calendarNode == null)
                return;

            foreach (System.Xml.XmlNode node in calendarNode.ChildNodes)
            {
                BaseElementRender render = this.GetElementRender(node);
                this.renderList.Add(node.Name, render);
            }
        }
        /// <summary>
        /// An unknown name yields a fresh do-nothing renderer. That instance is not stored in the
        /// list, so it is never disposed by clearRenderList.
        /// </summary>
        private BaseElementRender GetRenderFromList(string renderName)
        {
            BaseElementRender render = this.renderList[renderName] as BaseElementRender;
            if (render == null)
                return new BaseElementRender();
            else
                return render;
        }

        /// <summary>
        /// Disposes every renderer before dropping it, because TextRender holds a Font and a
        /// StringFormat.
        /// </summary>
        private void clearRenderList()
        {
            foreach (BaseElementRender render in this.renderList.Values)
                render.Dispose();
            this.renderList.Clear();
        }
        /// <summary>
        /// Chooses the renderer type by substring of the node name. A name containing "Background"
        /// is checked before "Border", so a name containing both becomes a BackgroundRender. Every
        /// other name, including text or comment nodes, is treated as text.
        /// </summary>
        private BaseElementRender GetElementRender(System.Xml.XmlNode node)
        {
            if (node != null)
            {
                BaseElementRender renderElement;
                if (node.Name.Contains("Background"))
                {
                    renderElement = new BackgroundRender();
                    renderElement.LoadFromNode(node);
                }
                else if (node.Name.Contains("Border"))
                {
                    renderElement = new BorderRender();
                    renderElement.LoadFromNode(node);

                }
                else
                {
                    renderElement = new TextRender();
                    renderElement.LoadFromNode(node);

                }
                return renderElement;
            }
            else
            {
                return null;
            }
        }
    }


    /// <summary>
    /// Canvas is public and is drawn on directly by renderers. internalFont is the font for the
    /// overloads that take no Font. isFromBmp records whether this object created Canvas and must
    /// therefore dispose it.
    /// </summary>
    public class GdiUtils
    {
        public Graphics Canvas;
        Font internalFont;
        bool isFromBmp = false;
        private DesktopiCalendar.Kernel.Setting objSetting = DesktopiCalendar.Kernel.Setting.Instance();
        /// <summary>
        /// Wraps a Graphics owned by the caller, such as one from a paint event. Dispose will not
        /// dispose that Graphics.
        /// </summary>
        public GdiUtils(Graphics g)
        {
            this.Canvas = g;
            SetFont("微软雅黑", 9f);
            Canvas.SmoothingMode = objSetting.ObjAppearenceSetting.AntiAlias ? SmoothingMode.AntiAlias : SmoothingMode.Default;
            Canvas.TextRenderingHint = objSetting.ObjAppearenceSetting.AntiAlias ? TextRenderingHint.AntiAlias : TextRenderingHint.SystemDefault;

        }
        /// <summary>
        /// Creates its own Graphics over bmp; Dispose releases it.
        /// </summary>
        public GdiUtils(Bitmap bmp)
        {
            this.Canvas = Graphics.FromImage(bmp);
            SetFont("微软雅黑", 9f);
            this.isFromBmp = true;
            Canvas.SmoothingMode = objSetting.ObjAppearenceSetting.AntiAlias ? SmoothingMode.AntiAlias : SmoothingMode.Default;
            Canvas.TextRenderingHint = objSetting.ObjAppearenceSetting.AntiAlias ? TextRenderingHint.AntiAlias : TextRenderingHint.SystemDefault;


        }
        /// <summary>
        /// 画圆点
        /// </summary>
        public void DrawDot(Rectangle rect, Color c)
        {
            // Anti-aliasing is re-applied here because Canvas may have been changed by other calls
            // since construction.
            SolidBrush brush = new SolidBrush(c);
            Canvas.SmoothingMode = objSetting.ObjAppearenceSetting.AntiAlias ? SmoothingMode.AntiAlias : SmoothingMode.Default;
            Canvas.FillEllipse(brush, rect);
            brush.Dispose();
        }

        public void FillRect(Rectangle rect, Color c)
        {
            SolidBrush fillBrush = new SolidBrush(c);
            Canvas.FillRectangle(fillBrush, rect);
            fillBrush.Dispose();
        }
        /// <summary>
        /// 绘画圆角矩形的方法
        /// </summary>
        public void DrawRoundRect(Rectangle r,
            int cornerRadius, Color c, bool drawHeader, bool drawShadow, bool solidDraw)
        {
            // The GraphicsState saved here is restored at the end, undoing the SmoothingMode
            // change made in this method. Restore runs before the brush, pen and path are
            // disposed.
            GraphicsState state = Canvas.Save();
            Color l = this.GetLightColor(c, 200);
            Color d = this.GetDeepColor(c, 255);
            SolidBrush brush = new SolidBrush(c);
            brush.Color = this.GetLightColor(c, 180);
            Pen pen = new Pen(c);
            GraphicsPath roundPath = CreateRoundedRectanglePath(r, cornerRadius);
            Canvas.SmoothingMode = objSetting.ObjAppearenceSetting.AntiAlias ? SmoothingMode.AntiAlias : SmoothingMode.Default;
            // The shadow is drawn first so that the shape's fill and outline cover it.
            if (drawShadow)
            {
                DrawShadow(roundPath);
            }
            // Solid mode fills with c as given and outlines with a color 5% darker.
            if (solidDraw)
            {
                brush.Color = c;
                Canvas.FillPath(brush, roundPath);
                pen.Color = ControlPaint.Dark(c, 0.05f);
                Canvas.DrawPath(pen, roundPath);
            }
            else
            {
                // Header mode fills the whole shape with c at full alpha. It then paints a
                // gradient over everything except the top 15 pixels of the bounds, so that strip
                // shows the opaque fill as a header bar.
                if (drawHeader)
                {
                    Region tempRegion = new Region(roundPath);

                    RectangleF r2 = roundPath.GetBounds();
                    r2.Height = 15;


                    Region headerRegion = new Region(r2);

                    tempRegion.Exclude(headerRegion);
                    brush.Color = d;
                    Canvas.FillPath(brush, roundPath);
                    Color headerForground = ControlPaint.Light(c, 0.5f);
                    Color headerBackground = System.Windows.Forms.ControlPaint.Light(c, 0.1f);
                    LinearGradientBrush headerGradientBrush = new LinearGradientBrush
                    (r2, headerForground, headerBackground, 180);

                    Canvas.FillRegion(headerGradientBrush, tempRegion);
                    Canvas.DrawPath(pen, roundPath);

                    headerGradientBrush.Dispose();
                    tempRegion.Dispose();
                    headerRegion.Dispose();
                }
                else
                {
                    // Plain mode fills with c at alpha 200, which lets the background show through
                    // slightly.
                    brush.Color = GetDeepColor(c, 200);
                    Canvas.FillPath(brush, roundPath);
                    Canvas.DrawPath(pen, roundPath);

                }
            }
            Canvas.Restore(state);
            brush.Dispose();
            pen.Dispose();
            roundPath.Dispose();
        }
        /// <summary>
        /// Fill-only variant, with no outline, shadow, or change to SmoothingMode.
        /// </summary>
        public void DrawRoundRect(Rectangle rect, int cornerRadius, Color color)
        {
            SolidBrush fillBrush = new SolidBrush(color);
            GraphicsPath roundPath = CreateRoundedRectanglePath(rect, cornerRadius);
            Canvas.FillPath(fillBrush, roundPath);
            roundPath.Dispose();
            fillBrush.Dispose();
        }
        ///<summary>
        ///Gets a Region of Round Rect
        ///</summary>
        public Region GetRoundRegion(Rectangle rect, int cornerRadius)
        {
            GraphicsPath roundPath = CreateRoundedRectanglePath(rect, cornerRadius);
            Region reg = new Region(roundPath);
            roundPath.Dispose();
            return reg;
        }

        /// <summary>
        /// 创建画圆角矩形所需的GraphicsPath
        /// </summary>
        public GraphicsPath CreateRoundedRectanglePath(Rectangle rect, int cornerRadius)
        {
            GraphicsPath roundedRect = new GraphicsPath();

            //top left
            roundedRect.AddArc(rect.X, rect.Y,
                cornerRadius * 2, cornerRadius * 2, 180, 90);
            //top
            roundedRect.AddLine(rect.X + cornerRadius,
                rect.Y, rect.Right - (cornerRadius * 2), rect.Y);
            //top right
            roundedRect.AddArc(rect.X + rect.Width - (cornerRadius * 2), rect.Y,
                cornerRadius * 2, cornerRadius * 2, 270, 90);
            //right
            roundedRect.AddLine(rect.Right, (rect.Y + cornerRadius * 2),
                 rect.Right, (rect.Y + rect.Height - cornerRadius * 2));

            //bottom right
            roundedRect.AddArc(rect.X + rect.Width - (cornerRadius * 2),
                rect.Y + rect.Height - (cornerRadius * 2),
                cornerRadius * 2, cornerRadius * 2, 0, 90);

            //bottom
            roundedRect.AddLine(rect.Right - (cornerRadius * 2),
                rect.Bottom, rect.X + (2 * cornerRadius), rect.Bottom);

            //bottom left
            roundedRect.AddArc(rect.X, rect.Bottom - (cornerRadius * 2),
                (cornerRadius * 2), (cornerRadius * 2), 90, 90);

            //left up
            roundedRect.AddLine(rect.X, rect.Bottom - (cornerRadius * 2), rect.X, rect.Y + (2 * cornerRadius));

            // Closing the figure joins the last edge back to the first arc, so fills and outlines
            // are seamless.
            roundedRect.CloseFigure();

            return roundedRect;
        }


        /// <summary>
        /// 绘画微软Office 2007 水晶按钮背景
        /// </summary>
        public void DrawRibbonButton(Rectangle r, Color c)
        {
            //前大后小两个框
            GraphicsPath gpFront = CreateRoundedRectanglePath(r, 4);
            // Shrunk by 6 on each side and moved by 3, so for r = (0,0,60,30) backRect is
            // (9,9,48,18).
            Rectangle backRect = r;
            backRect.Inflate(-6, -6);
            backRect.Offset(3, 3);
            GraphicsPath gpBack = CreateRoundedRectanglePath(backRect, 4);
            //填充背景
            Point gradientPt = new Point(r.X, r.Bottom);

            SolidBrush brush = new SolidBrush(c);
            Canvas.FillPath(brush, gpFront);

            // Dark translucent overlay running from top to bottom. The blend weights peak between
            // 40% and 60% of the height and fall off toward both edges.
            LinearGradientBrush lgbFront = new LinearGradientBrush(r.Location, gradientPt,
                Color.FromArgb(100, 200, 200, 200), Color.FromArgb(100, 0, 0, 0));

            Blend bFront = new Blend();
            bFront.Positions = new float[] { 0, 0.2f, 0.4f, 0.6f, 0.8f, 1 };
            bFront.Factors = new float[] { 0.2f, 0.4f, 0.8f, 0.8f, 0.6f, 0.2f };
            lgbFront.Blend = bFront;
            Canvas.FillPath(lgbFront, gpFront);

            //试图先用PathGradientBrush画出中心填充,后来被下面这个Region方法替代
            PathGradientBrush pthGrBrush = new PathGradientBrush(gpFront);
            pthGrBrush.CenterColor = c;
            pthGrBrush.SurroundColors = new Color[] { Color.FromArgb(0, c) };

            // Region of the button minus its lower half; it receives a faint white wash for a
            // glossy top.
            Region Reg = new Region(gpFront);
            Rectangle rect2 = r;
            rect2.Height = r.Height / 2;
            rect2.Y = r.Y + r.Height / 2;
            Reg.Exclude(rect2);
            brush = new SolidBrush(Color.FromArgb(40, 255, 255, 255));
            Canvas.FillRegion(brush, Reg);

            //用两个不同的背景描边
            Pen pen = new Pen(ControlPaint.Light(c, 0.5f));
            pen.Width = 2;
            Canvas.DrawPath(pen, gpFront);
            pen.Color = Color.FromArgb(50, 0, 0, 0);
            pen.Width = 1;
            Canvas.DrawPath(pen, gpFront);

            gpFront.Dispose(); lgbFront.Dispose(); pthGrBrush.Dispose();
            pen.Dispose(); Reg.Dispose(); brush.Dispose();
            gpBack.Dispose();
        }
        /// <summary>
        /// Returns c with its alpha replaced; 255 yields c fully opaque.
        /// </summary>
        public Color GetDeepColor(Color c, int alphaValue)
        {
            return Color.FromArgb(alphaValue, c);
        }
        public Color GetLightColor(Color c, int alphaValue)
        {
            return ControlPaint.Light(c);
        }
        /// <summary>
        /// 绘阴影
        /// </summary>
        public void DrawShadow(Rectangle rect)
        {
            // Wraps the rectangle in a path so both overloads share one shadow routine.
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(rect);
            DrawShadow(path);
            path.Dispose();
        }



        /// <summary>
        /// Draws a soft drop shadow below and to the right of the shape, never over it. The shape
        /// is filled at quarter size into a small bitmap, and that bitmap is stretched back with
        /// bicubic interpolation, which blurs its edges. Example: bounds (10,10,80,40) give a 20x10
        /// bitmap, which is drawn into (13,13,80,43) with the shape itself clipped out.
        /// </summary>
        public void DrawShadow(GraphicsPath srcPath)
        {
            // Clone the source path and create a tranform that we can use it
            GraphicsPath path = (GraphicsPath)srcPath.Clone();


            // Get the source path bounding rectangle
            Rectangle bounds = Rectangle.Round(srcPath.GetBounds());



            // Create a small bitmap with the shape of the path filled in
            Bitmap bitmap = new Bitmap(bounds.Width / 4, bounds.Height / 4);


            // We have to scale down the path so that it fits in our smaller
            // bitmap, then we apply a bit of blurring to the path via the
            // InterpolationMode of the graphics.
            Graphics g = Graphics.FromImage(bitmap);
            // Scales by 0.25 and shifts by one pixel. TranslateTransform below prepends by
            // default, so points are first moved to the bitmap origin and then scaled.
            Matrix m = new Matrix(0.25f, 0, 0, 0.25f, 1, 1);

            g.Transform = m;
            g.TranslateTransform(-bounds.X, -bounds.Y);


            SolidBrush brush = new SolidBrush(Color.FromArgb(128, 0, 0, 0)); // Gray, but you could also use Black
            g.FillPath(brush, path);
            g.Dispose();

            // Draw the bitmap on top of the polygon path.
            Canvas.InterpolationMode = InterpolationMode.HighQualityBicubic;


            // Make sure we only paint outside the source path.
            // Shouldnt be needed, but can be if your source image
            // is semitransparent
            Region region = new Region(path);
            // Moving the target down and right by 3 and making it 3 taller exposes the shadow past
            // the shape's edges.
            bounds.Offset(3, 3);
            bounds.Height = bounds.Height + 3;
            Region invers = new Region(bounds);
            invers.Exclude(region);
            // The shape is excluded from the clip so the shadow only appears outside it. ResetClip
            // afterwards removes any clip the caller had set, and InterpolationMode stays changed.
            Canvas.SetClip(invers, System.Drawing.Drawing2D.CombineMode.Intersect);


            Canvas.DrawImage(bitmap, bounds);
            Canvas.ResetClip();


            bitmap.Dispose();
            brush.Dispose();
            path.Dispose();
        }
        /// <summary>
        /// 绘一张图上“着色”
        /// </summary>
        public void ColorImg(Color c, Bitmap bmp, int x, int y)
        {
            ColorMatrix clrMatrix = new ColorMatrix();
            Single red = c.R / 255.0F;
            Single green = c.G / 255.0F;
            Single blue = c.B / 255.0F;

            clrMatrix[0, 0] = 1;
            clrMatrix[1, 1] = 1;
            clrMatrix[2, 2] = 1;
            clrMatrix[3, 3] = 1;
            // Row 4 of a ColorMatrix is the translation row, so these entries are added to each
            // channel instead of multiplying it.
            clrMatrix[4, 0] = red;
            clrMatrix[4, 1] = green;
            clrMatrix[4, 2] = blue;
            clrMatrix[4, 4] = 1;


            //Create an ImageAttributes to change the color       
            ImageAttributes imgAttributes = new ImageAttributes();
            imgAttributes.SetColorMatrices(clrMatrix, new ColorMatrix());


            Canvas.SmoothingMode = SmoothingMode.HighQuality;
            Rectangle r = new Rectangle(x, y, bmp.Width, bmp.Height);
            Canvas.DrawImage(bmp, r, 0, 0, bmp.Width, bmp.Height,
                GraphicsUnit.Pixel, imgAttributes);
            imgAttributes.Dispose();
        }
        ///<summary>
        ///DrawString with Alignment,比较实用的方法，不强调锯齿
        ///</summary>
        public void DrawString(string s, Rectangle r, Color c, StringFormat align)
        {
            SolidBrush brush = new SolidBrush(c);
            // Uses internalFont, which defaults to the constructor's 9-point font unless SetFont
            // replaced it.
            Canvas.DrawString(s, internalFont, brush, r, align);
            brush.Dispose();
        }
        ///<summary>
        ///DrawString with Alignment,比较实用的方法，不强调锯齿，与GdiUtils.InternalFont完全无关，追求效率
        ///</summary>
        public void DrawString(string s, Font font, Rectangle r, Color c, StringFormat align)
        {
            SolidBrush brush = new SolidBrush(c);
            Canvas.DrawString(s, font, brush, r, align);
            brush.Dispose();
        }
        /// <summary>
        /// 计算事件文本绘图大小
        /// </summary>
        public Rectangle CalcEventTextRect(string s, Rectangle startRect)
        {
            SizeF sizeF = Canvas.MeasureString(s, internalFont, startRect.Width - 2);
            Rectangle rect2 = startRect;
            rect2.Height = (int)sizeF.Height + 2;
            rect2.Width = (int)sizeF.Width + 2;
            rect2.X++;

            return rect2;
        }
        ///<summary>
        ///DrawString 无alignment
        ///</summary>
        public void DrawString(string s, Rectangle r, Color c)
        {
            StringFormat align = new StringFormat();
            align.Alignment = StringAlignment.Center;
            align.LineAlignment = StringAlignment.Center;
            SolidBrush brush = new SolidBrush(c);
            Canvas.DrawString(s, internalFont, brush, r, align);
            align.Dispose();
            brush.Dispose();
        }

        /// <summary>
        /// Replaces the font used by every overload that takes no Font argument.
        /// </summary>
        public void SetFont(string fontName, float size)
        {
            internalFont = new Font(fontName, size);
        }
        public void SetFont(string fontName, float size, FontStyle style)
        {
            internalFont = new Font(fontName, size, style);
        }
        ///<summary>
        ///获取 字符串 在当前底色上imagecanvas 中 wrapwidth 的 高度
        ///</summary>
        public int GetStringHeight(string s, Rectangle r)
        {
            SizeF sf;
            sf = new SizeF();
            sf.Width = r.Width;
            sf.Height = 2000;
            StringFormat format = new StringFormat();
            sf = Canvas.MeasureString(s, internalFont,
                r.Width
                );

            return (int)sf.Height;


        }
        public void DrawRect(Rectangle r, Color c)
        {
            Pen penTr = new Pen(c);
            Canvas.DrawRectangle(penTr, r);
            penTr.Dispose();
        }
        /// <summary>
        /// Disposes the Graphics only when this object created it from a bitmap, and always
        /// disposes internalFont.
        /// </summary>
        public void Dispose()
        {
            if (this.isFromBmp)
                this.Canvas.Dispose();
            this.internalFont.Dispose();

        }
        public void DrawLine(int x1, int y1, int x2, int y2, Color c)
        {
            Pen p = new Pen(c);
            Canvas.DrawLine(p, x1, y1, x2, y2);
            p.Dispose();
        }
        public void DrawRect(Rectangle r, Color c, int penWidth)
        {
            Pen pen = new Pen(c);
            pen.Width = penWidth;
            Canvas.DrawRectangle(pen, r);
            pen.Dispose();
        }
        public void Clear(Color c)
        {
            Canvas.Clear(c);
        }
        /// <summary>
        /// Draws at a fixed 14x14 box at (1,1) in canvas coordinates. The outline and fill use the
        /// same color, so the result is a solid square.
        /// </summary>
        public void DrawCheckedbox(Color c)
        {
            Rectangle r = new Rectangle(1, 1, 14, 14);
            DrawRect(r, c);
            FillRect(r, c);
        }

        /// <summary>
        /// 将颜色应用到图片上 ,效率太低
        /// </summary>
        public void ApplyColor(Color c, Bitmap bmp, int x, int y)
        {
            Bitmap tempBmp = AdjustColor_ValidFormats(new Bitmap(bmp), c.R, c.G, c.B);
            Canvas.DrawImage(tempBmp, x, y);
            tempBmp.Dispose();
        }
        /// <summary>
        /// Edits bmp in place and returns the same instance. Each offset is first clamped to
        /// -255..255, and every channel sum is clamped to 0..255. Example: a pixel with B=100,
        /// G=200, R=50 and offsets R=100, G=100, B=0 becomes B=100, G=255, R=150. Alpha bytes are
        /// left alone.
        /// </summary>
        static unsafe Bitmap AdjustColor_ValidFormats(Bitmap bmp, int red, int green, int blue)
        //Here we adjust the red, green and blue color intensities
        //using pointers. Not recommended for dynamic Stride in the image
        //must have 24 or 32 bits per pixel
        //Values can be between -255 and 255
        //a positive value will increase that color intensity
        //a negative value will decrease that color intensity
        {
            int greenValue, redValue;
            int blueValue = 0;
            if (red > 255)
                red = 255;
            if (red < -255)
                red = -255;
            if (green > 255)
                green = 255;
            if (green < -255)
                green = -255;
            if (blue > 255)
                blue = 255;
            if (blue < -255)
                blue = -255;
            //GDI+ still lies to us - the return format is BGR, NOT RGB.
            BitmapData bmData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
                ImageLockMode.ReadWrite, bmp.PixelFormat);

            // Locked pixel memory stores each pixel as blue, green, red and then alpha, in that
            // byte order, which is why offset 0 is blue.
            byte* pPixel = (byte*)(void*)bmData.Scan0;

            int bytesPerPixel = Image.GetPixelFormatSize(bmp.PixelFormat) / 8;
            // Stride can be larger than the pixel bytes in a row, so this skip moves the pointer
            // to the start of the next row.
            int rowPadding = bmData.Stride - bmData.Width * bytesPerPixel;

            for (int y = 0; y < bmData.Height; y++)
            {
                for (int x = 0; x < bmData.Width; x++)
                {
                    blueValue = (*pPixel) + blue;
                    greenValue = *(pPixel + 1) + green;
                    redValue = *(pPixel + 2) + red;
                    if (blueValue > 255)
                        blueValue = 255;
                    if (blueValue < 0)
                        blueValue = 0;
                    if (greenValue > 255)
                        greenValue = 255;
                    if (greenValue < 0)
                        greenValue = 0;
                    if (redValue > 255)
                        redValue = 255;
                    if (redValue < 0)
                        redValue = 0;
                    *(pPixel) = (byte)blueValue;
                    *(pPixel + 1) = (byte)greenValue;
                    *(pPixel + 2) = (byte)redValue;
                    pPixel += bytesPerPixel;
                }
                pPixel += rowPadding;
            }
            bmp.UnlockBits(bmData);
            return bmp;
        }

        /// <summary>
        /// Swaps X and Y of the point in place.
        /// </summary>
        void ReversePointXY(ref Point pt)
        {
            int temp = pt.Y;
            pt.Y = pt.X;
            pt.X = temp;
        }

        /// <summary>
        /// Fills a 10-pixel triangle inset 5 pixels from rect's corner. It points right by default,
        /// with vertices (x,y), (x+7,y+5) and (x,y+10). When arrowDown is set, the vertices become
        /// (x,y), (x+5,y+7) and (x+10,y). It is white when selected and dark gray otherwise.
        /// </summary>
        public void DrawTriangle(Rectangle rect, bool arrowDown, bool isSelected)
        {
            Point[] tri = new Point[3];
            rect.X = rect.X + 5;
            rect.Y = rect.Y + 5;
            int triWidth = 10;


            tri[0].X = rect.X;
            tri[0].Y = rect.Y;


            tri[1].X = rect.X + triWidth / 2 + 2;
            tri[1].Y = rect.Y + triWidth / 2;


            tri[2].X = rect.X;
            tri[2].Y = rect.Y + triWidth;


            if (arrowDown)
            {
                tri[1].X = rect.X + triWidth / 2;
                tri[1].Y = rect.Y + triWidth / 2 + 2;
                tri[2].X = rect.X + triWidth;
                tri[2].Y = rect.Y;
            }
            Color backColor;

            if (isSelected)
            {
                backColor = Color.White;
            }
            else
            {
                backColor = Color.DarkGray;
            }

            SolidBrush backColorBrush = new SolidBrush(backColor);
            Canvas.SmoothingMode = objSetting.ObjAppearenceSetting.AntiAlias ? SmoothingMode.AntiAlias : SmoothingMode.Default;
            Canvas.FillPolygon(backColorBrush, tri);

            // Clears any transform on the shared Canvas, including one set by the caller.
            Canvas.ResetTransform();

            backColorBrush.Dispose();
        }

        ~GdiUtils()
        {
        }

    }
}
