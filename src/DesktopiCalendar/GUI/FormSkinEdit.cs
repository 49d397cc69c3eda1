#region Using directives

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.IO;

using DesktopiCalendar.Kernel;
using DesktopiCalendar.Core;
#endregion


namespace DesktopiCalendar.GUI
{
	public class FormSkinEdit : System.Windows.Forms.Form
	{
		#region Constructors and Destructors

		/// <summary>
		/// Builds one holder per element of the multi-row calendar from the loaded CalendarForm,
		/// each given this form and the "calendar" style string. The dirty flag is cleared first,
		/// so a form reloaded by the default button starts clean.
		/// </summary>
		private void InitCalendarProperty(CalendarForm calendarForm)
		{
			SysLog.AddLog("Init calendar property");
			CalendarChanged = false;
			
			customerDay = new CustomerDay(this, calendarForm.ObjDay, "calendar");
			customDayOfWeek = new CustomWeekDayFont(this, calendarForm.ObjWeekDay, "calendar", calendarForm.ObjWeekDay.UseShort);

			customerWeekNum = new CustomerWeekNum(this, calendarForm.ObjWeekNumber, "calendar");
			customerMonth = new CustomerMonth(this, calendarForm.ObjMonth, "calendar");
			customerYear = new CustomerYear(this, calendarForm.ObjYear, "calendar");
			customercBackgrd = new CustomerBackgrd(this, calendarForm.ObjBackground, "calendar");
			customerPreBtn = new CustomerPreBtn(this, calendarForm.ObjPreBtn, "calendar");
			customerNxtBtn = new CustomerNxtBtn(this, calendarForm.ObjNxtBtn, "calendar");
			customerMenuBtn = new CustomerMenuBtn(this, calendarForm.ObjMenuBtn, "calendar");
			customerExitBtn = new CustomerExitBtn(this, calendarForm.ObjCloseBtn, "calendar");
			// TodayImg is a file name string; GetCalendarAttr later copies it into the skin folder
			// when it points somewhere else.
			customerTodayImage = new CustomerImage(this, calendarForm.TodayImg, "calendar");

			// Setting the index fires lstBoxCalendar_SelectedIndexChanged, which reads the holders
			// above, so this must come after them. The list must already hold its entries from
			// InitUIString, because a ListBox throws when index 0 is set on an empty item list.
			lstBoxCalendar.SelectedIndex = 0;
		}

		/// <summary>
		/// The numeric order of each enum must match the item order InitUIString gives the matching
		/// list, because the selection handlers cast SelectedIndex straight to these types; here
		/// Year=0 is the first calendar entry and Day=3 the last.
		/// </summary>
		public enum CalendarPropertyType: int {Year, Month, DayOfTheWeek, Day};
		public enum EventPropertyType: int {Header, Text, TextDate};
		public enum TodoPropertyType: int {Header, Text, TextDate};
		/// <summary>
		/// The weather list shows today's temperature, city, week-day name and temperature in that
		/// order, which gives TodayTemperature=0 through Temperature=3.
		/// </summary>
		public enum WeatherPropertyType: int {TodayTemperature, CityName, WeekdayName, Temperature};
		public enum MottoPropertyType: int {Basic};
		/// <summary>
		/// Background=0 and AutoHide=1 match the two entries added to the side-bar list.
		/// </summary>
		public enum GeneralPropertyType: int { Background, AutoHide};
		/// <summary>
		/// Unlike the multi-row calendar, the single-row list starts with a background entry, so
		/// Background=0 and Day=4.
		/// </summary>
		public enum SingleRowPropertyType: int { Background, Year, Month, DayOfTheWeek, Day };
		
		CustomerDay customerDay;
		CustomWeekDayFont customDayOfWeek;

		/// <summary>
		/// Application-wide settings from Setting.Instance(); they supply the skin paths, the
		/// active skin file name and the anti-alias flag used by the previews.
		/// </summary>
		private DesktopiCalendar.Kernel.Setting objSetting;
		/// <summary>
		/// The skin being edited: Load reads every section from it and OK and Apply save through
		/// it. The default button replaces it with the object SetDefaultSkin returns.
		/// </summary>
		private DesktopiCalendar.Kernel.Skin objSkin;
		/// <summary>
		/// Folder of the skin being edited. File names are appended to it directly, so it has to
		/// end with a separator, as the style-name constructor ensures; relative image names
		/// resolve against it and picked images are copied into it.
		/// </summary>
		public string StrSkinPath = "";
		/// <summary>
		/// OK and Apply broadcast a refresh only when this refers to the current instance; closing
		/// the form resets it to null.
		/// </summary>
		public static FormSkinEdit staticForm = null;

		// Calendar 
		CustomerYear		customerYear;
		/// <summary>
		/// Loaded from the skin and written back by GetCalendarAttr, but the calendar list has no
		/// entry for it, so nothing in this form puts it in the grid.
		/// </summary>
		CustomerWeekNum		customerWeekNum;
		CustomerMonth		customerMonth;

		/// <summary>
		/// The button and background holders below are likewise carried from the loaded skin to
		/// GetCalendarAttr, with their pictures imported on save, but the calendar list offers no
		/// entry for them.
		/// </summary>
		CustomerMenuBtn		customerMenuBtn;
		CustomerExitBtn		customerExitBtn;
		CustomerNxtBtn		customerNxtBtn;
		CustomerPreBtn		customerPreBtn;
		CustomerBackgrd		customercBackgrd;

		CustomerImage customerTodayImage;

		// Single Row 
		CustomerYear		singleRowYear;
		/// <summary>
		/// Same set of holders for the single-row calendar, built with the "singleRow" style; here
		/// the background holder is also reachable from the list.
		/// </summary>
		CustomerWeekNum		singleRowWeekNum;
		CustomerMonth		singleRowMonth;

		CustomerMenuBtn		singleRowMenuBtn;
		CustomerExitBtn		singleRowExitBtn;
		CustomerNxtBtn		singleRowNxtBtn;
		CustomerPreBtn		singleRowPreBtn;
		CustomerBackgrd		singleRowBackgrd;
		CustomerDay singleRowDay;
		CustomWeekDayFont singleRowDayOfWeek;
		CustomerImage singleRowTodayImage;

		/// <summary>
		/// Opens the editor on the skin currently in use, taking its file and folder from the
		/// application settings. The tab strip is rebuilt: a side-bar skin gets all seven pages
		/// with the single-row page first, and any other skin gets only the five pages from
		/// calendar to motto, so the single-row and side-bar pages cannot be reached.
		/// </summary>
		public FormSkinEdit(int index)
		{
			// 
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			objSetting = DesktopiCalendar.Kernel.Setting.Instance();
			objSkin = DesktopiCalendar.Kernel.Skin.InitSkinObj(objSetting.AppSkinFilename);
			StrSkinPath = objSetting.AppSkinPath;

			// The designer has already added all seven pages; clearing them first lets the branch
			// below decide which pages appear and in what order.
			tabControl.Controls.Clear();
			if(objSkin.ObjGeneralForm.SideBar)
			{
				tabControl.Controls.Add(tabPageSingleRow);
				tabControl.Controls.Add(tabPageCalendar);
				tabControl.Controls.Add(tabPageEvent);
				tabControl.Controls.Add(tabPageTodo);
				tabControl.Controls.Add(tabPageWeather);
				tabControl.Controls.Add(tabPageMotto);
				tabControl.Controls.Add(tabPageGeneral);
			}
			else
			{
				tabControl.Controls.Add(tabPageCalendar);
				tabControl.Controls.Add(tabPageEvent);
				tabControl.Controls.Add(tabPageTodo);
				tabControl.Controls.Add(tabPageWeather);
				tabControl.Controls.Add(tabPageMotto);
			}
			tabControl.SelectedIndex = 0;
		}

		/// <summary>
		/// Opens the editor on a named skin under the application's skin root. For example, a root
		/// ending in "Skins\" and the name "Blue" give the file "Skins\Blue\skin.xml" and the
		/// folder "Skins\Blue\". The skin is created through CreateNewSkinObj, and the tab strip
		/// keeps all seven designer pages whatever the side-bar flag says.
		/// </summary>
		public FormSkinEdit(string styleName)
		{
			InitializeComponent();
			
			objSetting = DesktopiCalendar.Kernel.Setting.Instance();
			objSkin = DesktopiCalendar.Kernel.Skin.CreateNewSkinObj(objSetting.AppSkinRootPath + styleName + "\\skin.xml");
			StrSkinPath = objSetting.AppSkinRootPath + styleName + "\\";
		}

		#endregion


		#region Windows Forms designer code

		/// <summary>
		/// Fills every tab from objSkin: captions and list entries first, then one Init method per
		/// section, and each Init selects its first list entry so its first holder is shown. The
		/// side-bar section is built only for side-bar skins, so its holders stay null otherwise.
		/// buttonDefault_Click calls this handler again with null arguments after resetting the
		/// skin, so it must not depend on sender or e.
		/// </summary>
		private void FormSkinEdit_Load(object sender, System.EventArgs e)
		{
			InitUIString();

			// Nothing has been edited yet; each *AttrChanged call turns Apply back on.
			btnApply.Enabled = false;
			
			// Single Row
			InitSingleRowProperty(objSkin.ObjSingleRowForm);
			// CALENDAR
			InitCalendarProperty(objSkin.ObjCalendarForm);
			// EVENT
			InitEventProperty(objSkin.ObjEventForm);

			InitTodoProperty(objSkin.ObjTodoForm);

			// WEATHER
			InitWeatherProperty(objSkin.ObjWetherForm);

			// MOTTO
			InitMottoProperty(objSkin.ObjMottoForm);
            
			// GENERAL
			if(objSkin.ObjGeneralForm.SideBar)
			{
				// Only side-bar skins get these holders; the side-bar page is also only added to
				// the tab strip for them by the index-based constructor.
				InitGeneralProperty(objSkin.ObjGeneralForm);
			}

			// Makes sure the skin folder has its own today.png by copying the application's
			// default from its Img folder. An existing file is left alone, and a failed copy is
			// ignored, which leaves the folder without one.
			string destFile = StrSkinPath + "today.png";
			if(!File.Exists(destFile))
			{
				try
				{
					File.Copy(objSetting.AppDataPath + "Img\\today.png", destFile);
				}
				catch {}
			}
		}

		/// <summary>
		/// Sets tab captions and fills each list and combo. The item order here is what the enums
		/// rely on, because list index N is cast to enum value N. Lists are cleared first because
		/// Load runs again after the default button, and adding the items a second time would
		/// duplicate every entry. Some captions are fixed strings; the rest come from
		/// Languages.FmtResString.
		/// </summary>
		private void InitUIString()
		{
			tabPageSingleRow.Text = "单行日历";
			lstBoxSingleRow.Items.Clear();
			// Five entries matching SingleRowPropertyType from Background to Day. The texts reuse
			// the multi-row calendar's resource keys.
			lstBoxSingleRow.Items.AddRange(new object[] {
															DesktopiCalendar.Kernel.Languages.FmtResString("lstBoxCalendarBackground"),
															DesktopiCalendar.Kernel.Languages.FmtResString("lstBoxCalendarYear"),
															DesktopiCalendar.Kernel.Languages.FmtResString("lstBoxCalendarMonth"),
															DesktopiCalendar.Kernel.Languages.FmtResString("lstBoxCalendarDayOfTheWeek"),
															DesktopiCalendar.Kernel.Languages.FmtResString("lstBoxCalendarDay")
														});


			tabPageCalendar.Text = "多行日历";
			lstBoxCalendar.Items.Clear();
			// Four entries matching CalendarPropertyType from Year to Day.
			lstBoxCalendar.Items.AddRange(new object[] {
														   DesktopiCalendar.Kernel.Languages.FmtResString("lstBoxCalendarYear"),
														   DesktopiCalendar.Kernel.Languages.FmtResString("lstBoxCalendarMonth"),
														   DesktopiCalendar.Kernel.Languages.FmtResString("lstBoxCalendarDayOfTheWeek"),
														   DesktopiCalendar.Kernel.Languages.FmtResString("lstBoxCalendarDay")
													   });
			
			tabPageEvent.Text = DesktopiCalendar.Kernel.Languages.FmtResString("formEventEditTabPageEventText");
			cboBoxEvent.Items.Clear();
			// Item 0 selects the picture header and item 1 the text header; the event handlers
			// test SelectedIndex == 1 for text.
			cboBoxEvent.Items.AddRange(new object[] {
														DesktopiCalendar.Kernel.Languages.FmtResString("cboBoxEventUsePicture"),
														DesktopiCalendar.Kernel.Languages.FmtResString("cboBoxEventUseText")
													});
			lstBoxEvent.Items.Clear();
			lstBoxEvent.Items.AddRange(new object[] {
														DesktopiCalendar.Kernel.Languages.FmtResString("lstBoxEventHeader"),
														DesktopiCalendar.Kernel.Languages.FmtResString("lstBoxEventText"),
														DesktopiCalendar.Kernel.Languages.FmtResString("lstBoxEventTextDate")
													});

			tabPageTodo.Text = DesktopiCalendar.Kernel.Languages.FmtResString("formSkinEdittabPageEventText");
			cboBoxTodo.Items.Clear();
			cboBoxTodo.Items.AddRange(new object[] {
													   DesktopiCalendar.Kernel.Languages.FmtResString("cboBoxEventUsePicture"),
													   DesktopiCalendar.Kernel.Languages.FmtResString("cboBoxEventUseText")
												   });
			lstBoxTodo.Items.Clear();
			lstBoxTodo.Items.AddRange(new object[] {
													   DesktopiCalendar.Kernel.Languages.FmtResString("lstBoxTodoHeader"),
													   DesktopiCalendar.Kernel.Languages.FmtResString("lstBoxTodoText"),
													   DesktopiCalendar.Kernel.Languages.FmtResString("lstBoxTodoTextDate")
												   });

			tabPageWeather.Text = DesktopiCalendar.Kernel.Languages.FmtResString("uctrlWeatherSettinggrpBoxWeatherText");
			listBoxWeather.Items.Clear();
			// The order here fixes WeatherPropertyType: today's temperature, city, day name,
			// temperature.
			listBoxWeather.Items.AddRange(new object[] {
														   DesktopiCalendar.Kernel.Languages.FmtResString("listboxWeatherTodayTemperature"),
														   DesktopiCalendar.Kernel.Languages.FmtResString("listboxWeatherCity"),
														   DesktopiCalendar.Kernel.Languages.FmtResString("listboxWeatherDayName"),
														   DesktopiCalendar.Kernel.Languages.FmtResString("listboxWeatherTemperature")
													   });
			tabPageMotto.Text = "桌面小语";
			listBoxMotto.Items.Clear();
			// A single entry, matching MottoPropertyType.Basic.
			listBoxMotto.Items.AddRange(new object[] {
														 "属性"
													 });

			listBoxGeneral.Items.Clear();
			// Two entries, matching GeneralPropertyType.Background and AutoHide.
			listBoxGeneral.Items.AddRange(new object[] {
														 "背景",
														 "自动隐藏"
													 });

			btnApply.Text       = DesktopiCalendar.Kernel.Languages.FmtResString("formSettingbtnApplyText");
			btnCancel.Text      = DesktopiCalendar.Kernel.Languages.FmtResString("formEventEditbtnCancelText");
			btnOk.Text          = DesktopiCalendar.Kernel.Languages.FmtResString("formEventEditbtnOkText");
			buttonDefault.Text  = DesktopiCalendar.Kernel.Languages.FmtResString("formSkinEditButtonDefaultText");
			this.Text           = DesktopiCalendar.Kernel.Languages.FmtResString("formSkinEditName");
		}

		/// <summary>
		/// Resets staticForm whenever this form closes, whether through OK, Cancel or the window
		/// frame, since Close raises FormClosing.
		/// </summary>
		private void FormSkinEdit_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			staticForm = null;
		}

		/// <summary>
		/// Renders a fixed sample string in the given font and colour, centred in a new bitmap the
		/// size of the box, and sets that bitmap as the box image. The centre is x = (box width −
		/// text width)/2 and y the same with heights; for the designer's 426×122 box and a measured
		/// text of 200×20 that is (113, 51). Text wider than the box gets a negative x and is
		/// clipped on both sides.
		/// </summary>
		private void DrawFontSamples(System.Windows.Forms.PictureBox box, Font font, Color color, bool shadow)
		{		 
			string sampleString = "Sample 1 2 3 4";

			Bitmap img = new Bitmap(box.Width, box.Height);
			System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(img);
			SizeF TextSize = g.MeasureString(sampleString, font);
			PointF location = new PointF((box.Width-TextSize.Width)/2, (box.Height-TextSize.Height)/2);
			
			// Smoothing and the text hint follow the appearance setting's AntiAlias flag; when it
			// is off the platform defaults are used.
			g.SmoothingMode     = (objSetting.ObjAppearenceSetting.AntiAlias ? SmoothingMode.AntiAlias : SmoothingMode.Default);
			g.TextRenderingHint = (objSetting.ObjAppearenceSetting.AntiAlias ? System.Drawing.Text.TextRenderingHint.AntiAlias    : System.Drawing.Text.TextRenderingHint.SystemDefault);        

			// The shadow is the same text in black, drawn first 1.5 px left and 1 px up, so the
			// coloured text painted next sits over it.
			if (shadow)
			{
				g.DrawString(sampleString, font, Brushes.Black, location.X-1.5f, location.Y-1.0f) ;
			}
			g.DrawString(sampleString, font, new SolidBrush(color), location);
			// The Graphics object is released before the bitmap is handed to the box, which then
			// keeps the bitmap as its image.
			g.Dispose();

			box.Image = img ;
		}

		/// <summary>
		/// Returns a copy of the image with each pixel's alpha multiplied by opacityvalue, drawn at
		/// the source size. A new ColorMatrix starts as the identity and Matrix33 is the
		/// alpha-to-alpha factor, so 0.5 turns alpha 255 into about 128 and 0 makes the image fully
		/// transparent. It is static and uses no form state.
		/// </summary>
		public static Bitmap ChangeOpacity(Image img, float opacityvalue) 
		{ 
			Bitmap bmp = new Bitmap(img.Width, img.Height); 
			Graphics graphics = Graphics.FromImage(bmp); 
			ColorMatrix colormatrix = new ColorMatrix(); 
			colormatrix.Matrix33 = opacityvalue;
			ImageAttributes imgAttribute = new ImageAttributes();
			imgAttribute.SetColorMatrix(colormatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
			graphics.DrawImage(img, new Rectangle(0, 0, bmp.Width, bmp.Height), 0, 0, img.Width, img.Height,GraphicsUnit.Pixel, imgAttribute); 
			graphics.Dispose(); 
			return bmp; 
		}

		/// <summary>
		/// Loads an image for the preview, with opacity given as a percentage. A name containing no
		/// ':' is taken as relative to the skin folder, so "bg.png" becomes StrSkinPath + "bg.png";
		/// a path with a drive colon is used as given. Any exception, such as a missing file, is
		/// logged, and the box keeps its previous image.
		/// </summary>
		private void DrawImgSamples(System.Windows.Forms.PictureBox box, string filename, float opacity)
		{
			try
			{
				if(filename.IndexOf(":") == -1)
				{
					filename = StrSkinPath + filename;
				}
				Image img = ImageProcessing.LoadImage(filename);
				// Zoom shrinks the image to fit when it is larger than the box in either
				// dimension; smaller images are centred at their natural size.
				if(img.Width > box.Width || img.Height > box.Height) box.SizeMode = PictureBoxSizeMode.Zoom;
				else box.SizeMode = PictureBoxSizeMode.CenterImage;

				// opacity is a float, so 50 / 100 gives 0.5 rather than the integer 0.
				box.Image = ChangeOpacity(img, opacity / 100);
			}
			catch(Exception ex)
			{
				SysLog.AddLog("Draw image samples: " + ex.Message);
			}
		}

		/// <summary>
		/// Same loading and size rule as the overload above, but the loaded image is assigned as it
		/// is, at full opacity.
		/// </summary>
		private void DrawImgSamples(System.Windows.Forms.PictureBox box, string filename)
		{
			try
			{
				if(filename.IndexOf(":") == -1)
				{
					filename = StrSkinPath + filename;
				}
				Image img = ImageProcessing.LoadImage(filename);
				if(img.Width > box.Width || img.Height > box.Height) box.SizeMode = PictureBoxSizeMode.Zoom;
				else box.SizeMode = PictureBoxSizeMode.CenterImage;
				
				box.Image = img;
			}
			catch(Exception ex)
			{
				SysLog.AddLog("Draw image samples: " + ex.Message);
			}
		}

		private void SetCboLocation(bool visual, string style)
		{
			if(style=="event")
			{
				cboBoxEvent.Visible = false;
				this.propertyGridEvent.Dock = System.Windows.Forms.DockStyle.Fill;
			}
			else
			{
				cboBoxTodo.Visible = false;
				this.propertyGridTodo.Dock = System.Windows.Forms.DockStyle.Fill;
			}
		}

		/// <summary>
		/// Builds a fresh CalendarForm from the calendar holders for saving. First, each picture is
		/// brought into the skin folder: when the value is not blank and StrSkinPath + value is not
		/// an existing file, the source is copied into the folder under its own file name,
		/// overwriting, and the holder keeps only that name. Example: "D:\pics\btn.png" with folder
		/// "C:\s\" is copied to "C:\s\btn.png" and stored as "btn.png"; a second call finds that
		/// file and does nothing. Copy errors reach OK or Apply, which report them.
		/// </summary>
		private CalendarForm GetCalendarAttr()
		{
			CalendarForm calendarForm = null;

			// 背景图片
			try
			{
				// Null or whitespace-only names mean no picture and are left untouched.
				if(this.customercBackgrd.BackgroundPicture != null && this.customercBackgrd.BackgroundPicture.Trim().Length != 0)
				{
					if(File.Exists(StrSkinPath + this.customercBackgrd.BackgroundPicture)==false)
					{
						// When the value is already the full path inside the skin folder, copying
						// the file onto itself is skipped and only the name is shortened.
						if(this.customercBackgrd.BackgroundPicture != StrSkinPath + Path.GetFileName(this.customercBackgrd.BackgroundPicture))
							File.Copy(this.customercBackgrd.BackgroundPicture, StrSkinPath + Path.GetFileName(this.customercBackgrd.BackgroundPicture), true);
						this.customercBackgrd.BackgroundPicture =  Path.GetFileName(this.customercBackgrd.BackgroundPicture);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}

			// 今天图标
			try
			{
				// The same import rule for the today marker image.
				if(this.customerTodayImage.Picture != null && this.customerTodayImage.Picture.Trim().Length != 0)
				{
					if(File.Exists(StrSkinPath + this.customerTodayImage.Picture)==false)
					{
						if(this.customerTodayImage.Picture != StrSkinPath + Path.GetFileName(this.customerTodayImage.Picture))
							File.Copy(this.customerTodayImage.Picture, StrSkinPath + Path.GetFileName(this.customerTodayImage.Picture), true);
						this.customerTodayImage.Picture =  Path.GetFileName(this.customerTodayImage.Picture);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}

			// 菜单按钮图标
			try
			{
				// The same import rule for the menu button picture.
				if(this.customerMenuBtn.Picture != null && this.customerMenuBtn.Picture.Trim().Length != 0)
				{
					if(File.Exists(StrSkinPath + this.customerMenuBtn.Picture)==false)
					{
						if(this.customerMenuBtn.Picture != StrSkinPath + Path.GetFileName(this.customerMenuBtn.Picture))
							File.Copy(this.customerMenuBtn.Picture, StrSkinPath + Path.GetFileName(this.customerMenuBtn.Picture), true);
						this.customerMenuBtn.Picture =  Path.GetFileName(this.customerMenuBtn.Picture);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			//关闭按钮图标
			try
			{
				// The same import rule for the close button picture.
				if(this.customerExitBtn.Picture != null && this.customerExitBtn.Picture.Trim().Length != 0)
				{
					if(File.Exists(StrSkinPath + this.customerExitBtn.Picture)==false)
					{
						if(this.customerExitBtn.Picture != StrSkinPath + Path.GetFileName(this.customerExitBtn.Picture))
							File.Copy(this.customerExitBtn.Picture, StrSkinPath + Path.GetFileName(this.customerExitBtn.Picture), true);
						this.customerExitBtn.Picture =  Path.GetFileName(this.customerExitBtn.Picture);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			//下月按钮图标
			try
			{
				// The same import rule for the next-month button picture.
				if(this.customerNxtBtn.Picture != null && this.customerNxtBtn.Picture.Trim().Length != 0)
				{
					if(File.Exists(StrSkinPath + this.customerNxtBtn.Picture)==false)
					{
						if(this.customerNxtBtn.Picture != StrSkinPath + Path.GetFileName(this.customerNxtBtn.Picture))
							File.Copy(this.customerNxtBtn.Picture, StrSkinPath + Path.GetFileName(this.customerNxtBtn.Picture), true);
						this.customerNxtBtn.Picture =  Path.GetFileName(this.customerNxtBtn.Picture);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			//上月按钮图标
			try
			{
				// The same import rule for the previous-month button picture.
				if(this.customerPreBtn.Picture != null && this.customerPreBtn.Picture.Trim().Length != 0)
				{
					if(File.Exists(StrSkinPath + this.customerPreBtn.Picture)==false)
					{
						if(this.customerPreBtn.Picture != StrSkinPath + Path.GetFileName(this.customerPreBtn.Picture))
							File.Copy(this.customerPreBtn.Picture, StrSkinPath + Path.GetFileName(this.customerPreBtn.Picture), true);
						this.customerPreBtn.Picture =  Path.GetFileName(this.customerPreBtn.Picture);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}

			// The new object is filled field by field, so any CalendarForm member not assigned
			// below keeps the value its constructor gives, not the value from the loaded skin.
			calendarForm = new CalendarForm();
			calendarForm.ObjDay.Font.FontName = this.customerDay.Font.Name;
			// Font sizes are truncated to whole numbers: a 10.5 pt font is stored as 10.
			calendarForm.ObjDay.Font.Size = (int)(this.customerDay.Font.Size);
			// FontStyle is a flags value, so Bold | Italic is stored as 3.
			calendarForm.ObjDay.Font.Style = (int)(this.customerDay.Font.Style);
			// Colours are written as "$" followed by the hex text WriteHexString builds from
			// alpha, red, green and blue, passed in that order.
			calendarForm.ObjDay.Font.Color = "$" + ImageProcessing.WriteHexString(this.customerDay.Color.A, this.customerDay.Color.R, this.customerDay.Color.G, this.customerDay.Color.B);
			calendarForm.ObjDay.Font.Shadow = this.customerDay.Shadow;
			// The Location is turned into the skin's XmlPoint by an explicit cast.
			calendarForm.ObjDay.Offset = (XmlPoint)this.customerDay.Location;
			calendarForm.ObjDay.Dayspace = this.customerDay.Space;
			calendarForm.ObjDay.DayVerticalSpace = this.customerDay.VerticalSpace;
			calendarForm.ObjDay.EventColor = "$" + ImageProcessing.WriteHexString(this.customerDay.EventDayColor.A, this.customerDay.EventDayColor.R, this.customerDay.EventDayColor.G, this.customerDay.EventDayColor.B);
			calendarForm.ObjDay.WeekendColor = "$" + ImageProcessing.WriteHexString(this.customerDay.WeekendDayColor.A, this.customerDay.WeekendDayColor.R, this.customerDay.WeekendDayColor.G, this.customerDay.WeekendDayColor.B);

			calendarForm.ObjWeekDay.Font.FontName = this.customDayOfWeek.Font.Name;
			calendarForm.ObjWeekDay.Font.Size = (int)(this.customDayOfWeek.Font.Size);
			calendarForm.ObjWeekDay.Font.Style = (int)(this.customDayOfWeek.Font.Style);
			calendarForm.ObjWeekDay.Font.Color = "$" + ImageProcessing.WriteHexString(this.customDayOfWeek.Color.A, this.customDayOfWeek.Color.R, this.customDayOfWeek.Color.G, this.customDayOfWeek.Color.B);
			calendarForm.ObjWeekDay.UseShort = this.customDayOfWeek.UseShort;


			calendarForm.ObjWeekNumber.Font.FontName = this.customerWeekNum.Font.Name;
			calendarForm.ObjWeekNumber.Font.Size = (int)(this.customerWeekNum.Font.Size);
			calendarForm.ObjWeekNumber.Font.Style = (int)(this.customerWeekNum.Font.Style);
			calendarForm.ObjWeekNumber.Font.Color = "$" + ImageProcessing.WriteHexString(this.customerWeekNum.Color.A, this.customerWeekNum.Color.R, this.customerWeekNum.Color.G, this.customerWeekNum.Color.B);
			calendarForm.ObjWeekNumber.Offset = (XmlPoint)this.customerWeekNum.Location;
			// Week-number visibility is carried over from its holder as loaded.
			calendarForm.ObjWeekNumber.Visible = this.customerWeekNum.Visible;

			calendarForm.ObjMonth.Font.FontName = this.customerMonth.Font.Name;
			calendarForm.ObjMonth.Font.Size = (int)(this.customerMonth.Font.Size);
			calendarForm.ObjMonth.Font.Style = (int)(this.customerMonth.Font.Style);
			calendarForm.ObjMonth.Font.Color = "$" + ImageProcessing.WriteHexString(this.customerMonth.Color.A, this.customerMonth.Color.R, this.customerMonth.Color.G, this.customerMonth.Color.B);
			calendarForm.ObjMonth.Offset = (XmlPoint)this.customerMonth.Location;

			calendarForm.ObjYear.Font.FontName = this.customerYear.Font.Name;
			calendarForm.ObjYear.Font.Size = (int)(this.customerYear.Font.Size);
			calendarForm.ObjYear.Font.Style = (int)(this.customerYear.Font.Style);
			calendarForm.ObjYear.Font.Color = "$" + ImageProcessing.WriteHexString(this.customerYear.Color.A, this.customerYear.Color.R, this.customerYear.Color.G, this.customerYear.Color.B);
			calendarForm.ObjYear.Offset = (XmlPoint)this.customerYear.Location;

			// After the import step above, the name is a bare file name whenever a copy was made,
			// so the saved skin refers to a file in its own folder.
			calendarForm.ObjBackground.Bitmap = this.customercBackgrd.BackgroundPicture;
			calendarForm.ObjBackground.Offset = (XmlPoint)this.customercBackgrd.Location;
			calendarForm.ObjBackground.Width = this.customercBackgrd.Width;
			calendarForm.ObjBackground.Height = this.customercBackgrd.Height;
			calendarForm.ObjBackground.MarginLeft = this.customercBackgrd.LeftMargin;
			calendarForm.ObjBackground.MarginTop = this.customercBackgrd.TopMargin;
			calendarForm.ObjBackground.MarginRight = this.customercBackgrd.RightMargin;
			calendarForm.ObjBackground.MarginBottom = this.customercBackgrd.BottomMargin;
			calendarForm.ObjBackground.BottomPadding = this.customercBackgrd.BottomPadding;

			calendarForm.ObjPreBtn.Img = this.customerPreBtn.Picture;
			calendarForm.ObjPreBtn.Width = this.customerPreBtn.Width;
			calendarForm.ObjPreBtn.Height = this.customerPreBtn.Height;

			calendarForm.ObjNxtBtn.Img = this.customerNxtBtn.Picture;
			calendarForm.ObjNxtBtn.Width = this.customerNxtBtn.Width;
			calendarForm.ObjNxtBtn.Height = this.customerNxtBtn.Height;

			calendarForm.ObjMenuBtn.Img = this.customerMenuBtn.Picture;
			calendarForm.ObjMenuBtn.Width = this.customerMenuBtn.Width;
			calendarForm.ObjMenuBtn.Height = this.customerMenuBtn.Height;

			calendarForm.ObjCloseBtn.Img = this.customerExitBtn.Picture;
			calendarForm.ObjCloseBtn.Width = this.customerExitBtn.Width;
			calendarForm.ObjCloseBtn.Height = this.customerExitBtn.Height;

			calendarForm.TodayImg = this.customerTodayImage.Picture;

			return calendarForm;
		}

		/// <summary>
		/// Puts the property list of the chosen holder into the calendar grid. A value outside the
		/// four cases, such as -1, leaves the grid unchanged.
		/// </summary>
		private void DisplayCalendarProperty(CalendarPropertyType type) 
		{
			switch (type)
			{
				case (CalendarPropertyType.Day):
					this.propertyGridCalender.SelectedObject = this.customerDay.GetProperties();
					break;
				case (CalendarPropertyType.DayOfTheWeek):
					this.propertyGridCalender.SelectedObject = this.customDayOfWeek.GetProperties();
					break;
				case (CalendarPropertyType.Month):
					this.propertyGridCalender.SelectedObject = this.customerMonth.GetProperties();
					break;
				case (CalendarPropertyType.Year):
					this.propertyGridCalender.SelectedObject = this.customerYear.GetProperties();
					break;
			}
		}

		/// <summary>
		/// The guard ignores the -1 index a ListBox reports when no item is selected. The same
		/// index then drives both the grid and the preview.
		/// </summary>
		private void lstBoxCalendar_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.lstBoxCalendar.SelectedIndex >= 0)
			{
				DisplayCalendarProperty((CalendarPropertyType)this.lstBoxCalendar.SelectedIndex);
				DisplayCalendarSample((CalendarPropertyType)this.lstBoxCalendar.SelectedIndex);
			}
		}

		/// <summary>
		/// Clears the previous picture first, then draws a font sample for the chosen element; only
		/// the day sample uses the shadow flag.
		/// </summary>
		private void DisplayCalendarSample(CalendarPropertyType type) 
		{
			this.picBoxCalender.Image = null;
			switch (type)
			{
				case (CalendarPropertyType.Day):
					DrawFontSamples(this.picBoxCalender, this.customerDay.Font, this.customerDay.Color, this.customerDay.Shadow);
					break;
				case (CalendarPropertyType.DayOfTheWeek):
					DrawFontSamples(this.picBoxCalender, this.customDayOfWeek.Font, this.customDayOfWeek.Color, false);
					break;
				case (CalendarPropertyType.Month):
					DrawFontSamples(this.picBoxCalender, this.customerMonth.Font, this.customerMonth.Color, false);
					break;
				case (CalendarPropertyType.Year):
					DrawFontSamples(this.picBoxCalender, this.customerYear.Font, this.customerYear.Color, false);
					break;
			}
		}

		/// <summary>
		/// Public so the holder objects, which receive this form in their constructors, can report
		/// edits. The preview is redrawn for the element passed in, which need not be the one
		/// selected in the list. Setting CalendarChanged makes OK and Apply include the calendar
		/// section.
		/// </summary>
		public void CalendarAttrChanged(CalendarPropertyType type)
		{
			this.DisplayCalendarSample(type);
			this.CalendarChanged = true;
			this.btnApply.Enabled = true;
		}

		#region Single Row
		/// <summary>
		/// Single-row counterpart of InitCalendarProperty: the same holders, built from the skin's
		/// single-row section with the "singleRow" style.
		/// </summary>
		private void InitSingleRowProperty(CalendarForm calendarForm)
		{
			SysLog.AddLog("Init calendar property");
			SingleRowCalendarChanged = false;

			singleRowDay = new CustomerDay(this, calendarForm.ObjDay, "singleRow");
			singleRowDayOfWeek = new CustomWeekDayFont(this, calendarForm.ObjWeekDay, "singleRow", calendarForm.ObjWeekDay.UseShort);

			singleRowWeekNum = new CustomerWeekNum(this, calendarForm.ObjWeekNumber, "singleRow");
			singleRowMonth = new CustomerMonth(this, calendarForm.ObjMonth, "singleRow");
			singleRowYear = new CustomerYear(this, calendarForm.ObjYear, "singleRow");
			singleRowBackgrd = new CustomerBackgrd(this, calendarForm.ObjBackground, "singleRow");
			singleRowPreBtn = new CustomerPreBtn(this, calendarForm.ObjPreBtn, "singleRow");
			singleRowNxtBtn = new CustomerNxtBtn(this, calendarForm.ObjNxtBtn, "singleRow");
			singleRowMenuBtn = new CustomerMenuBtn(this, calendarForm.ObjMenuBtn, "singleRow");
			singleRowExitBtn = new CustomerExitBtn(this, calendarForm.ObjCloseBtn, "singleRow");
			singleRowTodayImage = new CustomerImage(this, calendarForm.TodayImg, "singleRow");

			// Selects Background, the first single-row entry, which shows its grid and a picture
			// preview; the holders above must exist before this fires the handler.
			lstBoxSingleRow.SelectedIndex = 0;
		}

		/// <summary>
		/// Five-way version of DisplayCalendarProperty; Background shows the background holder,
		/// which the multi-row list does not offer.
		/// </summary>
		private void DisplaySingleRowCalendarProperty(SingleRowPropertyType type)
		{
			switch (type)
			{
				case (SingleRowPropertyType.Day):
					this.propertyGridSingleRow.SelectedObject = this.singleRowDay.GetProperties();
					break;
				case (SingleRowPropertyType.DayOfTheWeek):
					this.propertyGridSingleRow.SelectedObject = this.singleRowDayOfWeek.GetProperties();
					break;
				case (SingleRowPropertyType.Month):
					this.propertyGridSingleRow.SelectedObject = this.singleRowMonth.GetProperties();
					break;
				case (SingleRowPropertyType.Year):
					this.propertyGridSingleRow.SelectedObject = this.singleRowYear.GetProperties();
					break;
				case (SingleRowPropertyType.Background):
					this.propertyGridSingleRow.SelectedObject = this.singleRowBackgrd.GetProperties();
					break;
			}
		}

		/// <summary>
		/// The same -1 guard as the multi-row list, over the five single-row entries.
		/// </summary>
		private void lstBoxSingleRowCalendar_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.lstBoxSingleRow.SelectedIndex >= 0)
			{
				DisplaySingleRowCalendarProperty((SingleRowPropertyType)this.lstBoxSingleRow.SelectedIndex);
				DisplaySingleRowCalendarSample((SingleRowPropertyType)this.lstBoxSingleRow.SelectedIndex);
			}
		}

		/// <summary>
		/// Background previews the picture file at full opacity through DrawImgSamples; the other
		/// entries draw font samples, and only Day uses the shadow flag.
		/// </summary>
		private void DisplaySingleRowCalendarSample(SingleRowPropertyType type)
		{
			this.picBoxSingleRow.Image = null;
			switch (type)
			{
				case (SingleRowPropertyType.Day):
					DrawFontSamples(this.picBoxSingleRow, this.singleRowDay.Font, this.singleRowDay.Color, this.singleRowDay.Shadow);
					break;
				case (SingleRowPropertyType.DayOfTheWeek):
					DrawFontSamples(this.picBoxSingleRow, this.singleRowDayOfWeek.Font, this.singleRowDayOfWeek.Color, false);
					break;
				case (SingleRowPropertyType.Month):
					DrawFontSamples(this.picBoxSingleRow, this.singleRowMonth.Font, this.singleRowMonth.Color, false);
					break;
				case (SingleRowPropertyType.Year):
					DrawFontSamples(this.picBoxSingleRow, this.singleRowYear.Font, this.singleRowYear.Color, false);
					break;
				case (SingleRowPropertyType.Background):
					DrawImgSamples(this.picBoxSingleRow, this.singleRowBackgrd.BackgroundPicture);
					break;
			}
		}

		/// <summary>
		/// Applies the same picture import and field-by-field copy as GetCalendarAttr, reading the
		/// single-row holders into a new SingleRowForm.
		/// </summary>
		private SingleRowForm GetSingleRowCalendarAttr()
		{
			SingleRowForm calendarForm = null;

			// 背景图片
			try
			{
				// Background picture import, with the same skin-folder rule as the multi-row
				// calendar.
				if(this.singleRowBackgrd.BackgroundPicture != null && this.singleRowBackgrd.BackgroundPicture.Trim().Length != 0)
				{
					if(File.Exists(StrSkinPath + this.singleRowBackgrd.BackgroundPicture)==false)
					{
						if(this.singleRowBackgrd.BackgroundPicture != StrSkinPath + Path.GetFileName(this.singleRowBackgrd.BackgroundPicture))
							File.Copy(this.singleRowBackgrd.BackgroundPicture, StrSkinPath + Path.GetFileName(this.singleRowBackgrd.BackgroundPicture), true);
						this.singleRowBackgrd.BackgroundPicture =  Path.GetFileName(this.singleRowBackgrd.BackgroundPicture);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}

			// 今天图标
			try
			{
				if(this.singleRowTodayImage.Picture != null && this.singleRowTodayImage.Picture.Trim().Length != 0)
				{
					if(File.Exists(StrSkinPath + this.singleRowTodayImage.Picture)==false)
					{
						if(this.singleRowTodayImage.Picture != StrSkinPath + Path.GetFileName(this.singleRowTodayImage.Picture))
							File.Copy(this.singleRowTodayImage.Picture, StrSkinPath + Path.GetFileName(this.singleRowTodayImage.Picture), true);
						this.singleRowTodayImage.Picture =  Path.GetFileName(this.singleRowTodayImage.Picture);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}

			// 菜单按钮图标
			try
			{
				// Menu, close, next and previous button pictures follow, each imported
				// independently; a failure in one stops the method before the ones after it.
				if(this.singleRowMenuBtn.Picture != null && this.singleRowMenuBtn.Picture.Trim().Length != 0)
				{
					if(File.Exists(StrSkinPath + this.singleRowMenuBtn.Picture)==false)
					{
						if(this.singleRowMenuBtn.Picture != StrSkinPath + Path.GetFileName(this.singleRowMenuBtn.Picture))
							File.Copy(this.singleRowMenuBtn.Picture, StrSkinPath + Path.GetFileName(this.singleRowMenuBtn.Picture), true);
						this.singleRowMenuBtn.Picture =  Path.GetFileName(this.singleRowMenuBtn.Picture);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			//关闭按钮图标
			try
			{
				if(this.singleRowExitBtn.Picture != null && this.singleRowExitBtn.Picture.Trim().Length != 0)
				{
					if(File.Exists(StrSkinPath + this.singleRowExitBtn.Picture)==false)
					{
						if(this.singleRowExitBtn.Picture != StrSkinPath + Path.GetFileName(this.singleRowExitBtn.Picture))
							File.Copy(this.singleRowExitBtn.Picture, StrSkinPath + Path.GetFileName(this.singleRowExitBtn.Picture), true);
						this.singleRowExitBtn.Picture =  Path.GetFileName(this.singleRowExitBtn.Picture);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			//下月按钮图标
			try
			{
				if(this.singleRowNxtBtn.Picture != null && this.singleRowNxtBtn.Picture.Trim().Length != 0)
				{
					if(File.Exists(StrSkinPath + this.singleRowNxtBtn.Picture)==false)
					{
						if(this.singleRowNxtBtn.Picture != StrSkinPath + Path.GetFileName(this.singleRowNxtBtn.Picture))
							File.Copy(this.singleRowNxtBtn.Picture, StrSkinPath + Path.GetFileName(this.singleRowNxtBtn.Picture), true);
						this.singleRowNxtBtn.Picture =  Path.GetFileName(this.singleRowNxtBtn.Picture);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			//上月按钮图标
			try
			{
				if(this.singleRowPreBtn.Picture != null && this.singleRowPreBtn.Picture.Trim().Length != 0)
				{
					if(File.Exists(StrSkinPath + this.singleRowPreBtn.Picture)==false)
					{
						if(this.singleRowPreBtn.Picture != StrSkinPath + Path.GetFileName(this.singleRowPreBtn.Picture))
							File.Copy(this.singleRowPreBtn.Picture, StrSkinPath + Path.GetFileName(this.singleRowPreBtn.Picture), true);
						this.singleRowPreBtn.Picture =  Path.GetFileName(this.singleRowPreBtn.Picture);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
            
			// SingleRowForm is filled with the same members as CalendarForm, so the assignments
			// below mirror GetCalendarAttr.
			calendarForm = new SingleRowForm();
			calendarForm.ObjDay.Font.FontName = this.singleRowDay.Font.Name;
			calendarForm.ObjDay.Font.Size = (int)(this.singleRowDay.Font.Size);
			calendarForm.ObjDay.Font.Style = (int)(this.singleRowDay.Font.Style);
			calendarForm.ObjDay.Font.Color = "$" + ImageProcessing.WriteHexString(this.singleRowDay.Color.A, this.singleRowDay.Color.R, this.singleRowDay.Color.G, this.singleRowDay.Color.B);
			calendarForm.ObjDay.Font.Shadow = this.singleRowDay.Shadow;
			calendarForm.ObjDay.Offset = (XmlPoint)this.singleRowDay.Location;
			calendarForm.ObjDay.Dayspace = this.singleRowDay.Space;
			calendarForm.ObjDay.DayVerticalSpace = this.singleRowDay.VerticalSpace;
			calendarForm.ObjDay.EventColor = "$" + ImageProcessing.WriteHexString(this.singleRowDay.EventDayColor.A, this.singleRowDay.EventDayColor.R, this.singleRowDay.EventDayColor.G, this.singleRowDay.EventDayColor.B);
			calendarForm.ObjDay.WeekendColor = "$" + ImageProcessing.WriteHexString(this.singleRowDay.WeekendDayColor.A, this.singleRowDay.WeekendDayColor.R, this.singleRowDay.WeekendDayColor.G, this.singleRowDay.WeekendDayColor.B);

			calendarForm.ObjWeekDay.Font.FontName = this.singleRowDayOfWeek.Font.Name;
			calendarForm.ObjWeekDay.Font.Size = (int)(this.singleRowDayOfWeek.Font.Size);
			calendarForm.ObjWeekDay.Font.Style = (int)(this.singleRowDayOfWeek.Font.Style);
			calendarForm.ObjWeekDay.Font.Color = "$" + ImageProcessing.WriteHexString(this.singleRowDayOfWeek.Color.A, this.singleRowDayOfWeek.Color.R, this.singleRowDayOfWeek.Color.G, this.singleRowDayOfWeek.Color.B);
			calendarForm.ObjWeekDay.UseShort = this.singleRowDayOfWeek.UseShort;

			calendarForm.ObjWeekNumber.Font.FontName = this.singleRowWeekNum.Font.Name;
			calendarForm.ObjWeekNumber.Font.Size = (int)(this.singleRowWeekNum.Font.Size);
			calendarForm.ObjWeekNumber.Font.Style = (int)(this.singleRowWeekNum.Font.Style);
			calendarForm.ObjWeekNumber.Font.Color = "$" + ImageProcessing.WriteHexString(this.singleRowWeekNum.Color.A, this.singleRowWeekNum.Color.R, this.singleRowWeekNum.Color.G, this.singleRowWeekNum.Color.B);
			calendarForm.ObjWeekNumber.Offset = (XmlPoint)this.singleRowWeekNum.Location;
			calendarForm.ObjWeekNumber.Visible = this.singleRowWeekNum.Visible;

			calendarForm.ObjMonth.Font.FontName = this.singleRowMonth.Font.Name;
			calendarForm.ObjMonth.Font.Size = (int)(this.singleRowMonth.Font.Size);
			calendarForm.ObjMonth.Font.Style = (int)(this.singleRowMonth.Font.Style);
			calendarForm.ObjMonth.Font.Color = "$" + ImageProcessing.WriteHexString(this.singleRowMonth.Color.A, this.singleRowMonth.Color.R, this.singleRowMonth.Color.G, this.singleRowMonth.Color.B);
			calendarForm.ObjMonth.Offset = (XmlPoint)this.singleRowMonth.Location;

			calendarForm.ObjYear.Font.FontName = this.singleRowYear.Font.Name;
			calendarForm.ObjYear.Font.Size = (int)(this.singleRowYear.Font.Size);
			calendarForm.ObjYear.Font.Style = (int)(this.singleRowYear.Font.Style);
			calendarForm.ObjYear.Font.Color = "$" + ImageProcessing.WriteHexString(this.singleRowYear.Color.A, this.singleRowYear.Color.R, this.singleRowYear.Color.G, this.singleRowYear.Color.B);
			calendarForm.ObjYear.Offset = (XmlPoint)this.singleRowYear.Location;

			calendarForm.ObjBackground.Bitmap = this.singleRowBackgrd.BackgroundPicture;
			calendarForm.ObjBackground.Offset = (XmlPoint)this.singleRowBackgrd.Location;
			calendarForm.ObjBackground.Width = this.singleRowBackgrd.Width;
			calendarForm.ObjBackground.Height = this.singleRowBackgrd.Height;
			calendarForm.ObjBackground.MarginLeft = this.singleRowBackgrd.LeftMargin;
			calendarForm.ObjBackground.MarginTop = this.singleRowBackgrd.TopMargin;
			calendarForm.ObjBackground.MarginRight = this.singleRowBackgrd.RightMargin;
			calendarForm.ObjBackground.MarginBottom = this.singleRowBackgrd.BottomMargin;
			calendarForm.ObjBackground.BottomPadding = this.singleRowBackgrd.BottomPadding;

			calendarForm.ObjPreBtn.Img = this.singleRowPreBtn.Picture;
			calendarForm.ObjPreBtn.Width = this.singleRowPreBtn.Width;
			calendarForm.ObjPreBtn.Height = this.singleRowPreBtn.Height;

			calendarForm.ObjNxtBtn.Img = this.singleRowNxtBtn.Picture;
			calendarForm.ObjNxtBtn.Width = this.singleRowNxtBtn.Width;
			calendarForm.ObjNxtBtn.Height = this.singleRowNxtBtn.Height;

			calendarForm.ObjMenuBtn.Img = this.singleRowMenuBtn.Picture;
			calendarForm.ObjMenuBtn.Width = this.singleRowMenuBtn.Width;
			calendarForm.ObjMenuBtn.Height = this.singleRowMenuBtn.Height;

			calendarForm.ObjCloseBtn.Img = this.singleRowExitBtn.Picture;
			calendarForm.ObjCloseBtn.Width = this.singleRowExitBtn.Width;
			calendarForm.ObjCloseBtn.Height = this.singleRowExitBtn.Height;

			calendarForm.TodayImg = this.singleRowTodayImage.Picture;

			return calendarForm;
		}

		/// <summary>
		/// Marks the single-row section dirty; OK and Apply then add the Calendar refresh flag for
		/// it.
		/// </summary>
		public void SingleRowCalendarAttrChanged(SingleRowPropertyType type)
		{
			this.DisplaySingleRowCalendarSample(type);
			this.SingleRowCalendarChanged = true;
			this.btnApply.Enabled = true;
		}
		#endregion Single Row

		#endregion


		#region 内部事件处理

		/// <summary>
		/// Per-section dirty flags. Each Init method clears its own flag and each *AttrChanged
		/// method sets it. Only sections whose flag is true are gathered on OK or Apply, and the
		/// rest are passed as null to StoreSkinSettings.
		/// </summary>
		private bool CalendarChanged = false;
		private bool SingleRowCalendarChanged = false;

		#endregion

		/// <summary>
		/// Its pages are removed and re-added by the index-based constructor, so page order depends
		/// on the skin's side-bar flag.
		/// </summary>
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tabPageSingleRow;
		private System.Windows.Forms.TabPage tabPageCalendar;
		private System.Windows.Forms.TabPage tabPageEvent;
		/// <summary>
		/// Preview box for the multi-row calendar; its size decides the size of the sample bitmap
		/// in DrawFontSamples.
		/// </summary>
		private System.Windows.Forms.PictureBox picBoxCalender;
		private System.Windows.Forms.PropertyGrid propertyGridCalender;
		private System.Windows.Forms.PictureBox pictureBoxEvent;
		private System.Windows.Forms.Button btnApply;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.ListBox lstBoxSingleRow;
		private System.Windows.Forms.ListBox lstBoxCalendar;
		private System.Windows.Forms.ListBox lstBoxEvent;
		/// <summary>
		/// Chooses picture (0) or text (1) for the event header.
		/// </summary>
		private System.Windows.Forms.ComboBox cboBoxEvent;
		private System.Windows.Forms.TabPage tabPageTodo;
		private System.Windows.Forms.ComboBox cboBoxTodo;
		private System.Windows.Forms.ListBox lstBoxTodo;
		private System.Windows.Forms.PictureBox pictureBoxTodo;
		private System.Windows.Forms.PropertyGrid propertyGridTodo;
		private System.Windows.Forms.Button buttonDefault;
		private System.Windows.Forms.PictureBox picBoxSingleRow;
		private System.Windows.Forms.PropertyGrid propertyGridSingleRow;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.PropertyGrid propertyGridEvent;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
		private System.Windows.Forms.TabPage tabPageWeather;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
		private System.Windows.Forms.ListBox listBoxWeather;
		private System.Windows.Forms.PictureBox pictureBoxWeather;
		private System.Windows.Forms.PropertyGrid propertyGridWeather;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.TabPage tabPageMotto;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
		private System.Windows.Forms.ListBox listBoxMotto;
		private System.Windows.Forms.PictureBox pictureBoxMotto;
		private System.Windows.Forms.PropertyGrid propertyGridMotto;
		private System.Windows.Forms.TabPage tabPageGeneral;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
		private System.Windows.Forms.ListBox listBoxGeneral;
		private System.Windows.Forms.PictureBox pictureBoxGeneral;
		private System.Windows.Forms.PropertyGrid propertyGridGeneral;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer's component container is released only on an explicit dispose; the base
			// class then releases the window itself.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Code generated by the Windows Form Designer

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageSingleRow = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.lstBoxSingleRow = new System.Windows.Forms.ListBox();
            this.propertyGridSingleRow = new System.Windows.Forms.PropertyGrid();
            this.picBoxSingleRow = new System.Windows.Forms.PictureBox();
            this.tabPageCalendar = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lstBoxCalendar = new System.Windows.Forms.ListBox();
            this.propertyGridCalender = new System.Windows.Forms.PropertyGrid();
            this.picBoxCalender = new System.Windows.Forms.PictureBox();
            this.tabPageEvent = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBoxEvent = new System.Windows.Forms.PictureBox();
            this.lstBoxEvent = new System.Windows.Forms.ListBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.propertyGridEvent = new System.Windows.Forms.PropertyGrid();
            this.cboBoxEvent = new System.Windows.Forms.ComboBox();
            this.tabPageTodo = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBoxTodo = new System.Windows.Forms.PictureBox();
            this.lstBoxTodo = new System.Windows.Forms.ListBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cboBoxTodo = new System.Windows.Forms.ComboBox();
            this.propertyGridTodo = new System.Windows.Forms.PropertyGrid();
            this.tabPageWeather = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.listBoxWeather = new System.Windows.Forms.ListBox();
            this.pictureBoxWeather = new System.Windows.Forms.PictureBox();
            this.propertyGridWeather = new System.Windows.Forms.PropertyGrid();
            this.tabPageMotto = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.listBoxMotto = new System.Windows.Forms.ListBox();
            this.pictureBoxMotto = new System.Windows.Forms.PictureBox();
            this.propertyGridMotto = new System.Windows.Forms.PropertyGrid();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.listBoxGeneral = new System.Windows.Forms.ListBox();
            this.pictureBoxGeneral = new System.Windows.Forms.PictureBox();
            this.propertyGridGeneral = new System.Windows.Forms.PropertyGrid();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.buttonDefault = new System.Windows.Forms.Button();
            this.tabControl.SuspendLayout();
            this.tabPageSingleRow.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxSingleRow)).BeginInit();
            this.tabPageCalendar.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxCalender)).BeginInit();
            this.tabPageEvent.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEvent)).BeginInit();
            this.panel1.SuspendLayout();
            this.tabPageTodo.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTodo)).BeginInit();
            this.panel2.SuspendLayout();
            this.tabPageWeather.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWeather)).BeginInit();
            this.tabPageMotto.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMotto)).BeginInit();
            this.tabPageGeneral.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGeneral)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageSingleRow);
            this.tabControl.Controls.Add(this.tabPageCalendar);
            this.tabControl.Controls.Add(this.tabPageEvent);
            this.tabControl.Controls.Add(this.tabPageTodo);
            this.tabControl.Controls.Add(this.tabPageWeather);
            this.tabControl.Controls.Add(this.tabPageMotto);
            this.tabControl.Controls.Add(this.tabPageGeneral);
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(464, 430);
            this.tabControl.TabIndex = 3;
            // 
            // tabPageSingleRow
            // 
            this.tabPageSingleRow.Controls.Add(this.tableLayoutPanel6);
            this.tabPageSingleRow.Location = new System.Drawing.Point(4, 25);
            this.tabPageSingleRow.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tabPageSingleRow.Name = "tabPageSingleRow";
            this.tabPageSingleRow.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tabPageSingleRow.Size = new System.Drawing.Size(456, 401);
            this.tabPageSingleRow.TabIndex = 0;
            this.tabPageSingleRow.Text = "Kalender";
            this.tabPageSingleRow.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 2;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel6.Controls.Add(this.lstBoxSingleRow, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.propertyGridSingleRow, 1, 0);
            this.tableLayoutPanel6.Controls.Add(this.picBoxSingleRow, 0, 1);
            this.tableLayoutPanel6.Location = new System.Drawing.Point(2, 2);
            this.tableLayoutPanel6.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 2;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 14F));
            this.tableLayoutPanel6.Size = new System.Drawing.Size(452, 431);
            this.tableLayoutPanel6.TabIndex = 5;
            // 
            // lstBoxSingleRow
            // 
            this.lstBoxSingleRow.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstBoxSingleRow.FormattingEnabled = true;
            this.lstBoxSingleRow.ItemHeight = 16;
            this.lstBoxSingleRow.Location = new System.Drawing.Point(2, 2);
            this.lstBoxSingleRow.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.lstBoxSingleRow.Name = "lstBoxSingleRow";
            this.lstBoxSingleRow.Size = new System.Drawing.Size(156, 228);
            this.lstBoxSingleRow.TabIndex = 4;
            this.lstBoxSingleRow.SelectedIndexChanged += new System.EventHandler(this.lstBoxSingleRowCalendar_SelectedIndexChanged);
            // 
            // propertyGridSingleRow
            // 
            this.propertyGridSingleRow.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyGridSingleRow.HelpVisible = false;
            this.propertyGridSingleRow.Location = new System.Drawing.Point(162, 2);
            this.propertyGridSingleRow.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.propertyGridSingleRow.Name = "propertyGridSingleRow";
            this.propertyGridSingleRow.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.propertyGridSingleRow.Size = new System.Drawing.Size(288, 228);
            this.propertyGridSingleRow.TabIndex = 3;
            this.propertyGridSingleRow.ToolbarVisible = false;
            // 
            // picBoxSingleRow
            // 
            this.picBoxSingleRow.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picBoxSingleRow.BackColor = System.Drawing.Color.SteelBlue;
            this.picBoxSingleRow.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tableLayoutPanel6.SetColumnSpan(this.picBoxSingleRow, 2);
            this.picBoxSingleRow.Location = new System.Drawing.Point(13, 270);
            this.picBoxSingleRow.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.picBoxSingleRow.Name = "picBoxSingleRow";
            this.picBoxSingleRow.Size = new System.Drawing.Size(426, 122);
            this.picBoxSingleRow.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picBoxSingleRow.TabIndex = 2;
            this.picBoxSingleRow.TabStop = false;
            // 
            // tabPageCalendar
            // 
            this.tabPageCalendar.Controls.Add(this.tableLayoutPanel1);
            this.tabPageCalendar.Location = new System.Drawing.Point(4, 25);
            this.tabPageCalendar.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tabPageCalendar.Name = "tabPageCalendar";
            this.tabPageCalendar.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tabPageCalendar.Size = new System.Drawing.Size(456, 401);
            this.tabPageCalendar.TabIndex = 0;
            this.tabPageCalendar.Text = "Kalender";
            this.tabPageCalendar.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.lstBoxCalendar, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.propertyGridCalender, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.picBoxCalender, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(2, 2);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 14F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(452, 397);
            this.tableLayoutPanel1.TabIndex = 5;
            // 
            // lstBoxCalendar
            // 
            this.lstBoxCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstBoxCalendar.FormattingEnabled = true;
            this.lstBoxCalendar.ItemHeight = 16;
            this.lstBoxCalendar.Location = new System.Drawing.Point(2, 2);
            this.lstBoxCalendar.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.lstBoxCalendar.Name = "lstBoxCalendar";
            this.lstBoxCalendar.Size = new System.Drawing.Size(156, 228);
            this.lstBoxCalendar.TabIndex = 4;
            this.lstBoxCalendar.SelectedIndexChanged += new System.EventHandler(this.lstBoxCalendar_SelectedIndexChanged);
            // 
            // propertyGridCalender
            // 
            this.propertyGridCalender.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyGridCalender.HelpVisible = false;
            this.propertyGridCalender.Location = new System.Drawing.Point(162, 2);
            this.propertyGridCalender.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.propertyGridCalender.Name = "propertyGridCalender";
            this.propertyGridCalender.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.propertyGridCalender.Size = new System.Drawing.Size(288, 228);
            this.propertyGridCalender.TabIndex = 3;
            this.propertyGridCalender.ToolbarVisible = false;
            // 
            // picBoxCalender
            // 
            this.picBoxCalender.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picBoxCalender.BackColor = System.Drawing.Color.SteelBlue;
            this.picBoxCalender.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tableLayoutPanel1.SetColumnSpan(this.picBoxCalender, 2);
            this.picBoxCalender.Location = new System.Drawing.Point(13, 253);
            this.picBoxCalender.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.picBoxCalender.Name = "picBoxCalender";
            this.picBoxCalender.Size = new System.Drawing.Size(426, 122);
            this.picBoxCalender.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picBoxCalender.TabIndex = 2;
            this.picBoxCalender.TabStop = false;
            // 
            // tabPageEvent
            // 
            this.tabPageEvent.Controls.Add(this.tableLayoutPanel2);
            this.tabPageEvent.Location = new System.Drawing.Point(4, 25);
            this.tabPageEvent.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tabPageEvent.Name = "tabPageEvent";
            this.tabPageEvent.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tabPageEvent.Size = new System.Drawing.Size(456, 401);
            this.tabPageEvent.TabIndex = 1;
            this.tabPageEvent.Text = "Ereignis";
            this.tabPageEvent.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 294F));
            this.tableLayoutPanel2.Controls.Add(this.pictureBoxEvent, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.lstBoxEvent, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.panel1, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(2, 2);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 232F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(452, 397);
            this.tableLayoutPanel2.TabIndex = 7;
            // 
            // pictureBoxEvent
            // 
            this.pictureBoxEvent.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pictureBoxEvent.BackColor = System.Drawing.Color.SteelBlue;
            this.pictureBoxEvent.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tableLayoutPanel2.SetColumnSpan(this.pictureBoxEvent, 2);
            this.pictureBoxEvent.Location = new System.Drawing.Point(14, 253);
            this.pictureBoxEvent.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.pictureBoxEvent.Name = "pictureBoxEvent";
            this.pictureBoxEvent.Size = new System.Drawing.Size(426, 122);
            this.pictureBoxEvent.TabIndex = 3;
            this.pictureBoxEvent.TabStop = false;
            // 
            // lstBoxEvent
            // 
            this.lstBoxEvent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstBoxEvent.FormattingEnabled = true;
            this.lstBoxEvent.ItemHeight = 16;
            this.lstBoxEvent.Location = new System.Drawing.Point(2, 2);
            this.lstBoxEvent.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.lstBoxEvent.Name = "lstBoxEvent";
            this.lstBoxEvent.Size = new System.Drawing.Size(156, 228);
            this.lstBoxEvent.TabIndex = 5;
            this.lstBoxEvent.SelectedIndexChanged += new System.EventHandler(this.lstBoxEvent_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.propertyGridEvent);
            this.panel1.Controls.Add(this.cboBoxEvent);
            this.panel1.Location = new System.Drawing.Point(162, 2);
            this.panel1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(290, 228);
            this.panel1.TabIndex = 7;
            // 
            // propertyGridEvent
            // 
            this.propertyGridEvent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyGridEvent.HelpVisible = false;
            this.propertyGridEvent.Location = new System.Drawing.Point(0, 26);
            this.propertyGridEvent.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.propertyGridEvent.Name = "propertyGridEvent";
            this.propertyGridEvent.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.propertyGridEvent.Size = new System.Drawing.Size(290, 202);
            this.propertyGridEvent.TabIndex = 0;
            this.propertyGridEvent.ToolbarVisible = false;
            // 
            // cboBoxEvent
            // 
            this.cboBoxEvent.Dock = System.Windows.Forms.DockStyle.Top;
            this.cboBoxEvent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBoxEvent.FormattingEnabled = true;
            this.cboBoxEvent.Location = new System.Drawing.Point(0, 0);
            this.cboBoxEvent.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cboBoxEvent.Name = "cboBoxEvent";
            this.cboBoxEvent.Size = new System.Drawing.Size(290, 24);
            this.cboBoxEvent.TabIndex = 6;
            this.cboBoxEvent.SelectedIndexChanged += new System.EventHandler(this.cboBoxEvent_SelectedIndexChanged);
            // 
            // tabPageTodo
            // 
            this.tabPageTodo.Controls.Add(this.tableLayoutPanel3);
            this.tabPageTodo.Location = new System.Drawing.Point(4, 25);
            this.tabPageTodo.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tabPageTodo.Name = "tabPageTodo";
            this.tabPageTodo.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tabPageTodo.Size = new System.Drawing.Size(456, 401);
            this.tabPageTodo.TabIndex = 3;
            this.tabPageTodo.Text = "Aufgabe";
            this.tabPageTodo.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 294F));
            this.tableLayoutPanel3.Controls.Add(this.pictureBoxTodo, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.lstBoxTodo, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.panel2, 1, 0);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(2, 2);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 232F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(452, 403);
            this.tableLayoutPanel3.TabIndex = 11;
            // 
            // pictureBoxTodo
            // 
            this.pictureBoxTodo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pictureBoxTodo.BackColor = System.Drawing.Color.SteelBlue;
            this.pictureBoxTodo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tableLayoutPanel3.SetColumnSpan(this.pictureBoxTodo, 2);
            this.pictureBoxTodo.Location = new System.Drawing.Point(14, 256);
            this.pictureBoxTodo.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.pictureBoxTodo.Name = "pictureBoxTodo";
            this.pictureBoxTodo.Size = new System.Drawing.Size(426, 122);
            this.pictureBoxTodo.TabIndex = 8;
            this.pictureBoxTodo.TabStop = false;
            // 
            // lstBoxTodo
            // 
            this.lstBoxTodo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstBoxTodo.FormattingEnabled = true;
            this.lstBoxTodo.ItemHeight = 16;
            this.lstBoxTodo.Location = new System.Drawing.Point(2, 2);
            this.lstBoxTodo.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.lstBoxTodo.Name = "lstBoxTodo";
            this.lstBoxTodo.Size = new System.Drawing.Size(156, 228);
            this.lstBoxTodo.TabIndex = 9;
            this.lstBoxTodo.SelectedIndexChanged += new System.EventHandler(this.lstBoxTodo_SelectedIndexChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cboBoxTodo);
            this.panel2.Controls.Add(this.propertyGridTodo);
            this.panel2.Location = new System.Drawing.Point(162, 2);
            this.panel2.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(290, 228);
            this.panel2.TabIndex = 11;
            // 
            // cboBoxTodo
            // 
            this.cboBoxTodo.Dock = System.Windows.Forms.DockStyle.Top;
            this.cboBoxTodo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBoxTodo.FormattingEnabled = true;
            this.cboBoxTodo.Location = new System.Drawing.Point(0, 0);
            this.cboBoxTodo.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cboBoxTodo.Name = "cboBoxTodo";
            this.cboBoxTodo.Size = new System.Drawing.Size(290, 24);
            this.cboBoxTodo.TabIndex = 10;
            this.cboBoxTodo.SelectedIndexChanged += new System.EventHandler(this.cboBoxTodo_SelectedIndexChanged);
            // 
            // propertyGridTodo
            // 
            this.propertyGridTodo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyGridTodo.HelpVisible = false;
            this.propertyGridTodo.Location = new System.Drawing.Point(0, 26);
            this.propertyGridTodo.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.propertyGridTodo.Name = "propertyGridTodo";
            this.propertyGridTodo.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.propertyGridTodo.Size = new System.Drawing.Size(290, 202);
            this.propertyGridTodo.TabIndex = 7;
            this.propertyGridTodo.ToolbarVisible = false;
            // 
            // tabPageWeather
            // 
            this.tabPageWeather.Controls.Add(this.tableLayoutPanel4);
            this.tabPageWeather.Location = new System.Drawing.Point(4, 25);
            this.tabPageWeather.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tabPageWeather.Name = "tabPageWeather";
            this.tabPageWeather.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tabPageWeather.Size = new System.Drawing.Size(456, 401);
            this.tabPageWeather.TabIndex = 2;
            this.tabPageWeather.Text = "Wetter";
            this.tabPageWeather.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.Controls.Add(this.listBoxWeather, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.pictureBoxWeather, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.propertyGridWeather, 1, 0);
            this.tableLayoutPanel4.Location = new System.Drawing.Point(2, 2);
            this.tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 2;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(452, 403);
            this.tableLayoutPanel4.TabIndex = 8;
            // 
            // listBoxWeather
            // 
            this.listBoxWeather.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxWeather.FormattingEnabled = true;
            this.listBoxWeather.ItemHeight = 16;
            this.listBoxWeather.Location = new System.Drawing.Point(2, 2);
            this.listBoxWeather.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.listBoxWeather.Name = "listBoxWeather";
            this.listBoxWeather.Size = new System.Drawing.Size(156, 228);
            this.listBoxWeather.TabIndex = 6;
            this.listBoxWeather.SelectedIndexChanged += new System.EventHandler(this.listBoxWeather_SelectedIndexChanged);
            // 
            // pictureBoxWeather
            // 
            this.pictureBoxWeather.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pictureBoxWeather.BackColor = System.Drawing.Color.SteelBlue;
            this.pictureBoxWeather.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tableLayoutPanel4.SetColumnSpan(this.pictureBoxWeather, 2);
            this.pictureBoxWeather.Location = new System.Drawing.Point(14, 256);
            this.pictureBoxWeather.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.pictureBoxWeather.Name = "pictureBoxWeather";
            this.pictureBoxWeather.Size = new System.Drawing.Size(426, 122);
            this.pictureBoxWeather.TabIndex = 5;
            this.pictureBoxWeather.TabStop = false;
            // 
            // propertyGridWeather
            // 
            this.propertyGridWeather.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyGridWeather.HelpVisible = false;
            this.propertyGridWeather.Location = new System.Drawing.Point(162, 2);
            this.propertyGridWeather.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.propertyGridWeather.Name = "propertyGridWeather";
            this.propertyGridWeather.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.propertyGridWeather.Size = new System.Drawing.Size(290, 228);
            this.propertyGridWeather.TabIndex = 7;
            this.propertyGridWeather.ToolbarVisible = false;
            // 
            // tabPageMotto
            // 
            this.tabPageMotto.Controls.Add(this.tableLayoutPanel5);
            this.tabPageMotto.Location = new System.Drawing.Point(4, 25);
            this.tabPageMotto.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tabPageMotto.Name = "tabPageMotto";
            this.tabPageMotto.Size = new System.Drawing.Size(456, 401);
            this.tabPageMotto.TabIndex = 4;
            this.tabPageMotto.Text = "Motto";
            this.tabPageMotto.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel5.ColumnCount = 2;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel5.Controls.Add(this.listBoxMotto, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.pictureBoxMotto, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.propertyGridMotto, 1, 0);
            this.tableLayoutPanel5.Location = new System.Drawing.Point(2, 2);
            this.tableLayoutPanel5.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 2;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(454, 369);
            this.tableLayoutPanel5.TabIndex = 9;
            // 
            // listBoxMotto
            // 
            this.listBoxMotto.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxMotto.FormattingEnabled = true;
            this.listBoxMotto.ItemHeight = 16;
            this.listBoxMotto.Location = new System.Drawing.Point(2, 2);
            this.listBoxMotto.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.listBoxMotto.Name = "listBoxMotto";
            this.listBoxMotto.Size = new System.Drawing.Size(156, 228);
            this.listBoxMotto.TabIndex = 6;
            this.listBoxMotto.SelectedIndexChanged += new System.EventHandler(this.listBoxMotto_SelectedIndexChanged);
            // 
            // pictureBoxMotto
            // 
            this.pictureBoxMotto.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pictureBoxMotto.BackColor = System.Drawing.Color.SteelBlue;
            this.pictureBoxMotto.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tableLayoutPanel5.SetColumnSpan(this.pictureBoxMotto, 2);
            this.pictureBoxMotto.Location = new System.Drawing.Point(16, 239);
            this.pictureBoxMotto.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.pictureBoxMotto.Name = "pictureBoxMotto";
            this.pictureBoxMotto.Size = new System.Drawing.Size(426, 122);
            this.pictureBoxMotto.TabIndex = 5;
            this.pictureBoxMotto.TabStop = false;
            // 
            // propertyGridMotto
            // 
            this.propertyGridMotto.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyGridMotto.HelpVisible = false;
            this.propertyGridMotto.Location = new System.Drawing.Point(162, 2);
            this.propertyGridMotto.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.propertyGridMotto.Name = "propertyGridMotto";
            this.propertyGridMotto.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.propertyGridMotto.Size = new System.Drawing.Size(294, 228);
            this.propertyGridMotto.TabIndex = 7;
            this.propertyGridMotto.ToolbarVisible = false;
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.tableLayoutPanel7);
            this.tabPageGeneral.Location = new System.Drawing.Point(4, 25);
            this.tabPageGeneral.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.Size = new System.Drawing.Size(456, 401);
            this.tabPageGeneral.TabIndex = 5;
            this.tabPageGeneral.Text = "侧边栏";
            this.tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel7
            // 
            this.tableLayoutPanel7.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel7.ColumnCount = 2;
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel7.Controls.Add(this.listBoxGeneral, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.pictureBoxGeneral, 0, 1);
            this.tableLayoutPanel7.Controls.Add(this.propertyGridGeneral, 1, 0);
            this.tableLayoutPanel7.Location = new System.Drawing.Point(2, 2);
            this.tableLayoutPanel7.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.RowCount = 2;
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel7.Size = new System.Drawing.Size(454, 369);
            this.tableLayoutPanel7.TabIndex = 9;
            // 
            // listBoxGeneral
            // 
            this.listBoxGeneral.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxGeneral.FormattingEnabled = true;
            this.listBoxGeneral.ItemHeight = 16;
            this.listBoxGeneral.Location = new System.Drawing.Point(2, 2);
            this.listBoxGeneral.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.listBoxGeneral.Name = "listBoxGeneral";
            this.listBoxGeneral.Size = new System.Drawing.Size(156, 228);
            this.listBoxGeneral.TabIndex = 6;
            this.listBoxGeneral.SelectedIndexChanged += new System.EventHandler(this.listBoxGeneral_SelectedIndexChanged);
            // 
            // pictureBoxGeneral
            // 
            this.pictureBoxGeneral.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pictureBoxGeneral.BackColor = System.Drawing.Color.SteelBlue;
            this.pictureBoxGeneral.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tableLayoutPanel7.SetColumnSpan(this.pictureBoxGeneral, 2);
            this.pictureBoxGeneral.Location = new System.Drawing.Point(16, 239);
            this.pictureBoxGeneral.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.pictureBoxGeneral.Name = "pictureBoxGeneral";
            this.pictureBoxGeneral.Size = new System.Drawing.Size(426, 122);
            this.pictureBoxGeneral.TabIndex = 5;
            this.pictureBoxGeneral.TabStop = false;
            // 
            // propertyGridGeneral
            // 
            this.propertyGridGeneral.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyGridGeneral.HelpVisible = false;
            this.propertyGridGeneral.Location = new System.Drawing.Point(162, 2);
            this.propertyGridGeneral.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.propertyGridGeneral.Name = "propertyGridGeneral";
            this.propertyGridGeneral.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.propertyGridGeneral.Size = new System.Drawing.Size(294, 228);
            this.propertyGridGeneral.TabIndex = 7;
            this.propertyGridGeneral.ToolbarVisible = false;
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(380, 434);
            this.btnApply.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(74, 22);
            this.btnApply.TabIndex = 6;
            this.btnApply.Text = "&Anwenden";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(298, 434);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(74, 22);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "&Abbrechen";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(218, 434);
            this.btnOk.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(74, 22);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "&OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // buttonDefault
            // 
            this.buttonDefault.Location = new System.Drawing.Point(20, 434);
            this.buttonDefault.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.buttonDefault.Name = "buttonDefault";
            this.buttonDefault.Size = new System.Drawing.Size(74, 22);
            this.buttonDefault.TabIndex = 7;
            this.buttonDefault.Text = "Standard";
            this.buttonDefault.UseVisualStyleBackColor = true;
            this.buttonDefault.Click += new System.EventHandler(this.buttonDefault_Click);
            // 
            // FormSkinEdit
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(464, 464);
            this.Controls.Add(this.buttonDefault);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.tabControl);
            this.Font = new System.Drawing.Font("Microsoft YaHei", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSkinEdit";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Skin";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSkinEdit_FormClosing);
            this.Load += new System.EventHandler(this.FormSkinEdit_Load);
            this.tabControl.ResumeLayout(false);
            this.tabPageSingleRow.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBoxSingleRow)).EndInit();
            this.tabPageCalendar.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBoxCalender)).EndInit();
            this.tabPageEvent.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEvent)).EndInit();
            this.panel1.ResumeLayout(false);
            this.tabPageTodo.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTodo)).EndInit();
            this.panel2.ResumeLayout(false);
            this.tabPageWeather.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWeather)).EndInit();
            this.tabPageMotto.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMotto)).EndInit();
            this.tabPageGeneral.ResumeLayout(false);
            this.tableLayoutPanel7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGeneral)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion


		#region Event Area

		/// <summary>
		/// The text and picture header holders both wrap the same ObjHeader. cboBoxEvent decides
		/// which one the grid and preview show, and GetEventAttr writes fields from both.
		/// </summary>
		CustomerTxtHeader        customerTxtHeader;
		CustomerPicHeader        customerPicHeader;
		/// <summary>
		/// Event background; it is not in the event list, but GetEventAttr imports its picture and
		/// saves its fields.
		/// </summary>
		CustomerBackgrd          customereBackgrd;
		/// <summary>
		/// Fonts for the event list text and for its dates.
		/// </summary>
		CustomFont                customerText;
		CustomFont                customerTextDate;
		/// <summary>
		/// The add, menu and close buttons have no list entry; their images and sizes are carried
		/// through to GetEventAttr.
		/// </summary>
		CustomerAddBtn           customerAddIconEvent;
		CustomerMenuBtn          customerMenuBtnEvent;
		CustomerExitBtn          customerExitBtnEvent;

		private bool EventChanged = false;

		#endregion

		/// <summary>
		/// Builds the event holders from the skin's EventForm and selects the first entries. Both
		/// index assignments fire handlers that read these holders, so the holders must exist
		/// first.
		/// </summary>
		private void InitEventProperty(EventForm eventForm)
		{
			EventChanged = false;
			customerTxtHeader = new CustomerTxtHeader(this, "event", eventForm.ObjHeader);
			customerPicHeader = new CustomerPicHeader(this, "event", eventForm.ObjHeader);
			customereBackgrd = new CustomerBackgrd(this, eventForm.ObjBackground, "event");

			// The list and date fonts are each wrapped in a new CalendarForm.WeekDay before going
			// to CustomFont, while the weather fonts are passed directly.
			customerText = new CustomFont(this, new CalendarForm.WeekDay(eventForm.ObjEventList.Font), "eventText");
			customerTextDate = new CustomFont(this, new CalendarForm.WeekDay(eventForm.ObjEventDay.Font), "eventTextDate");

			customerAddIconEvent = new CustomerAddBtn(this, eventForm.ObjAddBtn, "event");
			customerMenuBtnEvent = new CustomerMenuBtn(this, eventForm.ObjMenuBtn, "event");
			customerExitBtnEvent = new CustomerExitBtn(this, eventForm.ObjCloseBtn, "event");

			// The combo is set to 1, the text header, before the list is set to 0, so the Header
			// entry shown first uses the text holder.
			cboBoxEvent.SelectedIndex = 1;
			lstBoxEvent.SelectedIndex = 0;
		}

		/// <summary>
		/// Header shows the text or picture header holder depending on the combo; Text and TextDate
		/// show their font holders. Each case first calls SetCboLocation for the event page.
		/// </summary>
		private void DisplayEventProperty(EventPropertyType type) 
		{
			switch (type)
			{
				case (EventPropertyType.Header):
					this.SetCboLocation(true, "event");
					if (this.cboBoxEvent.SelectedIndex == 1)
						this.propertyGridEvent.SelectedObject = this.customerTxtHeader.GetProperties();
					else
						this.propertyGridEvent.SelectedObject = this.customerPicHeader.GetProperties();
					break;
				case (EventPropertyType.Text):
					this.SetCboLocation(false, "event");
					this.propertyGridEvent.SelectedObject = this.customerText.GetProperties();
					break;
				case (EventPropertyType.TextDate):
					this.SetCboLocation(false, "event");
					this.propertyGridEvent.SelectedObject = this.customerTextDate.GetProperties();
					break;
			}
		}

		/// <summary>
		/// Casts the index straight to EventPropertyType; -1 matches no case in either method, so
		/// nothing changes.
		/// </summary>
		private void lstBoxEvent_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DisplayEventProperty((EventPropertyType)lstBoxEvent.SelectedIndex);
			DisplayEventSamples((EventPropertyType)lstBoxEvent.SelectedIndex);
		}

		/// <summary>
		/// Switching the header kind replaces the grid contents and redraws the header preview,
		/// whichever list entry is selected.
		/// </summary>
		private void cboBoxEvent_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.propertyGridEvent.SelectedObject = this.cboBoxEvent.SelectedIndex == 1 ? this.customerTxtHeader.GetProperties() : this.customerPicHeader.GetProperties();
			DisplayEventSamples(EventPropertyType.Header);
		}

		/// <summary>
		/// Header previews either the header font or the header picture; a picture name goes
		/// through DrawImgSamples' skin-folder rule.
		/// </summary>
		private void DisplayEventSamples(EventPropertyType type)
		{
			switch (type)
			{
				case (EventPropertyType.Header):
					if (this.cboBoxEvent.SelectedIndex == 1)
						DrawFontSamples(pictureBoxEvent, customerTxtHeader.Font, customerTxtHeader.Color, false);
					else
						DrawImgSamples(pictureBoxEvent, customerPicHeader.Picture);
					break;
				case (EventPropertyType.Text):
					DrawFontSamples(pictureBoxEvent, customerText.Font, customerText.Color, false);
					break;
				case (EventPropertyType.TextDate):
					DrawFontSamples(pictureBoxEvent, customerTextDate.Font, customerTextDate.Color, false);
					break;
			}	
		}

		/// <summary>
		/// Imports the background, add, menu and close pictures into the skin folder by the same
		/// rule as GetCalendarAttr, then copies holder values into a new EventForm.
		/// </summary>
		private EventForm GetEventAttr()
		{
			EventForm eventForm = null;

			// 背景图片
			try
			{
				if(this.customereBackgrd.BackgroundPicture != null && this.customereBackgrd.BackgroundPicture.Trim().Length != 0)
				{
					if(File.Exists(StrSkinPath + this.customereBackgrd.BackgroundPicture)==false)
					{
						if(this.customereBackgrd.BackgroundPicture != StrSkinPath + Path.GetFileName(this.customereBackgrd.BackgroundPicture))
							File.Copy(this.customereBackgrd.BackgroundPicture, StrSkinPath + Path.GetFileName(this.customereBackgrd.BackgroundPicture), true);
						this.customereBackgrd.BackgroundPicture =  Path.GetFileName(this.customereBackgrd.BackgroundPicture);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			//加号按钮
			try
			{
				// The add button's image is kept in its AddButton property rather than in Picture.
				if(this.customerAddIconEvent.AddButton != null && this.customerAddIconEvent.AddButton.Trim().Length != 0)
				{
					if(File.Exists(StrSkinPath + this.customerAddIconEvent.AddButton)==false)
					{
						if(this.customerAddIconEvent.AddButton != StrSkinPath + Path.GetFileName(this.customerAddIconEvent.AddButton))
							File.Copy(this.customerAddIconEvent.AddButton, StrSkinPath + Path.GetFileName(this.customerAddIconEvent.AddButton), true);
						this.customerAddIconEvent.AddButton =  Path.GetFileName(this.customerAddIconEvent.AddButton);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			//菜单按钮
			try
			{
				if(this.customerMenuBtnEvent.Picture != null && this.customerMenuBtnEvent.Picture.Trim().Length != 0)
				{
					if(File.Exists(StrSkinPath + this.customerMenuBtnEvent.Picture)==false)
					{
						if(this.customerMenuBtnEvent.Picture != StrSkinPath + Path.GetFileName(this.customerMenuBtnEvent.Picture))
							File.Copy(this.customerMenuBtnEvent.Picture, StrSkinPath + Path.GetFileName(this.customerMenuBtnEvent.Picture), true);
						this.customerMenuBtnEvent.Picture =  Path.GetFileName(this.customerMenuBtnEvent.Picture);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			//关闭按钮
			try
			{
				if(this.customerExitBtnEvent.Picture != null && this.customerExitBtnEvent.Picture.Trim().Length != 0)
				{
					if(File.Exists(StrSkinPath + this.customerExitBtnEvent.Picture)==false)
					{
						if(this.customerExitBtnEvent.Picture != StrSkinPath + Path.GetFileName(this.customerExitBtnEvent.Picture))
							File.Copy(this.customerExitBtnEvent.Picture, StrSkinPath + Path.GetFileName(this.customerExitBtnEvent.Picture), true);
						this.customerExitBtnEvent.Picture =  Path.GetFileName(this.customerExitBtnEvent.Picture);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}

			eventForm = new EventForm();

			// 抬头
			eventForm.ObjHeader.Bitmap = this.customerPicHeader.Picture;
			// The header offset always comes from the text header holder, whichever header kind
			// the combo shows; GetTodoAttr chooses by combo instead.
			eventForm.ObjHeader.Offset = (XmlPoint)this.customerTxtHeader.Location;
			eventForm.ObjHeader.Font.FontName = this.customerTxtHeader.Font.Name;
			eventForm.ObjHeader.Font.Size = (int)this.customerTxtHeader.Font.Size;
			eventForm.ObjHeader.Font.Style = (int)this.customerTxtHeader.Font.Style;
			eventForm.ObjHeader.Font.Color = "$" + ImageProcessing.WriteHexString(this.customerTxtHeader.Color.A, this.customerTxtHeader.Color.R, this.customerTxtHeader.Color.G, this.customerTxtHeader.Color.B);
			// The header text and picture name are both written, so the file keeps both header
			// kinds.
			eventForm.ObjHeader.Text = customerTxtHeader.Text;

			// 背景
			eventForm.ObjBackground.Bitmap = this.customereBackgrd.BackgroundPicture;
			eventForm.ObjBackground.Offset = (XmlPoint)this.customereBackgrd.Location;
			eventForm.ObjBackground.Width = this.customereBackgrd.Width;
			eventForm.ObjBackground.Height = this.customereBackgrd.Height;
			eventForm.ObjBackground.MarginLeft = this.customereBackgrd.LeftMargin;
			eventForm.ObjBackground.MarginTop = this.customereBackgrd.TopMargin;
			eventForm.ObjBackground.MarginRight = this.customereBackgrd.RightMargin;
			eventForm.ObjBackground.MarginBottom = this.customereBackgrd.BottomMargin;
			// Event backgrounds also carry TextMaxWidth from the holder.
			eventForm.ObjBackground.TextMaxWidth = this.customereBackgrd.TextMaxWidth;
			eventForm.ObjBackground.BottomPadding = this.customereBackgrd.BottomPadding;
			
			// 待办事件
			eventForm.ObjEventList.Font.FontName = this.customerText.Font.Name;
			eventForm.ObjEventList.Font.Size = (int)this.customerText.Font.Size;
			eventForm.ObjEventList.Font.Style = (int)this.customerText.Font.Style;
			eventForm.ObjEventList.Font.Color = "$" + ImageProcessing.WriteHexString(this.customerText.Color.A, this.customerText.Color.R, this.customerText.Color.G, this.customerText.Color.B);

			// 日期
			eventForm.ObjEventDay.Font.FontName = this.customerTextDate.Font.Name;
			eventForm.ObjEventDay.Font.Size = (int)this.customerTextDate.Font.Size;
			eventForm.ObjEventDay.Font.Style = (int)this.customerTextDate.Font.Style;
			eventForm.ObjEventDay.Font.Color = "$" + ImageProcessing.WriteHexString(this.customerTextDate.Color.A, this.customerTextDate.Color.R, this.customerTextDate.Color.G, this.customerTextDate.Color.B);

			eventForm.ObjAddBtn.Img = this.customerAddIconEvent.AddButton;
			eventForm.ObjAddBtn.Width = this.customerAddIconEvent.Width;
			eventForm.ObjAddBtn.Height = this.customerAddIconEvent.Height;

			eventForm.ObjMenuBtn.Width = this.customerMenuBtnEvent.Width;
			eventForm.ObjMenuBtn.Height = this.customerMenuBtnEvent.Height;
			eventForm.ObjMenuBtn.Img = this.customerMenuBtnEvent.Picture;

			eventForm.ObjCloseBtn.Width = this.customerExitBtnEvent.Width;
			eventForm.ObjCloseBtn.Height = this.customerExitBtnEvent.Height;
			eventForm.ObjCloseBtn.Img = this.customerExitBtnEvent.Picture;

			return eventForm;
		}

		/// <summary>
		/// Marks the event section dirty, which adds the Appointment refresh flag on OK or Apply.
		/// </summary>
		public void EventAttrChanged(EventPropertyType type)
		{
			DisplayEventSamples(type);
			EventChanged = true;
			btnApply.Enabled = true;
		}

		#region General form
		/// <summary>
		/// Side-bar dirty flag and holders; they are only built for skins whose general section has
		/// SideBar set.
		/// </summary>
		private bool GeneralChanged = false;
		CustomGeneralBackgrd       customGeneralBackgrd;
		CustomAutoHideSideBar      customAutoHideSideBar;
		
		/// <summary>
		/// Builds the background and auto-hide holders and selects Background, which shows its grid
		/// and an opacity-scaled preview.
		/// </summary>
		private void InitGeneralProperty(GeneralForm generalForm)
		{
			GeneralChanged = false;
			customGeneralBackgrd = new CustomGeneralBackgrd(this, generalForm.ObjBackground, "general");
			// The auto-hide holder receives the plain bool from the skin.
			customAutoHideSideBar = new CustomAutoHideSideBar(this, generalForm.AutoHide);

			listBoxGeneral.SelectedIndex = 0;
		}

		private void DisplayGeneralProperty(GeneralPropertyType type)
		{
			switch (type)
			{
				case (GeneralPropertyType.Background):
					propertyGridGeneral.SelectedObject = customGeneralBackgrd.GetProperties();
					break;
				case (GeneralPropertyType.AutoHide):
					propertyGridGeneral.SelectedObject = customAutoHideSideBar.GetProperties();
					break;
			}
		}
		
		/// <summary>
		/// Only the background has a preview: the picture drawn at its Opacity percentage. AutoHide
		/// and -1 return early and leave the box as it was.
		/// </summary>
		private void DisplayGeneralSamples(GeneralPropertyType type)
		{
			if(type != GeneralPropertyType.Background)
			{
				return;
			}

			DrawImgSamples(pictureBoxGeneral, customGeneralBackgrd.BackgroundPicture, customGeneralBackgrd.Opacity);
		}

		/// <summary>
		/// Casts the index straight to GeneralPropertyType; -1 matches neither grid case and is
		/// skipped by the preview.
		/// </summary>
		private void listBoxGeneral_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DisplayGeneralProperty((GeneralPropertyType)listBoxGeneral.SelectedIndex);
			DisplayGeneralSamples((GeneralPropertyType)listBoxGeneral.SelectedIndex);
		}

		/// <summary>
		/// An auto-hide edit also comes here; DisplayGeneralSamples then does nothing, but the flag
		/// and Apply still change.
		/// </summary>
		public void GeneralAttrChanged(GeneralPropertyType type)
		{
			DisplayGeneralSamples(type);
			GeneralChanged = true;
			btnApply.Enabled = true;
		}

		/// <summary>
		/// Imports the side-bar background picture, then builds a new GeneralForm from the holders.
		/// Lines, Width and SideBar have no editor here and are copied from the loaded skin;
		/// otherwise the new GeneralForm would hold its defaults for them.
		/// </summary>
		private GeneralForm GetGeneralAttr()
		{
			GeneralForm generalForm = null;

			// 背景图片
			try
			{
				if(this.customGeneralBackgrd.BackgroundPicture != null && this.customGeneralBackgrd.BackgroundPicture.Trim().Length != 0)
				{
					if(File.Exists(StrSkinPath + this.customGeneralBackgrd.BackgroundPicture)==false)
					{
						if(this.customGeneralBackgrd.BackgroundPicture != StrSkinPath + Path.GetFileName(this.customGeneralBackgrd.BackgroundPicture))
							File.Copy(this.customGeneralBackgrd.BackgroundPicture, StrSkinPath + Path.GetFileName(this.customGeneralBackgrd.BackgroundPicture), true);
						this.customGeneralBackgrd.BackgroundPicture =  Path.GetFileName(this.customGeneralBackgrd.BackgroundPicture);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}


			generalForm = new GeneralForm();
			generalForm.ObjBackground.Bitmap = this.customGeneralBackgrd.BackgroundPicture;
			// Opacity is already clamped to 0..100 by its holder's setter.
			generalForm.ObjBackground.Opacity = this.customGeneralBackgrd.Opacity;
			
			generalForm.AutoHide = this.customAutoHideSideBar.AutoHide;

			generalForm.Lines = this.objSkin.ObjGeneralForm.Lines;
			generalForm.Width = this.objSkin.ObjGeneralForm.Width;
			generalForm.SideBar = this.objSkin.ObjGeneralForm.SideBar;

			// The colour is saved in the same "$" hex form used for fonts.
			generalForm.ObjBackground.BackgroundColor = "$" + ImageProcessing.WriteHexString(this.customGeneralBackgrd.BackgroundColor.A, this.customGeneralBackgrd.BackgroundColor.R, this.customGeneralBackgrd.BackgroundColor.G, this.customGeneralBackgrd.BackgroundColor.B);
			return generalForm;
		}
		#endregion

		#region MottoForm
		/// <summary>
		/// Motto dirty flag and its single holder.
		/// </summary>
		private bool MottoChanged = false;
		CustomerMotto customerMotto;

		/// <summary>
		/// Wraps the whole MottoForm in one holder and selects its single list entry, which fills
		/// the grid and the preview.
		/// </summary>
		private void InitMottoProperty(MottoForm mottoForm)
		{
			MottoChanged = false;
			customerMotto = new CustomerMotto(this, mottoForm);
			listBoxMotto.SelectedIndex = 0;
		}

		private void listBoxMotto_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DisplayMottoProperty((MottoPropertyType)listBoxMotto.SelectedIndex);
			DisplayMottoSamples((MottoPropertyType)listBoxMotto.SelectedIndex);
		}

		private void DisplayMottoProperty(MottoPropertyType type)
		{
			switch (type)
			{
				case (MottoPropertyType.Basic):
					this.propertyGridMotto.SelectedObject = this.customerMotto.GetProperties();
					break;
			}
		}

		/// <summary>
		/// The motto preview uses the shadow flag, like the calendar day.
		/// </summary>
		private void DisplayMottoSamples(MottoPropertyType type)
		{
			switch (type)
			{
				case (MottoPropertyType.Basic):
					DrawFontSamples(this.pictureBoxMotto, this.customerMotto.Font, customerMotto.Color, customerMotto.Shadow);
					break;
			}
		}

		/// <summary>
		/// Marks the motto section dirty, which adds the Motto refresh flag on OK or Apply.
		/// </summary>
		public void MottoAttrChanged(MottoPropertyType type)
		{
			this.DisplayMottoSamples(type);
			this.MottoChanged = true;
			this.btnApply.Enabled = true;
		}

		/// <summary>
		/// Builds a new MottoForm with a fresh CFont from the motto holder. The motto has no
		/// picture, so nothing is copied into the skin folder. Unlike the other Get methods it is
		/// public.
		/// </summary>
		public MottoForm GetMottoAttr()
		{
			MottoForm motto = new MottoForm();
			motto.Width = customerMotto.Width;
			motto.Height = customerMotto.Height;
			motto.Font = new CFont();
			motto.Font.FontName = customerMotto.Font.Name;
			motto.Font.Style = (int)customerMotto.Font.Style;
			// Size is truncated: 12.75 becomes 12.
			motto.Font.Size = (int)customerMotto.Font.Size;
			motto.Font.Shadow = customerMotto.Shadow;
			motto.Font.Color = "$" + ImageProcessing.WriteHexString(customerMotto.Color.A, customerMotto.Color.R, customerMotto.Color.G, customerMotto.Color.B);

			return motto;
		}
		#endregion Motto


		#region Todo Area

		CustomerTxtHeader        customerTxtHeaderTodo;
		CustomerPicHeader        customerPicHeaderTodo;
		CustomerBackgrd          customereBackgrdTodo;
		CustomFont                customerTextTodo;
		CustomFont                customerTextDateTodo;
		/// <summary>
		/// The two arrow holders have no list entry; GetTodoAttr imports their images and writes
		/// their values back.
		/// </summary>
		CustomerPreBtnT          customerPreBtnt;
		CustomerNxtBtnT          customerNxtBtnt;
		CustomerAddBtn           customerAddIconTodo;
		CustomerMenuBtn          customerMenuBtnTodo;
		CustomerExitBtn          customerExitBtnTodo;

		private bool TodoChanged = false;

		#endregion

		private void InitTodoProperty(TodoForm todoForm)
		{
			TodoChanged = false;
			customerTxtHeaderTodo = new CustomerTxtHeader(this, "todo", todoForm.ObjHeader);
			customerPicHeaderTodo = new CustomerPicHeader(this, "todo", todoForm.ObjHeader);
			customereBackgrdTodo = new CustomerBackgrd(this, todoForm.ObjBackground, "todo");

			customerTextTodo = new CustomFont(this, new CalendarForm.WeekDay(todoForm.ObjEventList.Font), "todoText");
			customerTextDateTodo = new CustomFont(this, new CalendarForm.WeekDay(todoForm.ObjEventDay.Font), "todoTextDate");

			// These two holder constructors take no style string.
			customerPreBtnt = new CustomerPreBtnT(this, todoForm.ObjPreBtn);
			customerNxtBtnt = new CustomerNxtBtnT(this, todoForm.ObjNxtBtn);
			customerAddIconTodo = new CustomerAddBtn(this, todoForm.ObjAddBtn, "todo");
			customerMenuBtnTodo = new CustomerMenuBtn(this, todoForm.ObjMenuBtn, "todo");
			customerExitBtnTodo = new CustomerExitBtn(this, todoForm.ObjCloseBtn, "todo");

			cboBoxTodo.SelectedIndex = 1;
			lstBoxTodo.SelectedIndex = 0;
		}

		private void DisplayTodoProperty(TodoPropertyType type) 
		{
			switch (type)
			{
				case (TodoPropertyType.Header):
					this.SetCboLocation(true, "todo");
					if (this.cboBoxTodo.SelectedIndex == 1)
						this.propertyGridTodo.SelectedObject = this.customerTxtHeaderTodo.GetProperties();
					else
						this.propertyGridTodo.SelectedObject = this.customerPicHeaderTodo.GetProperties();
					break;
				case (TodoPropertyType.Text):
					this.SetCboLocation(false, "todo");
					this.propertyGridTodo.SelectedObject = this.customerTextTodo.GetProperties();
					break;
				case (TodoPropertyType.TextDate):
					this.SetCboLocation(false, "todo");
					this.propertyGridTodo.SelectedObject = this.customerTextDateTodo.GetProperties();
					break;
			}
		}

		/// <summary>
		/// Casts the index directly; -1 matches no case and changes nothing.
		/// </summary>
		private void lstBoxTodo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DisplayTodoProperty((TodoPropertyType)lstBoxTodo.SelectedIndex);
			DisplayTodoSamples((TodoPropertyType)lstBoxTodo.SelectedIndex);
		}

		/// <summary>
		/// Switching the header kind swaps the grid contents and redraws the header preview.
		/// </summary>
		private void cboBoxTodo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.propertyGridTodo.SelectedObject = this.cboBoxTodo.SelectedIndex == 1 ? this.customerTxtHeaderTodo.GetProperties() : this.customerPicHeaderTodo.GetProperties();
			DisplayTodoSamples(TodoPropertyType.Header);
		}

		/// <summary>
		/// Header previews the header font or picture depending on the combo; the text entries draw
		/// font samples without shadow.
		/// </summary>
		private void DisplayTodoSamples(TodoPropertyType type)
		{
			switch (type)
			{
				case (TodoPropertyType.Header):
					if (this.cboBoxTodo.SelectedIndex == 1)
						DrawFontSamples(pictureBoxTodo, customerTxtHeaderTodo.Font, customerTxtHeaderTodo.Color, false);
					else
						DrawImgSamples(pictureBoxTodo, customerPicHeaderTodo.Picture);
					break;
				case (TodoPropertyType.Text):
					DrawFontSamples(pictureBoxTodo, customerTextTodo.Font, customerTextTodo.Color, false);
					break;
				case (TodoPropertyType.TextDate):
					DrawFontSamples(pictureBoxTodo, customerTextDateTodo.Font, customerTextDateTodo.Color, false);
					break;
			}	
		}

		private TodoForm GetTodoAttr()
		{
			TodoForm todoForm = null;

			// 背景图片
			try
			{
				if(this.customereBackgrdTodo.BackgroundPicture != null && this.customereBackgrdTodo.BackgroundPicture.Trim().Length != 0)
				{
					if(File.Exists(StrSkinPath + this.customereBackgrdTodo.BackgroundPicture)==false)
					{
						if(this.customereBackgrdTodo.BackgroundPicture != StrSkinPath + Path.GetFileName(this.customereBackgrdTodo.BackgroundPicture))
							File.Copy(this.customereBackgrdTodo.BackgroundPicture, StrSkinPath + Path.GetFileName(this.customereBackgrdTodo.BackgroundPicture), true);
						this.customereBackgrdTodo.BackgroundPicture =  Path.GetFileName(this.customereBackgrdTodo.BackgroundPicture);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}

			// 增加按钮，下箭头图标等
			try
			{
				// Here the test is File.Exists on the stored value itself. An absolute path to an
				// existing file is copied in and reduced to its name, while a bare name is looked
				// up relative to the process's current directory rather than the skin folder.
				if(this.customerNxtBtnt.Enabled != null && this.customerNxtBtnt.Enabled.Trim().Length != 0 && File.Exists(this.customerNxtBtnt.Enabled))
				{
					if(this.customerNxtBtnt.Enabled != StrSkinPath + Path.GetFileName(this.customerNxtBtnt.Enabled))
						File.Copy(this.customerNxtBtnt.Enabled, StrSkinPath + Path.GetFileName(this.customerNxtBtnt.Enabled), true);
					this.customerNxtBtnt.Enabled =  Path.GetFileName(this.customerNxtBtnt.Enabled);
				}
				// The disabled image is handled separately, so one of the pair can be imported
				// while the other is not.
				if(this.customerNxtBtnt.Disabled != null && this.customerNxtBtnt.Disabled.Trim().Length != 0 && File.Exists(this.customerNxtBtnt.Disabled))
				{
					if(this.customerNxtBtnt.Disabled != StrSkinPath + Path.GetFileName(this.customerNxtBtnt.Disabled))
						File.Copy(this.customerNxtBtnt.Disabled, StrSkinPath + Path.GetFileName(this.customerNxtBtnt.Disabled), true);
					this.customerNxtBtnt.Disabled =  Path.GetFileName(this.customerNxtBtnt.Disabled);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			
			try
			{
				if(this.customerPreBtnt.Enabled != null && this.customerPreBtnt.Enabled.Trim().Length != 0 && File.Exists(this.customerPreBtnt.Enabled))
				{
					if(this.customerPreBtnt.Enabled != StrSkinPath + Path.GetFileName(this.customerPreBtnt.Enabled))
						File.Copy(this.customerPreBtnt.Enabled, StrSkinPath + Path.GetFileName(this.customerPreBtnt.Enabled), true);
					this.customerPreBtnt.Enabled =  Path.GetFileName(this.customerPreBtnt.Enabled);
				}
				if(this.customerPreBtnt.Disabled != null && this.customerPreBtnt.Disabled.Trim().Length != 0 && File.Exists(this.customerPreBtnt.Disabled))
				{
					if(this.customerPreBtnt.Disabled != StrSkinPath + Path.GetFileName(this.customerPreBtnt.Disabled))
						File.Copy(this.customerPreBtnt.Disabled, StrSkinPath + Path.GetFileName(this.customerPreBtnt.Disabled), true);
					this.customerPreBtnt.Disabled =  Path.GetFileName(this.customerPreBtnt.Disabled);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}

			// 加号按钮
			try
			{
				// The add button uses the same direct File.Exists rule as the arrows.
				if(this.customerAddIconTodo.AddButton != null && this.customerAddIconTodo.AddButton.Trim().Length != 0 && File.Exists(this.customerAddIconTodo.AddButton))
				{
					if(this.customerAddIconTodo.AddButton != StrSkinPath + Path.GetFileName(this.customerAddIconTodo.AddButton))
						File.Copy(this.customerAddIconTodo.AddButton, StrSkinPath + Path.GetFileName(this.customerAddIconTodo.AddButton), true);
					this.customerAddIconTodo.AddButton =  Path.GetFileName(this.customerAddIconTodo.AddButton);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			try
			{
				if(this.customerMenuBtnTodo.Picture != null && this.customerMenuBtnTodo.Picture.Trim().Length != 0)
				{
					if(File.Exists(StrSkinPath + this.customerMenuBtnTodo.Picture)==false)
					{
						if(this.customerMenuBtnTodo.Picture != StrSkinPath + Path.GetFileName(this.customerMenuBtnTodo.Picture))
							File.Copy(this.customerMenuBtnTodo.Picture, StrSkinPath + Path.GetFileName(this.customerMenuBtnTodo.Picture), true);
						this.customerMenuBtnTodo.Picture =  Path.GetFileName(this.customerMenuBtnTodo.Picture);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			//关闭按钮
			try
			{
				if(this.customerExitBtnTodo.Picture != null && this.customerExitBtnTodo.Picture.Trim().Length != 0)
				{
					if(File.Exists(StrSkinPath + this.customerExitBtnTodo.Picture)==false)
					{
						if(this.customerExitBtnTodo.Picture != StrSkinPath + Path.GetFileName(this.customerExitBtnTodo.Picture))
							File.Copy(this.customerExitBtnTodo.Picture, StrSkinPath + Path.GetFileName(this.customerExitBtnTodo.Picture), true);
						this.customerExitBtnTodo.Picture =  Path.GetFileName(this.customerExitBtnTodo.Picture);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}

			// 文本或者图片抬头
			todoForm = new TodoForm();
			// The picture name is saved even when the text header is selected, so both header
			// kinds are kept in the file.
			todoForm.ObjHeader.Bitmap = this.customerPicHeaderTodo.Picture;
            
			// The offset comes from whichever header kind the combo shows: index 0, the picture,
			// uses the picture holder's location, and anything else uses the text holder's.
			if (this.cboBoxTodo.SelectedIndex == 0)
				todoForm.ObjHeader.Offset = (XmlPoint)this.customerPicHeaderTodo.Location;
			else
				todoForm.ObjHeader.Offset = (XmlPoint)this.customerTxtHeaderTodo.Location;

			todoForm.ObjHeader.Font.FontName = this.customerTxtHeaderTodo.Font.Name;
			todoForm.ObjHeader.Font.Size = (int)this.customerTxtHeaderTodo.Font.Size;
			todoForm.ObjHeader.Font.Style = (int)this.customerTxtHeaderTodo.Font.Style;
			todoForm.ObjHeader.Font.Color = "$" + ImageProcessing.WriteHexString(this.customerTxtHeaderTodo.Color.A, this.customerTxtHeaderTodo.Color.R, this.customerTxtHeaderTodo.Color.G, this.customerTxtHeaderTodo.Color.B);
			todoForm.ObjHeader.Text = customerTxtHeaderTodo.Text;

			// 背景
			todoForm.ObjBackground.Bitmap = this.customereBackgrdTodo.BackgroundPicture;
			todoForm.ObjBackground.Offset = (XmlPoint)this.customereBackgrdTodo.Location;
			todoForm.ObjBackground.Width = this.customereBackgrdTodo.Width;
			todoForm.ObjBackground.Height = this.customereBackgrdTodo.Height;
			todoForm.ObjBackground.MarginLeft = this.customereBackgrdTodo.LeftMargin;
			todoForm.ObjBackground.MarginTop = this.customereBackgrdTodo.TopMargin;
			todoForm.ObjBackground.MarginRight = this.customereBackgrdTodo.RightMargin;
			todoForm.ObjBackground.MarginBottom = this.customereBackgrdTodo.BottomMargin;
			todoForm.ObjBackground.TextMaxWidth = this.customereBackgrdTodo.TextMaxWidth;
			todoForm.ObjBackground.BottomPadding = this.customereBackgrdTodo.BottomPadding;

			
			// 待办事件
			todoForm.ObjEventList.Font.FontName = this.customerTextTodo.Font.Name;
			todoForm.ObjEventList.Font.Size = (int)this.customerTextTodo.Font.Size;
			todoForm.ObjEventList.Font.Style = (int)this.customerTextTodo.Font.Style;
			todoForm.ObjEventList.Font.Color = "$" + ImageProcessing.WriteHexString(this.customerTextTodo.Color.A, this.customerTextTodo.Color.R, this.customerTextTodo.Color.G, this.customerTextTodo.Color.B);

			// 日期
			todoForm.ObjEventDay.Font.FontName = this.customerTextDateTodo.Font.Name;
			todoForm.ObjEventDay.Font.Size = (int)this.customerTextDateTodo.Font.Size;
			todoForm.ObjEventDay.Font.Style = (int)this.customerTextDateTodo.Font.Style;
			todoForm.ObjEventDay.Font.Color = "$" + ImageProcessing.WriteHexString(this.customerTextDateTodo.Color.A, this.customerTextDateTodo.Color.R, this.customerTextDateTodo.Color.G, this.customerTextDateTodo.Color.B);

			// 增加按钮，下箭头图标等
			todoForm.ObjPreBtn.Img = this.customerPreBtnt.Enabled;
			todoForm.ObjPreBtn.ImgD = this.customerPreBtnt.Disabled;
			todoForm.ObjPreBtn.Width = this.customerPreBtnt.Width;
			todoForm.ObjPreBtn.Height = this.customerPreBtnt.Height;

			todoForm.ObjNxtBtn.Img = this.customerNxtBtnt.Enabled;
			todoForm.ObjNxtBtn.ImgD = this.customerNxtBtnt.Disabled;
			todoForm.ObjNxtBtn.Width = this.customerNxtBtnt.Width;
			todoForm.ObjNxtBtn.Height = this.customerNxtBtnt.Height;

			todoForm.ObjAddBtn.Img = this.customerAddIconTodo.AddButton;
			todoForm.ObjAddBtn.Width = this.customerAddIconTodo.Width;
			todoForm.ObjAddBtn.Height = this.customerAddIconTodo.Height;

			todoForm.ObjMenuBtn.Width = this.customerMenuBtnTodo.Width;
			todoForm.ObjMenuBtn.Height = this.customerMenuBtnTodo.Height;
			todoForm.ObjMenuBtn.Img = this.customerMenuBtnTodo.Picture;

			todoForm.ObjCloseBtn.Width = this.customerExitBtnTodo.Width;
			todoForm.ObjCloseBtn.Height = this.customerExitBtnTodo.Height;
			todoForm.ObjCloseBtn.Img = this.customerExitBtnTodo.Picture;

			return todoForm;
		}

		public void TodoAttrChanged(TodoPropertyType type)
		{
			this.DisplayTodoSamples(type);
			this.TodoChanged = true;
			this.btnApply.Enabled = true;
		}

		#region Weather Area

		/// <summary>
		/// Weather background and button holders are saved but not listed; the four fonts are
		/// listed.
		/// </summary>
		CustomerBackgrd         customerwBackgrd;
		CustomFont              temperatureFont;
		CustomFont              weekdayFont;
		CustomFont              cityNameFont;
		CustomFont              todayTemperatureFont;
		/// <summary>
		/// The vertical space and today-size holders have no list entry and are only carried
		/// through to GetWeatherAttr.
		/// </summary>
		CustomerSpace           verticalSpace;
		CustomerSize            todaySize;
		CustomerMenuBtn         customerMenuBtnWether;
		CustomerExitBtn         customerExitBtnWether;

        private bool WeatherChanged = false;

		#endregion

		/// <summary>
		/// Builds the weather holders from the skin's WeatherForm and selects the first entry,
		/// today's temperature.
		/// </summary>
		private void InitWeatherProperty(WeatherForm weatherForm)
		{
			WeatherChanged = false;
			customerwBackgrd = new CustomerBackgrd(this, weatherForm.ObjBackground, "weather");
			temperatureFont = new CustomFont(this, weatherForm.Temperature, "temperature");
			todayTemperatureFont = new CustomFont(this, weatherForm.TodayTemperature, "todayTemperature");
			cityNameFont = new CustomFont(this, weatherForm.CityName, "cityName");
			weekdayFont = new CustomFont(this, weatherForm.WeekdayName, "weekday");
			verticalSpace = new CustomerSpace(this, weatherForm.VerticalSpace);
			todaySize = new CustomerSize(this, weatherForm.TodayWeatherSize);

			customerMenuBtnWether = new CustomerMenuBtn(this, weatherForm.ObjMenuBtn, "weather");
			customerExitBtnWether = new CustomerExitBtn(this, weatherForm.ObjCloseBtn, "weather");

			listBoxWeather.SelectedIndex = 0;
		}

		/// <summary>
		/// Maps each of the four weather entries to its font holder; -1 leaves the grid unchanged.
		/// </summary>
		private void DisplayWeatherProperty(WeatherPropertyType type)
		{
			switch (type)
			{
				case (WeatherPropertyType.TodayTemperature):
					this.propertyGridWeather.SelectedObject = this.todayTemperatureFont.GetProperties();
					break;
				case (WeatherPropertyType.Temperature):
					this.propertyGridWeather.SelectedObject = this.temperatureFont.GetProperties();
					break;
				case (WeatherPropertyType.CityName):
					this.propertyGridWeather.SelectedObject = this.cityNameFont.GetProperties();
					break;
				case (WeatherPropertyType.WeekdayName):
					this.propertyGridWeather.SelectedObject = this.weekdayFont.GetProperties();
					break;
			}
		}

		/// <summary>
		/// There are no previews for the background, spacing or size; each list entry draws its
		/// font without shadow.
		/// </summary>
		private void DisplayWeatherSamples(WeatherPropertyType type)
		{
			switch (type)
			{
				case (WeatherPropertyType.Temperature):
					DrawFontSamples(this.pictureBoxWeather, this.temperatureFont.Font, this.temperatureFont.Color, false);
					break;
				case (WeatherPropertyType.TodayTemperature):
					DrawFontSamples(this.pictureBoxWeather, this.todayTemperatureFont.Font, this.todayTemperatureFont.Color, false);
					break;
				case (WeatherPropertyType.WeekdayName):
					DrawFontSamples(this.pictureBoxWeather, this.weekdayFont.Font, this.weekdayFont.Color, false);
					break;
				case (WeatherPropertyType.CityName):
					DrawFontSamples(this.pictureBoxWeather, this.cityNameFont.Font, this.cityNameFont.Color, false);
					break;
			}	
		}

		private void listBoxWeather_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DisplayWeatherProperty((WeatherPropertyType)listBoxWeather.SelectedIndex);
			DisplayWeatherSamples((WeatherPropertyType)listBoxWeather.SelectedIndex);
		}

		/// <summary>
		/// Marks the weather section dirty, which adds the Weahter refresh flag on OK or Apply.
		/// </summary>
		public void WeatherAttrChanged(WeatherPropertyType type)
		{
			this.DisplayWeatherSamples(type);
			this.WeatherChanged = true;
			this.btnApply.Enabled = true;
		}

		/// <summary>
		/// Imports the background, menu and close pictures by the skin-folder rule, then fills a
		/// new WeatherForm. Fonts are turned back into skin fonts through CustomFont.GetCFont
		/// instead of field by field.
		/// </summary>
		private WeatherForm GetWeatherAttr()
		{
			WeatherForm weatherForm = null;

			// 背景图片
			try
			{
				if(this.customerwBackgrd.BackgroundPicture != null && this.customerwBackgrd.BackgroundPicture.Trim().Length != 0)
				{
					if(File.Exists(StrSkinPath + this.customerwBackgrd.BackgroundPicture)==false)
					{
						if(this.customerwBackgrd.BackgroundPicture != StrSkinPath + Path.GetFileName(this.customerwBackgrd.BackgroundPicture))
							File.Copy(this.customerwBackgrd.BackgroundPicture, StrSkinPath + Path.GetFileName(this.customerwBackgrd.BackgroundPicture), true);
						this.customerwBackgrd.BackgroundPicture =  Path.GetFileName(this.customerwBackgrd.BackgroundPicture);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			// 菜单按钮图标
			try
			{
				if(this.customerMenuBtnWether.Picture != null && this.customerMenuBtnWether.Picture.Trim().Length != 0)
				{
					if(File.Exists(StrSkinPath + this.customerMenuBtnWether.Picture)==false)
					{
						if(this.customerMenuBtnWether.Picture != StrSkinPath + Path.GetFileName(this.customerMenuBtnWether.Picture))
							File.Copy(this.customerMenuBtnWether.Picture, StrSkinPath + Path.GetFileName(this.customerMenuBtnWether.Picture), true);
						this.customerMenuBtnWether.Picture =  Path.GetFileName(this.customerMenuBtnWether.Picture);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			//关闭按钮图标
			try
			{
				if(this.customerExitBtnWether.Picture != null && this.customerExitBtnWether.Picture.Trim().Length != 0)
				{
					if(File.Exists(StrSkinPath + this.customerExitBtnWether.Picture)==false)
					{
						if(this.customerExitBtnWether.Picture != StrSkinPath + Path.GetFileName(this.customerExitBtnWether.Picture))
							File.Copy(this.customerExitBtnWether.Picture, StrSkinPath + Path.GetFileName(this.customerExitBtnWether.Picture), true);
						this.customerExitBtnWether.Picture =  Path.GetFileName(this.customerExitBtnWether.Picture);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}

			weatherForm = new WeatherForm();

			//背景
			weatherForm.ObjBackground.Bitmap = this.customerwBackgrd.BackgroundPicture;
			weatherForm.ObjBackground.TextMaxWidth = this.customerwBackgrd.TextMaxWidth;
			weatherForm.ObjBackground.Width = this.customerwBackgrd.Width;
			weatherForm.ObjBackground.Height = this.customerwBackgrd.Height;
			weatherForm.ObjBackground.Offset = (XmlPoint)this.customerwBackgrd.Location;
			weatherForm.ObjBackground.MarginBottom = this.customerwBackgrd.BottomMargin;
			weatherForm.ObjBackground.MarginLeft = this.customerwBackgrd.LeftMargin;
			weatherForm.ObjBackground.MarginRight = this.customerwBackgrd.RightMargin;
			weatherForm.ObjBackground.MarginTop = this.customerwBackgrd.TopMargin;
			weatherForm.ObjBackground.BottomPadding = this.customerwBackgrd.BottomPadding;

			// Vertical space and today's icon size come from their own holders.
			weatherForm.VerticalSpace = this.verticalSpace.Value;
			weatherForm.Temperature = CustomFont.GetCFont(this.temperatureFont);
			weatherForm.TodayTemperature = CustomFont.GetCFont(this.todayTemperatureFont);
			weatherForm.WeekdayName = CustomFont.GetCFont(this.weekdayFont);
			weatherForm.CityName = CustomFont.GetCFont(this.cityNameFont);
			weatherForm.TodayWeatherSize = this.todaySize.IconSize;
		
			weatherForm.ObjMenuBtn.Width = this.customerMenuBtnWether.Width;
			weatherForm.ObjMenuBtn.Height = this.customerMenuBtnWether.Height;
			weatherForm.ObjMenuBtn.Img = this.customerMenuBtnWether.Picture;

			weatherForm.ObjCloseBtn.Width = this.customerExitBtnWether.Width;
			weatherForm.ObjCloseBtn.Height = this.customerExitBtnWether.Height;
			weatherForm.ObjCloseBtn.Img = this.customerExitBtnWether.Picture;

			return weatherForm;
		}

		/// <summary>
		/// Closes without saving, so edits stay only in the holders. The button is also the form's
		/// CancelButton, so pressing Escape leads here too.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			RefreshType refreshType = RefreshType.Skin;

			SingleRowForm singleRowForm = null;
			CalendarForm calendarForm = null;
			EventForm eventForm = null;
			TodoForm todoForm = null;
			WeatherForm weatherForm = null;
			MottoForm mottoForm = null;
			GeneralForm generalForm = null;

			try
			{
				if (this.SingleRowCalendarChanged)
				{
					singleRowForm = this.GetSingleRowCalendarAttr();
					refreshType |= RefreshType.Calendar;
				}

				// 日历
				if (CalendarChanged)
				{
					calendarForm = this.GetCalendarAttr();
					refreshType |= RefreshType.Calendar;
				}

				// 约会
				if (EventChanged)
				{	
					eventForm = this.GetEventAttr();
					refreshType |= RefreshType.Appointment;
				}
				if (this.WeatherChanged)
				{	
					weatherForm = this.GetWeatherAttr();
					refreshType |= RefreshType.Weahter;
				}
				if (this.TodoChanged)
				{	
					todoForm = this.GetTodoAttr();
					refreshType |= RefreshType.Task;
				}
				if (this.MottoChanged)
				{	
					mottoForm = this.GetMottoAttr();
					refreshType |= RefreshType.Motto;
				}
				if (this.GeneralChanged)
				{	
					generalForm = this.GetGeneralAttr();
					refreshType |= RefreshType.Calendar;
				}

				// 保存
				objSkin.StoreSkinSettings(singleRowForm, calendarForm, eventForm, weatherForm, todoForm, mottoForm, generalForm);

				// The running skin is reloaded only when the edited file is the one the
				// application uses. The exact, case-sensitive string comparison means the same
				// file written another way does not match.
				if(objSetting.AppSkinFilename == StrSkinPath + "skin.xml")
				{
					DesktopiCalendar.Kernel.Skin.ReloadSkin();
				}
			}
			catch (Exception ex)
			{
				SysLog.AddLog("Store setting(OK): " + ex.Message);
				MessageBox.Show(ex.Message
					, DesktopiCalendar.Kernel.Languages.FmtResString("StringError")
					, MessageBoxButtons.OK
					, MessageBoxIcon.Error);
				return ;
			}

			// Running windows are told to redraw only when the static field refers to this editor.
			if (staticForm == this)
				XEventHandler.ShouldRefresh(refreshType);

			// 退出
			this.Close();
		}

		/// <summary>
		/// Follows the same save path as OK but keeps the form open and disables Apply until the
		/// next edit. The dirty flags are not cleared, so a later Apply or OK gathers those
		/// sections again.
		/// </summary>
		private void btnApply_Click(object sender, System.EventArgs e)
		{
			RefreshType refreshType = RefreshType.Skin;

			SingleRowForm singleRowForm = null;
			CalendarForm calendarForm = null;
			EventForm eventForm = null;
			TodoForm todoForm = null;
			WeatherForm weatherForm = null;
			MottoForm mottoForm = null;
			GeneralForm generalForm = null;

			try
			{
				if (this.SingleRowCalendarChanged)
				{
					singleRowForm = this.GetSingleRowCalendarAttr();
					refreshType |= RefreshType.Calendar;
				}

				// 日历
				if (CalendarChanged)
				{
					calendarForm = this.GetCalendarAttr();
					refreshType |= RefreshType.Calendar;
				}

				// 约会
				if (EventChanged)
				{	
					eventForm = this.GetEventAttr();
					refreshType |= RefreshType.Appointment;
				}
				if (this.WeatherChanged)
				{	
					weatherForm = this.GetWeatherAttr();
					refreshType |= RefreshType.Weahter;
				}
				if (this.TodoChanged)
				{	
					todoForm = this.GetTodoAttr();
					refreshType |= RefreshType.Task;
				}
				if (this.MottoChanged)
				{	
					mottoForm = this.GetMottoAttr();
					refreshType |= RefreshType.Motto;
				}
				if (this.GeneralChanged)
				{	
					generalForm = this.GetGeneralAttr();
					refreshType |= RefreshType.Calendar;
				}

				// 保存
				objSkin.StoreSkinSettings(singleRowForm, calendarForm, eventForm, weatherForm, todoForm, mottoForm, generalForm);

				if(objSetting.AppSkinFilename == StrSkinPath + "skin.xml")
				{
					DesktopiCalendar.Kernel.Skin.ReloadSkin();
				}
			}
			catch (Exception ex)
			{
				SysLog.AddLog("Store setting(Apply): " + ex.Message);
				MessageBox.Show(ex.Message
					, DesktopiCalendar.Kernel.Languages.FmtResString("StringError")
					, MessageBoxButtons.OK
					, MessageBoxIcon.Error);
				return ;
			}

			if (staticForm == this)
				XEventHandler.ShouldRefresh(refreshType);

			btnApply.Enabled = false;
		}

		/// <summary>
		/// Resets the edited skin file to defaults through Skin.SetDefaultSkin and keeps the
		/// returned Skin as objSkin. It reloads the running skin when this is the active file, then
		/// always broadcasts a refresh for skin, calendar, appointment, weather and task. Running
		/// the Load handler again rebuilds every holder from the new skin and clears all dirty
		/// flags, and Redraw then refreshes the grids and previews.
		/// </summary>
		private void buttonDefault_Click(object sender, System.EventArgs e)
		{
			objSkin = DesktopiCalendar.Kernel.Skin.SetDefaultSkin(this.StrSkinPath + "skin.xml");
			if(objSetting.AppSkinFilename == StrSkinPath + "skin.xml")
			{
				DesktopiCalendar.Kernel.Skin.ReloadSkin();
			}
			XEventHandler.ShouldRefresh(RefreshType.Skin | RefreshType.Calendar | RefreshType.Appointment | RefreshType.Weahter | RefreshType.Task);

			// 刷新皮肤
			FormSkinEdit_Load(null, null);
			this.Redraw();
		}

		public virtual void Redraw()
		{
			this.DisplayWeatherProperty((WeatherPropertyType)this.listBoxWeather.SelectedIndex);
			this.DisplayWeatherSamples((WeatherPropertyType)this.listBoxWeather.SelectedIndex);

			this.DisplayCalendarProperty((CalendarPropertyType)this.lstBoxCalendar.SelectedIndex);
			this.DisplayCalendarSample((CalendarPropertyType)this.lstBoxCalendar.SelectedIndex);				

			this.DisplayEventProperty((EventPropertyType)this.lstBoxEvent.SelectedIndex);
			this.DisplayEventSamples((EventPropertyType)this.lstBoxEvent.SelectedIndex);

			this.DisplayTodoProperty((TodoPropertyType)this.lstBoxTodo.SelectedIndex);
			this.DisplayTodoSamples((TodoPropertyType)this.lstBoxTodo.SelectedIndex);

			this.DisplayMottoProperty((MottoPropertyType)listBoxMotto.SelectedIndex);
			this.DisplayMottoSamples((MottoPropertyType)listBoxMotto.SelectedIndex);

			this.DisplayGeneralProperty((GeneralPropertyType)listBoxGeneral.SelectedIndex);
			this.DisplayGeneralSamples((GeneralPropertyType)listBoxGeneral.SelectedIndex);
		}

		#region Property holders

		/// <summary>
		/// Grid holder for the side-bar auto-hide flag; objForm is inherited from CustomerParent.
		/// The constructor writes the field directly, so building the holder reports no change;
		/// only the setter does.
		/// </summary>
		private class CustomAutoHideSideBar : CustomerParent
		{
			private bool autoHide;

			[System.ComponentModel.Category("Properties")]
			public bool AutoHide
			{
				get { return autoHide; }
				set
				{
					autoHide = value;
					// Reports through GeneralAttrChanged with AutoHide, which marks the side-bar
					// section dirty.
					Changed();
				}
			}

			public CustomAutoHideSideBar(FormSkinEdit objForm, bool value)
			{
				this.objForm = objForm;
				autoHide = value;
			}

			private void Changed()
			{
				objForm.GeneralAttrChanged(FormSkinEdit.GeneralPropertyType.AutoHide);
			}

			/// <summary>
			/// Returns one grid entry whose callback assigns an edited value back through AutoHide,
			/// so a grid edit runs Changed; the cast expects a bool.
			/// </summary>
			public MyProperties GetProperties()
			{
				MyProperties properties = new MyProperties();
				MyProperty property = new MyProperty(AutoHide, new MyProperty.DelegateDone((object value) => { AutoHide = (bool)value; })) { Category = "自动隐藏", Name = "自动隐藏" };
				properties.Add(property);
				return properties;
			}
		}

		/// <summary>
		/// Grid holder for the side-bar background picture, colour and opacity percentage, loaded
		/// from a GernalBackground. Like the other holders, its constructor fills the fields
		/// without reporting a change.
		/// </summary>
		private class CustomGeneralBackgrd : CustomerParent
		{
			private string backgrd_picName;
			private Color backgroundColor;
			private int opacity;

			/// <summary>
			/// ImgCustomFileNameEditor is registered as the UITypeEditor for the picture name.
			/// </summary>
			[System.ComponentModel.Editor(typeof(ImgCustomFileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
			[System.ComponentModel.Category("Properties")]
			public string BackgroundPicture
			{
				get { return backgrd_picName; }
				set
				{
					backgrd_picName = value;
					Changed();
				}
			}

			[System.ComponentModel.Category("Properties")]
			public Color BackgroundColor
			{
				get { return backgroundColor; }
				set
				{
					backgroundColor = value;
					Changed();
				}
			}

			[System.ComponentModel.Browsable(true)]
			[System.ComponentModel.Category("Properties")]
			public int Opacity
			{
				get { return opacity; }
				set
				{
					// The value is clamped to 0..100, so 150 is stored as 100 and -5 as 0, and
					// Changed still runs.
					if (value > 100)
					{
						value = 100;
					}
					else if (value < 0)
					{
						value = 0;
					}
					opacity = value;
					Changed();
				}
			}

			public CustomGeneralBackgrd(FormSkinEdit objForm, GernalBackground objBackground, string style)
			{
				this.objForm = objForm;
				this.style = style;
				backgrd_picName = objBackground.Bitmap;
				// The skin stores the colour as text; TransformStringToColor turns it into a
				// Color, and GetGeneralAttr writes it back in "$" hex form.
				backgroundColor = ImageProcessing.TransformStringToColor(objBackground.BackgroundColor);
				opacity = objBackground.Opacity;
			}

			/// <summary>
			/// Reports only for the "general" style; any other style string makes edits silent.
			/// </summary>
			private void Changed()
			{
				switch (style)
				{
					case "general":
						objForm.GeneralAttrChanged(FormSkinEdit.GeneralPropertyType.Background);
						break;
				}
			}

			/// <summary>
			/// Three entries, each with a callback that writes through the matching setter; the
			/// opacity callback casts to int, so the clamp above also applies to grid edits.
			/// </summary>
			public MyProperties GetProperties()
			{
				MyProperties properties = new MyProperties();
				MyProperty property = new MyProperty(BackgroundPicture, new MyProperty.DelegateDone((object value) => { BackgroundPicture = (string)value; })) { Category = "背景", Name = "背景图片" };
				properties.Add(property);
				property = new MyProperty(BackgroundColor, new MyProperty.DelegateDone((object value) => { BackgroundColor = (Color)value; })) { Category = "背景", Name = "背景颜色" };
				properties.Add(property);
				property = new MyProperty(Opacity, new MyProperty.DelegateDone((object value) => { Opacity = (int)value; })) { Category = "背景", Name = "透明度" };
				properties.Add(property);
				return properties;
			}
		}

		/// <summary>
		/// Grid holder for the motto box size and its font, colour and shadow. Every setter reports
		/// MottoAttrChanged with Basic.
		/// </summary>
		private class CustomerMotto : CustomerParent
		{
			private int backgrd_width;
			private int backgrd_height;
			private Font font;
			private Color color;
			private bool shadow;

			[System.ComponentModel.Category("Properties")]
			public int Width
			{
				get { return backgrd_width; }
				set
				{
					backgrd_width = value;
					Changed();
				}
			}

			[System.ComponentModel.Category("Properties")]
			public int Height
			{
				get { return backgrd_height; }
				set
				{
					backgrd_height = value;
					Changed();
				}
			}

			[System.ComponentModel.Category("Properties")]
			public Font Font
			{
				get { return font; }
				set
				{
					font = value;
					Changed();
				}
			}

			[System.ComponentModel.Category("Properties")]
			public Color Color
			{
				get { return color; }
				set
				{
					color = value;
					Changed();
				}
			}

			[System.ComponentModel.Category("Properties")]
			public bool Shadow
			{
				get { return shadow; }
				set
				{
					shadow = value;
					Changed();
				}
			}

			public CustomerMotto(FormSkinEdit objForm, MottoForm motto)
			{
				this.objForm = objForm;
				backgrd_width = motto.Width;
				backgrd_height = motto.Height;
				// The stored integer style is cast back to FontStyle, and the integer size becomes
				// the point size.
				font = new Font(motto.Font.FontName, motto.Font.Size, (FontStyle)motto.Font.Style);
				// The colour comes from the skin font's ToRGBColor.
				color = motto.Font.ToRGBColor();
				shadow = motto.Font.Shadow;
			}

			/// <summary>
			/// Five entries, added in the order width, height, font, shadow and colour; each
			/// callback casts to the property's type and assigns through its setter.
			/// </summary>
			public MyProperties GetProperties()
			{
				MyProperties properties = new MyProperties();
				MyProperty property = new MyProperty(Width, new MyProperty.DelegateDone((object value) => { Width = (int)value; })) { Category = "属性", Name = "宽度" };
				properties.Add(property);
				property = new MyProperty(Height, new MyProperty.DelegateDone((object value) => { Height = (int)value; })) { Category = "属性", Name = "高度" };
				properties.Add(property);
				property = new MyProperty(Font, new MyProperty.DelegateDone((object value) => { Font = (Font)value; })) { Category = "属性", Name = "字体" };
				properties.Add(property);
				property = new MyProperty(Shadow, new MyProperty.DelegateDone((object value) => { Shadow = (bool)value; })) { Category = "属性", Name = "字体阴影" };
				properties.Add(property);
				property = new MyProperty(Color, new MyProperty.DelegateDone((object value) => { Color = (Color)value; })) { Category = "属性", Name = "字体颜色" };
				properties.Add(property);
				return properties;
			}

			private void Changed()
			{
				objForm.MottoAttrChanged(FormSkinEdit.MottoPropertyType.Basic);
			}
		}

		private class CustomerPreBtnT : CustomerParent
		{
			private string preButton_picName;
			private string preButtonD_picName;
			private double preButton_width;
			private double preButton_height;

			[System.ComponentModel.Editor(typeof(ImgCustomFileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
			[System.ComponentModel.Category("Properties")]
			public string Enabled
			{
				get { return preButton_picName; }
				set
				{
					preButton_picName = value;
					Changed();
				}
			}

			[System.ComponentModel.Editor(typeof(ImgCustomFileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
			[System.ComponentModel.Category("Properties")]
			public string Disabled
			{
				get { return preButtonD_picName; }
				set
				{
					preButtonD_picName = value;
					Changed();
				}
			}

			[System.ComponentModel.Category("Properties")]
			public double Width
			{
				get { return preButton_width; }
				set
				{
					preButton_width = value;
					Changed();
				}
			}

			[System.ComponentModel.Category("Properties")]
			public double Height
			{
				get { return preButton_height; }
				set
				{
					preButton_height = value;
					Changed();
				}
			}

			/// <summary>
			/// Copies all four values straight from the NpButton without going through the setters.
			/// </summary>
			public CustomerPreBtnT(FormSkinEdit objForm, NpButton objPreBtn)
			{
				this.objForm = objForm;
				preButton_picName = objPreBtn.Img;
				preButtonD_picName = objPreBtn.ImgD;
				preButton_width = objPreBtn.Width;
				preButton_height = objPreBtn.Height;
			}

			private void Changed()
			{
			}
		}

		/// <summary>
		/// Same shape as CustomerPreBtnT, for the other arrow button.
		/// </summary>
		private class CustomerNxtBtnT : CustomerParent
		{
			private string nxtButton_picName;
			private string nxtButtonD_picName;
			private double nxtButton_width;
			private double nxtButton_height;

			[System.ComponentModel.Editor(typeof(ImgCustomFileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
			[System.ComponentModel.Category("Properties")]
			public string Enabled
			{
				get { return nxtButton_picName; }
				set
				{
					nxtButton_picName = value;
					Changed();
				}
			}

			[System.ComponentModel.Editor(typeof(ImgCustomFileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
			[System.ComponentModel.Category("Properties")]
			public string Disabled
			{
				get { return nxtButtonD_picName; }
				set
				{
					nxtButtonD_picName = value;
					Changed();
				}
			}

			[System.ComponentModel.Category("Properties")]
			public double Width
			{
				get { return nxtButton_width; }
				set
				{
					nxtButton_width = value;
					Changed();
				}
			}

			[System.ComponentModel.Category("Properties")]
			public double Height
			{
				get { return nxtButton_height; }
				set
				{
					nxtButton_height = value;
					Changed();
				}
			}

			public CustomerNxtBtnT(FormSkinEdit objForm, NpButton objNxtBtn)
			{
				this.objForm = objForm;
				nxtButton_picName = objNxtBtn.Img;
				nxtButtonD_picName = objNxtBtn.ImgD;
				nxtButton_width = objNxtBtn.Width;
				nxtButton_height = objNxtBtn.Height;
			}

			private void Changed()
			{
			}
		}

		private class CustomerAddBtn : CustomerParent
		{
			private string button_picName;
			private double button_width;
			private double button_height;

			[System.ComponentModel.Editor(typeof(ImgCustomFileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
			[System.ComponentModel.Category("Properties")]
			public string AddButton
			{
				get { return button_picName; }
				set
				{
					button_picName = value;
					Changed();
				}
			}

			[System.ComponentModel.Category("Properties")]
			public double Width
			{
				get { return button_width; }
				set
				{
					button_width = value;
					Changed();
				}
			}

			[System.ComponentModel.Category("Properties")]
			public double Height
			{
				get { return button_height; }
				set
				{
					button_height = value;
					Changed();
				}
			}

			public CustomerAddBtn(FormSkinEdit objForm, NpButton objBtn, string style)
			{
				this.objForm = objForm;
				this.style = style;
				button_picName = objBtn.Img;
				button_width = objBtn.Width;
				button_height = objBtn.Height;
			}

			/// <summary>
			/// The width and height entries cast edited values to double and assign them through
			/// the setters.
			/// </summary>
			public MyProperties GetProperties()
			{
				MyProperties properties = new MyProperties();
				MyProperty property = new MyProperty(Width, new MyProperty.DelegateDone((object value) => { Width = (double)value; })) { Category = "属性", Name = "宽度" };
				properties.Add(property);
				property = new MyProperty(Height, new MyProperty.DelegateDone((object value) => { Height = (double)value; })) { Category = "属性", Name = "高度" };
				properties.Add(property);
				property = new MyProperty(AddButton, new MyProperty.DelegateDone((object value) => { })) { Category = "属性", Name = "图片" };
				properties.Add(property);
				return properties;
			}

			private void Changed()
			{
			}
		}

		#endregion
	}
}
