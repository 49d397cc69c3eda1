/*
 * Shows a settings dialog with seven pages, one at a time, picked from a side list whose item
 * order matches the page order. On load, each page is filled from the shared Setting singleton and
 * hooked to OnChanged, which enables Apply. OK and Apply read back only the pages whose Changed
 * flag is set. They compare the new values with the stored ones to build a RefreshType bit mask,
 * pass the edited parts (null for the rest) to StoreSettings, and then ask XEventHandler to
 * refresh the affected views. OK then closes the dialog, while Apply keeps it open.
 */
namespace DesktopiCalendar.GUI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DesktopiCalendar.Core;
    using DesktopiCalendar.Kernel;
    using DesktopiCalendar.Kernel.Calendars;

    /// <summary>
    /// The designer setup makes this a dialog: fixed border, no minimize or maximize box, not shown
    /// in the taskbar, and centred on screen.
    /// </summary>
    public class FormSetting : Form
    {
        /// <summary>
        /// Static slot for an open dialog; the closing handler resets it to null whenever this form
        /// closes.
        /// </summary>
        public static FormSetting staticForm;
        private IContainer components = null;
        private Button btnApply;
        private Button btnCancel;
        private Button btnOk;
        /// <summary>
        /// Supplies the side-list icons; image i is shown by the list item at position i, keyed in
        /// that order in InitializeComponent.
        /// </summary>
        private ImageList imageList;
        private ImageList imageList1;
        private ListView listView;
        /// <summary>
        /// The seven side-list entries; their position in the list, not the field name, selects the
        /// page in listView_SelectedIndexChanged.
        /// </summary>
        private ListViewItem listViewItem1;
        private ListViewItem listViewItem2;
        private ListViewItem listViewItem3;
        private ListViewItem listViewItem4;
        private ListViewItem listViewItem5;
        private ListViewItem listViewItem6;
        private ListViewItem listViewItem7;
        /// <summary>
        /// Shared settings singleton, read when pages are filled and compared against when OK or
        /// Apply builds the refresh mask.
        /// </summary>
        private Setting objSetting;
        private CalendarManager objCalManager;
        private UctrlAppearanceSetting uctrlAppearanceSetting1;
        private UctrlGeneralSetting uctrlGeneralSetting1;
        private UctrlGoogleSync uctrlGoogleSync1;
        private UctrlAppointment uctrlAppointment1;
        private UctrlMottoSetting uctrlMottoSetting1;
        private UctrlTodoTask uctrlTodoTask1;
        private UctrlWeatherSetting uctrlWeatherSetting1;

        public FormSetting()
        {
            // Builds the buttons, pages and image lists first; the list view below needs
            // imageList, which only exists once this call has run.
            this.InitializeComponent();
            // Mono 按比例移动按钮而不缩放设置页，按钮会被页面盖住
            this.btnOk.BringToFront();
            this.btnCancel.BringToFront();
            this.btnApply.BringToFront();
            // The side list is built here rather than in InitializeComponent. It sits at the left,
            // clear of the pages that start at x 232, so being added last, at the back of the
            // z-order, hides nothing.
            this.listView = new ListView();
            this.listViewItem1 = new ListViewItem(Languages.FmtResString("listViewGeneral"), 0);
            this.listViewItem2 = new ListViewItem(Languages.FmtResString("listViewAppearance"), 1);
            this.listViewItem3 = new ListViewItem(Languages.FmtResString("listViewWeather"), 2);
            this.listViewItem4 = new ListViewItem(Languages.FmtResString("listViewEvent"), 3);
            this.listViewItem5 = new ListViewItem(Languages.FmtResString("listViewTodo"), 4);
            this.listViewItem6 = new ListViewItem(Languages.FmtResString("listViewGoogle"), 5);
            // The seventh entry uses fixed text instead of a resource lookup like the six above;
            // its image index 6 refers to the last key set on imageList.
            this.listViewItem7 = new ListViewItem("桌面小语", 6);
            this.listView.SmallImageList = this.imageList;
            this.listView.Items.Clear();

            // Order matters: positions 0 to 6 here must stay aligned with the cases in
            // listView_SelectedIndexChanged, so inserting an item means renumbering those cases.
            this.listView.Items.AddRange(new ListViewItem[] { this.listViewItem1, this.listViewItem2, this.listViewItem3, this.listViewItem4, this.listViewItem5, this.listViewItem6, this.listViewItem7 });
            this.listView.Location = new Point(12, 13);
            // With MultiSelect off there is at most one selected item, which the selection handler
            // reads as SelectedItems[0].
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.Size = new Size(130, 313);
            this.listView.TabIndex = 0;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = View.List;
            this.listView.SelectedIndexChanged += new EventHandler(this.listView_SelectedIndexChanged);
            base.Controls.Add(this.listView);
            // Fetched in the constructor, before Load runs, which is where objSetting is first
            // read.
            this.objSetting = Setting.Instance();
            this.objCalManager = CalendarManager.Instance();
        }

        #region  private members
        
        /// <summary>
        /// Runs once when the form loads: localises captions, disables Apply, subscribes every page
        /// to OnChanged, fills each page from the stored settings and shows the General page. Apply
        /// stays disabled until some page raises OnChanged.
        /// </summary>
        private void FormSetting_Load(object sender, EventArgs e)
        {
            this.InitUIString();
            this.btnApply.Enabled = false;
            this.uctrlGeneralSetting1.OnChanged += new SettingChanged(this.OnChanged);
            this.uctrlAppearanceSetting1.OnChanged += new SettingChanged(this.OnChanged);
            this.uctrlWeatherSetting1.OnChanged += new SettingChanged(this.OnChanged);
            this.uctrlAppointment1.OnChanged += new SettingChanged(this.OnChanged);
            this.uctrlTodoTask1.OnChanged += new SettingChanged(this.OnChanged);
            this.uctrlGoogleSync1.OnChanged += new SettingChanged(this.OnChanged);
            this.uctrlMottoSetting1.OnChanged += new SettingChanged(this.OnChanged);
            this.uctrlGeneralSetting1.SetAttribute(this.objSetting.ObjGeneralSetting);
            this.uctrlAppearanceSetting1.SetAttribute(this.objSetting.ObjAppearenceSetting, this.objSetting.OStype);
            this.uctrlWeatherSetting1.SetAttribute(this.objSetting.ObjWeather, this.objSetting.AppCityFilename1, this.objSetting.AppCityFilename2);
            this.uctrlAppointment1.SetAttribute(this.objSetting.ObjAppointment);
            this.uctrlTodoTask1.SetAttribute(this.objSetting.ObjTodoTask);
            // The sync page gets the same general settings object as the General page, because the
            // Google sync intervals are kept in GeneralSetting.
            this.uctrlGoogleSync1.SetAttribute(this.objSetting.ObjGeneralSetting);
            this.uctrlMottoSetting1.SetConfig(this.objSetting.ObjMottoConfig);
            // Several pages are visible by default from the designer; this call hides all but
            // General so the stacked pages do not overlap on screen.
            this.SetWorkFlow(SettingType.General);
        }

        /// <summary>
        /// Replaces the designer's fixed English captions with resource strings; OK and Cancel
        /// reuse keys from the event edit form.
        /// </summary>
        private void InitUIString()
        {
            this.btnOk.Text = Languages.FmtResString("formEventEditbtnOkText");
            this.btnCancel.Text = Languages.FmtResString("formEventEditbtnCancelText");
            this.btnApply.Text = Languages.FmtResString("formSettingbtnApplyText");
            base.Text = Languages.FmtResString("formSettingText");
        }

        private void FormSetting_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every way of closing (OK, Cancel, Escape or the title bar), so the static
            // reference is cleared each time.
            staticForm = null;
        }

        private void OnChanged()
        {
            // Any page change enables Apply; OK and Apply disable it again when they start and
            // re-enable it on failure.
            this.btnApply.Enabled = true;
        }

        /// <summary>
        /// All pages share one location and size, so showing exactly one of them is what keeps the
        /// dialog to a single page; a type matching none of the seven hides them all.
        /// </summary>
        private void SetWorkFlow(SettingType type)
        {
            this.uctrlGeneralSetting1.Visible = type == SettingType.General;
            this.uctrlAppearanceSetting1.Visible = type == SettingType.Appearance;
            this.uctrlWeatherSetting1.Visible = type == SettingType.Weather;
            this.uctrlAppointment1.Visible = type == SettingType.Appointment;
            this.uctrlTodoTask1.Visible = type == SettingType.TodoTask;
            this.uctrlGoogleSync1.Visible = type == SettingType.GoogleSync;
            this.uctrlMottoSetting1.Visible = type == SettingType.Motto;
        }
        #endregion

        #region  Control event htandle

        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndexChanged also fires when the old item is deselected and nothing is
            // selected yet, so the empty case is skipped and the current page stays visible.
            if (this.listView.SelectedItems.Count > 0)
            {
                // Example: clicking the third item gives index 2 and shows the Weather page; an
                // index outside 0 to 6 matches no case and changes nothing.
                switch (this.listView.SelectedItems[0].Index)
                {
                    case 0:
                        this.SetWorkFlow(SettingType.General);
                        break;

                    case 1:
                        this.SetWorkFlow(SettingType.Appearance);
                        break;

                    case 2:
                        this.SetWorkFlow(SettingType.Weather);
                        break;

                    case 3:
                        this.SetWorkFlow(SettingType.Appointment);
                        break;

                    case 4:
                        this.SetWorkFlow(SettingType.TodoTask);
                        break;

                    case 5:
                        this.SetWorkFlow(SettingType.GoogleSync);
                        break;

                    case 6:
                        this.SetWorkFlow(SettingType.Motto);
                        break;
                }
            }
        }

        /// <summary>
        /// Saves every page whose Changed flag is set, then refreshes and closes. Apply is disabled
        /// while this runs; if the sync page rejects its input or storing throws, Apply is
        /// re-enabled and the dialog stays open.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            RefreshType type;
            this.btnApply.Enabled = false;

            // Each stays null unless its page changed; StoreSettings receives null for every page
            // that was not edited.
            GeneralSetting genSetting = null;
            AppearenceSetting appearenceSetting = null;
            WeatherSetting weatherSetting = null;
            Appointment appointment = null;
            TodoTask todoTask = null;
            Motto motto = null;
            // Zero means no refresh bits; each changed page ORs in the views it affects.
            type = 0;
            try
            {
                // GeneralSetting
                
                if (this.uctrlGeneralSetting1.Changed || this.uctrlGoogleSync1.Changed)
                {
                    // Read when either the General or the sync page changed, because the sync
                    // page's intervals are stored in this same object.
                    genSetting = this.uctrlGeneralSetting1.GetAttribute();

                    // Fields the General page does not edit are copied from the stored settings so
                    // saving this object keeps them. The two sync intervals are overwritten just
                    // below, but only when the sync page changed.
                    genSetting.GoogleSyncInterval = this.objSetting.ObjGeneralSetting.GoogleSyncInterval;
                    genSetting.SyncGoogleInterval = this.objSetting.ObjGeneralSetting.SyncGoogleInterval;
                    genSetting.DisplayMotto = this.objSetting.ObjGeneralSetting.DisplayMotto;
                    genSetting.StartBigCalendar = this.objSetting.ObjGeneralSetting.StartBigCalendar;
                    genSetting.ShowThreeMonths = this.objSetting.ObjGeneralSetting.ShowThreeMonths;
                    genSetting.SingleRow = this.objSetting.ObjGeneralSetting.SingleRow;
                    genSetting.DisplayNote = this.objSetting.ObjGeneralSetting.DisplayNote;

                    Dictionary<string, AccountInfo> oldCalendarsGoogle = new Dictionary<string, AccountInfo>();
                    Dictionary<string, AccountInfo> delCalendarsGoogle = new Dictionary<string, AccountInfo>();
                    Dictionary<string, AccountInfo> newCalendarsGoogle = new Dictionary<string, AccountInfo>();
                    if (this.uctrlGoogleSync1.Changed)
                    {
                        // The sync page writes its intervals straight into genSetting through ref
                        // and fills the three account dictionaries. A false return aborts the
                        // whole save before any Changed flag is cleared, so nothing is stored and
                        // the edits stay pending.
                        if (!this.uctrlGoogleSync1.GetAttribute(ref genSetting.GoogleSyncInterval, ref genSetting.SyncGoogleInterval, ref oldCalendarsGoogle, ref delCalendarsGoogle, ref newCalendarsGoogle))
                        {
                            this.btnApply.Enabled = true;
                            return;
                        }
                    }

                    // These comparisons run before StoreSettings, so objSetting still holds the
                    // old values. Example: changing only run-at-startup sets just the General bit,
                    // and hiding only the weather sets just Weahter.
                    if (genSetting.RunAtStartup != this.objSetting.ObjGeneralSetting.RunAtStartup ||
                        genSetting.GoogleSyncInterval != this.objSetting.ObjGeneralSetting.GoogleSyncInterval ||
                        genSetting.SyncGoogleInterval != this.objSetting.ObjGeneralSetting.SyncGoogleInterval)
                    {
                        type |= RefreshType.General;
                    }

                    if (genSetting.IsStartFromSunday != this.objSetting.ObjGeneralSetting.IsStartFromSunday ||
                        genSetting.ShowTraditional != this.objSetting.ObjGeneralSetting.ShowTraditional ||
                        genSetting.AutoHide != this.objSetting.ObjGeneralSetting.AutoHide ||
                        genSetting.SidebarMode != this.objSetting.ObjGeneralSetting.SidebarMode ||
                        genSetting.DisplayCalendar != this.objSetting.ObjGeneralSetting.DisplayCalendar)
                    {
                        type |= RefreshType.Calendar;
                    }

                    if (genSetting.DisplayEvent != this.objSetting.ObjGeneralSetting.DisplayEvent)
                    {
                        type |= RefreshType.Appointment;
                    }
                    if (genSetting.DisplayWeather != this.objSetting.ObjGeneralSetting.DisplayWeather)
                    {
                        type |= RefreshType.Weahter;
                    }
                    if (genSetting.DisplayTodo != this.objSetting.ObjGeneralSetting.DisplayTodo)
                    {
                        type |= RefreshType.Task;
                    }

                    // Flags are cleared once a page has been read, so a later OK or Apply does not
                    // read an unchanged page again.
                    this.uctrlGeneralSetting1.Changed = false;
                    this.uctrlGoogleSync1.Changed = false;
                
                }

                if (this.uctrlAppearanceSetting1.Changed)
                {
                    // The current Movable value is passed through, so this dialog leaves it as
                    // stored.
                    appearenceSetting = this.uctrlAppearanceSetting1.GetAttribute(this.objSetting.ObjAppearenceSetting.Movable);
                    // Any appearance change redraws the calendar, appointment, weather and task
                    // views; Skin and Appearance are added only when the style name or sidebar
                    // value differs.
                    type = type | RefreshType.Calendar | RefreshType.Appointment | RefreshType.Weahter | RefreshType.Task;
                    if (this.objSetting.ObjAppearenceSetting.StyleName != appearenceSetting.StyleName)
                    {
                        type |= RefreshType.Skin;
                    }
                    if (this.objSetting.ObjAppearenceSetting.Sidebar != appearenceSetting.Sidebar)
                    {
                        type |= RefreshType.Appearance;
                    }
                    this.uctrlAppearanceSetting1.Changed = false;
                }

                if (this.uctrlWeatherSetting1.Changed)
                {
                    weatherSetting = this.uctrlWeatherSetting1.GetAttribute();
                    type |= RefreshType.Weahter;
                    this.uctrlWeatherSetting1.Changed = false;
                }

                if (this.uctrlAppointment1.Changed)
                {
                    appointment = this.uctrlAppointment1.GetAttribute();
                    type = type | RefreshType.Events | RefreshType.Appointment;
                    this.uctrlAppointment1.Changed = false;
                }

                if (this.uctrlTodoTask1.Changed)
                {
                    todoTask = this.uctrlTodoTask1.GetAttribute();
                    type = type | RefreshType.Task | RefreshType.Todos;
                    this.uctrlTodoTask1.Changed = false;
                }

                if (this.uctrlMottoSetting1.Changed)
                {
                    motto = this.uctrlMottoSetting1.GetAttribute();
                    type |= RefreshType.Motto;
                    this.uctrlMottoSetting1.Changed = false;
                }
                // A single call stores all parts. If it throws, the catch logs the error, shows
                // the message, re-enables Apply and returns before any refresh.
                this.objSetting.StoreSettings(genSetting, appearenceSetting, weatherSetting, appointment, todoTask, motto);
                
            }
            catch (Exception exception)
            {
                SysLog.AddLog("Store setting(OK): " + exception.Message);
                MessageBox.Show(exception.Message, Languages.FmtResString("StringError"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.btnApply.Enabled = true;
                return;
            }
            // Reached only after a successful store, so views are refreshed from the new settings.
            XEventHandler.ShouldRefresh(type);
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Same steps as OK, but the dialog stays open after the refresh. When either the General
        /// or the sync page changed, the Calendar bit is set whichever field differs.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            RefreshType type;
            this.btnApply.Enabled = false;

            GeneralSetting genSetting = null;
            AppearenceSetting appearenceSetting = null;
            WeatherSetting weatherSetting = null;
            Appointment appointment = null;
            TodoTask todoTask = null;
            Motto motto = null;

            type = 0;
            try
            {
                // GeneralSetting
               
                if (this.uctrlGeneralSetting1.Changed | this.uctrlGoogleSync1.Changed)
                {
                    genSetting = this.uctrlGeneralSetting1.GetAttribute();

                    genSetting.GoogleSyncInterval = this.objSetting.ObjGeneralSetting.GoogleSyncInterval;
                    genSetting.SyncGoogleInterval = this.objSetting.ObjGeneralSetting.SyncGoogleInterval;
                    genSetting.DisplayMotto = this.objSetting.ObjGeneralSetting.DisplayMotto;
                    genSetting.StartBigCalendar = this.objSetting.ObjGeneralSetting.StartBigCalendar;
                    genSetting.ShowThreeMonths = this.objSetting.ObjGeneralSetting.ShowThreeMonths;
                    genSetting.SingleRow = this.objSetting.ObjGeneralSetting.SingleRow;
                    genSetting.DisplayNote = this.objSetting.ObjGeneralSetting.DisplayNote;

                    Dictionary<string, AccountInfo> oldCalendarsGoogle = new Dictionary<string, AccountInfo>();
                    Dictionary<string, AccountInfo> delCalendarsGoogle = new Dictionary<string, AccountInfo>();
                    Dictionary<string, AccountInfo> newCalendarsGoogle = new Dictionary<string, AccountInfo>();
                    if (this.uctrlGoogleSync1.Changed)
                    {
                        if (!this.uctrlGoogleSync1.GetAttribute(ref genSetting.GoogleSyncInterval, ref genSetting.SyncGoogleInterval, ref oldCalendarsGoogle, ref delCalendarsGoogle, ref newCalendarsGoogle))
                        {
                            this.btnApply.Enabled = true;
                            return;
                        }
                    }
                   
                    if (genSetting.RunAtStartup != this.objSetting.ObjGeneralSetting.RunAtStartup ||
                        genSetting.GoogleSyncInterval != this.objSetting.ObjGeneralSetting.GoogleSyncInterval ||
                        genSetting.SyncGoogleInterval != this.objSetting.ObjGeneralSetting.SyncGoogleInterval)
                    {
                        type |= RefreshType.General;
                    }
                    if (genSetting.IsStartFromSunday != this.objSetting.ObjGeneralSetting.IsStartFromSunday ||
                        genSetting.ShowTraditional != this.objSetting.ObjGeneralSetting.ShowTraditional ||
                        genSetting.AutoHide != this.objSetting.ObjGeneralSetting.AutoHide ||
                        genSetting.SidebarMode != this.objSetting.ObjGeneralSetting.SidebarMode ||
                        genSetting.DisplayCalendar != this.objSetting.ObjGeneralSetting.DisplayCalendar)
                    {
                        type |= RefreshType.Calendar;
                    }

                    // Unconditional here: any General or sync change refreshes the calendar, even
                    // when the comparison above found no difference.
                    type |= RefreshType.Calendar;
                    if (genSetting.DisplayEvent != this.objSetting.ObjGeneralSetting.DisplayEvent)
                    {
                        type |= RefreshType.Appointment;
                    }
                    if (genSetting.DisplayWeather != this.objSetting.ObjGeneralSetting.DisplayWeather)
                    {
                        type |= RefreshType.Weahter;
                    }
                    if (genSetting.DisplayTodo != this.objSetting.ObjGeneralSetting.DisplayTodo)
                    {
                        type |= RefreshType.Task;
                    }
                    this.uctrlGeneralSetting1.Changed = false;
                    this.uctrlGoogleSync1.Changed = false;
                    
                }

                if (this.uctrlAppearanceSetting1.Changed)
                {
                    appearenceSetting = this.uctrlAppearanceSetting1.GetAttribute(this.objSetting.ObjAppearenceSetting.Movable);
                    type = type  | RefreshType.Calendar | RefreshType.Appointment | RefreshType.Weahter | RefreshType.Task;
                    if (this.objSetting.ObjAppearenceSetting.StyleName != appearenceSetting.StyleName)
                    {
                        type |= RefreshType.Skin;
                    }
                    if (this.objSetting.ObjAppearenceSetting.Sidebar != appearenceSetting.Sidebar)
                    {
                        type |= RefreshType.Appearance;
                    }
                    this.uctrlAppearanceSetting1.Changed = false;
                }

                if (this.uctrlWeatherSetting1.Changed)
                {
                    weatherSetting = this.uctrlWeatherSetting1.GetAttribute();
                    type |= RefreshType.Weahter;
                    this.uctrlWeatherSetting1.Changed = false;
                }

                if (this.uctrlAppointment1.Changed)
                {
                    appointment = this.uctrlAppointment1.GetAttribute();
                    type = type | RefreshType.Events | RefreshType.Appointment;
                    this.uctrlAppointment1.Changed = false;
                }

                if (this.uctrlTodoTask1.Changed)
                {
                    todoTask = this.uctrlTodoTask1.GetAttribute();
                    type = type | RefreshType.Task | RefreshType.Todos;
                    this.uctrlTodoTask1.Changed = false;
                }

                if (this.uctrlMottoSetting1.Changed)
                {
                    motto = this.uctrlMottoSetting1.GetAttribute();
                    type |= RefreshType.Motto;
                    this.uctrlMottoSetting1.Changed = false;
                }
                
                this.objSetting.StoreSettings(genSetting, appearenceSetting, weatherSetting, appointment, todoTask, motto);
                
            }
            catch (Exception exception)
            {
                SysLog.AddLog("Store setting(Apply): " + exception.Message);
                MessageBox.Show(exception.Message, Languages.FmtResString("StringError"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.btnApply.Enabled = true;
                return;
            }
            XEventHandler.ShouldRefresh(type);
            // Because the dialog stays open, the appearance page is given the stored style name so
            // its state matches what was just saved.
            this.uctrlAppearanceSetting1.StyleName = this.objSetting.ObjAppearenceSetting.StyleName;
        }

        /// <summary>
        /// Disposes the designer container, which owns both image lists; the base call disposes the
        /// form's child controls, including the pages, buttons and side list.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        
        /// <summary>
        /// Designer layout: three buttons along the bottom and seven pages stacked at the same spot
        /// on the right. Pages are added to Controls before the buttons, which puts them above the
        /// buttons in z-order; the constructor then brings the buttons to the front. AcceptButton
        /// and CancelButton make Enter trigger OK and Escape trigger Cancel. Scaling is by DPI from
        /// a 144 dpi design base. The imageList keys are set in the same order as the side-list
        /// items.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSetting));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.uctrlTodoTask1 = new DesktopiCalendar.GUI.UctrlTodoTask();
            this.uctrlGoogleSync1 = new DesktopiCalendar.GUI.UctrlGoogleSync();
            this.uctrlAppointment1 = new DesktopiCalendar.GUI.UctrlAppointment();
            this.uctrlGeneralSetting1 = new DesktopiCalendar.GUI.UctrlGeneralSetting();
            this.uctrlWeatherSetting1 = new DesktopiCalendar.GUI.UctrlWeatherSetting();
            this.uctrlAppearanceSetting1 = new DesktopiCalendar.GUI.UctrlAppearanceSetting();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.uctrlMottoSetting1 = new DesktopiCalendar.GUI.UctrlMottoSetting();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "General.png");
            this.imageList.Images.SetKeyName(1, "Appearence.png");
            this.imageList.Images.SetKeyName(2, "Weather.png");
            this.imageList.Images.SetKeyName(3, "Event.png");
            this.imageList.Images.SetKeyName(4, "Todo.png");
            this.imageList.Images.SetKeyName(5, "GCalendar.png");
            this.imageList.Images.SetKeyName(6, "");
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(390, 498);
            this.btnOk.Margin = new System.Windows.Forms.Padding(4);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(112, 34);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "&OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(512, 498);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(112, 34);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(633, 498);
            this.btnApply.Margin = new System.Windows.Forms.Padding(4);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(112, 34);
            this.btnApply.TabIndex = 3;
            this.btnApply.Text = "&Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // uctrlTodoTask1
            // 
            this.uctrlTodoTask1.Location = new System.Drawing.Point(232, 18);
            this.uctrlTodoTask1.Margin = new System.Windows.Forms.Padding(6);
            this.uctrlTodoTask1.Name = "uctrlTodoTask1";
            this.uctrlTodoTask1.Size = new System.Drawing.Size(525, 471);
            this.uctrlTodoTask1.TabIndex = 9;
            this.uctrlTodoTask1.Visible = false;
            // 
            // uctrlGoogleSync1
            // 
            this.uctrlGoogleSync1.Location = new System.Drawing.Point(232, 18);
            this.uctrlGoogleSync1.Margin = new System.Windows.Forms.Padding(8);
            this.uctrlGoogleSync1.Name = "uctrlGoogleSync1";
            this.uctrlGoogleSync1.Size = new System.Drawing.Size(525, 471);
            this.uctrlGoogleSync1.TabIndex = 8;
            this.uctrlGoogleSync1.Visible = false;
            // 
            // uctrlAppointment1
            // 
            this.uctrlAppointment1.Location = new System.Drawing.Point(232, 18);
            this.uctrlAppointment1.Margin = new System.Windows.Forms.Padding(6);
            this.uctrlAppointment1.Name = "uctrlAppointment1";
            this.uctrlAppointment1.Size = new System.Drawing.Size(525, 471);
            this.uctrlAppointment1.TabIndex = 7;
            this.uctrlAppointment1.Visible = false;
            // 
            // uctrlGeneralSetting1
            // 
            this.uctrlGeneralSetting1.Location = new System.Drawing.Point(232, 18);
            this.uctrlGeneralSetting1.Margin = new System.Windows.Forms.Padding(6);
            this.uctrlGeneralSetting1.Name = "uctrlGeneralSetting1";
            this.uctrlGeneralSetting1.Size = new System.Drawing.Size(525, 471);
            this.uctrlGeneralSetting1.TabIndex = 10;
            // 
            // uctrlWeatherSetting1
            // 
            this.uctrlWeatherSetting1.Location = new System.Drawing.Point(232, 18);
            this.uctrlWeatherSetting1.Margin = new System.Windows.Forms.Padding(6);
            this.uctrlWeatherSetting1.Name = "uctrlWeatherSetting1";
            this.uctrlWeatherSetting1.Size = new System.Drawing.Size(525, 471);
            this.uctrlWeatherSetting1.TabIndex = 5;
            // 
            // uctrlAppearanceSetting1
            // 
            this.uctrlAppearanceSetting1.Location = new System.Drawing.Point(232, 18);
            this.uctrlAppearanceSetting1.Margin = new System.Windows.Forms.Padding(6);
            this.uctrlAppearanceSetting1.Name = "uctrlAppearanceSetting1";
            this.uctrlAppearanceSetting1.Size = new System.Drawing.Size(525, 471);
            this.uctrlAppearanceSetting1.TabIndex = 4;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "General.png");
            this.imageList1.Images.SetKeyName(1, "Appearence.png");
            this.imageList1.Images.SetKeyName(2, "Event.png");
            this.imageList1.Images.SetKeyName(3, "Todo.png");
            this.imageList1.Images.SetKeyName(4, "GCalendar.png");
            // 
            // uctrlMottoSetting1
            // 
            this.uctrlMottoSetting1.Location = new System.Drawing.Point(232, 18);
            this.uctrlMottoSetting1.Margin = new System.Windows.Forms.Padding(8);
            this.uctrlMottoSetting1.Name = "uctrlMottoSetting1";
            this.uctrlMottoSetting1.Size = new System.Drawing.Size(525, 471);
            this.uctrlMottoSetting1.TabIndex = 11;
            // 
            // FormSetting
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(144F, 144F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(778, 552);
            this.Controls.Add(this.uctrlMottoSetting1);
            this.Controls.Add(this.uctrlGoogleSync1);
            this.Controls.Add(this.uctrlWeatherSetting1);
            this.Controls.Add(this.uctrlTodoTask1);
            this.Controls.Add(this.uctrlAppointment1);
            this.Controls.Add(this.uctrlGeneralSetting1);
            this.Controls.Add(this.uctrlAppearanceSetting1);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Font = new System.Drawing.Font("微软雅黑", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetting";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Setting";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSetting_FormClosing);
            this.Load += new System.EventHandler(this.FormSetting_Load);
            this.ResumeLayout(false);

        }

        #endregion
       
        #endregion
    }
}
