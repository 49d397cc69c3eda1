/*
 * Drives the settings dialog and the skin editor through their private controls, presses OK, Apply
 * or Default, then reads the settings or skin XML back with XPath to check what was written. Every
 * test gets the shared Setting from TestData.Init, so those that change it keep the file's text
 * and, in finally, write it back and push the reloaded values into the shared object through
 * StoreSettings. Property grids are edited through TypeDescriptor, the way a PropertyGrid sets
 * values. The skin editor tests undo their changes with the editor's Default button, which is
 * checked against the backup copy whose name ends in "back".
 */
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DesktopiCalendar.Core;
using DesktopiCalendar.GUI;
using DesktopiCalendar.Kernel;
using Xunit;
using static DesktopiCalendar.Tests.TestData;

namespace DesktopiCalendar.Tests
{
    public class SettingsTests
    {
        private static string Xml(string file, string xpath)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            // An element node's Value is null, so elements give their InnerText while attribute
            // paths such as @color give Value; a path that matches nothing throws.
            return doc.SelectSingleNode(xpath).Value ?? doc.SelectSingleNode(xpath).InnerText;
        }

        // 在皮肤编辑器的属性表里改一项，如同用户在 PropertyGrid 里修改
        private static void SetGridValue(FormSkinEdit form, string grid, string name, object value)
        {
            object selected = Field<PropertyGrid>(form, grid).SelectedObject;
            // The name is looked up among the object's descriptor properties, where the grid gets
            // its rows, so the same conversion and change logic runs as for an edit in the grid.
            TypeDescriptor.GetProperties(selected)[name].SetValue(selected, value);
        }

        [Fact]
        public void OkStoresEveryPageKeepsTheUntouchedFieldsAndRefreshesTheWidgets()
        {
            Setting setting = TestData.Init();
            string file = setting.AppSettingFilename;
            string saved = File.ReadAllText(file);
            GeneralSetting general = setting.ObjGeneralSetting;
            // The starting values are read before the dialog opens so each page can be set to the
            // opposite choice or to one more, making every saved value differ from the old one.
            bool singleLine = setting.ObjAppearenceSetting.SingleLine, fahrenheit = setting.ObjWeather.Fahrenheit;
            int maxday = setting.ObjAppointment.Maxday, maxTask = setting.ObjTodoTask.MaxTask;
            int visible = 0, motto = 0;
            // Counters on the static change events; they are detached in finally so later tests
            // don't keep counting into them.
            System.Action onVisible = () => visible++, onMotto = () => motto++;
            XEventHandler.VisibleChanged += onVisible;
            XEventHandler.MottoChanged += onMotto;
            try
            {
                FormSetting form = new FormSetting();
                form.Show();
                Field<CheckBox>(Field<UctrlGeneralSetting>(form, "uctrlGeneralSetting1"), "checkBoxTraditional").Checked = !general.ShowTraditional;
                // Whichever radio button is not the current mode gets checked, which flips
                // SingleLine.
                Field<RadioButton>(Field<UctrlAppearanceSetting>(form, "uctrlAppearanceSetting1"), singleLine ? "rdobtnNormal" : "rdoBtnSingleLine").Checked = true;
                UctrlWeatherSetting weather = Field<UctrlWeatherSetting>(form, "uctrlWeatherSetting1");
                Field<RadioButton>(weather, fahrenheit ? "rdoBtnCentigrade" : "rdoBtnFahrenheit").Checked = true;
                Field<RadioButton>(weather, "rdoBtnZipcode").Checked = true;
                // Zip code mode with the second entry of the list is expected back as citytype
                // zipcode and that entry as cityname.
                Field<ComboBox>(weather, "cboBoxZipcode").SelectedIndex = 1;
                Field<NumericUpDown>(Field<UctrlAppointment>(form, "uctrlAppointment1"), "numMaxday").Value = maxday + 1;
                Field<NumericUpDown>(Field<UctrlTodoTask>(form, "uctrlTodoTask1"), "numMaxTask").Value = maxTask + 1;
                Field<NumericUpDown>(Field<UctrlGoogleSync>(form, "uctrlGoogleSync1"), "numInterval").Value = general.SyncGoogleInterval + 1;
                Field<TextBox>(Field<UctrlMottoSetting>(form, "uctrlMottoSetting1"), "txtBoxContent").Text = "Carpe diem.";

                Field<Button>(form, "btnOk").PerformClick();

                // XmlConvert writes booleans as lowercase true or false, the form the settings
                // file holds.
                Assert.Equal(XmlConvert.ToString(!general.ShowTraditional), Xml(file, "/setting/GeneralSetting/ShowTraditional"));
                Assert.Equal(XmlConvert.ToString(!singleLine), Xml(file, "/setting/AppearenceSetting/SingleLine"));
                Assert.Equal(XmlConvert.ToString(!fahrenheit), Xml(file, "/setting/weather/Fahrenheit"));
                Assert.Equal("zipcode", Xml(file, "/setting/weather/citytype"));
                Assert.Equal("94103", Xml(file, "/setting/weather/cityname"));
                Assert.Equal((maxday + 1).ToString(), Xml(file, "/setting/Appointment/Maxday"));
                Assert.Equal((maxTask + 1).ToString(), Xml(file, "/setting/Task/MaxTask"));
                Assert.Equal((general.SyncGoogleInterval + 1).ToString(), Xml(file, "/setting/GeneralSetting/SyncGoogleInterval"));
                Assert.Equal("Carpe diem.", Xml(file, "/setting/Motto/Content"));
                Assert.True(general.DisplayMotto); // 默认数据显示桌面小语；被重置则为 false
                // DisplayMotto and StartBigCalendar sit on no edited control, so the file must
                // still hold their old values.
                Assert.Equal(XmlConvert.ToString(general.DisplayMotto), Xml(file, "/setting/GeneralSetting/DisplayMotto"));
                Assert.Equal(XmlConvert.ToString(general.StartBigCalendar), Xml(file, "/setting/GeneralSetting/StartBigCalendar"));
                // VisibleChanged need only fire at least once, while MottoChanged must fire
                // exactly once for the one motto change.
                Assert.True(visible > 0);
                Assert.Equal(1, motto);
            }
            finally
            {
                XEventHandler.VisibleChanged -= onVisible;
                XEventHandler.MottoChanged -= onMotto;
                // 其他测试共用 Setting：恢复原来的设置
                File.WriteAllText(file, saved);
                // Loading the restored file and storing its parts puts the shared object back as
                // well, not just the file.
                Setting old = Setting.LoadSetting();
                setting.StoreSettings(old.ObjGeneralSetting, old.ObjAppearenceSetting, old.ObjWeather, old.ObjAppointment, old.ObjTodoTask, old.ObjMottoConfig);
            }
        }

        [Fact]
        public void OkOnTheAppearancePageKeepsAStyleNameThatNoSkinInTheListMatches()
        {
            Setting setting = TestData.Init();
            string file = setting.AppSettingFilename;
            string saved = File.ReadAllText(file);
            bool singleLine = setting.ObjAppearenceSetting.SingleLine;
            // 正在用的皮肤的文件夹被删了：皮肤已读入，列表里却没有它
            string folder = setting.AppSkinRootPath + "Mine";
            Directory.CreateDirectory(folder);
            File.Copy(setting.AppSkinFilename, folder + @"\skin.xml");
            setting.ObjAppearenceSetting.StyleName = "Mine";
            Skin.InitSkinObj(setting.AppSkinFilename);
            Directory.Delete(folder, true);
            try
            {
                FormSetting form = new FormSetting();
                form.Show();
                Field<RadioButton>(Field<UctrlAppearanceSetting>(form, "uctrlAppearanceSetting1"), singleLine ? "rdobtnNormal" : "rdoBtnSingleLine").Checked = true;

                Assert.Null(EventEditTests.Click(Field<Button>(form, "btnOk")));
                // The style name is written as it was even though no listed skin matches it,
                // alongside the SingleLine change.
                Assert.Equal("Mine", Xml(file, "/setting/AppearenceSetting/StyleName"));
                Assert.Equal(XmlConvert.ToString(!singleLine), Xml(file, "/setting/AppearenceSetting/SingleLine"));
            }
            finally
            {
                File.WriteAllText(file, saved);
                Setting old = Setting.LoadSetting();
                setting.StoreSettings(old.ObjGeneralSetting, old.ObjAppearenceSetting, old.ObjWeather, old.ObjAppointment, old.ObjTodoTask, old.ObjMottoConfig);
                // The skin is read from its file again after the settings are restored.
                Skin.InitSkinObj(setting.AppSkinFilename);
            }
        }

        [Fact]
        public void OkLiesAboveTheSettingPages()
        {
            TestData.Init();
            using (FormSetting form = new FormSetting())
            {
                form.Show();
                Button ok = Field<Button>(form, "btnOk");
                // Left and Top are in the form's client coordinates, which GetChildAtPoint takes;
                // it returns the topmost direct child there, so a setting page lying over the
                // button would come back instead.
                Assert.Same(ok, form.GetChildAtPoint(new Point(ok.Left + ok.Width / 2, ok.Top + ok.Height / 2)));
            }
        }

        [Fact]
        public void TheShippedSideBarSkinEnablesTheSideBarChoicesOnTheAppearancePage()
        {
            Setting setting = TestData.Init();
            // The shipped BlackGlass skin declares a side bar, which is what should enable the
            // choices checked below.
            Assert.True(Skin.InitSkinObj(setting.AppSkinRootPath + @"BlackGlass\skin.xml").ObjGeneralForm.SideBar);
            using (FormSetting form = new FormSetting())
            {
                form.Show();
                UctrlAppearanceSetting page = Field<UctrlAppearanceSetting>(form, "uctrlAppearanceSetting1");
                Assert.False(Field<RadioButton>(page, "rdoBtnSidebar").Enabled); // Transparent has no side bar

                // Picking that skin in the combo box enables the side bar and single line choices.
                Field<ComboBox>(page, "cboBoxChooseskin").SelectedItem = "BlackGlass";
                Assert.True(Field<RadioButton>(page, "rdoBtnSidebar").Enabled);
                Assert.True(Field<RadioButton>(page, "rdoBtnSingleLine").Enabled);
            }
            // 皮肤编辑器打开它：侧边栏背景没有图片
            using (FormSkinEdit edit = new FormSkinEdit("BlackGlass"))
            {
                edit.Show();
                // The general page's background image property is looked up by its grid name and
                // must be of type string.
                Assert.Equal(typeof(string), TypeDescriptor.GetProperties(Field<PropertyGrid>(edit, "propertyGridGeneral").SelectedObject)["背景图片"].PropertyType);
            }
        }

        [Fact]
        public void SkinEditorAppliesTheDayColourAndDefaultRestoresTheShippedSkin()
        {
            string skin = TestData.Init().AppSkinFilename;
            FormSkinEdit.staticForm = new FormSkinEdit(0);
            FormSkinEdit form = FormSkinEdit.staticForm;
            form.Show();
            // The list index, taken from the enum, picks which part's properties the calendar grid
            // edits.
            Field<ListBox>(form, "lstBoxCalendar").SelectedIndex = (int)FormSkinEdit.CalendarPropertyType.Day;
            SetGridValue(form, "propertyGridCalender", "日期颜色", Color.Red);

            Field<Button>(form, "btnApply").PerformClick();
            // Color.Red is saved as its ARGB value with a $ prefix, and reading the skin afresh
            // gives the same text.
            Assert.Equal("$FFFF0000", Xml(skin, "/Skin/CalendarForm/Day/Font/@color"));
            Assert.Equal("$FFFF0000", Skin.InitSkinObj(skin).ObjCalendarForm.ObjDay.Font.Color);

            // Default brings back the backup copy, compared as text once the form is closed.
            Field<Button>(form, "buttonDefault").PerformClick();
            form.Close();
            Assert.Equal(File.ReadAllText(skin + "back"), File.ReadAllText(skin));
        }

        [Fact]
        public void SkinEditorSavesAYearColourChangedOnTheSingleRowCalendar()
        {
            string skin = TestData.Init().AppSkinFilename;
            FormSkinEdit form = new FormSkinEdit(0);
            form.Show();
            Field<ListBox>(form, "lstBoxSingleRow").SelectedIndex = (int)FormSkinEdit.SingleRowPropertyType.Year;
            SetGridValue(form, "propertyGridSingleRow", "颜色", Color.Red);

            Field<Button>(form, "btnApply").PerformClick();
            // The colour is read before Default and Close and asserted only afterwards, so the
            // skin is restored even when the assert fails.
            string color = Xml(skin, "/Skin/SingleRowForm/Year/Font/@color");
            Field<Button>(form, "buttonDefault").PerformClick();
            form.Close();
            Assert.Equal("$FFFF0000", color);
        }
    }
}
