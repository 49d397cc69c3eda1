/*
 * Draws a background image nine-slice. The image and the target area are each cut into three
 * columns and three rows by ImageMargin, and each source piece is stretched onto the matching
 * target piece. Corners keep their size, edges stretch one way and the centre stretches both ways.
 * Both properties trigger a re-render when changed, and with no image the ordinary Border
 * background is drawn.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DesktopiCalendar.Control
{
    /// <summary>
    /// 背景图片九宫格拉伸的边框：ImageMargin 为四边不拉伸的宽度；没有图片时画 Background
    /// </summary>
    public class ImageBorder : Border
    {
        public static readonly DependencyProperty ImageProperty =
            DependencyProperty.Register("Image", typeof(ImageSource), typeof(ImageBorder),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty ImageMarginProperty =
            DependencyProperty.Register("ImageMargin", typeof(Thickness), typeof(ImageBorder),
                new FrameworkPropertyMetadata(new Thickness(), FrameworkPropertyMetadataOptions.AffectsRender));

        public ImageSource Image
        {
            get { return (ImageSource)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        public Thickness ImageMargin
        {
            get { return (Thickness)GetValue(ImageMarginProperty); }
            set { SetValue(ImageMarginProperty, value); }
        }

        protected override void OnRender(DrawingContext dc)
        {
            if (Image == null)
            {
                base.OnRender(dc);
                return;
            }

            // 源图和目标的横竖三段分界
            Thickness m = ImageMargin;
            // Example: a 100-wide image with Left 10 and Right 10 in a 300-wide border maps source
            // columns 0–10, 10–90 and 90–100 to target 0–10, 10–290 and 290–300.
            double[] sx = { 0, m.Left, Image.Width - m.Right, Image.Width };
            double[] sy = { 0, m.Top, Image.Height - m.Bottom, Image.Height };
            double[] dx = { 0, m.Left, ActualWidth - m.Right, ActualWidth };
            double[] dy = { 0, m.Top, ActualHeight - m.Bottom, ActualHeight };

            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    // Empty or inverted pieces are skipped, such as one made by a zero margin or
                    // by a border smaller than its margins. This keeps a negative-size Rect, which
                    // would throw, from being created.
                    if (sx[i + 1] <= sx[i] || sy[j + 1] <= sy[j] || dx[i + 1] <= dx[i] || dy[j + 1] <= dy[j])
                        continue;
                    ImageBrush brush = new ImageBrush(Image)
                    {
                        Viewbox = new Rect(sx[i], sy[j], sx[i + 1] - sx[i], sy[j + 1] - sy[j]),
                        ViewboxUnits = BrushMappingMode.Absolute,
                        Stretch = Stretch.Fill,
                    };
                    dc.DrawRectangle(brush, null, new Rect(dx[i], dy[j], dx[i + 1] - dx[i], dy[j + 1] - dy[j]));
                }
            }
        }
    }
}
