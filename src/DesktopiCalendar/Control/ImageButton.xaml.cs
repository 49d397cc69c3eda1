/*
 * Declares a Button that holds three image dependency properties, one each for the normal, hover
 * and pressed states. The code-behind only registers and stores them and loads the XAML through
 * InitializeComponent. CalendarUC assigns the same image to all three.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DesktopiCalendar.Control
{
    /// <summary>
    /// ImageButton.xaml 的交互逻辑：普通、悬停、按下各用一张图片的按钮
    /// </summary>
    public partial class ImageButton : Button
    {
        /// <summary>
        /// Registered without metadata, so each image is null until assigned.
        /// </summary>
        public static readonly DependencyProperty NormalImageProperty =
            DependencyProperty.Register("NormalImage", typeof(ImageSource), typeof(ImageButton));
        public static readonly DependencyProperty HoverImageProperty =
            DependencyProperty.Register("HoverImage", typeof(ImageSource), typeof(ImageButton));
        public static readonly DependencyProperty PressedImageProperty =
            DependencyProperty.Register("PressedImage", typeof(ImageSource), typeof(ImageButton));

        public ImageSource NormalImage
        {
            get { return (ImageSource)GetValue(NormalImageProperty); }
            set { SetValue(NormalImageProperty, value); }
        }

        public ImageSource HoverImage
        {
            get { return (ImageSource)GetValue(HoverImageProperty); }
            set { SetValue(HoverImageProperty, value); }
        }

        public ImageSource PressedImage
        {
            get { return (ImageSource)GetValue(PressedImageProperty); }
            set { SetValue(PressedImageProperty, value); }
        }

        public ImageButton()
        {
            InitializeComponent();
        }
    }
}
