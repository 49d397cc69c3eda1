/*
 * Wraps the settings of one skin element (fonts, colors, offsets, picture paths, sizes) in
 * editable objects. Constructors copy values out of kernel objects, turning font records into
 * System.Drawing.Font and color strings into Color. Every property setter stores the value and
 * then calls its class's Changed. Some Changed methods use the style string to pick a FormSkinEdit
 * notification method; others are empty. GetProperties builds a MyProperties list of MyProperty
 * rows, each with a value snapshot and a delegate that writes back through the wrapper's setter. A
 * grid edit then flows from MyPropDescriptor.SetValue to MyProperty.Value, the delegate, the
 * setter and Changed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using DesktopiCalendar.Kernel;
using static DesktopiCalendar.Kernel.CalendarForm;

namespace DesktopiCalendar.GUI
{
    /// <summary>
    /// Shared state for the wrappers. objForm receives change notifications, and style decides
    /// which notification Changed sends. CustomerSize, CustomerSpace and CustomerBtn never set
    /// style, so for them it stays null unless a subclass assigns it.
    /// </summary>
    internal class CustomerParent
    {
        protected FormSkinEdit objForm;
        protected string style;
    }
    /// <summary>
    /// Editable copy of a calendar day element. Its GetProperties list offers only the font, the
    /// shadow and three colors, so Space, VerticalSpace and Location can be changed only through
    /// the typed properties.
    /// </summary>
    internal class CustomerDay : CustomerParent
    {
        private Font day_font;
        private Color day_fontColor;
        private bool day_fontShadow;
        private int day_fontSpace;
        private int day_VerticalSpace;
        private Point day_location;
        private Color day_eventFontColor;
        private Color day_weekendFontColor;

        [Category("Properties")]
        public Font Font { get => day_font; set { day_font = value; Changed(); } }

        [Category("Properties")]
        public int VerticalSpace { get => day_VerticalSpace; set { day_VerticalSpace = value; Changed(); } }

        [Category("Properties")]
        public Color Color { get => day_fontColor; set { day_fontColor = value; Changed(); } }

        [Category("Properties")]
        public bool Shadow { get => day_fontShadow; set { day_fontShadow = value; Changed(); } }

        [Category("Properties")]
        public int Space { get => day_fontSpace; set { day_fontSpace = value; Changed(); } }

        public Point Location { get => day_location; set { day_location = value; Changed(); } }

        [Category("Properties")]
        public Color EventDayColor { get => day_eventFontColor; set { day_eventFontColor = value; Changed(); } }

        [Category("Properties")]
        public Color WeekendDayColor { get => day_weekendFontColor; set { day_weekendFontColor = value; Changed(); } }

        /// <summary>
        /// Every field is read once from objDay, and objDay is not kept. Later edits change only
        /// this wrapper's copy. Font.Style is an integer cast straight to FontStyle flags, so a
        /// stored 3 becomes Bold | Italic.
        /// </summary>
        public CustomerDay(FormSkinEdit objForm, Day objDay, string style)
        {
            this.objForm = objForm;
            this.style = style;
            day_font = new Font(objDay.Font.FontName, objDay.Font.Size, (FontStyle)objDay.Font.Style);
            // Color strings are parsed by ImageProcessing.TransformStringToColor.
            // CustomFont.GetCFont writes colors back as "$" followed by hex, which is the reverse
            // path.
            day_fontColor = ImageProcessing.TransformStringToColor(objDay.Font.Color);
            day_fontShadow = objDay.Font.Shadow;
            day_fontSpace = objDay.Dayspace;
            day_VerticalSpace = objDay.DayVerticalSpace;
            day_location = new Point(objDay.Offset.X, objDay.Offset.Y);
            day_eventFontColor = ImageProcessing.TransformStringToColor(objDay.EventColor);
            day_weekendFontColor = ImageProcessing.TransformStringToColor(objDay.WeekendColor);
        }

        /// <summary>
        /// Each MyProperty takes the current property value at call time. A list built before a
        /// later setter call keeps showing the old value until GetProperties is called again. The
        /// write-back delegates cast to the exact type, so the grid must hand back the same type
        /// the row was created with.
        /// </summary>
        public MyProperties GetProperties()
        {
            MyProperties proplist = new MyProperties();
            MyProperty prop;

            // The delegate closes over this wrapper. Setting the row's Value runs the Font setter,
            // and so Changed, exactly as a direct assignment would.
            prop = new MyProperty(Font, delegate (object value)
            { Font = (Font)value; })
            {
                // Category and Name are the labels the grid shows. Name also becomes the
                // PropertyDescriptor name through MyPropDescriptor's base constructor.
                Category = "属性",
                Name = "字体"
            };
            proplist.Add(prop);

            prop = new MyProperty(Shadow, delegate (object value)
            { Shadow = (bool)value; })
            {
                Category = "属性",
                Name = "字体阴影"
            };
            proplist.Add(prop);

            prop = new MyProperty(Color, delegate (object value)
            { Color = (Color)value; })
            {
                Category = "属性",
                Name = "日期颜色"
            };
            proplist.Add(prop);

            prop = new MyProperty(WeekendDayColor, delegate (object value)
            { WeekendDayColor = (Color)value; })
            {
                Category = "属性",
                Name = "周末日期颜色"
            };
            proplist.Add(prop);

            prop = new MyProperty(EventDayColor, delegate (object value)
            { EventDayColor = (Color)value; })
            {
                Category = "属性",
                Name = "事件日期颜色"
            };
            proplist.Add(prop);

            return proplist;
        }
        /// <summary>
        /// Only the "calendar" and "singleRow" styles notify the form, each with its Day element
        /// type. Any other style, including null, updates the field without any notification.
        /// </summary>
        private void Changed()
        {
            if (style == "calendar")
                objForm.CalendarAttrChanged(FormSkinEdit.CalendarPropertyType.Day);
            else if (style == "singleRow")
                objForm.SingleRowCalendarAttrChanged(FormSkinEdit.SingleRowPropertyType.Day);
        }
    }

    internal class CustomFont : CustomerParent
    {
        private Font font;
        private Color fontColor;

        [Category("Properties")]
        public Font Font { get => font; set { font = value; Changed(); } }

        [Category("Properties")]
        public Color Color { get => fontColor; set { fontColor = value; Changed(); } }
        public CustomFont(FormSkinEdit objForm, WeekDay objWeekDay, string style)
        {
            this.objForm = objForm;
            this.style = style;
            font =
                new Font(objWeekDay.Font.FontName, objWeekDay.Font.Size, (FontStyle)objWeekDay.Font.Style);
            fontColor = ImageProcessing.TransformStringToColor(objWeekDay.Font.Color);
        }
        /// <summary>
        /// Same conversion as the WeekDay constructor, but takes any CFont directly, so one wrapper
        /// type serves every element that stores a plain font record.
        /// </summary>
        public CustomFont(FormSkinEdit objForm, CFont parafont, string style)
        {
            this.objForm = objForm;
            this.style = style;
            font =
                new Font(parafont.FontName, parafont.Size, (FontStyle)parafont.Style);
            fontColor = ImageProcessing.TransformStringToColor(parafont.Color);
        }
        /// <summary>
        /// Reverses the constructors' conversion. Size is truncated to an int, so a 10.5pt font is
        /// saved as 10. Shadow is always set to false whatever the source had. Color becomes "$"
        /// plus WriteHexString of A, R, G and B, in that order.
        /// </summary>
        public static CFont GetCFont(CustomFont paraFont)
        {
            CFont cfont = new CFont();
            cfont.FontName = paraFont.Font.Name;
            cfont.Style = (int)paraFont.Font.Style;
            cfont.Size = (int)paraFont.Font.Size;
            cfont.Color = "$" + ImageProcessing.WriteHexString(
            paraFont.Color.A, paraFont.Color.R, paraFont.Color.G, paraFont.Color.B);
            cfont.Shadow = false;
            return cfont;
        }

        public MyProperties GetProperties()
        {
            MyProperties proplist = new MyProperties();
            MyProperty prop;
            prop = new MyProperty(Font, delegate (object value)
            { Font = (Font)value; })
            {
                Category = "属性",
                Name = "字体"
            };
            proplist.Add(prop);
            prop = new MyProperty(Color, delegate (object value)
            { Color = (Color)value; })
            {
                Category = "属性",
                Name = "颜色"
            };
            proplist.Add(prop);
            return proplist;
        }
        /// <summary>
        /// Protected, so subclasses such as CustomWeekDayFont send the same notification from their
        /// own setters. Each known style maps to one section method and one element type. Styles
        /// not listed here produce no notification.
        /// </summary>
        protected void Changed()
        {
            switch (style)
            {
                case "singleRow":
                    objForm.SingleRowCalendarAttrChanged(FormSkinEdit.SingleRowPropertyType.DayOfTheWeek);
                    break;
                case "calendar":
                    objForm.CalendarAttrChanged(FormSkinEdit.CalendarPropertyType.DayOfTheWeek);
                    break;

                case "eventText":
                    objForm.EventAttrChanged(FormSkinEdit.EventPropertyType.Text);
                    break;
                case "eventTextDate":
                    objForm.EventAttrChanged(FormSkinEdit.EventPropertyType.TextDate);
                    break;

                case "todoText":
                    objForm.TodoAttrChanged(FormSkinEdit.TodoPropertyType.Text);
                    break;
                case "todoTextDate":
                    objForm.TodoAttrChanged(FormSkinEdit.TodoPropertyType.TextDate);
                    break;
                //天气
                case "cityName":
                    objForm.WeatherAttrChanged(FormSkinEdit.WeatherPropertyType.CityName);
                    break;
                case "temperature":
                    objForm.WeatherAttrChanged(FormSkinEdit.WeatherPropertyType.Temperature);
                    break;
                case "todayTemperature":
                    objForm.WeatherAttrChanged(FormSkinEdit.WeatherPropertyType.TodayTemperature);
                    break;
                case "weekday":
                    objForm.WeatherAttrChanged(FormSkinEdit.WeatherPropertyType.WeekdayName);
                    break;
            }
        }
    }

    /// <summary>
    /// Adds the short-name flag to a weekday font. The flag reuses CustomFont.Changed, so toggling
    /// UseShort notifies the same element as a font or color edit. The inherited GetProperties does
    /// not list UseShort.
    /// </summary>
    internal class CustomWeekDayFont : CustomFont
    {
        private bool useShort;

        [Category("Properties")]
        public bool UseShort { get => useShort; set { useShort = value; Changed(); } }

        public CustomWeekDayFont(FormSkinEdit objForm, WeekDay objWeekDay, string style, bool isShort)
            : base(objForm, objWeekDay, style)
        {
            useShort = isShort;
        }
    }
    /// <summary>
    /// Holds an icon size. style is never set and Changed is empty, so setting IconSize only
    /// updates the field.
    /// </summary>
    internal class CustomerSize : CustomerParent
    {
        private Size todaySize;

        [Category("Properties")]
        public Size IconSize { get => todaySize; set { todaySize = value; Changed(); } }


        public CustomerSize(FormSkinEdit objForm, Size value)
        {
            this.objForm = objForm;
            todaySize = value;
        }

        private void Changed()
        {
        }
    }
    /// <summary>
    /// Holds a single integer spacing value. As with CustomerSize, style is left unset and Changed
    /// does nothing, so edits only change the stored number.
    /// </summary>
    internal class CustomerSpace : CustomerParent
    {
        private int spaceValue = 0;

        [Category("Properties")]
        public int Value { get => spaceValue; set { spaceValue = value; Changed(); } }


        public CustomerSpace(FormSkinEdit objForm, int value)
        {
            this.objForm = objForm;
            spaceValue = value;
        }

        private void Changed()
        {
        }
    }
    /// <summary>
    /// Week-number element: font, color, offset and visibility. style is stored, but Changed is
    /// empty, so none of these setters notify the form.
    /// </summary>
    internal class CustomerWeekNum : CustomerParent
    {
        private Font weekNum_font;
        private Color weekNum_fontColor;
        private Point weekNum_location;
        private bool weekNum_visible;

        [Category("Properties")]
        public Font Font { get => weekNum_font; set { weekNum_font = value; Changed(); } }

        [Category("Properties")]
        public Color Color { get => weekNum_fontColor; set { weekNum_fontColor = value; Changed(); } }

        public Point Location { get => weekNum_location; set { weekNum_location = value; Changed(); } }

        [Category("Properties")]
        public bool Visible { get => weekNum_visible; set { weekNum_visible = value; Changed(); } }

        /// <summary>
        /// Font style is cast from the stored integer the same way as in the other wrappers. Offset
        /// X and Y are copied into a new Point.
        /// </summary>
        public CustomerWeekNum(FormSkinEdit objForm, WeekNumber objWeekNumber, string style)
        {
            this.objForm = objForm;
            this.style = style;
            weekNum_font =
                new Font(objWeekNumber.Font.FontName, objWeekNumber.Font.Size, (FontStyle)objWeekNumber.Font.Style);
            weekNum_fontColor = ImageProcessing.TransformStringToColor(objWeekNumber.Font.Color);
            weekNum_location = new Point(objWeekNumber.Offset.X, objWeekNumber.Offset.Y);
            weekNum_visible = objWeekNumber.Visible;
        }

        public MyProperties GetProperties()
        {
            MyProperties proplist = new MyProperties();
            MyProperty prop;
            prop = new MyProperty(Font, delegate (object value)
            { Font = (Font)value; })
            {
                Category = "属性",
                Name = "字体"
            };
            proplist.Add(prop);
            // Visible is a boxed bool, so the grid shows it with a boolean editor, and the
            // delegate's (bool) cast matches what comes back.
            prop = new MyProperty(Visible, delegate (object value)
            { Visible = (bool)value; })
            {
                Category = "属性",
                Name = "显示"
            };
            proplist.Add(prop);
            prop = new MyProperty(Color, delegate (object value)
            { Color = (Color)value; })
            {
                Category = "属性",
                Name = "颜色"
            };
            proplist.Add(prop);
            return proplist;
        }

        private void Changed()
        {
        }
    }
    /// <summary>
    /// Month label wrapper. It follows the same pattern as CustomerDay, with font, color and
    /// offset. Only font and color are listed in the grid, and edits report the Month element.
    /// </summary>
    internal class CustomerMonth : CustomerParent
    {
        private Font month_font;
        private Color month_fontColor;
        private Point month_location;

        [Category("Properties")]
        public Font Font { get => month_font; set { month_font = value; Changed(); } }

        [Category("Properties")]
        public Color Color { get => month_fontColor; set { month_fontColor = value; Changed(); } }

        public Point Location { get => month_location; set { month_location = value; Changed(); } }

        public CustomerMonth(FormSkinEdit objForm, Kernel.CalendarForm.Month objMonth, string style)
        {
            this.objForm = objForm;
            this.style = style;
            month_font =
                new Font(objMonth.Font.FontName, objMonth.Font.Size, (FontStyle)objMonth.Font.Style);
            month_fontColor = ImageProcessing.TransformStringToColor(objMonth.Font.Color);
            month_location = new Point(objMonth.Offset.X, objMonth.Offset.Y);
        }

        public MyProperties GetProperties()
        {
            MyProperties proplist = new MyProperties();
            MyProperty prop;
            prop = new MyProperty(Font, delegate (object value)
            { Font = (Font)value; })
            {
                Category = "属性",
                Name = "字体"
            };
            proplist.Add(prop);
            prop = new MyProperty(Color, delegate (object value)
            { Color = (Color)value; })
            {
                Category = "属性",
                Name = "颜色"
            };
            proplist.Add(prop);
            return proplist;
        }

        /// <summary>
        /// As in CustomerDay, only "calendar" and "singleRow" reach the form. Any other style is
        /// ignored.
        /// </summary>
        private void Changed()
        {
            if (style == "calendar")
                objForm.CalendarAttrChanged(FormSkinEdit.CalendarPropertyType.Month);
            else if (style == "singleRow")
                objForm.SingleRowCalendarAttrChanged(FormSkinEdit.SingleRowPropertyType.Month);
        }
    }
    /// <summary>
    /// Year label wrapper, parallel to CustomerMonth. Its setters report the Year element of the
    /// calendar or single-row section.
    /// </summary>
    internal class CustomerYear : CustomerParent
    {
        private Font year_font;
        private Color year_fontColor;
        private Point year_location;

        [Category("Properties")]
        public Font Font { get => year_font; set { year_font = value; Changed(); } }

        [Category("Properties")]
        public Color Color { get => year_fontColor; set { year_fontColor = value; Changed(); } }

        public Point Location { get => year_location; set { year_location = value; Changed(); } }

        public CustomerYear(FormSkinEdit objForm, Kernel.CalendarForm.Year objYear, string style)
        {
            this.objForm = objForm;
            this.style = style;
            year_font =
                new Font(objYear.Font.FontName, objYear.Font.Size, (FontStyle)objYear.Font.Style);
            year_fontColor = ImageProcessing.TransformStringToColor(objYear.Font.Color);
            year_location = new Point(objYear.Offset.X, objYear.Offset.Y);
        }

        public MyProperties GetProperties()
        {
            MyProperties proplist = new MyProperties();
            MyProperty prop;
            prop = new MyProperty(Font, delegate (object value)
            { Font = (Font)value; })
            {
                Category = "属性",
                Name = "字体"
            };
            proplist.Add(prop);
            prop = new MyProperty(Color, delegate (object value)
            { Color = (Color)value; })
            {
                Category = "属性",
                Name = "颜色"
            };
            proplist.Add(prop);
            return proplist;
        }
        private void Changed()
        {
            if (style == "calendar")
                objForm.CalendarAttrChanged(FormSkinEdit.CalendarPropertyType.Year);
            else if (style == "singleRow")
                objForm.SingleRowCalendarAttrChanged(FormSkinEdit.SingleRowPropertyType.Year);
        }
    }
    /// <summary>
    /// Background picture path, offset, four margins, size, maximum text width and bottom padding.
    /// Only the "singleRow" style forwards edits to the form; with any other style they are only
    /// stored.
    /// </summary>
    internal class CustomerBackgrd : CustomerParent
    {
        private string backgrd_picName;
        private Point backgrd_location;
        private int backgrd_marginLeft;
        private int backgrd_marginTop;
        private int backgrd_marginBottom;
        private int backgrd_marginRight;
        private int backgrd_width;
        private int backgrd_height;
        private int backgrd_textWidth;
        private int bottomPadding;

        /// <summary>
        /// The Editor attribute applies when a grid browses this object's own properties.
        /// MyPropDescriptor carries only the attributes handed to it, not this one.
        /// </summary>
        [Category("Properties")]
        [Editor(typeof(ImgCustomFileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string BackgroundPicture { get => backgrd_picName; set { backgrd_picName = value; Changed(); } }
        public Point Location { get => backgrd_location; set { backgrd_location = value; Changed(); } }

        [Category("Properties")]
        public int LeftMargin { get => backgrd_marginLeft; set { backgrd_marginLeft = value; Changed(); } }

        [Category("Properties")]
        public int TopMargin { get => backgrd_marginTop; set { backgrd_marginTop = value; Changed(); } }

        [Category("Properties")]
        public int RightMargin { get => backgrd_marginRight; set { backgrd_marginRight = value; Changed(); } }

        [Category("Properties")]
        public int BottomMargin { get => backgrd_marginBottom; set { backgrd_marginBottom = value; Changed(); } }

        [Category("Properties")]
        public int Width { get => backgrd_width; set { backgrd_width = value; Changed(); } }

        [Category("Properties")]
        public int Height { get => backgrd_height; set { backgrd_height = value; Changed(); } }

        [Category("Properties")]
        public int TextMaxWidth { get => backgrd_textWidth; set { backgrd_textWidth = value; Changed(); } }


        [Category("Properties")]
        public int BottomPadding { get => bottomPadding; set { bottomPadding = value; Changed(); } }

        public CustomerBackgrd(FormSkinEdit objForm, Background objBackground, string style)
        {
            this.objForm = objForm;
            this.style = style;
            // Bitmap is copied as a plain path string, and a null path makes the grid row typed as
            // string, as MyPropDescriptor.PropertyType shows.
            backgrd_picName = objBackground.Bitmap;
            backgrd_location = new Point(objBackground.Offset.X, objBackground.Offset.Y);
            backgrd_marginLeft = objBackground.MarginLeft;
            backgrd_marginTop = objBackground.MarginTop;
            backgrd_marginRight = objBackground.MarginRight;
            backgrd_marginBottom = objBackground.MarginBottom;
            backgrd_location = new Point(objBackground.Offset.X, objBackground.Offset.Y);
            backgrd_width = objBackground.Width;
            backgrd_height = objBackground.Height;
            backgrd_textWidth = objBackground.TextMaxWidth;
            bottomPadding = objBackground.BottomPadding;
        }

        /// <summary>
        /// Lists the picture, width, height, the four margins and the bottom padding in that order.
        /// TextMaxWidth and Location are not in the list.
        /// </summary>
        public MyProperties GetProperties()
        {
            MyProperties proplist = new MyProperties();
            MyProperty prop;
            prop = new MyProperty(BackgroundPicture, delegate (object value)
            { BackgroundPicture = (string)value; })
            {
                Category = "属性",
                Name = "图片"
            };
            proplist.Add(prop);
            prop = new MyProperty(Width, delegate (object value)
            { Width = (int)value; })
            {
                Category = "属性",
                Name = "宽度"
            };
            proplist.Add(prop);
            prop = new MyProperty(Height, delegate (object value)
            { Height = (int)value; })
            {
                Category = "属性",
                Name = "高度"
            };
            proplist.Add(prop);
            prop = new MyProperty(LeftMargin, delegate (object value)
            { LeftMargin = (int)value; })
            {
                Category = "属性",
                Name = "左边距"
            };
            proplist.Add(prop);
            prop = new MyProperty(TopMargin, delegate (object value)
            { TopMargin = (int)value; })
            {
                Category = "属性",
                Name = "上边距"
            };
            proplist.Add(prop);
            prop = new MyProperty(RightMargin, delegate (object value)
            { RightMargin = (int)value; })
            {
                Category = "属性",
                Name = "右边距"
            };
            proplist.Add(prop);
            prop = new MyProperty(BottomMargin, delegate (object value)
            { BottomMargin = (int)value; })
            {
                Category = "属性",
                Name = "下边距"
            };
            proplist.Add(prop);

            prop = new MyProperty(BottomPadding, delegate (object value)
            { BottomPadding = (int)value; })
            {
                Category = "属性",
                Name = "下填充"
            };
            proplist.Add(prop);
            return proplist;
        }

        /// <summary>
        /// A switch with one case, so other styles, including "calendar", fall through without a
        /// notification.
        /// </summary>
        private void Changed()
        {
            switch (style)
            {
                case "singleRow":
                    objForm.SingleRowCalendarAttrChanged(FormSkinEdit.SingleRowPropertyType.Background);
                    break;
            }
        }
    }
    /// <summary>
    /// Single image path, such as a button or today image. style is stored, but Changed is empty,
    /// so picking a new file only updates the field.
    /// </summary>
    internal class CustomerImage : CustomerParent
    {
        private string preButton_picName;

        [Category("Properties")]
        [Editor(typeof(ImgCustomFileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Picture { get => preButton_picName; set { preButton_picName = value; Changed(); } }


        public CustomerImage(FormSkinEdit objForm, string todayImage, string style)
        {
            this.objForm = objForm;
            this.style = style;
            preButton_picName = todayImage;
        }
        public MyProperties GetProperties()
        {
            MyProperties proplist = new MyProperties();
            MyProperty prop;
            prop = new MyProperty(Picture, delegate (object value)
            { Picture = (string)value; })
            {
                Category = "属性",
                Name = "图片"
            };
            proplist.Add(prop);
            return proplist;
        }

        private void Changed()
        {
        }
    }

    /// <summary>
    /// Base for button wrappers. It copies the image path and the double width and height from an
    /// NpButton. Changed is virtual and empty here and in every subclass shown, so edits are kept
    /// without any notification.
    /// </summary>
    internal class CustomerBtn : CustomerParent
    {
        private string button_picName;
        private double button_width;
        private double button_height;

        [Category("Properties")]
        [Editor(typeof(ImgCustomFileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Picture { get => button_picName; set { button_picName = value; Changed(); } }

        [Category("Properties")]
        public double Width { get => button_width; set { button_width = value; Changed(); } }

        [Category("Properties")]
        public double Height { get => button_height; set { button_height = value; Changed(); } }

        public CustomerBtn(FormSkinEdit objForm, NpButton objBtn)
        {
            this.objForm = objForm;
            button_picName = objBtn.Img;
            button_width = objBtn.Width;
            button_height = objBtn.Height;
        }

        /// <summary>
        /// Width and height are boxed doubles, so PropertyType reports Double and the grid returns
        /// a double that the (double) cast accepts.
        /// </summary>
        public MyProperties GetProperties()
        {
            MyProperties proplist = new MyProperties();
            MyProperty prop;
            prop = new MyProperty(Width, delegate (object value)
            { Width = (double)value; })
            {
                Category = "属性",
                Name = "宽度"
            };
            proplist.Add(prop);
            prop = new MyProperty(Height, delegate (object value)
            { Height = (double)value; })
            {
                Category = "属性",
                Name = "高度"
            };
            proplist.Add(prop);
            prop = new MyProperty(Picture, delegate (object value)
            { Picture = (string)value; })
            {
                Category = "属性",
                Name = "图片"
            };
            proplist.Add(prop);
            return proplist;
        }

        protected virtual void Changed()
        {
        }
    }
    /// <summary>
    /// Previous-button wrapper. Like the next, menu and exit variants below, it differs from
    /// CustomerBtn only by storing the style string.
    /// </summary>
    internal class CustomerPreBtn : CustomerBtn
    {
        public CustomerPreBtn(FormSkinEdit objForm, NpButton objPreBtn, string style)
            : base(objForm, objPreBtn)
        {
            this.style = style;
        }

        protected override void Changed()
        {
        }

    }
    /// <summary>
    /// Next-button wrapper. It sets style and keeps the base fields and the base property list.
    /// </summary>
    internal class CustomerNxtBtn : CustomerBtn
    {
        public CustomerNxtBtn(FormSkinEdit objForm, NpButton objNxtBtn, string style)
            : base(objForm, objNxtBtn)
        {
            this.style = style;
        }

        protected override void Changed()
        {
        }
    }
    /// <summary>
    /// Menu-button wrapper with the same shape. Its override of Changed is empty.
    /// </summary>
    internal class CustomerMenuBtn : CustomerBtn
    {
        public CustomerMenuBtn(FormSkinEdit objForm, NpButton objMenuBtn, string style)
            : base(objForm, objMenuBtn)
        {
            this.style = style;
        }

        protected override void Changed()
        {
        }
    }

    /// <summary>
    /// Exit-button wrapper. It also only records style on top of CustomerBtn.
    /// </summary>
    internal class CustomerExitBtn : CustomerBtn
    {
        public CustomerExitBtn(FormSkinEdit objForm, NpButton objExitBtn, string style)
            : base(objForm, objExitBtn)
        {
            this.style = style;
        }

        protected override void Changed()
        {
        }
    }

    /// <summary>
    /// 日程部件的标题属性
    /// </summary>
    internal class CustomerTxtHeader : CustomerParent
    {
        /// <summary>
        /// Header text, font, color and offset, copied from a Header record. Only text, font and
        /// color go into the grid list.
        /// </summary>
        private string txt_text;
        private Font txt_font;
        private Color txt_fontColor;
        private Point txt_location;

        [Category("Properties")]
        public string Text { get => txt_text; set { txt_text = value; Changed(); } }

        [Category("Properties")]
        public Font Font { get => txt_font; set { txt_font = value; Changed(); } }

        [Category("Properties")]
        public Color Color { get => txt_fontColor; set { txt_fontColor = value; Changed(); } }

        public Point Location { get => txt_location; set { txt_location = value; Changed(); } }

        public CustomerTxtHeader(FormSkinEdit objForm, string style, Header header)
        {
            this.objForm = objForm;
            this.style = style;
            txt_text = header.Text;
            txt_font =
                new Font(header.Font.FontName, header.Font.Size, (FontStyle)header.Font.Style);
            txt_fontColor = ImageProcessing.TransformStringToColor(header.Font.Color);
            txt_location = new Point(header.Offset.X, header.Offset.Y);
        }

        public MyProperties GetProperties()
        {
            MyProperties proplist = new MyProperties();
            MyProperty prop;
            prop = new MyProperty(Text, delegate (object value)
            { Text = (string)value; })
            {
                Category = "属性",
                Name = "文本"
            };
            proplist.Add(prop);
            prop = new MyProperty(Font, delegate (object value)
            { Font = (Font)value; })
            {
                Category = "属性",
                Name = "字体"
            };
            proplist.Add(prop);
            prop = new MyProperty(Color, delegate (object value)
            { Color = (Color)value; })
            {
                Category = "属性",
                Name = "颜色"
            };
            proplist.Add(prop);
            return proplist;
        }
        private void Changed()
        {
            if (style == "event")
                objForm.EventAttrChanged(FormSkinEdit.EventPropertyType.Header);
            else
                objForm.TodoAttrChanged(FormSkinEdit.TodoPropertyType.Header);
        }
    }
    /// <summary>
    /// 日程部件的图标属性
    /// </summary>
    internal class CustomerPicHeader : CustomerParent
    {
        /// <summary>
        /// Picture path and offset of a header icon. Only the picture is listed by GetProperties,
        /// so Location changes only through the typed property.
        /// </summary>
        private string pic_filename;
        private Point pic_location;

        [Category("Properties")]
        [Editor(typeof(ImgCustomFileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Picture { get => pic_filename; set { pic_filename = value; Changed(); } }

        public Point Location { get => pic_location; set { pic_location = value; Changed(); } }

        public CustomerPicHeader(FormSkinEdit objForm, string style, Header header)
        {
            this.objForm = objForm;
            this.style = style;
            pic_filename = header.Bitmap;
            pic_location = new Point(header.Offset.X, header.Offset.Y);
        }

        public MyProperties GetProperties()
        {
            MyProperties proplist = new MyProperties();
            MyProperty prop;
            prop = new MyProperty(Picture, delegate (object value)
            { Picture = (string)value; })
            {
                Category = "属性",
                Name = "图片"
            };
            proplist.Add(prop);
            return proplist;
        }
        /// <summary>
        /// Same routing as CustomerTxtHeader. Both the text and the picture wrappers report the
        /// Header element, so the form is not told which one changed.
        /// </summary>
        private void Changed()
        {
            if (style == "event")
                objForm.EventAttrChanged(FormSkinEdit.EventPropertyType.Header);
            else
                objForm.TodoAttrChanged(FormSkinEdit.TodoPropertyType.Header);
        }
    }
    /// <summary>
    /// One grid row: label data plus a boxed value snapshot and a write-back delegate.
    /// </summary>
    public class MyProperty
    {
        private string category = "";
        private string name = "";
        private string description = "";
        /// <summary>
        /// Starts null. A null value is what makes MyPropDescriptor report the row as a string.
        /// </summary>
        private object value = null;
        public delegate void DelegateDone(object value);
        private DelegateDone DelegateDoneHandle;

        public MyProperty(object value, DelegateDone delegateDone)
        {
            this.value = value;
            DelegateDoneHandle = delegateDone;
        }

        public string Category { get => category; set { category = value; } }

        public string Name { get => name; set { name = value; } }

        /// <summary>
        /// The new value is stored before the delegate runs. After a grid edit, the row and the
        /// wrapper's field hold the same value. With no delegate, the value is only stored.
        /// </summary>
        public object Value { get => value; set { this.value = value; DelegateDoneHandle?.Invoke(value); } }

        public string Description { get => description; set { description = value; } }
    }

    /// <summary>
    /// Adapts a MyProperty to the PropertyDescriptor API. The component argument is ignored in
    /// every override, so reads and writes always go to the wrapped row.
    /// </summary>
    public class MyPropDescriptor : PropertyDescriptor
    {
        MyProperty myProperty;

        public MyPropDescriptor(MyProperty prop, Attribute[] attrs) : base(prop.Name, attrs) { myProperty = prop; }

        public override bool CanResetValue(object component) { return false; }

        /// <summary>
        /// Returns the descriptor's own runtime type rather than MyProperties.
        /// </summary>
        public override Type ComponentType { get { return GetType(); } }

        public override object GetValue(object component) { return myProperty.Value; }

        public override string Category { get { return myProperty.Category; } }

        public override string Description { get { return myProperty.Description; } }

        public override bool IsReadOnly { get { return false; } }

        /// <summary>
        /// The type comes from the current value on each call. A boxed int gives Int32 and a Color
        /// gives Color, and the grid picks its editor from that type.
        /// </summary>
        public override Type PropertyType { get { return myProperty.Value == null ? typeof(string) : myProperty.Value.GetType(); } } //只有没设的图片路径为 null

        public override void ResetValue(object component) { }

        public override void SetValue(object component, object value) { myProperty.Value = value; }

        /// <summary>
        /// No row is reported as differing from a default. CanResetValue is false and ResetValue is
        /// empty, so a reset has no effect.
        /// </summary>
        public override bool ShouldSerializeValue(object component) { return false; }


    }
    /// <summary>
    /// 属性表，PropertyGrid 通过 MyPropDescriptor 显示其中每一项
    /// </summary>
    public class MyProperties : System.Collections.Generic.List<MyProperty>, ICustomTypeDescriptor
    {
        /// <summary>
        /// These metadata methods forward to TypeDescriptor with noCustomTypeDesc set to true. That
        /// reads the list's own type information without calling back into this
        /// ICustomTypeDescriptor implementation.
        /// </summary>
        public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }

        public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }

        public string GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }

        public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }

        public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }

        public PropertyDescriptor GetDefaultProperty() { return TypeDescriptor.GetDefaultProperty(this, true); }

        public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }

        public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }

        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }

        /// <summary>
        /// The overload with no arguments passes an empty attribute array, so each descriptor gets
        /// no attributes.
        /// </summary>
        public PropertyDescriptorCollection GetProperties() { return GetProperties(new Attribute[0]); }

        /// <summary>
        /// Builds a new collection on every call, with one descriptor per row in list order. Every
        /// descriptor gets the same attributes array. An empty list gives an empty collection.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection properties = new PropertyDescriptorCollection(null);
            foreach (MyProperty property in this)
            {
                properties.Add(new MyPropDescriptor(property, attributes));
            }
            return properties;
        }

        /// <summary>
        /// Returns the list itself as the owner. The descriptors can ignore their component
        /// argument because each already holds its MyProperty.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd) { return this; }
    }
}
