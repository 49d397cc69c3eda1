/*
 * Loads event occurrences from a calendar collection, wraps the ones that overlap the visible
 * dates as event view objects, and drives a draw-then-show refresh cycle whose drawing steps
 * subclasses fill in. Data comes in through SetCalendarCollection or ResetData. QueryEvents
 * rebuilds a sorted eventViewList from it, PrepareBmp runs DrawBackground then DrawContent, and
 * DrawBmptoWindow puts the result on screen. The navigation methods in this class only move the
 * view and the Start/End range, so callers must query and redraw afterwards. Selection lives in
 * the shared MouseOperation object, which the rename, delete, edit, all-day and mail actions all
 * read.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing.Design;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;

using DesktopiCalendar.Properties;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;
using DDay.iCal;
using DDay.iCal.Components;
using DDay.iCal.DataTypes;
using DDay.iCal.Serialization;
using DDay.iCal.Serialization.iCalendar;

using DesktopiCalendar.GUI;
using Jalveren.BigCalendar.Core;

namespace Jalveren.BigCalendar.Controls
{
    /// <summary>
    /// Derived views supply the drawing by overriding the Draw hooks, and can filter events by
    /// overriding NeedAddToEventViewList.
    /// </summary>
    public class BaseCalendarPanel : GControl, ICalendarViewer
    {
        private ToolTip eventTooltip = new System.Windows.Forms.ToolTip();
        private DDay.iCal.iCalendar activeCalendar;

        public delegate void OnChanged(object sender, object e);

        /// <summary>
        /// Holds the visible cells and the FirstDate/LastDate range; QueryEvents filters against it
        /// and the navigation methods move it.
        /// </summary>
        protected CalendarView InternalCalendarView;

        /// <summary>
        /// Null until SetCalendarCollection is called; while it is null QueryEvents does nothing.
        /// </summary>
        protected iCalendarCollection CalendarCollection;

        #region addchanged
        /// <summary>
        /// These are public delegate fields rather than events, so any holder can replace or invoke
        /// them; this class itself invokes none of them.
        /// </summary>
        public OnChanged SelectedDateChanged;
        public OnChanged SelectedItemChanged;
        public OnChanged PanelGetFocus;
        public OnChanged ItemChanged;
        public OnChanged onClick;
        public OnChanged DragInHandle;
        public OnChanged TitleEdited;
        public OnChanged ClickEvent;
        #endregion

        protected CalendarManager objCalendars = null;

        protected List<Occurrence> dataList;
        protected List<CalendarEvent> eventViewList;

        /// <summary>
        /// Start is the first visible date; End is 23:59 on the last visible date. Both are set by
        /// the navigation methods.
        /// </summary>
        protected DateTime Start;
        protected DateTime End;


        private System.ComponentModel.IContainer components;

        protected Point bm = new Point(-1, -1);
        /// <summary>
        /// clickNum and clickRect are reset to 0 and an empty rectangle by RenameSummary and
        /// UpdateSelf.
        /// </summary>
        public int clickNum = 0;
        protected Rectangle clickRect = new Rectangle(0, 0, 0, 0);

        protected bool newEvent = false;
        /// <summary>
        /// While editing is true, DeleteCalendarEvent does nothing.
        /// </summary>
        public bool editing = false;

        //标识鼠标点击后 是否在Panel内部进行拖拽操作
        protected bool isInPanelDrag = true;
        /// <summary>
        /// Kept in step by OnGotFocus, OnLostFocus and SetFocus.
        /// </summary>
        protected bool isFocusOn = false;

        #region 属性
        protected DateTime selectedDate;
        public DateTime SelectedDate
        {
            get
            {
                return selectedDate;
            }
            set
            {
                // Assigning default(DateTime) only stores the value. Any other value selects the
                // cell matching its date part and redraws the off-screen image, but not the
                // window.
                selectedDate = value;
                if (selectedDate != default(DateTime))
                {
                    SetSelectedDay(value.Date);
                    PrepareBmp();
                }
            }
        }

        /// <summary>
        /// SelecteEvent and FocusEvent both read this object's SelectedEventView, so they always
        /// return the same event.
        /// </summary>
        protected MouseOperation mouseoperate;

        //拖拽的对象
        private CalendarEvent dragEvent;

        //拖拽事件获取与设定
        public CalendarEvent DragEvent
        {
            get { return dragEvent; }
            set { dragEvent = value; }
        }
        //当前选中事件
        public CalendarEvent SelecteEvent
        {
            get
            {
                return mouseoperate.SelectedEventView;
            }
            set
            {
                mouseoperate.SelectedEventView = value;
            }
        }


        public CalendarEvent FocusEvent
        {
            get
            {
                return mouseoperate.SelectedEventView;
            }
        }

        #endregion 属性


        #region 公有函数


        /// <summary>
        /// Ends any in-place edit and redraws first. Then, if an event is selected, it writes the
        /// new summary into the occurrence's component, saves it through the owning calendar and
        /// refreshes the calendar list.
        /// </summary>
        public void RenameSummary(string name)
        {
            editing = false;
            newEvent = false;
            clickNum = 0;
            clickRect = new Rectangle(0, 0, 0, 0);
            PrepareBmp();
            DrawBmptoWindow();

            if (mouseoperate.SelectedEventView != null)
            {
                mouseoperate.SelectedEventView.ObjOccurrence.Component.Summary = name;
                // The cast holds for views built by QueryEvents, which only wraps Event
                // components.
                Event e = (Event)mouseoperate.SelectedEventView.ObjOccurrence.Component;
                mouseoperate.SelectedEventView.ObjCalendarInfo.CalObject.SaveEvent(e, false);
                SelectablePanel.RefreshiCalendar();
            }


        }
        public CalendarView GetCalendarView()
        {
            return InternalCalendarView;
        }
        //获取与设定当前日历
        public iCalendar ActiveCalendar
        {
            get { return activeCalendar; }
            set { if (activeCalendar != value) { activeCalendar = value; } }
        }
        //判断布尔标志，用于判断是否点击在两条垂直线间
        protected bool BetweenRectV(Rectangle rect, Point p)
        {
            // The comparisons are strict, so points on the left or right edge count as outside;
            // for X=10, Width=20 only X values from 11 to 29 pass.
            if (p.X > rect.X && p.X < (rect.X + rect.Width))
                return true;
            else
                return false;
        }
        //获取布尔判断标志，用于判断点击在两水平线之间
        protected bool BetweenRectH(Rectangle rect, Point p)
        {
            // Same strict test vertically; for Y=0, Height=10 only Y values from 1 to 9 pass.
            if (p.Y > rect.Y && p.Y < (rect.Y + rect.Height))
                return true;
            else
                return false;
        }
        /// <summary>
        /// No collection is attached here, so nothing is queried until SetCalendarCollection or
        /// ResetData is called.
        /// </summary>
        public BaseCalendarPanel()
        {
            InternalCalendarView = new CalendarView();
            eventViewList = new List<CalendarEvent>();
            mouseoperate = new MouseOperation();
            objCalendars = CalendarManager.Instance();
            SetStyle(ControlStyles.Selectable, true);
        }
        /// <summary>
        /// Unlike the parameterless constructor, this one does not set ControlStyles.Selectable.
        /// Setting SelectedDate here runs SetSelectedDay and PrepareBmp before any events are
        /// loaded.
        /// </summary>
        public BaseCalendarPanel(DateTime dateValue)
        {
            InternalCalendarView = new CalendarView();
            eventViewList = new List<CalendarEvent>();
            mouseoperate = new MouseOperation();
            objCalendars = CalendarManager.Instance();
            SelectedDate = dateValue;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Mouse up ends any press or drag operation. If an event is still selected, its
            // summary is shown as a tooltip, with both delays set to 3000 ms.
            mouseoperate.Operate = OperationOfMouse.none;

            if (mouseoperate.SelectedEventView != null)
            {
                eventTooltip.AutoPopDelay = 3000;
                eventTooltip.ReshowDelay = 3000;
                
                eventTooltip.Show(mouseoperate.SelectedEventView.Summary, this);
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Hides a tooltip left over from an earlier mouse-up when the pointer comes back in.
            eventTooltip.Hide(this);
        }
        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
        }

        public int EventViewCount
        {
            get { return eventViewList.Count; }
        }

        //查询事件
        protected virtual void QueryEvents()
        {
            Stopwatch watch = new Stopwatch();
            watch.Start();

            // The query reaches two months before Start, so occurrences that began earlier but
            // still overlap the view are returned, and two days past End; both bounds are cut to
            // midnight. For example, a Start of 15 Mar 10:00 gives 15 Jan 00:00, and an End of 31
            // Mar 23:59 gives 2 Apr 00:00.
            iCalDateTime start = new iCalDateTime(Start.ToLocalTime());
            start = start.AddMonths(-2); //往前用2个月
            start.Value = start.Date;
            iCalDateTime end = new iCalDateTime(End.ToLocalTime().AddDays(2));
            end.Value = end.Date;

            // Returns after the bounds are built but before the lists are touched, so a null
            // collection keeps the lists from the previous query.
            if (CalendarCollection == null) return;
            // Drops earlier evaluation results so that GetOccurrences recomputes occurrences after
            // edits.
            CalendarCollection.ClearEvaluation();

            if (dataList != null) dataList.Clear();
            dataList = CalendarCollection.GetOccurrences(start, end);

            eventViewList.Clear();
            foreach (Occurrence oc in dataList)
            {
                if (oc.Component is Todo) continue;//todo事件暂时不显示
                // Overlap test against the visible dates: the start date must be on or before
                // LastDate and the end on or after FirstDate. An occurrence that ends exactly at
                // FirstDate 00:00 still counts.
                if (oc.Period.StartTime.UTC.ToLocalTime().Date <= InternalCalendarView.LastDate
                    && oc.Period.EndTime.UTC.ToLocalTime() >= InternalCalendarView.FirstDate)
                {
                    CalendarEvent eventView = new CalendarEvent();

                    Event eventData = oc.Component as Event;
                    if (eventData == null) continue;

                    // A calendar with no COLOR property gets an orange default before
                    // GetColorFromOccourence reads the colour.
                    if (eventData.iCalendar.Properties["COLOR"] == null)
                    {
                        new DDay.iCal.Components.Property(oc.Component.iCalendar, "COLOR", ColorTranslator.ToWin32(Color.Orange).ToString());
                    }
                    eventView.Color = BaseCalendar.GetColorFromOccourence(oc);

                    eventView.ObjOccurrence = oc;
                    eventView.EventData = eventData;
                    eventView.ObjCalendarInfo = objCalendars.GetCalendarInfoByObject((DDay.iCal.iCalendar)eventView.EventData.Parent);
                    // A timed event is multi-day when its start and end fall on different local
                    // dates. All-day events end at midnight of the following day, so their end
                    // date minus one must also differ: an all-day event on 5 Mar runs 5–6 Mar and
                    // is not multi-day, but one running 5–7 Mar is.
                    eventView.IsMulityDay = (!eventView.EventData.IsAllDay && eventView.ObjOccurrence.Period.StartTime.UTC.ToLocalTime().Date != eventView.ObjOccurrence.Period.EndTime.UTC.ToLocalTime().Date)
                        || (eventView.EventData.IsAllDay && eventView.ObjOccurrence.Period.StartTime.UTC.ToLocalTime().Date != eventView.ObjOccurrence.Period.EndTime.UTC.ToLocalTime().Date
                            && eventView.ObjOccurrence.Period.StartTime.UTC.ToLocalTime().Date != eventView.ObjOccurrence.Period.EndTime.UTC.ToLocalTime().Date.AddDays(-1));                     

                    if(NeedAddToEventViewList(eventView))
                        eventViewList.Add(eventView);
                }
            }
            // Sorting happens once, after filtering, so subclasses see views in CompareEvent
            // order.
            eventViewList.Sort(CalendarEvent.CompareEvent);
            watch.Stop();
            Debug.Print("query event used {0}ms", watch.ElapsedMilliseconds);
        }

        //判断是否超出范围
        protected bool IsOutOfRect(Point center, int distance, Point pt)
        {
            // The distance argument does not change the box: pt is tested against a 6×6 square
            // starting 3 pixels up and left of center. Rectangle.Contains includes the left and
            // top edges and excludes the right and bottom ones, so for center (10,10) the
            // coordinates 7 to 12 on each axis are inside.
            Rectangle rect = new Rectangle();
            rect.X = center.X - 3;
            rect.Y = center.Y - 3;
            rect.Width = 6;
            rect.Height = 6;
            return !rect.Contains(pt);
        }
        public void ResetData()
        {
            // Rebuilds the manager's collection, then attaches it, which requeries and redraws the
            // off-screen image.
            objCalendars.BuildCalendarCollection();
            SetCalendarCollection(objCalendars.CalendarCollection);
        }

        public void SetSelectedDate(DateTime date)
        {
            foreach (CellView cell in InternalCalendarView.CellList)
            {
                // The comparison is exact, so a date that carries a time of day selects no cell.
                cell.IsSelected = cell.Date.Date == date;
            }
            PrepareBmp();
        }
        public void ClearItemSelectState()
        {
            // Clears both the shared selection and every view's flag, then repaints at once.
            mouseoperate.SelectedEventView = null;
            foreach (CalendarEvent eventView in eventViewList)
            {
                eventView.IsSelected = false;
            }
            PrepareBmp();
            DrawBmptoWindow();
        }

        // 用于处理switch x >= n1 && x < n2
        private bool Between(Point p, int x1, int x2)
        {
            // Half-open range: x1 is inclusive and x2 exclusive, so for x1=0, x2=10 the X values 0
            // to 9 pass.
            if (p.X >= x1 && p.X < x2)
                return true;
            else
                return false;

        }

        protected virtual bool NeedAddToEventViewList(CalendarEvent ev)
        {
            // The base class keeps every event.
            return true;
        }
        //选择最大的记事时间
        private TimeSpan GetMaxDuration()
        {
            // Returns the longest Duration over every Event in every calendar. Events without a
            // Duration are skipped, and a null or empty collection gives zero.
            TimeSpan maxSpan = new TimeSpan();
            if (CalendarCollection == null) return maxSpan;
            foreach (iCalendar ical in CalendarCollection)
            {
                foreach (Event eventData in ical.Events)
                {
                    if (eventData.Duration == null)
                    {
                        continue;
                    }
                    else if (maxSpan < eventData.Duration.Value)
                        maxSpan = eventData.Duration.Value;
                }
            }
            return maxSpan;
        }

        public virtual void SetCalendarCollection(iCalendarCollection col)
        {
            // Attaching clears cached evaluation, requeries and redraws the off-screen image; the
            // window itself is not repainted here.
            CalendarCollection = col;
            if (CalendarCollection != null)
            {
                CalendarCollection.ClearEvaluation();
            }
            QueryEvents();
            PrepareBmp();
        }

        public virtual void GotoNextPeriod()
        {
            InternalCalendarView.GotoNextPeriod(1);
            Start = InternalCalendarView.FirstDate;
            // 24*60-1 adds 1439 minutes, so a LastDate of 30 Apr gives an End of 30 Apr 23:59.
            End = InternalCalendarView.LastDate.AddMinutes(24 * 60 - 1);
        }

        public virtual void GotoPreviousPeriod()
        {
            InternalCalendarView.GotoPreviousPeriod(1);
            Start = InternalCalendarView.FirstDate;
            End = InternalCalendarView.LastDate.AddMinutes(24 * 60 - 1);
        }

        public virtual void GotoADay(DateTime adate)
        {
            InternalCalendarView.GotoADay(adate);
            Start = InternalCalendarView.FirstDate;
            End = InternalCalendarView.LastDate.AddMinutes(24 * 60 - 1);
        }
        public void DragLeaveRefresh()
        {
            PrepareBmp();
            DrawBmptoWindow();
        }

        public void DragRefresh()
        {
            PrepareBmp();
            DrawBmptoWindow();

        }

        //刷新日历数据
        public virtual void UpdateSelf()
        {
            // Resets edit and click state, requeries using the current Start/End, rebuilds the
            // image and shows it.
            Stopwatch watch = new Stopwatch();
            watch.Start();
            editing = false;
            newEvent = false;
            clickNum = 0;
            clickRect = new Rectangle(0, 0, 0, 0);

            QueryEvents();
            PrepareBmp();
            DrawBmptoWindow();
        }

        public override void PrepareBmp()
        {
            // The background is drawn first so that the content paints over it.
            DrawBackground();
            DrawContent();
        }
        protected virtual void DrawHeader()
        {
        }

        protected virtual void DrawBackground()
        {
        }

        protected virtual void DrawContent()
        {

        }

        protected virtual int GetHeight()
        {
            return Height;
        }

        protected virtual int GetHeaderHeight()
        {
            return 100;
        }
        #endregion

        #region 新增方法
        public virtual void PasteEventAtPoint(Event eventData, CalendarInfo destCalendar)
        {
        }
        public virtual void NewEventAtPoint()
        {
        }
        public void DeleteCalendarEvent()
        {
            // Deleting is allowed only when both the event's calendar and the event view allow
            // creating events. A refusal from the calendar is silent; a refusal from the event
            // shows a read-only notice.
            if (editing) return;
            if (mouseoperate.SelectedEventView != null && mouseoperate.SelectedEventView.ObjCalendarInfo.CanCreateEvent)
            {
                if (!mouseoperate.SelectedEventView.CanCreateEvent)
                {
                    MessageBox.Show(Languages.FmtResString("CCalendarPromptMsgEventReadOnly"),
                                    Languages.GetResString("CCalendarPromptTitleInformation"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (MessageBox.Show(Languages.FmtResString("CCalendarPromptMsgRemveEvent",
                                  mouseoperate.SelectedEventView.EventData.Summary),
                                  Languages.GetResString
                                     ("CCalendarPromptTitleInformation"),
                                  MessageBoxButtons.YesNo,
                                  MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The view is requeried and the selection cleared only when DeleteEvent
                    // reports success; otherwise the display stays as it was.
                    if (mouseoperate.SelectedEventView.ObjCalendarInfo.CalObject.DeleteEvent(mouseoperate.SelectedEventView.EventData))
                    {
                        UpdateSelf();
                        mouseoperate.SelectedEventView = null;
                        SelectablePanel.RefreshiCalendar();
                    }
                }
            }
        }

        public void SetFocus(bool e)
        {
            isFocusOn = e;
        }

        public void SetEventAsAllday()
        {
            if (mouseoperate.SelectedEventView != null)
            {
                // Only single-day timed events are converted. Start is cut to midnight and End
                // moves to midnight after its own date, so 9:00–10:00 on 5 Mar becomes 5 Mar 00:00
                // to 6 Mar 00:00.
                if (!mouseoperate.SelectedEventView.EventData.IsAllDay && !mouseoperate.SelectedEventView.IsMulityDay)
                {
                    mouseoperate.SelectedEventView.EventData.Start.Value = mouseoperate.SelectedEventView.EventData.Start.Value.Date;
                    mouseoperate.SelectedEventView.EventData.End.Value = mouseoperate.SelectedEventView.EventData.End.Value.Date.AddDays(1); //allday事件的结束时间为第二天
                    mouseoperate.SelectedEventView.EventData.IsAllDay = true;
                    mouseoperate.SelectedEventView.ObjCalendarInfo.CalObject.SaveEvent(mouseoperate.SelectedEventView.EventData, false);
                    SelectablePanel.RefreshiCalendar();
                }
            }
        }
        public bool EditCalendarEvent()
        {
            if (mouseoperate.SelectedEventView != null)
            {
                // Returns true only when the dialog closes with OK, which also requeries and
                // redraws.
                FormEventEdit frmContent = new FormEventEdit(mouseoperate.SelectedEventView, true);
                if (frmContent.ShowDialog() == DialogResult.OK)
                {
                    UpdateSelf();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        public void SendSelectedItemByMail()
        {
            if (mouseoperate.SelectedEventView != null)
            {
                SendEventTo(mouseoperate.SelectedEventView);
            }
        }
        private void SendEventTo(CalendarEvent attachEvent)
        {
            // Writes the event to a temporary .ics file and opens a mail window with it attached,
            // using the summary as subject and the description, if any, as body. An empty file
            // name or any exception ends the method quietly.
            if (attachEvent == null) return;

            try
            {
                string Attachfilename = EventAsAttach(attachEvent);
                if (Attachfilename == "") return;

                MAPI mapi = new MAPI();

                mapi.AddAttachment(Attachfilename);
                mapi.AddRecipientTo("email@host.com");
                string des="";
                if (attachEvent.EventData.Description != null)
                {
                    des = attachEvent.EventData.Description.Value;
                }
                mapi.SendMailPopup(attachEvent.EventData.Summary, des);
            }
            catch (Exception)
            {
            }
        }
        private string EventAsAttach(CalendarEvent attachEvent)
        {
            iCalendar cals = attachEvent.EventData.iCalendar;
            string s = "";
            try
            {
                // A null summary gives just ".ics". Each invalid file-name character becomes '_',
                // so "A/B" becomes "A_B.ics" in the temp folder.
                string fileName = "" + attachEvent.ObjOccurrence.Component.Summary;
                foreach (char invalidChar in Path.GetInvalidFileNameChars())
                    fileName = fileName.Replace(invalidChar, '_');
                s = Path.GetTempPath() + fileName + ".ics";
                // An existing file with the same name is removed before serializing.
                if (File.Exists(s))
                {
                    File.Delete(s);
                }

                // The event's Parent is set back to the calendar captured above, on success and on
                // failure, so the event stays attached to its own calendar after being added to
                // the temporary calendar.
                iCalendar cal = new iCalendar();
                cal.AddChild(attachEvent.ObjOccurrence.Component);
                iCalendarSerializer serializer = new iCalendarSerializer(cal);
                serializer.Serialize(s);
                attachEvent.EventData.Parent = cals;
            }
            catch
            {
                attachEvent.EventData.Parent = cals;
                s = "";
            }

            return s;
        }
        #endregion 新增方法

        #region 覆盖
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            isFocusOn = true;
        }
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            isFocusOn = false;
        }
        #endregion

        #region 内部函数
        /// <summary>
        /// Callers pass a date without a time of day, because the match against each cell's date is
        /// exact.
        /// </summary>
        protected void SetSelectedDay(System.DateTime date)
        {
            foreach (CellView cell in InternalCalendarView.CellList)
            {
                cell.IsSelected = cell.Date.Date == date;
            }
        }

        //保存时区 
        protected void SaveTimeZone(CalendarEvent cldEvent)
        {
            // Only timed events are changed. The method looks for the calendar time zone whose
            // TZID equals the system's standard time-zone name, creates one from the system
            // information if none matches, and rebuilds Start and End from their local values
            // tagged with that zone.
            CalendarInfo objCal = cldEvent.ObjCalendarInfo;
            Event eventData = (Event)cldEvent.ObjOccurrence.Component;
            if (!eventData.IsAllDay)
            {
                iCalTimeZone curTimeZone = new iCalTimeZone();
                Win32.TimeZoneInformation tzi;
                Win32.GetTimeZoneInformation(out tzi);
                bool foundTimeZone = false;
                if (objCal.CalObject.TimeZones != null)
                {
                    foreach (iCalTimeZone tz in objCal.CalObject.TimeZones)
                    {
                        if (tz.TZID != null && tzi.standardName == tz.TZID.ID)
                        {
                            curTimeZone = tz;
                            foundTimeZone = true;
                            break;
                        }
                    }
                }

                if (!foundTimeZone)
                {
                    curTimeZone = objCal.CalObject.CreateTimeZone(tzi);
                }
                // Using the Local values keeps the wall-clock times and only changes the zone they
                // belong to.
                eventData.Start = new iCalDateTime(eventData.Start.Local, curTimeZone.TZID, curTimeZone.iCalendar);
                eventData.End = new iCalDateTime(eventData.End.Local, curTimeZone.TZID, curTimeZone.iCalendar);
            }
        }
        #endregion

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BaseCalendarPanel
            // 
            this.ResumeLayout(false);

        }
    }
}
