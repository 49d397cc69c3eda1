/*
 * Provides the dialog for creating or editing one calendar event and writing it back into an
 * iCalendar object model. On Load, the form fills its pickers, text boxes and lists from the
 * CalendarEvent it was given, or from a start date for a new event. Only after that does it attach
 * the change handlers that mark the recurrence as edited. On OK, the form checks the input and
 * builds or reuses an Event. It writes summary, location, description, owner properties, category
 * and alarm into the Event. Start, end and the recurrence rule are rewritten only for new events
 * or after a tracked change. The result is then saved through the owning calendar either as a
 * series or as a single exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

using DDay.iCal;
using DDay.iCal.Components;
using DDay.iCal.DataTypes;
using DesktopiCalendar.Kernel.Calendars;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Core;
using Jalveren.BigCalendar.Forms;
using System.Text.RegularExpressions;

namespace DesktopiCalendar.GUI
{
    /// <summary>
    /// Modal editor form whose fields (cldEvent, newEvent, hasRRule, recurenceChanged, latitude,
    /// longitude, reminder sound) carry state from Load and the pickers through to btnOk_Click and
    /// its Save helpers.
    /// </summary>
    public class FormEventEdit : Form
    {
        #region Fields
        /// <summary>
        /// Pairs a category key with a display label and a 16x16 icon. Entries are kept in
        /// imageList at the same index as the matching cboBoxCategory item.
        /// </summary>
        public class ImagePair
        {
            /// <summary>
            /// Icon drawn beside the label; null for the first entry, which is then drawn without
            /// an icon.
            /// </summary>
            public System.Drawing.Image image;
            /// <summary>
            /// Key written to the event's categories by SaveCategory. It is matched
            /// case-insensitively against combo items by InitCategory.
            /// </summary>
            public string name;
            /// <summary>
            /// Label text that cboBoxCategory_DrawItem paints for this entry, whatever the UI
            /// language.
            /// </summary>
            public string chinese;
            public ImagePair(string name, string chinese, System.Drawing.Image image)
            {
                this.image = image;
                this.name = name;
                this.chinese = chinese;
            }
        }
        /// <summary>
        /// Settings singleton, read by SaveRecurrence to choose the week start of a new rule.
        /// </summary>
        private Setting objSetting;
        /// <summary>
        /// Calendar manager singleton; supplies the calendar list on Load and records the last used
        /// calendar as default after saving.
        /// </summary>
        private CalendarManager objCalManager;
        /// <summary>
        /// Date a new event starts on. The third constructor leaves it at the field's DateTime.Now.
        /// Weekly recurrence also uses its weekday to pre-tick a day.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        /// <summary>
        /// Event being edited, or null for a new event. btnOk_Click assigns a freshly built
        /// CalendarEvent here, which SaveEditEventProperties then reads.
        /// </summary>
        private CalendarEvent cldEvent = null;
        /// <summary>
        /// Set by the caller before showing the form. When true, the shared event and its rule are
        /// edited. When false, a copy is saved as an exception and the rule is left as it was.
        /// </summary>
        public bool IsEditSerial = true;
        /// <summary>
        /// Sound file path from the reminder sound picker; stored on the event only while an alarm
        /// is chosen.
        /// </summary>
        private string reminderSound = "";
        /// <summary>
        /// Whether a reminder sound is enabled; persisted as the string form of the bool.
        /// </summary>
        private bool reminderSoundChecked = false;
        /// <summary>
        /// Cleared on Load when an existing event is shown. While true, the date pickers keep the
        /// recurrence start in step, and saving always rewrites times and rule.
        /// </summary>
        private bool newEvent = true;
        /// <summary>
        /// True when the loaded event already had a rule, so its week start (dayOfWeek) is kept
        /// instead of taken from settings.
        /// </summary>
        private bool hasRRule = false;
        /// <summary>
        /// Set by recurrence_Changed; together with newEvent it decides whether dates and rule are
        /// written back on OK.
        /// </summary>
        private bool recurenceChanged = false;
        /// <summary>
        /// True when the form was opened from the big calendar view, which then does not get its
        /// extra RefreshData call after saving.
        /// </summary>
        private bool fromMooCalendar = false;
        /// <summary>
        /// Week start copied from the first rule of an existing event; only used when hasRRule is
        /// true.
        /// </summary>
        private DayOfWeek dayOfWeek = System.DayOfWeek.Monday;
        /// <summary>
        /// Parallel to cboBoxCategory.Items. The combo index picks the entry both when drawing and
        /// when saving, so both lists must be filled in the same order.
        /// </summary>
        List<ImagePair> imageList = new List<ImagePair>();
        /// <summary>
        /// Calendars listed in cboBoxCalendar, in the same order as its items, so a combo index
        /// maps straight to a CalendarInfo.
        /// </summary>
        List<CalendarInfo> calendarsShow = new List<CalendarInfo>();

        /// <summary>
        /// Coordinates split off a stored location of the form text;lat;lon. When both are
        /// non-empty they are appended again on save and the map button is enabled.
        /// </summary>
        string latitude = "";
        string longitude = "";
        #endregion

        #region Initialization

        #region Constructors
        /// <summary>
        /// New event starting today; fromDate is set after InitializeComponent and before Load
        /// reads it.
        /// </summary>
        public FormEventEdit(bool fromMoo = false)
        {
            InitializeComponent();
            this.fromMooCalendar = fromMoo;
            fromDate = DateTime.Now;
            InitObj();
        }

        /// <summary>
        /// New event starting on the given date, for example a day clicked in a calendar view.
        /// </summary>
        public FormEventEdit(DateTime date, bool fromMoo = false)
        {
            InitializeComponent();
            this.fromMooCalendar = fromMoo;
            fromDate = date;
            InitObj();
        }

        /// <summary>
        /// Opens an existing event; Load switches to edit mode because cldEvent is non-null.
        /// </summary>
        public FormEventEdit(CalendarEvent cldEvent,bool fromMoo=false)
        {
            InitializeComponent();
            InitObj();
            this.fromMooCalendar = fromMoo;
            this.cldEvent = cldEvent;
        }

        /// <summary>
        /// Fetches the two singletons every constructor needs before Load runs.
        /// </summary>
        private void InitObj()
        {
            objSetting = Setting.Instance();
            objCalManager = CalendarManager.Instance();
        }
        #endregion

        /// <summary>
        /// Builds the whole form state in a fixed order. It sets localized texts and lists first,
        /// then the calendars (whose selection rebuilds the alarm list), then the event values,
        /// category, alarm and rule. Change tracking is attached last, so values set here do not
        /// count as user edits.
        /// </summary>
        private void FormEventEdit_Load(object sender, EventArgs e)
        {
            InitUIString();

            dtPickerToTime.Value = DateTime.Now;
            dtPickerFromTime.Value = DateTime.Now;
            bool haveDefaultCal = false;

            // A calendar is listed if it accepts new events, or if it is the calendar of the event
            // being edited even though it is read-only.
            List<CalendarInfo> calList = objCalManager.GetAllCalendars();

            calendarsShow.Clear();
            cboBoxCalendar.Items.Clear();
            LoadCategories();

            foreach (CalendarInfo cal in calList)
            {
                if ((cldEvent == null || cldEvent.ObjCalendarInfo.CalendarID != cal.CalendarID) && !cal.CanCreateEvent)
                    continue;

                cboBoxCalendar.Items.Add(cal.Name);
                calendarsShow.Add(cal);
                // The last calendar flagged as default wins the selection. Each selection fires
                // cboBoxCalendar_SelectedIndexChanged, which resets the alarm list.
                if (cal.AsDefault)
                {
                    haveDefaultCal = true;
                    cboBoxCalendar.SelectedIndex = cboBoxCalendar.Items.Count - 1;
                }
            }

            if (cldEvent != null)
            {
                // The Event component behind the chosen occurrence supplies summary, location and
                // description; the pickers come from the occurrence's own period.
                Event evt = (Event)cldEvent.ObjOccurrence.Component;
                newEvent = false;
                // Selects the event's own calendar and locks the combo, so an existing event
                // cannot be moved to another calendar here.
                cboBoxCalendar.SelectedIndex = calendarsShow.IndexOf(cldEvent.ObjCalendarInfo);
                cboBoxCalendar.Enabled = false;
                if (evt.IsAllDay)
                {
                    dtPickerFromDate.Value = cldEvent.ObjOccurrence.Period.StartTime.UTC.ToLocalTime();
                    // All-day periods end at midnight after the last day, so one second is taken
                    // off to show the last day itself. For example, 3 June 00:00 to 5 June 00:00
                    // shows 3 June to 4 June.
                    dtPickerToDate.Value = cldEvent.ObjOccurrence.Period.EndTime.UTC.ToLocalTime().AddSeconds(-1);
                    dtPickerFromTime.Value = dtPickerFromDate.Value;
                    dtPickerToTime.Value = cldEvent.ObjOccurrence.Period.EndTime.UTC.ToLocalTime();
                    ckBoxAllDay.Checked = true;

                }
                else
                {
                    dtPickerFromDate.Value = cldEvent.ObjOccurrence.Period.StartTime.UTC.ToLocalTime();
                    dtPickerToDate.Value = cldEvent.ObjOccurrence.Period.EndTime.UTC.ToLocalTime();
                    dtPickerFromTime.Value = cldEvent.ObjOccurrence.Period.StartTime.UTC.ToLocalTime();
                    dtPickerToTime.Value = cldEvent.ObjOccurrence.Period.EndTime.UTC.ToLocalTime();
                    ckBoxAllDay.Checked = false;
                }
                txtBoxSummary.Text = evt.Summary;
                string location = "";
                if (evt.Location != null)
                {
                    location = evt.Location.Value;
                    // Needs at least two semicolons. For example, "Park;31.2;121.4" gives location
                    // "Park", latitude "31.2" and longitude "121.4". Parts after the third are
                    // dropped.
                    if (location.Contains(";") && location.IndexOf(";") != location.LastIndexOf(";"))
                    {
                        
                        string[] address = location.Split(';');
                        location = address[0];
                        latitude = address[1];
                        longitude = address[2];
                        btnMap.Enabled = true;
                    }
                }
                txtBoxLocation.Text = location;
                if (evt.Description != null)
                    txtBoxDescription.Text = evt.Description.ToString()==null?"": evt.Description.Value.Replace("\n", "\r\n");

                SysLog.AddLog("Open an event");
            }
            else
            {
                // With no default calendar, the first listed one is taken; with an empty list
                // nothing is selected and OK stays as the designer left it.
                if (!haveDefaultCal && cboBoxCalendar.Items.Count > 0)
                {
                    cboBoxCalendar.SelectedIndex = 0;
                }
                dtPickerFromDate.Value = fromDate;
                dtPickerToDate.Value = fromDate;
                // A new event defaults to 08:00 to 08:30 on fromDate.
                dtPickerFromTime.Value = new DateTime(fromDate.Year, fromDate.Month, fromDate.Day, 8, 0, 0);
                dtPickerToTime.Value = ((DateTime)dtPickerFromTime.Value).AddMinutes(30);
                // The designer already checks Never, so it is cleared and set again to make
                // rdoBtnNever_CheckedChanged run and hide the end date picker.
                rdoBtnNever.Checked = false;
                rdoBtnNever.Checked = true;

                SysLog.AddLog("Create an event");
            }

            InitCategory();
            InitAlarm();
            InitRule();

            //recurrence changed event
            this.ckBoxAllDay.CheckedChanged += new EventHandler(recurrence_Changed);
            // These handlers are attached after all values are loaded, so only later edits set
            // recurenceChanged and cause dates and rule to be rewritten on OK.
            this.dtPickerFromDate.ValueChanged += new EventHandler(recurrence_Changed);
            this.dtPickerFromTime.ValueChanged += new EventHandler(recurrence_Changed);
            this.dtPickerToDate.ValueChanged += new EventHandler(recurrence_Changed);
            this.dtPickerToTime.ValueChanged += new EventHandler(recurrence_Changed);
            this.dtPickerStart.ValueChanged += new EventHandler(recurrence_Changed);
            this.dtPickerEnd.ValueChanged += new EventHandler(recurrence_Changed);
            this.rdoBtnUntil.CheckedChanged += new EventHandler(recurrence_Changed);
            this.rdoBtnNever.CheckedChanged += new EventHandler(recurrence_Changed);
            this.cboBoxPeriod.SelectedIndexChanged += new EventHandler(recurrence_Changed);
            this.objPageDaily.changed += new RecurrenceChanged(recurrence_Changed);
            this.objPageMonthly.changed += new RecurrenceChanged(recurrence_Changed);
            this.objPageWeekly.changed += new RecurrenceChanged(recurrence_Changed);
            this.objPageYearly.changed += new RecurrenceChanged(recurrence_Changed);
            // Owner drawing of category items starts here, after LoadCategories has filled
            // imageList.
            cboBoxCategory.DrawItem += cboBoxCategory_DrawItem;
            txtBoxSummary.Focus();
        }

        /// <summary>
        /// Fills the combo items and imageList together, one pair per category, so their indices
        /// line up. The first pair, None, has no icon and is the fallback selection.
        /// </summary>
        private void LoadCategories()
        {
            cboBoxCategory.Items.Clear();
            imageList.Clear();
            cboBoxCategory.Items.Add("None");
            imageList.Add(new ImagePair("None", "无", null));

            cboBoxCategory.Items.Add("Anniversary");
            imageList.Add(new ImagePair("Anniversary", "周年纪念日", Properties.Resources.Anniversary));

            cboBoxCategory.Items.Add("Birthday");
            imageList.Add(new ImagePair("Birthday", "生日", Properties.Resources.Birthday));

            cboBoxCategory.Items.Add("Business");
            imageList.Add(new ImagePair("Business", "商务", Properties.Resources.Business));

            cboBoxCategory.Items.Add("Important");
            imageList.Add(new ImagePair("Important", "重要", Properties.Resources.Important));

            cboBoxCategory.Items.Add("Personal");
            imageList.Add(new ImagePair("Personal", "个人", Properties.Resources.Personal));

            cboBoxCategory.Items.Add("Phone Call");
            imageList.Add(new ImagePair("Phone Call", "打电话", Properties.Resources.Phone_Call));

            cboBoxCategory.Items.Add("Travel Required");
            imageList.Add(new ImagePair("Travel Required", "出差需求", Properties.Resources.Travel_Required));

            cboBoxCategory.Items.Add("Vacation");
            imageList.Add(new ImagePair("Vacation", "假期", Properties.Resources.Vacation));

            cboBoxCategory.Items.Add("Meeting");
            imageList.Add(new ImagePair("Meeting", "会议", Properties.Resources.ico_huiyi));

            cboBoxCategory.Items.Add("GetTogether");
            imageList.Add(new ImagePair("GetTogether", "聚餐", Properties.Resources.ico_jucan));

            cboBoxCategory.Items.Add("Basketball");
            imageList.Add(new ImagePair("Basketball", "篮球", Properties.Resources.ico_lanqiu));

            cboBoxCategory.Items.Add("Football");
            imageList.Add(new ImagePair("Football", "足球", Properties.Resources.ico_zuqiu));

            cboBoxCategory.Items.Add("Sport");
            imageList.Add(new ImagePair("Sport", "运动", Properties.Resources.ico_yundong));

            cboBoxCategory.Items.Add("Holiday");
            imageList.Add(new ImagePair("Holiday", "节日", Properties.Resources.ico_jieri));

        }

        /// <summary>
        /// 设置语言列表。写死在代码中，不推荐重新调整显示顺序。
        /// </summary>
        private void InitUIString()
        {
            // Resource keys map to localized strings; the list items built here are also compared
            // as strings later, so the same keys must be used there.
            tabPageEvent.Text = Languages.FmtResString("formEventEditTabPageEventText");
            lblTimeToAlarm.Text = Languages.FmtResString("formEventEditlblTimeToAlarmText");
            cboBoxAlarm.Items.Clear();
            // Four alarm kinds are added here, but selecting a calendar later replaces them with
            // just None and Popup.
            cboBoxAlarm.Items.AddRange(new object[] { Languages.FmtResString("ListItemNone"),
                                                      Languages.FmtResString("formEventEditTabPageEventPopup"),
                                                      Languages.FmtResString("formEventEditTabPageEventEmail"),
                                                      Languages.FmtResString("formEventEditTabPageEventSMA")});
            ckBoxAllDay.Text = Languages.FmtResString("formEventEditckBoxAllDayText");
            lblAlarm.Text = Languages.FmtResString("formEventEditlblAlarmText");
            lblCategory.Text = Languages.FmtResString("formEventEditlblCategoryText");
            lblDescription.Text = Languages.FmtResString("formEventEditlblDescriptionText");
            lblLocation.Text = Languages.FmtResString("formEventEditlblLocationText");
            lblTo.Text = Languages.FmtResString("formEventEditlblToText");
            lblFrom.Text = Languages.FmtResString("formEventEditlblFromText");
            lblSummary.Text = Languages.FmtResString("formEventEditlblSummaryText");
            lblCalendar.Text = Languages.FmtResString("formEventEditlblCalendarText");
            linkLabel1.Text = Languages.FmtResString("formEventEditlinkLabel1");
            tabPageRecurrence.Text = Languages.FmtResString("EventEditRecurrence");
            lblEnd.Text = Languages.FmtResString("formEventEditlblEnd");
            lblStart.Text = Languages.FmtResString("formEventEditlblStart");
            rdoBtnUntil.Text = Languages.FmtResString("formEventEditrdoBtnUntilText");
            rdoBtnNever.Text = Languages.FmtResString("formEventEditrdoBtnNeverText");
            lblRange.Text = Languages.FmtResString("formEventEditlblRangeText");
            lblRule.Text = Languages.FmtResString("formEventEditlblRuleText");
            cboBoxPeriod.Items.Clear();
            // Item order fixes the indices 0 to 4 (None, Daily, Weekly, Monthly, Yearly) that
            // cboBoxPeriod_SelectedIndexChanged uses to show pages. SaveRecurrence compares the
            // selected text against the same localized strings.
            cboBoxPeriod.Items.AddRange(new object[] { Languages.FmtResString("ListItemNone"),
                                                       Languages.FmtResString("ListItemDaily"),
                                                       Languages.FmtResString("ListItemWeekly"),
                                                       Languages.FmtResString("ListItemMonthly"),
                                                       Languages.FmtResString("ListItemYearly")});
            lblPeriod.Text = Languages.FmtResString("formEventEditlblPeriodText");
            btnOk.Text = Languages.FmtResString("formEventEditbtnOkText");
            btnCancel.Text = Languages.FmtResString("formEventEditbtnCancelText");
            Text = Languages.FmtResString("formEventEditTabPageEventText");
            cboTimeToAlarm.Items.Clear();
            // Index order must match the switches in InitAlarm and SaveAlarm: 0, 5, 15, 30
            // minutes, 1 and 2 hours, 1 and 2 days, 1 week.
            cboTimeToAlarm.Items.AddRange(new object[] { 
                                                       "0 " + Languages.FmtResString("StringMinutes"), 
                                                       "5 " + Languages.FmtResString("StringMinutes"), 
                                                       "15 " + Languages.FmtResString("StringMinutes"), 
                                                       "30 " + Languages.FmtResString("StringMinutes"), 
                                                       "1 " + Languages.FmtResString("StringHour"),
                                                       "2 " + Languages.FmtResString("StringHours"),
                                                       "1 " + Languages.FmtResString("StringDay"), 
                                                       "2 " + Languages.FmtResString("StringDays"),
                                                       "1 " + Languages.FmtResString("StringWeek")});
            tabControl1.SelectedIndex = 0;
        }

        /// <summary>
        /// 初始化事件的循环规则
        /// </summary>
        private void InitRule()
        {
           
            // Starts from no recurrence with an end date one month after the start picker; an
            // existing rule then overrides both through InitRecurrence.
            cboBoxPeriod.SelectedIndex = 0;
            dtPickerStart.Enabled = false;
            dtPickerEnd.Value = dtPickerStart.Value.AddMonths(1);

            if (cldEvent != null)
            {
                Event evt = (Event)cldEvent.ObjOccurrence.Component;
                if (evt.RRule != null && evt.RRule.Length > 0)
                {
                    // The recurrence start picker takes the series start, not the start of the
                    // occurrence that was opened.
                    dtPickerStart.Value = evt.Start.UTC.ToLocalTime();
                    
                    hasRRule = true;
                    // The week start of the first rule is kept so that saving does not replace it
                    // with the user setting.
                    dayOfWeek = evt.RRule[0].Wkst;
                    InitRecurrence();
                }
            }
        }

        /// <summary>
        /// 绘制事件类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboBoxCategory_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Paints the icon at 2 px from the left edge and the label at 20 px. Items without an
            // icon get their label at the edge. Any drawing error, including an Index of -1 when
            // no item exists, is swallowed so the combo still shows.
            Graphics g = e.Graphics;
            Font f = this.Font;
            System.Drawing.Brush b = System.Drawing.Brushes.Black;
            try
            {
                e.DrawFocusRectangle();
                e.DrawBackground();

                if (imageList[e.Index].image != null)
                {
                    g.DrawImage(imageList[e.Index].image, e.Bounds.X + 2, e.Bounds.Y, 16, 16);
                    g.DrawString(imageList[e.Index].chinese, f, b, e.Bounds.X + 20, e.Bounds.Y);
                }
                else
                {
                    g.DrawString(imageList[e.Index].chinese, f, b, e.Bounds.X + 0, e.Bounds.Y);
                }
            }
            catch
            {
                //ignore this.
            }
        }

        /// <summary>
        /// 编辑事件时，初始化已有的事件的具体属性到界面
        /// </summary>
        private void InitCategory()
        {
            // Defaults to None. The category shown is taken from the first value of the last
            // category entry, compared without case against the combo's item texts.
            cboBoxCategory.SelectedIndex = 0;
            cboTimeToAlarm.SelectedIndex = 0;
            if (cldEvent != null)
            {
                try
                {
                    Event evt = (Event)cldEvent.ObjOccurrence.Component;
                    if (evt.Categories != null
                        && evt.Categories.Length > 0
                        && evt.Categories[evt.Categories.Length - 1].Values != null
                        && evt.Categories[evt.Categories.Length - 1].Values.Count > 0)
                    {
                        // A value containing this marker is shown as None rather than searched
                        // for.
                        if (evt.Categories[evt.Categories.Length - 1].Values[0].Value.Contains("2005#event"))
                        {
                            cboBoxCategory.SelectedIndex = 0;
                            return;
                        }
                        for (int i = 0; i < cboBoxCategory.Items.Count; i++)
                        {
                            if (cboBoxCategory.Items[i].ToString().ToLower() == evt.Categories[evt.Categories.Length - 1].Values[0].Value.ToLower())
                            {
                                cboBoxCategory.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                }
                catch
                {
                    cboBoxCategory.SelectedIndex = 0;
                    return;
                }

            }
        }

        /// <summary>
        /// 编辑事件，初始化日程提醒的具体属性到界面
        /// </summary>
        private void InitAlarm()
        {
            // Alarm is shown as none unless the event has at least one alarm. Only the first
            // alarm's trigger is read, as a whole number of minutes.
            cboBoxAlarm.SelectedIndex = 0;
            cboTimeToAlarm.SelectedIndex = 0;
            buttonRS.Enabled = false;
            if (cldEvent != null)
            {
                Event evt = (Event)cldEvent.ObjOccurrence.Component;
                if (evt.Alarms != null && evt.Alarms.Count > 0)
                {
                    // The sound path is only loaded when the stored flag parses as true.
                    if (evt.Properties.ContainsKey("IsSoundReminder"))
                    {
                        reminderSoundChecked = bool.Parse(evt.Properties["IsSoundReminder"].Value);
                        if (evt.Properties.ContainsKey("SoundPath") && reminderSoundChecked)
                        {
                            reminderSound = evt.Properties["SoundPath"].Value;
                        }
                    }

                    // Index 1 is Popup, the only alarm kind the list holds once a calendar has
                    // been selected.
                    cboBoxAlarm.SelectedIndex = 1;
                    int minutes = (int)evt.Alarms[0].Trigger.Duration.Value.TotalMinutes;
                    // Trigger offsets are negative minutes before the start. For example, -60
                    // selects index 4, and -1440 selects index 6.
                    switch (minutes)
                    {
                        case 0:
                            cboTimeToAlarm.SelectedIndex = 0;
                            break;
                        case -5:
                            cboTimeToAlarm.SelectedIndex = 1;
                            break;
                        case -15:
                            cboTimeToAlarm.SelectedIndex = 2;
                            break;
                        case -30:
                            cboTimeToAlarm.SelectedIndex = 3;
                            break;
                        case -60:
                            cboTimeToAlarm.SelectedIndex = 4;
                            break;
                        case -120:
                            cboTimeToAlarm.SelectedIndex = 5;
                            break;
                        case -1440:
                            cboTimeToAlarm.SelectedIndex = 6;
                            break;
                        case -2880:
                            cboTimeToAlarm.SelectedIndex = 7;
                            break;
                        case -10080:
                            cboTimeToAlarm.SelectedIndex = 8;
                            break;
                        default:
                            // Any other offset is appended as a new item. For example, -45 adds
                            // "45" plus the localized minutes word, which SaveAlarm parses back.
                            cboTimeToAlarm.Items.Add(string.Format("{0} " + Languages.FmtResString("StringMinutes"), -(int)evt.Alarms[0].Trigger.Duration.Value.TotalMinutes));
                            cboTimeToAlarm.SelectedIndex = cboTimeToAlarm.Items.Count - 1;
                            break;
                    }
                }
            }
        }
        #endregion
        #region Init Recurrence
        /// <summary>
        /// Each Init helper switches the period combo by its localized text and then lets the
        /// matching page load the pattern's details.
        /// </summary>
        private void InitDaily(RecurrencePattern rp)
        {
            cboBoxPeriod.SelectedItem = Languages.FmtResString("ListItemDaily");
            objPageDaily.InitPageDaily(rp);
        }

        private void InitWeekly(RecurrencePattern rp)
        {
            // Week-day ticks are cleared first so only the rule's days end up checked.
            objPageWeekly.ClearAllChecked();
            cboBoxPeriod.SelectedItem = Languages.FmtResString("ListItemWeekly");
            objPageWeekly.InitPageWeekly(rp);
        }

        private void InitMonthly(RecurrencePattern rp)
        {
            cboBoxPeriod.SelectedItem = Languages.FmtResString("ListItemMonthly");
            objPageMonthly.InitPageMonthly(rp);
        }

        /// <summary>
        /// The yearly page also needs the series start date in local time, passed in as start.
        /// </summary>
        private void InitYearly(RecurrencePattern rp, iCalDateTime start)
        {
            cboBoxPeriod.SelectedItem = Languages.FmtResString("ListItemYearly");
            objPageYearly.InitPageYearly(rp, start);
        }

        /// <summary>
        /// 编辑事件时，初始化已有的循环规则到界面
        /// </summary>
        private void InitRecurrence()
        {
            // Chooses the page for the first rule's frequency and sets the Until picker; later
            // rules are not shown.
            if (cldEvent == null)
                return;
            Event evt = cldEvent.ObjOccurrence.Component as Event;
            if (evt.RRule != null && evt.RRule.Length > 0)
            {
                RecurrencePattern rp = evt.RRule[0];
                switch (rp.Frequency)
                {
                    case FrequencyType.Daily:
                        InitDaily(rp);
                        break;
                    case FrequencyType.Weekly:
                        // A weekly rule with interval 1 and exactly Monday to Friday, in that
                        // order (DayOfWeek values 1 to 5), is shown on the Daily page. Days stored
                        // in another order fall through to the Weekly page.
                        if (rp.ByDay.Count == 5 && rp.Interval == 1)
                        {
                            bool workDays = true;
                            for (int i = 1; i <= 5; i++)
                            {
                                if ((int)rp.ByDay[i - 1].DayOfWeek != i)
                                    workDays = false;
                            }
                            if (workDays)
                            {
                                InitDaily(rp);
                                break;
                            }
                        }
                        InitWeekly(rp);
                        break;
                    case FrequencyType.Monthly:
                        InitMonthly(rp);
                        break;
                    case FrequencyType.Yearly:
                        InitYearly(rp, (iCalDateTime)evt.Start.Date.ToLocalTime());
                        break;
                }
                // With an Until date, the Until option is checked and the picker shown. All-day
                // events may hold a floating date, which is shown as stored, while UTC values are
                // converted to local time.
                if (rp.Until != null)
                {
                    rdoBtnUntil.Checked = true;
                    if (evt.IsAllDay)
                    {
                        if (rp.Until.IsUniversalTime)
                            dtPickerEnd.Value = rp.Until.UTC.ToLocalTime();
                        else
                            dtPickerEnd.Value = rp.Until.Value;
                    }
                    else
                        dtPickerEnd.Value = rp.Until.UTC.ToLocalTime();
                    dtPickerEnd.Show();
                }
                else
                    dtPickerEnd.Hide();
            }
        }
        #endregion
        #region form Event Handlers
        /// <summary>
        /// Closes without saving; DialogResult stays as the designer set it for the Cancel button.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            SysLog.AddLog("Edit event canceled");
            Close();
        }

        /// <summary>
        /// Runs whenever the calendar changes, including during Load. It narrows the alarm choices
        /// to None and Popup and resets the alarm to None. For a calendar that cannot take events
        /// it shows a reason and disables OK.
        /// </summary>
        private void cboBoxCalendar_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboBoxCalendar.SelectedIndex < 0)
                return;
            CalendarInfo info = calendarsShow[cboBoxCalendar.SelectedIndex];
            btnOk.Enabled = true;

            cboBoxAlarm.Items.Clear();
            cboBoxAlarm.Items.Add(Languages.FmtResString("ListItemNone"));
            cboBoxAlarm.Items.Add(Languages.FmtResString("formEventEditTabPageEventPopup"));

            cboBoxAlarm.SelectedIndex = 0;
            linkLabel1.Text = "";

            // The read-only case and the other non-creatable case get different messages.
            if (!info.CanCreateEvent)
            {
                if (info.IsReadOnly)
                    this.linkLabel1.Text = Languages.FmtResString("formEventEditlinkLabel4");
                else
                    this.linkLabel1.Text = Languages.FmtResString("formEventEditlinkLabel6");
                this.btnOk.Enabled = false;
            }
        }

        /// <summary>
        /// The sound button and lead-time list are usable only when an alarm kind other than None
        /// is chosen.
        /// </summary>
        private void cboBoxAlarm_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboBoxAlarm.SelectedIndex >= 1)
            {
                buttonRS.Enabled = true;
                cboTimeToAlarm.Enabled = true;
            }
            else
            {
                buttonRS.Enabled = false;
                cboTimeToAlarm.Enabled = false;
            }
        }

        /// <summary>
        /// All-day events hide the time pickers; their values are then ignored when saving the
        /// start and end.
        /// </summary>
        private void ckBoxAllDay_CheckedChanged(object sender, EventArgs e)
        {
            if (ckBoxAllDay.Checked == true)
            {
                dtPickerFromTime.Visible = false;
                dtPickerToTime.Visible = false;
            }
            else
            {
                dtPickerFromTime.Visible = true;
                dtPickerToTime.Visible = true;
            }
        }

        /// <summary>
        /// Index 0 or no selection disables every recurrence control; otherwise all are enabled. In
        /// both cases only the page matching the index is made visible.
        /// </summary>
        private void cboBoxPeriod_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboBoxPeriod.SelectedIndex <= 0)
            {
                rdoBtnNever.Enabled = false;
                rdoBtnUntil.Enabled = false;
                dtPickerEnd.Enabled = false;
                objPageYearly.Enabled = false;
                objPageMonthly.Enabled = false;
                objPageWeekly.Enabled = false;
                objPageDaily.Enabled = false;
                objPageNone.Enabled = false;
                dtPickerStart.Enabled = false;
                objPageNone.Visible = cboBoxPeriod.SelectedIndex == 0;
                objPageDaily.Visible = cboBoxPeriod.SelectedIndex == 1;
                objPageWeekly.Visible = cboBoxPeriod.SelectedIndex == 2;
                objPageMonthly.Visible = cboBoxPeriod.SelectedIndex == 3;
                objPageYearly.Visible = cboBoxPeriod.SelectedIndex == 4;
            }
            else
            {
                rdoBtnNever.Enabled = true;
                rdoBtnUntil.Enabled = true;
                dtPickerEnd.Enabled = true;
                objPageYearly.Enabled = true;
                objPageMonthly.Enabled = true;
                objPageWeekly.Enabled = true;
                objPageDaily.Enabled = true;
                objPageNone.Enabled = true;
                dtPickerStart.Enabled = true;
                objPageNone.Visible = cboBoxPeriod.SelectedIndex == 0;
                objPageDaily.Visible = cboBoxPeriod.SelectedIndex == 1;
                objPageWeekly.Visible = cboBoxPeriod.SelectedIndex == 2;
                if (objPageWeekly.Visible)
                {
                    // Ticks the weekday of fromDate, which for an edited event is the form's
                    // default date rather than the event's start.
                    objPageWeekly.TickWeek(fromDate.DayOfWeek);
                }
                objPageMonthly.Visible = cboBoxPeriod.SelectedIndex == 3;
                objPageYearly.Visible = cboBoxPeriod.SelectedIndex == 4;
            }
        }

        /// <summary>
        /// Keeps the recurrence start equal to the chosen start date. If the start is now at or
        /// after the end, the end is moved to 30 minutes after the start. For example, from 10:00
        /// and to 09:00 on the same day gives an end of 10:30.
        /// </summary>
        private void dtPickerFromDate_ValueChanged(object sender, EventArgs e)
        {
            dtPickerStart.Value = dtPickerFromDate.Value;
            DateTime fromTime = new DateTime(dtPickerFromDate.Value.Year, dtPickerFromDate.Value.Month, dtPickerFromDate.Value.Day, ((DateTime)dtPickerFromTime.Value).Hour, ((DateTime)dtPickerFromTime.Value).Minute, ((DateTime)dtPickerFromTime.Value).Second);
            // Start and end are built by combining each date picker's date with its time picker's
            // time of day.
            DateTime toTime = new DateTime(dtPickerToDate.Value.Year, dtPickerToDate.Value.Month, dtPickerToDate.Value.Day, ((DateTime)dtPickerToTime.Value).Hour, ((DateTime)dtPickerToTime.Value).Minute, ((DateTime)dtPickerToTime.Value).Second);
            if (newEvent)
            {
                dtPickerStart.Value = dtPickerFromDate.Value;
            }
            if (fromTime >= toTime)
            {
                dtPickerToDate.Value = fromTime.AddMinutes(30);
                dtPickerToTime.Value = fromTime.AddMinutes(30);
            }
        }

        private void dtPickerStart_ValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The Until date picker is visible only while Never is not checked.
        /// </summary>
        private void rdoBtnNever_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoBtnNever.Checked)
                dtPickerEnd.Hide();
            else
                dtPickerEnd.Show();
        }

        /// <summary>
        /// Same rule as for the start date: an end not after the new start is pushed to start plus
        /// 30 minutes, updating both end pickers.
        /// </summary>
        private void dtPickerFromTime_ValueChanged(object sender, EventArgs e)
        {
            DateTime fromTime = new DateTime(dtPickerFromDate.Value.Year, dtPickerFromDate.Value.Month, dtPickerFromDate.Value.Day, ((DateTime)dtPickerFromTime.Value).Hour, ((DateTime)dtPickerFromTime.Value).Minute, ((DateTime)dtPickerFromTime.Value).Second);
            DateTime toTime = new DateTime(dtPickerToDate.Value.Year, dtPickerToDate.Value.Month, dtPickerToDate.Value.Day, ((DateTime)dtPickerToTime.Value).Hour, ((DateTime)dtPickerToTime.Value).Minute, ((DateTime)dtPickerToTime.Value).Second);
            if (fromTime >= toTime)
            {
                dtPickerToDate.Value = fromTime.AddMinutes(30);
                dtPickerToTime.Value = fromTime.AddMinutes(30);
            }
        }

        /// <summary>
        /// Target of every recurrence-related change handler attached in Load; never cleared during
        /// the form's life.
        /// </summary>
        private void recurrence_Changed(object sender, EventArgs e)
        {
            recurenceChanged = true;
        }

        /// <summary>
        /// Disables OK during the save, so Enter or repeated clicks cannot save twice. Every early
        /// return and the error path enable it again.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            btnOk.Enabled = false;
            try
            {
                DateTime fromTime;
                DateTime toTime;
                iCalTimeZone icalzone = null;

                // All-day ranges run from midnight of the first day to midnight after the last.
                // For example, 3 to 4 June gives 3 June 00:00 to 5 June 00:00. Timed ranges are
                // converted to UTC before comparing.
                if (ckBoxAllDay.Checked)
                {
                    fromTime = new DateTime(dtPickerFromDate.Value.Year, dtPickerFromDate.Value.Month, dtPickerFromDate.Value.Day, 0, 0, 0);
                    toTime = new DateTime(dtPickerToDate.Value.Year, dtPickerToDate.Value.Month, dtPickerToDate.Value.Day, 0, 0, 0).AddDays(1);
                }
                else
                {
                    fromTime = new DateTime(dtPickerFromDate.Value.Year, dtPickerFromDate.Value.Month, dtPickerFromDate.Value.Day, ((DateTime)dtPickerFromTime.Value).Hour, ((DateTime)dtPickerFromTime.Value).Minute, ((DateTime)dtPickerFromTime.Value).Second).ToUniversalTime();
                    toTime = new DateTime(dtPickerToDate.Value.Year, dtPickerToDate.Value.Month, dtPickerToDate.Value.Day, ((DateTime)dtPickerToTime.Value).Hour, ((DateTime)dtPickerToTime.Value).Minute, ((DateTime)dtPickerToTime.Value).Second).ToUniversalTime();
                }
                if (txtBoxSummary.Text.Length <= 0)
                {
                    MessageBox.Show(Languages.FmtResString("formEventEdittxtBoxSummaryText"), Languages.FmtResString("StringWarning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    btnOk.Enabled = true;
                    return;
                }
                else if ((!ckBoxAllDay.Checked && fromTime >= toTime) || (ckBoxAllDay.Checked && fromTime.Date > toTime.Date))
                {
                    MessageBox.Show(Languages.FmtResString("formEventEditckBoxAllDayText1"), Languages.FmtResString("StringWarning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    btnOk.Enabled = true;
                    return;
                }
                else if (rdoBtnUntil.Checked && dtPickerEnd.Value.Date < dtPickerStart.Value.Date)
                {
                    MessageBox.Show(Languages.FmtResString("formEventEditrdoBtnUntilText1"), Languages.FmtResString("StringWarning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    btnOk.Enabled = true;
                    return;
                }

                CalendarInfo selCal = null;
                int index = 0;
                // Walks calendarsShow to the selected index, the same mapping as in the calendar
                // handler.
                foreach (CalendarInfo info in calendarsShow)
                {
                    if (index == cboBoxCalendar.SelectedIndex)
                    {
                        selCal = info;
                        break;
                    }
                    index++;
                }

                // The calendar's iCalendar data is loaded on demand before an event is created in
                // or saved to it.
                if (!selCal.CalObject.HasiCalObject)
                {
                    selCal.CalObject.LoadFromIcs();
                }

                Event evt;
                if (cldEvent == null)
                {
                    //新增加的Event
                    evt = selCal.CalObject.CreateEvent();
                    Occurrence addOccurrence = new Occurrence();
                    addOccurrence.Component = evt;

                    cldEvent = new CalendarEvent(calendarsShow[this.cboBoxCalendar.SelectedIndex], addOccurrence);
                }
                else
                {
                    // Series edits change the shared Event in place. A single-occurrence edit
                    // works on a copy, which is later stored as an exception of the series.
                    if (IsEditSerial)
                    {
                        evt = (Event)cldEvent.ObjOccurrence.Component;
                    }
                    else
                    {
                        evt = (Event)((iCalObject)cldEvent.ObjOccurrence.Component).Copy();
                    }
                }
                evt.Summary = txtBoxSummary.Text;
                // Coordinates are reattached only when both were parsed on Load, keeping the
                // text;lat;lon form intact.
                if (string.IsNullOrEmpty(latitude) || string.IsNullOrEmpty(longitude))
                {
                    evt.Location = txtBoxLocation.Text;
                }
                else
                {
                    evt.Location = txtBoxLocation.Text + ";" + latitude + ";" + longitude;
                }
                evt.Description = txtBoxDescription.Text;
                if (evt.Last_Modified == null) evt.Last_Modified = new iCalDateTime();
                evt.Last_Modified.IsUniversalTime = true;
                evt.Last_Modified.Value = DateTime.Now.ToUniversalTime();
                // Removes the fractional second. For example, 12:00:05.7 becomes 12:00:05, because
                // ticks minus ticks modulo TicksPerSecond (10,000,000) is a whole number of
                // seconds.
                evt.Last_Modified.Value = new DateTime(evt.Last_Modified.Value.Ticks-evt.Last_Modified.Value.Ticks%TimeSpan.TicksPerSecond, evt.Last_Modified.Value.Kind);

                // Owner properties are added once and never overwritten on later edits; nickname
                // and avatar need a signed-in user.
                if (!evt.Properties.ContainsKey("X-OWNER-OPENID"))
                {
                    new Property(evt, "X-OWNER-OPENID", CalendarManager.Instance().OpenId);
                }
                if (!evt.Properties.ContainsKey("X-OWNER-NICKNAME") && LoginWindow.MeInfo != null)
                {
                    new Property(evt, "X-OWNER-NICKNAME", LoginWindow.MeInfo.Binding.WeChat.BasicInfo.Nickname);
                }
                if (!evt.Properties.ContainsKey("X-OWNER-AVATAR") && LoginWindow.MeInfo != null)
                {
                    new Property(evt, "X-OWNER-AVATAR", LoginWindow.MeInfo.Binding.WeChat.BasicInfo.AvatarUrl);
                }

                SaveCategory(evt);
                SaveAlarm(evt);
                // Start, end and rule are written only for new events or after a tracked change,
                // so editing just the text of an existing event keeps its stored times.
                if (newEvent || recurenceChanged)
                    if (!SaveEditEventProperties(icalzone, evt))
                    {
                        btnOk.Enabled = true;
                        return;
                    }
                // Exceptions are saved with the original occurrence so the copy can be tied to it;
                // series and new events go through SaveEvent.
                if (!IsEditSerial)
                {
                    cldEvent.ObjCalendarInfo.CalObject.SaveExceptionEvent(cldEvent, evt);
                }
                else
                {
                    cldEvent.ObjCalendarInfo.CalObject.SaveEvent(evt, false);//新建事件也一样
                }

                // The calendar just used becomes the default, which Load selects the next time the
                // form opens.
                objCalManager.SetDefaultCalendar(cldEvent.ObjCalendarInfo);
            }
            catch (Exception exc)
            {
                SysLog.AddLog("Add or modify event: " + exc.Message);
                MessageBox.Show(exc.Message, Languages.FmtResString("StringError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                btnOk.Enabled = true;
                return;
            }
            // Only after a successful save are the views asked to refresh and the form closed with
            // OK.
            XEventHandler.ShouldRefresh(RefreshType.CLDRefresh);
            if (!fromMooCalendar&&MainForm.MooCalendar != null) MainForm.MooCalendar.RefreshData();
            SysLog.AddLog("Save an event down");
            DialogResult = DialogResult.OK;
            this.Close();
        }


        /// <summary>
        /// 安装时区文件
        /// </summary>
        /// <param name="icalzone">时区</param>
        private void SaveTimeZone(ref iCalTimeZone icalzone)
        {
            // For timed events, finds the calendar's time zone whose TZID equals the Windows
            // standard zone name. If none matches, it builds one from the Windows zone data and
            // adds it to the calendar, returning it through icalzone.
            if (!ckBoxAllDay.Checked)
            {
                Event evt = (Event)cldEvent.ObjOccurrence.Component;
                if (evt.iCalendar.TimeZones == null) evt.iCalendar.TimeZones = new List<iCalTimeZone>();
                Win32.TimeZoneInformation localzone;
                Win32.GetTimeZoneInformation(out localzone);
                bool zoneExist = false;
                foreach (iCalTimeZone zone in ((iCalObject)evt).iCalendar.TimeZones)
                    if (localzone.standardName == zone.TZID.ID)
                    {
                        icalzone = zone;
                        zoneExist = true;
                        break;
                    }
                if (!zoneExist)
                {
                    icalzone = new iCalTimeZone();
                    BaseCalendar.CreateVTimeZone(localzone, ref icalzone);
                    evt.iCalendar.AddChild(icalzone);
                }
            }
        }

        /// <summary>
        /// 保存分类
        /// </summary>
        private void SaveCategory(Event evt)
        {
            // Stores the key of the selected entry, not the drawn label, so InitCategory can match
            // it back against the combo items.
            string categtext = imageList[cboBoxCategory.SelectedIndex].name;
            evt.Categories = null;

            if (evt.Categories != null && evt.Categories.Length > 0)
                evt.Categories[evt.Categories.Length - 1] = new TextCollection(categtext);
            else
            {
                evt.AddCategory(categtext);
            }
        }


        /// <summary>
        /// Keeps at most one alarm: existing alarms are removed and one new one with the chosen
        /// lead time is added. The sound settings are stored as event properties. With None
        /// selected, all alarms are removed and the list is set to null.
        /// </summary>
        private void SaveAlarm(Event evt)
        {
            if (cboBoxAlarm.SelectedIndex >= 1)
            {
                if (evt.Alarms == null) evt.Alarms = new List<Alarm>();
                while (evt.Alarms.Count > 0)
                {
                    evt.RemoveChild(evt.Alarms[0]);
                }
                Alarm alarm = new Alarm();
                evt.AddAlarm(alarm);
                alarm.Summary = evt.Summary;
                // Negative triggers fire before the event start; indices follow the list built in
                // InitUIString.
                switch (cboTimeToAlarm.SelectedIndex)
                {
                    case 0:// 0 minutes
                        alarm.Trigger = new Trigger(TimeSpan.FromMinutes(0));
                        break;
                    case 1:// 5 minutes
                        alarm.Trigger = new Trigger(TimeSpan.FromMinutes(-5));
                        break;
                    case 2:// 15 minutes
                        alarm.Trigger = new Trigger(TimeSpan.FromMinutes(-15));
                        break;
                    case 3:// 30 minutes
                        alarm.Trigger = new Trigger(TimeSpan.FromMinutes(-30));
                        break;
                    case 4:// 1 hour
                        alarm.Trigger = new Trigger(TimeSpan.FromHours(-1));
                        break;
                    case 5:// 2 hours
                        alarm.Trigger = new Trigger(TimeSpan.FromHours(-2));
                        break;
                    case 6:// 1 day
                        alarm.Trigger = new Trigger(TimeSpan.FromDays(-1));
                        break;
                    case 7:// 2 days
                        alarm.Trigger = new Trigger(TimeSpan.FromDays(-2));
                        break;
                    case 8:// 1 week
                        alarm.Trigger = new Trigger(TimeSpan.FromDays(-7));
                        break;
                    default:
                        // Custom items have the form number, space, localized word. TrimEnd strips
                        // trailing characters found in that word, and int.Parse accepts the
                        // trailing space. For example, "45 minutes" gives 45 and a trigger of -45
                        // minutes.
                        int minutestoAlarm = int.Parse(cboTimeToAlarm.Text.TrimEnd(Languages.FmtResString("StringMinutes").ToCharArray()));
                        alarm.Trigger = new Trigger(TimeSpan.FromMinutes(-minutestoAlarm));
                        break;
                }
                // The property is created first if missing, so the indexer on the next line finds
                // it.
                if (!evt.Properties.ContainsKey("IsSoundReminder"))
                {
                    new Property(evt, "IsSoundReminder", "");
                }
                evt.Properties["IsSoundReminder"].Value = reminderSoundChecked.ToString();

                if (!evt.Properties.ContainsKey("SoundPath"))
                {
                    new Property(evt, "SoundPath", "");
                }
                evt.Properties["SoundPath"].Value = reminderSound;
            }
            else
            {
                while (evt.Alarms != null && evt.Alarms.Count > 0)
                {
                    evt.RemoveChild(evt.Alarms[0]);
                }
                evt.Alarms = null;
            }
        }

        /// <summary>
        /// Writes start, end, duration and, when a period is chosen, the rule. The recurrence start
        /// date, or the From date when there is no recurrence, is combined with the From time, with
        /// seconds dropped. The original span is then added. For example, 09:00 to 10:30 with a
        /// recurrence start on Wednesday gives Wednesday 09:00 to 10:30.
        /// </summary>
        private bool SaveEditEventProperties(iCalTimeZone zone, Event evt)
        {
            // A new occurrence has no period yet, so one is created before the event is saved.
            if (cldEvent.ObjOccurrence.Period == null)
            {
                cldEvent.ObjOccurrence.Period = new Period();
            }

            DateTime startTime;
            if ((string)cboBoxPeriod.SelectedItem != Languages.FmtResString("ListItemNone"))
            {
                startTime = new DateTime(dtPickerStart.Value.Year, dtPickerStart.Value.Month, dtPickerStart.Value.Day, ((DateTime)dtPickerFromTime.Value).Hour, ((DateTime)dtPickerFromTime.Value).Minute, 0);
            }
            else
            {
                // Choosing None removes any existing rule.
                evt.RRule = null;
                startTime = new DateTime(dtPickerFromDate.Value.Year, dtPickerFromDate.Value.Month, dtPickerFromDate.Value.Day, ((DateTime)dtPickerFromTime.Value).Hour, ((DateTime)dtPickerFromTime.Value).Minute, 0);
            }
            DateTime endTime;
            DateTime origiFromTime = new DateTime(dtPickerFromDate.Value.Year, dtPickerFromDate.Value.Month, dtPickerFromDate.Value.Day, ((DateTime)dtPickerFromTime.Value).Hour, ((DateTime)dtPickerFromTime.Value).Minute, 0);
            DateTime origiToTime = new DateTime(dtPickerToDate.Value.Year, dtPickerToDate.Value.Month, dtPickerToDate.Value.Day, ((DateTime)dtPickerToTime.Value).Hour, ((DateTime)dtPickerToTime.Value).Minute, 0);
            endTime = startTime + (origiToTime - origiFromTime);

            // All-day events store dates only, with DTEnd as the day after the end. For example,
            // an end of 4 June gives DTEnd 5 June. Timed events store both ends in UTC, and the
            // duration is their difference.
            if (ckBoxAllDay.Checked)
            {
                evt.IsAllDay = true;
                evt.DTStart = startTime.Date;
                evt.DTEnd = endTime.AddDays(1).Date;
                evt.Duration = evt.DTEnd - evt.DTStart;
                evt.IsAllDay = true;
            }
            else
            {
                evt.DTStart = new iCalDateTime(startTime.ToUniversalTime());
                evt.DTStart.IsUniversalTime = true;
                evt.DTEnd = new iCalDateTime(endTime.ToUniversalTime());
                evt.DTEnd.IsUniversalTime = true;
                evt.Duration = evt.DTEnd - evt.DTStart;
                evt.IsAllDay = false;
            }

            if ((string)cboBoxPeriod.SelectedItem != Languages.FmtResString("ListItemNone"))
            {
                // A missing rule is created as a one-element array, so SaveRecurrence can fill
                // element 0.
                if (evt.RRule == null)
                {
                    evt.RRule = new RecurrencePattern[1];
                    evt.RRule[0] = new RecurrencePattern();
                }
                // Single-occurrence edits keep the series rule as it is.
                if (IsEditSerial)
                    SaveRecurrence(ref evt);
            }

            return true;
        }

        /// <summary>
        /// 安装循环规则
        /// </summary>
        /// <param name="evt"></param>
        private void SaveRecurrence(ref Event evt)
        {
            // Sets the frequency from the selected period text and lets the matching page write
            // its details into the pattern. Any text other than Daily, Weekly or Monthly is
            // treated as Yearly, since the caller has already excluded None.
            RecurrencePattern rp = evt.RRule[0];
            string period = (string)cboBoxPeriod.SelectedItem;

            if (period == Languages.FmtResString("ListItemDaily"))
            {
                rp.Frequency = FrequencyType.Daily;
                objPageDaily.SavePageDaily(ref rp);
            }
            else if (period == Languages.FmtResString("ListItemWeekly"))
            {
                rp.Frequency = FrequencyType.Weekly;
                objPageWeekly.SavePageWeekly(ref rp);
            }
            else if (period == Languages.FmtResString("ListItemMonthly"))
            {
                rp.Frequency = FrequencyType.Monthly;
                objPageMonthly.SavePageMonthly(ref rp);
            }
            else
            {
                rp.Frequency = FrequencyType.Yearly;
                objPageYearly.SavePageYearly(ref rp);
            }

            // An existing rule keeps its week start; a new rule takes Sunday or Monday from the
            // general setting.
            if (hasRRule)
            {
                rp.Wkst = dayOfWeek;
            }
            else
            {
                if (objSetting.ObjGeneralSetting.IsStartFromSunday)
                    rp.Wkst = DayOfWeek.Sunday;
                else
                    rp.Wkst = DayOfWeek.Monday;
            }
            if (rdoBtnUntil.Checked)
            {
                if (rp.Until == null)
                    rp.Until = new iCalDateTime();

                // All-day rules get a floating date. Timed rules get the Until day at the event
                // start's local time of day, in UTC. For example, a start at 09:30 and an Until
                // date of 10 July give 10 July 09:30 local time, converted to UTC.
                if (evt.IsAllDay)
                {
                    rp.Until.IsUniversalTime = false;
                    rp.Until.Value = dtPickerEnd.Value.Date;
                }
                else
                {
                    rp.Until.IsUniversalTime = true;
                    DateTime oldTime = evt.Start.Value.ToLocalTime();
                    DateTime newTime = new DateTime(dtPickerEnd.Value.Date.Year, dtPickerEnd.Value.Date.Month, dtPickerEnd.Value.Date.Day, oldTime.Hour, oldTime.Minute, oldTime.Second);
                    rp.Until.Value = newTime.ToUniversalTime();
                }
            }
            else
                rp.Until = null;
        }
        #endregion

        /// <summary>
        /// KeyPreview is on, so Enter anywhere saves as if OK were clicked. The multiline
        /// description box is excluded, and nothing happens while OK is disabled.
        /// </summary>
        private void FormEventEdit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Enter && !txtBoxDescription.Focused && btnOk.Enabled)
                btnOk_Click(btnOk, null);
        }

        /// <summary>
        /// Focus is set again once shown, because focusing during Load can be lost before the form
        /// is visible.
        /// </summary>
        private void FormEventEdit_Shown(object sender, EventArgs e)
        {
            this.txtBoxSummary.Focus();
        }

        /// <summary>
        /// Opens the sound picker with the current values. It reports back through GetSoundInfo,
        /// which updates the fields SaveAlarm writes.
        /// </summary>
        private void buttonRS_Click(object sender, EventArgs e)//提醒声音
        {
            ReminderSoundPicker reminderSoundPicker = new ReminderSoundPicker(reminderSound, reminderSoundChecked);
            reminderSoundPicker.OnMsgReport += GetSoundInfo;
            reminderSoundPicker.ShowDialog();
        }

        private void GetSoundInfo(string path, bool reminderChecked)
        {
            reminderSound = path;
            reminderSoundChecked = reminderChecked;
        }

        /// <summary>
        /// Shows the coordinates parsed on Load; the button is only enabled when they were found.
        /// </summary>
        private void btnMap_Click(object sender, EventArgs e)
        {
            FormMap map = new FormMap(latitude,longitude);
            map.ShowDialog();

        }

        //将控制字符替换为空格
        private void txtBoxDescription_TextChanged(object sender, EventArgs e)
        {
            // Replaces tab and the other C0 control characters, plus DEL, with a space, while
            // keeping line feed and carriage return so line breaks survive.
            txtBoxDescription.Text = Regex.Replace(txtBoxDescription.Text, @"([\u0001-\u0009]|[\u000B-\u000C]|[\u000E-\u001F]|[\u007F])", " ");
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Container for designer components; disposed with the form in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageEvent;
        private System.Windows.Forms.TabPage tabPageRecurrence;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.CheckBox ckBoxAllDay;
        private System.Windows.Forms.DateTimePicker dtPickerToDate;
        private System.Windows.Forms.DateTimePicker dtPickerFromDate;
        private System.Windows.Forms.TextBox txtBoxSummary;
        private System.Windows.Forms.ComboBox cboBoxCalendar;
        private System.Windows.Forms.Label lblAlarm;
        private System.Windows.Forms.Label lblCategory;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblLocation;
        private System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.Label lblFrom;
        private System.Windows.Forms.Label lblSummary;
        private System.Windows.Forms.Label lblCalendar;
        private System.Windows.Forms.ComboBox cboTimeToAlarm;
        private System.Windows.Forms.Label lblTimeToAlarm;
        private System.Windows.Forms.ComboBox cboBoxAlarm;
        private System.Windows.Forms.ComboBox cboBoxCategory;
        private System.Windows.Forms.TextBox txtBoxLocation;
        private System.Windows.Forms.RadioButton rdoBtnUntil;
        private System.Windows.Forms.RadioButton rdoBtnNever;
        private System.Windows.Forms.Label lblEnd;
        private System.Windows.Forms.DateTimePicker dtPickerStart;
        private System.Windows.Forms.Label lblStart;
        private System.Windows.Forms.Label lblRange;
        private System.Windows.Forms.Label lblRule;
        private System.Windows.Forms.DateTimePicker dtPickerEnd;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Time pickers whose Value is cast to DateTime wherever start and end times are read.
        /// </summary>
        private Jalveren.BigCalendar.Controls.NullableDateTimePicker dtPickerFromTime;
        private Jalveren.BigCalendar.Controls.NullableDateTimePicker dtPickerToTime;
        /// <summary>
        /// One page per period; only the page matching the period combo is visible, and each page
        /// raises its changed event when the user edits it.
        /// </summary>
        private PageNone objPageNone;
        private PageYearly objPageYearly;
        private PageMonthly objPageMonthly;
        private PageWeekly objPageWeekly;
        private PageDaily objPageDaily;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.ComboBox cboBoxPeriod;
        private System.Windows.Forms.Label lblPeriod;
        private System.Windows.Forms.TextBox txtBoxDescription;
        private System.Windows.Forms.Button buttonRS;
        private System.Windows.Forms.OpenFileDialog openFileCategoryDialog;
        private System.Windows.Forms.Button btnMap;

        /// <summary>
        /// Disposes the designer container together with the form's own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out every control. It also attaches the handlers for Load, Shown,
        /// KeyDown, the From pickers, the period, alarm and calendar combos, and the Never option.
        /// Category items are owner-drawn, KeyPreview is enabled, and Never starts checked with the
        /// Until picker hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEventEdit));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageEvent = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.dtPickerToTime = new Jalveren.BigCalendar.Controls.NullableDateTimePicker();
            this.lblCalendar = new System.Windows.Forms.Label();
            this.cboBoxAlarm = new System.Windows.Forms.ComboBox();
            this.dtPickerFromTime = new Jalveren.BigCalendar.Controls.NullableDateTimePicker();
            this.lblAlarm = new System.Windows.Forms.Label();
            this.cboBoxCategory = new System.Windows.Forms.ComboBox();
            this.cboBoxCalendar = new System.Windows.Forms.ComboBox();
            this.lblCategory = new System.Windows.Forms.Label();
            this.txtBoxSummary = new System.Windows.Forms.TextBox();
            this.txtBoxLocation = new System.Windows.Forms.TextBox();
            this.lblSummary = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblFrom = new System.Windows.Forms.Label();
            this.lblTo = new System.Windows.Forms.Label();
            this.lblLocation = new System.Windows.Forms.Label();
            this.dtPickerFromDate = new System.Windows.Forms.DateTimePicker();
            this.dtPickerToDate = new System.Windows.Forms.DateTimePicker();
            this.lblTimeToAlarm = new System.Windows.Forms.Label();
            this.ckBoxAllDay = new System.Windows.Forms.CheckBox();
            this.txtBoxDescription = new System.Windows.Forms.TextBox();
            this.buttonRS = new System.Windows.Forms.Button();
            this.cboTimeToAlarm = new System.Windows.Forms.ComboBox();
            this.btnMap = new System.Windows.Forms.Button();
            this.tabPageRecurrence = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.cboBoxPeriod = new System.Windows.Forms.ComboBox();
            this.lblPeriod = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.lblStart = new System.Windows.Forms.Label();
            this.lblEnd = new System.Windows.Forms.Label();
            this.dtPickerStart = new System.Windows.Forms.DateTimePicker();
            this.rdoBtnNever = new System.Windows.Forms.RadioButton();
            this.dtPickerEnd = new System.Windows.Forms.DateTimePicker();
            this.rdoBtnUntil = new System.Windows.Forms.RadioButton();
            this.lblRange = new System.Windows.Forms.Label();
            this.lblRule = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.objPageYearly = new PageYearly();
            this.objPageMonthly = new PageMonthly();
            this.objPageWeekly = new PageWeekly();
            this.objPageDaily = new PageDaily();
            this.objPageNone = new PageNone();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.openFileCategoryDialog = new System.Windows.Forms.OpenFileDialog();
            this.tabControl1.SuspendLayout();
            this.tabPageEvent.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tabPageRecurrence.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageEvent);
            this.tabControl1.Controls.Add(this.tabPageRecurrence);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(478, 449);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPageEvent
            // 
            this.tabPageEvent.Controls.Add(this.tableLayoutPanel1);
            this.tabPageEvent.Location = new System.Drawing.Point(4, 25);
            this.tabPageEvent.Name = "tabPageEvent";
            this.tabPageEvent.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.tabPageEvent.Size = new System.Drawing.Size(470, 420);
            this.tabPageEvent.TabIndex = 0;
            this.tabPageEvent.Text = "Event";
            this.tabPageEvent.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 9;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 79F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 144F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.tableLayoutPanel1.Controls.Add(this.linkLabel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.dtPickerToTime, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblCalendar, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.cboBoxAlarm, 1, 9);
            this.tableLayoutPanel1.Controls.Add(this.dtPickerFromTime, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblAlarm, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.cboBoxCategory, 1, 8);
            this.tableLayoutPanel1.Controls.Add(this.cboBoxCalendar, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblCategory, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.txtBoxSummary, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.txtBoxLocation, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblSummary, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblDescription, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.lblFrom, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblTo, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblLocation, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.dtPickerFromDate, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.dtPickerToDate, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblTimeToAlarm, 2, 9);
            this.tableLayoutPanel1.Controls.Add(this.ckBoxAllDay, 4, 3);
            this.tableLayoutPanel1.Controls.Add(this.txtBoxDescription, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.buttonRS, 7, 9);
            this.tableLayoutPanel1.Controls.Add(this.cboTimeToAlarm, 3, 9);
            this.tableLayoutPanel1.Controls.Add(this.btnMap, 4, 5);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 10;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 148F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 11F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(464, 417);
            this.tableLayoutPanel1.TabIndex = 24;
            // 
            // linkLabel1
            // 
            this.linkLabel1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.linkLabel1.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.linkLabel1, 8);
            this.linkLabel1.Enabled = false;
            this.linkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabel1.Location = new System.Drawing.Point(3, 4);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(314, 16);
            this.linkLabel1.TabIndex = 0;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Local calendar is selected. Event will not sync with Google.";
            // 
            // dtPickerToTime
            // 
            this.dtPickerToTime.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tableLayoutPanel1.SetColumnSpan(this.dtPickerToTime, 2);
            this.dtPickerToTime.CustomFormat = null;
            this.dtPickerToTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtPickerToTime.Location = new System.Drawing.Point(226, 124);
            this.dtPickerToTime.Name = "dtPickerToTime";
            this.dtPickerToTime.ShowUpDown = true;
            this.dtPickerToTime.Size = new System.Drawing.Size(137, 22);
            this.dtPickerToTime.TabIndex = 10;
            this.dtPickerToTime.Value = new System.DateTime(2010, 5, 21, 14, 35, 27, 872);
            // 
            // lblCalendar
            // 
            this.lblCalendar.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblCalendar.AutoSize = true;
            this.lblCalendar.Location = new System.Drawing.Point(3, 33);
            this.lblCalendar.Name = "lblCalendar";
            this.lblCalendar.Size = new System.Drawing.Size(53, 16);
            this.lblCalendar.TabIndex = 1;
            this.lblCalendar.Text = "Calendar";
            // 
            // cboBoxAlarm
            // 
            this.cboBoxAlarm.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cboBoxAlarm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBoxAlarm.FormattingEnabled = true;
            this.cboBoxAlarm.Location = new System.Drawing.Point(82, 391);
            this.cboBoxAlarm.Name = "cboBoxAlarm";
            this.cboBoxAlarm.Size = new System.Drawing.Size(137, 24);
            this.cboBoxAlarm.TabIndex = 19;
            this.cboBoxAlarm.SelectedIndexChanged += new System.EventHandler(this.cboBoxAlarm_SelectedIndexChanged);
            // 
            // dtPickerFromTime
            // 
            this.dtPickerFromTime.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tableLayoutPanel1.SetColumnSpan(this.dtPickerFromTime, 2);
            this.dtPickerFromTime.CustomFormat = null;
            this.dtPickerFromTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtPickerFromTime.Location = new System.Drawing.Point(226, 93);
            this.dtPickerFromTime.Name = "dtPickerFromTime";
            this.dtPickerFromTime.ShowUpDown = true;
            this.dtPickerFromTime.Size = new System.Drawing.Size(137, 22);
            this.dtPickerFromTime.TabIndex = 7;
            this.dtPickerFromTime.Value = new System.DateTime(2010, 5, 21, 14, 35, 27, 878);
            this.dtPickerFromTime.ValueChanged += new System.EventHandler(this.dtPickerFromTime_ValueChanged);
            // 
            // lblAlarm
            // 
            this.lblAlarm.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblAlarm.AutoSize = true;
            this.lblAlarm.Location = new System.Drawing.Point(3, 394);
            this.lblAlarm.Name = "lblAlarm";
            this.lblAlarm.Size = new System.Drawing.Size(38, 16);
            this.lblAlarm.TabIndex = 18;
            this.lblAlarm.Text = "Alarm";
            // 
            // cboBoxCategory
            // 
            this.cboBoxCategory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.SetColumnSpan(this.cboBoxCategory, 7);
            this.cboBoxCategory.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.cboBoxCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBoxCategory.FormattingEnabled = true;
            this.cboBoxCategory.Location = new System.Drawing.Point(82, 361);
            this.cboBoxCategory.Name = "cboBoxCategory";
            this.cboBoxCategory.Size = new System.Drawing.Size(375, 23);
            this.cboBoxCategory.TabIndex = 17;
            // 
            // cboBoxCalendar
            // 
            this.cboBoxCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.SetColumnSpan(this.cboBoxCalendar, 7);
            this.cboBoxCalendar.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBoxCalendar.FormattingEnabled = true;
            this.cboBoxCalendar.Location = new System.Drawing.Point(82, 29);
            this.cboBoxCalendar.Name = "cboBoxCalendar";
            this.cboBoxCalendar.Size = new System.Drawing.Size(375, 24);
            this.cboBoxCalendar.TabIndex = 2;
            this.cboBoxCalendar.SelectedIndexChanged += new System.EventHandler(this.cboBoxCalendar_SelectedIndexChanged);
            // 
            // lblCategory
            // 
            this.lblCategory.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblCategory.AutoSize = true;
            this.lblCategory.Location = new System.Drawing.Point(3, 365);
            this.lblCategory.Name = "lblCategory";
            this.lblCategory.Size = new System.Drawing.Size(54, 16);
            this.lblCategory.TabIndex = 16;
            this.lblCategory.Text = "Category";
            // 
            // txtBoxSummary
            // 
            this.txtBoxSummary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.SetColumnSpan(this.txtBoxSummary, 7);
            this.txtBoxSummary.Location = new System.Drawing.Point(82, 62);
            this.txtBoxSummary.Name = "txtBoxSummary";
            this.txtBoxSummary.Size = new System.Drawing.Size(375, 22);
            this.txtBoxSummary.TabIndex = 4;
            // 
            // txtBoxLocation
            // 
            this.txtBoxLocation.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tableLayoutPanel1.SetColumnSpan(this.txtBoxLocation, 3);
            this.txtBoxLocation.Location = new System.Drawing.Point(82, 154);
            this.txtBoxLocation.Name = "txtBoxLocation";
            this.txtBoxLocation.Size = new System.Drawing.Size(281, 22);
            this.txtBoxLocation.TabIndex = 13;
            // 
            // lblSummary
            // 
            this.lblSummary.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblSummary.AutoSize = true;
            this.lblSummary.Location = new System.Drawing.Point(3, 65);
            this.lblSummary.Name = "lblSummary";
            this.lblSummary.Size = new System.Drawing.Size(56, 16);
            this.lblSummary.TabIndex = 3;
            this.lblSummary.Text = "Summary";
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(3, 187);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(67, 16);
            this.lblDescription.TabIndex = 14;
            this.lblDescription.Text = "Description";
            // 
            // lblFrom
            // 
            this.lblFrom.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblFrom.AutoSize = true;
            this.lblFrom.Location = new System.Drawing.Point(3, 96);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(34, 16);
            this.lblFrom.TabIndex = 5;
            this.lblFrom.Text = "From";
            // 
            // lblTo
            // 
            this.lblTo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new System.Drawing.Point(3, 127);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(20, 16);
            this.lblTo.TabIndex = 8;
            this.lblTo.Text = "To";
            // 
            // lblLocation
            // 
            this.lblLocation.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblLocation.AutoSize = true;
            this.lblLocation.Location = new System.Drawing.Point(3, 157);
            this.lblLocation.Name = "lblLocation";
            this.lblLocation.Size = new System.Drawing.Size(53, 16);
            this.lblLocation.TabIndex = 12;
            this.lblLocation.Text = "Location";
            // 
            // dtPickerFromDate
            // 
            this.dtPickerFromDate.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.dtPickerFromDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtPickerFromDate.Location = new System.Drawing.Point(82, 93);
            this.dtPickerFromDate.Name = "dtPickerFromDate";
            this.dtPickerFromDate.Size = new System.Drawing.Size(137, 22);
            this.dtPickerFromDate.TabIndex = 6;
            this.dtPickerFromDate.ValueChanged += new System.EventHandler(this.dtPickerFromDate_ValueChanged);
            // 
            // dtPickerToDate
            // 
            this.dtPickerToDate.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.dtPickerToDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtPickerToDate.Location = new System.Drawing.Point(82, 124);
            this.dtPickerToDate.Name = "dtPickerToDate";
            this.dtPickerToDate.Size = new System.Drawing.Size(137, 22);
            this.dtPickerToDate.TabIndex = 9;
            // 
            // lblTimeToAlarm
            // 
            this.lblTimeToAlarm.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblTimeToAlarm.AutoSize = true;
            this.lblTimeToAlarm.Location = new System.Drawing.Point(259, 394);
            this.lblTimeToAlarm.Name = "lblTimeToAlarm";
            this.lblTimeToAlarm.Size = new System.Drawing.Size(78, 16);
            this.lblTimeToAlarm.TabIndex = 20;
            this.lblTimeToAlarm.Text = "Time to alarm";
            // 
            // ckBoxAllDay
            // 
            this.ckBoxAllDay.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ckBoxAllDay.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.ckBoxAllDay, 4);
            this.ckBoxAllDay.Location = new System.Drawing.Point(370, 94);
            this.ckBoxAllDay.Name = "ckBoxAllDay";
            this.ckBoxAllDay.Size = new System.Drawing.Size(63, 20);
            this.ckBoxAllDay.TabIndex = 11;
            this.ckBoxAllDay.Text = "All Day";
            this.ckBoxAllDay.UseVisualStyleBackColor = true;
            this.ckBoxAllDay.CheckedChanged += new System.EventHandler(this.ckBoxAllDay_CheckedChanged);
            // 
            // txtBoxDescription
            // 
            this.txtBoxDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tableLayoutPanel1.SetColumnSpan(this.txtBoxDescription, 7);
            this.txtBoxDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtBoxDescription.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBoxDescription.Location = new System.Drawing.Point(82, 183);
            this.txtBoxDescription.Multiline = true;
            this.txtBoxDescription.Name = "txtBoxDescription";
            this.tableLayoutPanel1.SetRowSpan(this.txtBoxDescription, 2);
            this.txtBoxDescription.Size = new System.Drawing.Size(375, 172);
            this.txtBoxDescription.TabIndex = 15;
            this.txtBoxDescription.TextChanged += new System.EventHandler(this.txtBoxDescription_TextChanged);
            // 
            // buttonRS
            // 
            this.buttonRS.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.buttonRS.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonRS.BackgroundImage")));
            this.buttonRS.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonRS.Location = new System.Drawing.Point(432, 391);
            this.buttonRS.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
            this.buttonRS.Name = "buttonRS";
            this.buttonRS.Size = new System.Drawing.Size(25, 23);
            this.buttonRS.TabIndex = 22;
            this.buttonRS.UseVisualStyleBackColor = true;
            this.buttonRS.Click += new System.EventHandler(this.buttonRS_Click);
            // 
            // cboTimeToAlarm
            // 
            this.cboTimeToAlarm.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tableLayoutPanel1.SetColumnSpan(this.cboTimeToAlarm, 4);
            this.cboTimeToAlarm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTimeToAlarm.Enabled = false;
            this.cboTimeToAlarm.FormattingEnabled = true;
            this.cboTimeToAlarm.Location = new System.Drawing.Point(343, 391);
            this.cboTimeToAlarm.Name = "cboTimeToAlarm";
            this.cboTimeToAlarm.Size = new System.Drawing.Size(81, 24);
            this.cboTimeToAlarm.TabIndex = 21;
            // 
            // btnMap
            // 
            this.btnMap.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.SetColumnSpan(this.btnMap, 3);
            this.btnMap.Enabled = false;
            this.btnMap.Location = new System.Drawing.Point(369, 153);
            this.btnMap.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnMap.Name = "btnMap";
            this.btnMap.Size = new System.Drawing.Size(56, 23);
            this.btnMap.TabIndex = 3;
            this.btnMap.Text = "地图";
            this.btnMap.UseVisualStyleBackColor = true;
            this.btnMap.Click += new System.EventHandler(this.btnMap_Click);
            // 
            // tabPageRecurrence
            // 
            this.tabPageRecurrence.Controls.Add(this.tableLayoutPanel4);
            this.tabPageRecurrence.Controls.Add(this.tableLayoutPanel2);
            this.tabPageRecurrence.Location = new System.Drawing.Point(4, 25);
            this.tabPageRecurrence.Name = "tabPageRecurrence";
            this.tabPageRecurrence.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.tabPageRecurrence.Size = new System.Drawing.Size(470, 420);
            this.tabPageRecurrence.TabIndex = 1;
            this.tabPageRecurrence.Text = "Recurrence";
            this.tabPageRecurrence.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 3;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 418F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.tableLayoutPanel4.Controls.Add(this.cboBoxPeriod, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.lblPeriod, 0, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(464, 55);
            this.tableLayoutPanel4.TabIndex = 18;
            // 
            // cboBoxPeriod
            // 
            this.cboBoxPeriod.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cboBoxPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBoxPeriod.FormattingEnabled = true;
            this.cboBoxPeriod.Location = new System.Drawing.Point(46, 15);
            this.cboBoxPeriod.Name = "cboBoxPeriod";
            this.cboBoxPeriod.Size = new System.Drawing.Size(412, 24);
            this.cboBoxPeriod.TabIndex = 1;
            this.cboBoxPeriod.SelectedIndexChanged += new System.EventHandler(this.cboBoxPeriod_SelectedIndexChanged);
            // 
            // lblPeriod
            // 
            this.lblPeriod.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblPeriod.AutoSize = true;
            this.lblPeriod.Font = new System.Drawing.Font("微软雅黑", 8.25F);
            this.lblPeriod.Location = new System.Drawing.Point(3, 11);
            this.lblPeriod.Name = "lblPeriod";
            this.lblPeriod.Size = new System.Drawing.Size(34, 32);
            this.lblPeriod.TabIndex = 0;
            this.lblPeriod.Text = "Period";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 418F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.tableLayoutPanel2.Controls.Add(this.groupBox2, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.lblRange, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.lblRule, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.groupBox1, 0, 1);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 52);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 4;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 173F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(467, 368);
            this.tableLayoutPanel2.TabIndex = 17;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.SetColumnSpan(this.groupBox2, 2);
            this.groupBox2.Controls.Add(this.tableLayoutPanel3);
            this.groupBox2.Location = new System.Drawing.Point(3, 254);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(455, 97);
            this.groupBox2.TabIndex = 16;
            this.groupBox2.TabStop = false;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 6;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.Controls.Add(this.lblStart, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.lblEnd, 3, 0);
            this.tableLayoutPanel3.Controls.Add(this.dtPickerStart, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.rdoBtnNever, 4, 0);
            this.tableLayoutPanel3.Controls.Add(this.dtPickerEnd, 5, 1);
            this.tableLayoutPanel3.Controls.Add(this.rdoBtnUntil, 4, 1);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 18);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 3;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(449, 76);
            this.tableLayoutPanel3.TabIndex = 10;
            // 
            // lblStart
            // 
            this.lblStart.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblStart.AutoSize = true;
            this.lblStart.Font = new System.Drawing.Font("微软雅黑", 8.25F);
            this.lblStart.Location = new System.Drawing.Point(23, 7);
            this.lblStart.Name = "lblStart";
            this.lblStart.Size = new System.Drawing.Size(34, 16);
            this.lblStart.TabIndex = 4;
            this.lblStart.Text = "Start:";
            // 
            // lblEnd
            // 
            this.lblEnd.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblEnd.AutoSize = true;
            this.lblEnd.Font = new System.Drawing.Font("微软雅黑", 8.25F);
            this.lblEnd.Location = new System.Drawing.Point(206, 7);
            this.lblEnd.Name = "lblEnd";
            this.lblEnd.Size = new System.Drawing.Size(30, 16);
            this.lblEnd.TabIndex = 6;
            this.lblEnd.Text = "End:";
            // 
            // dtPickerStart
            // 
            this.dtPickerStart.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.dtPickerStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtPickerStart.Location = new System.Drawing.Point(63, 4);
            this.dtPickerStart.Name = "dtPickerStart";
            this.dtPickerStart.Size = new System.Drawing.Size(137, 22);
            this.dtPickerStart.TabIndex = 5;
            this.dtPickerStart.ValueChanged += new System.EventHandler(this.dtPickerStart_ValueChanged);
            // 
            // rdoBtnNever
            // 
            this.rdoBtnNever.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rdoBtnNever.AutoSize = true;
            this.rdoBtnNever.Checked = true;
            this.rdoBtnNever.Location = new System.Drawing.Point(242, 5);
            this.rdoBtnNever.Name = "rdoBtnNever";
            this.rdoBtnNever.Size = new System.Drawing.Size(56, 20);
            this.rdoBtnNever.TabIndex = 7;
            this.rdoBtnNever.TabStop = true;
            this.rdoBtnNever.Text = "Never";
            this.rdoBtnNever.UseVisualStyleBackColor = true;
            this.rdoBtnNever.CheckedChanged += new System.EventHandler(this.rdoBtnNever_CheckedChanged);
            // 
            // dtPickerEnd
            // 
            this.dtPickerEnd.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.dtPickerEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtPickerEnd.Location = new System.Drawing.Point(304, 34);
            this.dtPickerEnd.Name = "dtPickerEnd";
            this.dtPickerEnd.Size = new System.Drawing.Size(137, 22);
            this.dtPickerEnd.TabIndex = 9;
            this.dtPickerEnd.Visible = false;
            // 
            // rdoBtnUntil
            // 
            this.rdoBtnUntil.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rdoBtnUntil.AutoSize = true;
            this.rdoBtnUntil.Location = new System.Drawing.Point(242, 35);
            this.rdoBtnUntil.Name = "rdoBtnUntil";
            this.rdoBtnUntil.Size = new System.Drawing.Size(50, 20);
            this.rdoBtnUntil.TabIndex = 8;
            this.rdoBtnUntil.Text = "Until";
            this.rdoBtnUntil.UseVisualStyleBackColor = true;
            // 
            // lblRange
            // 
            this.lblRange.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblRange.AutoSize = true;
            this.lblRange.Font = new System.Drawing.Font("微软雅黑", 8.25F);
            this.lblRange.Location = new System.Drawing.Point(3, 204);
            this.lblRange.Name = "lblRange";
            this.lblRange.Size = new System.Drawing.Size(34, 32);
            this.lblRange.TabIndex = 3;
            this.lblRange.Text = "Range";
            // 
            // lblRule
            // 
            this.lblRule.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblRule.AutoSize = true;
            this.lblRule.Font = new System.Drawing.Font("微软雅黑", 8.25F);
            this.lblRule.Location = new System.Drawing.Point(3, 7);
            this.lblRule.Name = "lblRule";
            this.lblRule.Size = new System.Drawing.Size(30, 16);
            this.lblRule.TabIndex = 2;
            this.lblRule.Text = "Rule";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.SetColumnSpan(this.groupBox1, 2);
            this.groupBox1.Controls.Add(this.objPageYearly);
            this.groupBox1.Controls.Add(this.objPageMonthly);
            this.groupBox1.Controls.Add(this.objPageWeekly);
            this.groupBox1.Controls.Add(this.objPageDaily);
            this.groupBox1.Controls.Add(this.objPageNone);
            this.groupBox1.Location = new System.Drawing.Point(3, 50);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(455, 134);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            // 
            // objPageYearly
            // 
            this.objPageYearly.AllowDrop = true;
            this.objPageYearly.Dock = System.Windows.Forms.DockStyle.Fill;
            this.objPageYearly.Font = new System.Drawing.Font("微软雅黑", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.objPageYearly.Location = new System.Drawing.Point(3, 18);
            this.objPageYearly.Name = "objPageYearly";
            this.objPageYearly.Size = new System.Drawing.Size(449, 113);
            this.objPageYearly.TabIndex = 4;
            // 
            // objPageMonthly
            // 
            this.objPageMonthly.Dock = System.Windows.Forms.DockStyle.Fill;
            this.objPageMonthly.Location = new System.Drawing.Point(3, 18);
            this.objPageMonthly.Name = "objPageMonthly";
            this.objPageMonthly.Size = new System.Drawing.Size(449, 113);
            this.objPageMonthly.TabIndex = 3;
            // 
            // objPageWeekly
            // 
            this.objPageWeekly.Dock = System.Windows.Forms.DockStyle.Fill;
            this.objPageWeekly.Font = new System.Drawing.Font("微软雅黑", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.objPageWeekly.Location = new System.Drawing.Point(3, 18);
            this.objPageWeekly.Name = "objPageWeekly";
            this.objPageWeekly.Size = new System.Drawing.Size(449, 113);
            this.objPageWeekly.TabIndex = 2;
            // 
            // objPageDaily
            // 
            this.objPageDaily.Dock = System.Windows.Forms.DockStyle.Fill;
            this.objPageDaily.Font = new System.Drawing.Font("微软雅黑", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.objPageDaily.Location = new System.Drawing.Point(3, 18);
            this.objPageDaily.Name = "objPageDaily";
            this.objPageDaily.Size = new System.Drawing.Size(449, 113);
            this.objPageDaily.TabIndex = 1;
            // 
            // objPageNone
            // 
            this.objPageNone.Dock = System.Windows.Forms.DockStyle.Fill;
            this.objPageNone.Location = new System.Drawing.Point(3, 18);
            this.objPageNone.Name = "objPageNone";
            this.objPageNone.Size = new System.Drawing.Size(449, 113);
            this.objPageNone.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(308, 455);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "&OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(389, 455);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // openFileCategoryDialog
            // 
            this.openFileCategoryDialog.Filter = "Icon files|*.png|*.ico|*.jpg";
            // 
            // FormEventEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(476, 490);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.tabControl1);
            this.Font = new System.Drawing.Font("微软雅黑", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEventEdit";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Event";
            this.Load += new System.EventHandler(this.FormEventEdit_Load);
            this.Shown += new System.EventHandler(this.FormEventEdit_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormEventEdit_KeyDown);
            this.tabControl1.ResumeLayout(false);
            this.tabPageEvent.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tabPageRecurrence.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
