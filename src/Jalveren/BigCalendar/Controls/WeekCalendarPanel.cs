namespace Jalveren.BigCalendar.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    using DDay.iCal;
    using DDay.iCal.DataTypes;
    using DesktopiCalendar.Kernel.Calendars;
    using DesktopiCalendar.Kernel;
    using Jalveren.BigCalendar.Core;

    /// <summary>
    /// 周视图的时间格：左边一列小时，每天一列，按小时显示非全天事件
    /// </summary>
    public class WeekCalendarPanel : BaseCalendarPanel
    {
        //左边小时列的宽度，HeaderPanel 和 AlldayWeekCalendarPanel 与它对齐
        public const int TimeWidth = 60;
        /// <summary>
        /// With 48 half-hour rows of 30 px, a day is 1440 px tall, one pixel per minute.
        /// </summary>
        private const int HalfHourHeight = 30;
        //事件下边缘可拖动改变结束时间的范围
        private const int ResizeBorder = 5;

        private Point startPoint;
        private bool moving = false;
        private bool resizing = false;
        private bool isDirty = false;

        #region Constructor
        public WeekCalendarPanel(DateTime dateValue) : this(dateValue, ViewType.Week)
        {
        }

        protected WeekCalendarPanel(DateTime dateValue, ViewType typeValue) : base()
        {
            this.AllowDrop = true;
            this.InternalCalendarView.View = typeValue;
            this.InternalCalendarView.SelectedDate = dateValue;
            this.InternalCalendarView.IsTitleShow = false;
            this.InternalCalendarView.IsSubTitleShow = false;
            this.InternalCalendarView.SubTitleHeight = 0;
            if (typeValue == ViewType.Day)
                this.InternalCalendarView.BuildDayList();
            else
                this.InternalCalendarView.BuildWeekList();
            this.Start = InternalCalendarView.FirstDate;
            // End is 23:59 of the last shown day.
            this.End = InternalCalendarView.LastDate.AddMinutes(24 * 60 - 1);

            this.AutoScrollMinSize = new Size(0, 48 * HalfHourHeight);
            //默认从早上8点开始显示
            this.AutoScrollPosition = new Point(0, 16 * HalfHourHeight);
        }
        #endregion

        #region Rendering
        public override void PrepareBmp()
        {
            ThemeRender.LoadRenderList("WeekCalendar");

            int width = this.Width;
            // Bitmap cannot be created with a zero width.
            if (width == 0) width = 1;
            // The bitmap is always a full day tall and is reallocated only when the size changes.
            if (OffBmp.Width != width || OffBmp.Height != 48 * HalfHourHeight)
            {
                OffBmp.Dispose();
                OffBmp = new Bitmap(width, 48 * HalfHourHeight);
            }
            // The cells exclude the hour column and the vertical scrollbar, and are then shifted
            // right past the hour column.
            this.InternalCalendarView.Resize(width - TimeWidth - SystemInformation.VerticalScrollBarWidth, OffBmp.Height);
            this.InternalCalendarView.OffsetCells(TimeWidth, 0);

            base.PrepareBmp();
        }

        protected override void DrawBackground()
        {
            GdiUtils gu = new GdiUtils(OffBmp);
            ThemeRender.GetRender("Background").Render(new Rectangle(0, 0, OffBmp.Width, OffBmp.Height), gu);
            foreach (CellView cv in InternalCalendarView.CellList)
            {
                if (cv.IsSelected)
                    ThemeRender.GetRender("CellSelectedBackground").Render(cv.Rect, gu);
            }
            // An even index draws an hour line and label at hour i/2. For example, i=17 draws a
            // half-hour line at 510 px (08:30).
            for (int i = 0; i < 48; i++)
            {
                int y = i * HalfHourHeight;
                if (i % 2 == 0)
                {
                    ThemeRender.GetRender("HourBorder").Render(new Point(TimeWidth, y), new Point(OffBmp.Width, y), gu);
                    ThemeRender.GetRender("TimeFont").Render(DateTime.Today.AddHours(i / 2).ToShortTimeString(), new Rectangle(0, y, TimeWidth - 5, HalfHourHeight), gu);
                }
                else
                    ThemeRender.GetRender("HalfHourBorder").Render(new Point(TimeWidth, y), new Point(OffBmp.Width, y), gu);
            }
            foreach (CellView cv in InternalCalendarView.CellList)
            {
                ThemeRender.GetRender("CellBorder").Render(cv.Rect, gu);
            }
            gu.Dispose();
        }

        protected override void DrawContent()
        {
            base.DrawContent();
            AlignEventViews();
            foreach (CalendarEvent ev in eventViewList)
            {
                if (!ev.IsSelected) RenderEventView(ev);
            }
            //选中的事件画在最上面
            if (mouseoperate.SelectedEventView != null && eventViewList.Contains(mouseoperate.SelectedEventView))
                RenderEventView(mouseoperate.SelectedEventView);
        }

        private void RenderEventView(CalendarEvent ev)
        {
            if (ev.Rects.Count < 1) return;
            GdiUtils gu = new GdiUtils(OffBmp);
            Rectangle r = ev.Rects[0].Rect;
            BackgroundRender render = ThemeRender.GetRender("EventBackground") as BackgroundRender;
            render.BackColor = ev.Color;
            render.Render(r, gu);
            if (ev.IsSelected)
                ThemeRender.GetRender("SelectedEventBorder").Render(r, gu);
            // The start time is shown only on events taller than half an hour, in a 15 px strip
            // above the summary.
            if (r.Height > HalfHourHeight)
            {
                Rectangle timeR = r;
                timeR.Height = 15;
                ThemeRender.GetRender("EventTimeFont").Render(ev.ObjOccurrence.Period.StartTime.UTC.ToLocalTime().ToShortTimeString(), timeR, gu);
                r.Y += timeR.Height;
                r.Height -= timeR.Height;
            }
            ThemeRender.GetRender("EventFont").Render(ev.Summary, r, gu);
            // Calculate txt rect
            ev.TextRect = gu.CalcEventTextRect(ev.Summary, r);
            gu.Dispose();
        }

        //分配各事件的位置：同一天内时间重叠的事件为一组，组内分列并排显示
        private void AlignEventViews()
        {
            eventViewList.Sort(CalendarEvent.CompareEvent);
            foreach (CalendarEvent ev in eventViewList)
            {
                // Rects are cleared first, so an event whose start is on no shown day is left
                // without a rect and RenderEventView skips it.
                ev.Rects.Clear();
            }
            foreach (CellView cv in InternalCalendarView.CellList)
            {
                List<CalendarEvent> group = new List<CalendarEvent>();
                List<int> columns = new List<int>();
                List<DateTime> columnEnds = new List<DateTime>();
                foreach (CalendarEvent ev in eventViewList)
                {
                    DateTime start = ev.ObjOccurrence.Period.StartTime.UTC.ToLocalTime();
                    if (start.Date != cv.Date) continue;
                    // The grouping below assumes events arrive in start order. When every open
                    // column has ended by this start, the previous overlapping group is closed. On
                    // the first event the group is empty and nothing is placed.
                    if (columnEnds.TrueForAll(t => t <= start))
                    {
                        PlaceEventViews(cv, group, columns, columnEnds.Count);
                        group.Clear();
                        columns.Clear();
                        columnEnds.Clear();
                    }
                    // Reuses the first column that has ended by this start, otherwise opens a new
                    // one. For example, A 9–10 and B 9:30–11 take columns 0 and 1, and C 10–10:30
                    // reuses column 0.
                    int column = columnEnds.FindIndex(t => t <= start);
                    if (column < 0)
                    {
                        column = columnEnds.Count;
                        columnEnds.Add(start);
                    }
                    columnEnds[column] = ev.ObjOccurrence.Period.EndTime.UTC.ToLocalTime();
                    group.Add(ev);
                    columns.Add(column);
                }
                // Places the last open group.
                PlaceEventViews(cv, group, columns, columnEnds.Count);
            }
        }

        private void PlaceEventViews(CellView cv, List<CalendarEvent> group, List<int> columns, int count)
        {
            for (int i = 0; i < group.Count; i++)
            {
                DateTime start = group[i].ObjOccurrence.Period.StartTime.UTC.ToLocalTime();
                DateTime end = group[i].ObjOccurrence.Period.EndTime.UTC.ToLocalTime();
                // Minutes times 30/30 gives one pixel per minute, so 08:15 sits 495 px below the
                // cell top. The bottom is measured from the start day's midnight.
                int top = cv.Rect.Top + (int)start.TimeOfDay.TotalMinutes * HalfHourHeight / 30;
                int bottom = cv.Rect.Top + (int)(end - start.Date).TotalMinutes * HalfHourHeight / 30;
                // The minimum height is 15 px, so very short events stay clickable.
                if (bottom - top < HalfHourHeight / 2) bottom = top + HalfHourHeight / 2;
                // The width is split evenly by the group's column count, with 2 px side and 1 px
                // top and bottom gaps. For example, a 140 px cell with 3 columns gives events 42
                // px wide.
                int w = cv.Rect.Width / count;
                RectExtend re = new RectExtend();
                re.Rect = new Rectangle(cv.Rect.X + columns[i] * w + 2, top + 1, w - 4, bottom - top - 2);
                group[i].Rects.Add(re);
            }
        }

        //点所在的日期和半小时
        private DateTime PtToDatetime(Point pt)
        {
            DateTime result = new DateTime();
            foreach (CellView cl in this.InternalCalendarView.CellList)
            {
                if (cl.Rect.Contains(pt))
                {
                    // Snaps down to the half hour. For example, Y 519 gives 17×30 = 510 minutes,
                    // that is 08:30. Returns default(DateTime) when the point is in no cell, and
                    // callers test for that.
                    result = cl.Date.AddMinutes((pt.Y - cl.Rect.Top) / HalfHourHeight * 30);
                    break;
                }
            }
            return result;
        }

        //窗口坐标转换为滚动内容中的坐标
        private Point ToContent(Point pt)
        {
            // AutoScrollPosition is negative when scrolled, so subtracting adds the offset. For
            // example, scrolled to 08:00 (480 px), client Y 10 becomes content Y 490.
            return new Point(pt.X - AutoScrollPosition.X, pt.Y - AutoScrollPosition.Y);
        }
        #endregion

        #region Mouse event handling
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (onClick != null) onClick(this, e);
            isFocusOn = true;
            isInPanelDrag = true;
            Point pt = ToContent(e.Location);
            startPoint = pt;

            bool foundCell = false;
            foreach (CellView cv in this.InternalCalendarView.CellList)
            {
                cv.IsSelected = cv.Rect.Contains(pt);
                if (cv.IsSelected) foundCell = true;
            }
            if (foundCell && SelectedDateChanged != null)
            {
                SelectedDateChanged(SenderType.WeekPanel, PtToDatetime(pt).Date);
            }

            mouseoperate.SelectedEventView = null;
            foreach (CalendarEvent cev in this.eventViewList)
            {
                // No break here: when events overlap, the last one in the list under the point
                // becomes the selected view.
                cev.IsSelected = cev.PtInTheView(pt);
                if (cev.IsSelected)
                {
                    // clickNum counts repeated presses on the same event rect; OnClick starts
                    // title editing at 2.
                    if (clickRect != cev.Rects[0].Rect)
                    {
                        clickRect = cev.Rects[0].Rect;
                        clickNum = 1;
                    }
                    else
                        clickNum++;

                    ActiveCalendar = (iCalendar)cev.EventData.Parent;
                    mouseoperate.SelectedEventView = cev;
                    mouseoperate.Operate = OperationOfMouse.drag;
                    mouseoperate.Location = pt;
                    mouseoperate.Date = PtToDatetime(pt);
                    if (ClickEvent != null) ClickEvent(this, e);
                }
            }

            //点在下边缘是改变结束时间，否则是移动
            if (mouseoperate.SelectedEventView != null)
            {
                // A press within 5 px of the bottom edge resizes; elsewhere it moves.
                if (Math.Abs(pt.Y - mouseoperate.SelectedEventView.Rects[0].Rect.Bottom) < ResizeBorder)
                {
                    resizing = true;
                    mouseoperate.Operate = OperationOfMouse.resize;
                }
                else
                    moving = true;
            }
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged(SenderType.WeekPanel, mouseoperate.SelectedEventView);
            }

            this.PrepareBmp();
            this.DrawBmptoWindow();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Right) return;
            Point pt = ToContent(e.Location);
            ChangeOperationState(pt);
            if (mouseoperate.SelectedEventView != null && e.Button == MouseButtons.Left)
            {
                if (!mouseoperate.SelectedEventView.ObjCalendarInfo.CanCreateEvent) return;
                if (!IsOutOfRect(startPoint, 6, pt)) return;
                // e.Y is a client coordinate, so a negative value means the pointer is above the
                // panel.
                if (moving && e.Y < 0)
                {
                    //拖出上边缘：交给全天事件栏，取消时恢复文件中的事件
                    isInPanelDrag = false;
                    moving = false;
                    mouseoperate.Operate = OperationOfMouse.none;
                    // DoDragDrop returns only when the drag ends. None means nobody accepted it,
                    // so the event is reloaded from the file and the shifted times are dropped.
                    if (this.DoDragDrop(mouseoperate.SelectedEventView, DragDropEffects.Move) == DragDropEffects.None)
                    {
                        mouseoperate.SelectedEventView.ObjCalendarInfo.CalObject.LoadFromIcs();
                        ResetData();
                        if (this.ItemChanged != null) ItemChanged(SenderType.WeekPanel, null);
                    }
                    // Clearing isDirty keeps OnMouseUp from saving the dragged event.
                    isDirty = false;
                }
                else
                    HandleDrag(pt);
            }
        }

        private void ChangeOperationState(Point pt)
        {
            if (mouseoperate.SelectedEventView != null && mouseoperate.SelectedEventView.Rects.Count > 0)
            {
                Rectangle r = mouseoperate.SelectedEventView.Rects[0].Rect;
                if (resizing || (BetweenRectV(r, pt) && Math.Abs(pt.Y - r.Bottom) < ResizeBorder))
                    Cursor.Current = Cursors.SizeNS;
                else
                    Cursor.Current = Cursors.Default;
            }
        }

        //移动事件或改变结束时间，以半小时为单位
        private void HandleDrag(Point pt)
        {
            CalendarEvent ev = mouseoperate.SelectedEventView;
            DateTime dt = PtToDatetime(pt);
            if (ev == null || dt == default(DateTime)) return;
            if (!ev.ObjCalendarInfo.CanCreateEvent) return;
            // Both dates are snapped to half hours, so the delta is a whole number of half hours.
            TimeSpan ts = dt - mouseoperate.Date;
            if (ts == TimeSpan.Zero) return;

            if (resizing)
            {
                // The end must stay strictly after the start.
                if (ev.ObjOccurrence.Period.EndTime.UTC + ts <= ev.ObjOccurrence.Period.StartTime.UTC) return;
                ev.EventData.End = ev.EventData.End + ts;
                ev.ObjOccurrence.Period.EndTime = ev.ObjOccurrence.Period.EndTime + ts;
            }
            else if (moving)
            {
                ev.EventData.Start = ev.EventData.Start + ts;
                ev.EventData.End = ev.EventData.End + ts;
                ev.ObjOccurrence.Period.StartTime = ev.ObjOccurrence.Period.StartTime + ts;
                ev.ObjOccurrence.Period.EndTime = ev.ObjOccurrence.Period.EndTime + ts;
            }
            else return;
            // DTStamp and Last-Modified are stored in UTC.
            ev.EventData.DTStamp.IsUniversalTime = true;
            ev.EventData.DTStamp.Value = DateTime.Now.ToUniversalTime();
            if (ev.EventData.Last_Modified == null)
            {//根据ical规范，此项为非必须元素，兼容导入的ics文件中不包含此项
                ev.EventData.Last_Modified = new iCalDateTime();
            }
            ev.EventData.Last_Modified.IsUniversalTime = true;
            ev.EventData.Last_Modified.Value = DateTime.Now.ToUniversalTime();

            // The anchor advances so the next delta is relative to this step.
            mouseoperate.Date = dt;
            isDirty = true;
            this.PrepareBmp();
            this.DrawBmptoWindow();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (this.PanelGetFocus != null)
            {
                this.PanelGetFocus(SenderType.WeekPanel, null);
            }
            // Saves only if a drag really changed the event.
            if (mouseoperate.SelectedEventView != null && isDirty)
            {
                isDirty = false;
                mouseoperate.SelectedEventView.ObjCalendarInfo.CalObject.SaveEvent(mouseoperate.SelectedEventView.EventData, false);
                SelectablePanel.RefreshiCalendar();
                if (this.ItemChanged != null) ItemChanged(SenderType.WeekPanel, null);
            }
            // The title edit for a new event starts on mouse up, after the double click that
            // created it.
            if (newEvent)
            {
                newEvent = false;
                TitleEdited(this, e);
                editing = true;
            }
            moving = false;
            resizing = false;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            editing = false;
            // EventArgs carries no position, so the cursor is read and converted.
            Point mousePosition = ToContent(this.PointToClient(Cursor.Position));
            if (mouseoperate.SelectedEventView != null)
            {
                if (!mouseoperate.SelectedEventView.CanCreateEvent) return;
                if (!mouseoperate.SelectedEventView.TextRect.Contains(mousePosition)) return;
                if (clickNum >= 2)
                {
                    clickNum = 0;
                    clickRect = new Rectangle(0, 0, 0, 0);
                    TitleEdited(this, e);
                    editing = true;
                }
            }
            else
            {
                clickNum = 0;
                clickRect = new Rectangle(0, 0, 0, 0);
            }
        }

        //双击事件是编辑，双击空白处在该时间新建事件
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right) return;
            clickNum = 0;
            bool isChanged = false;
            if (mouseoperate.SelectedEventView != null)
            {
                isChanged = EditCalendarEvent();
            }
            else if (CalendarManager.SelectedCalendar != null && CalendarManager.SelectedCalendar.IsActive && CalendarManager.SelectedCalendar.CanCreateEvent)
            {
                DateTime dt = PtToDatetime(ToContent(e.Location));
                if (dt != default(DateTime))
                {
                    CreateEventAt(dt);
                    newEvent = true;
                    isChanged = true;
                }
            }
            if (isChanged && this.ItemChanged != null)
            {
                ItemChanged(SenderType.WeekPanel, null);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyData == Keys.Delete)
            {
                DeleteCalendarEvent();
            }
        }
        #endregion

        #region New and paste
        //在选中的日历中新建一小时的事件，选中它
        private void CreateEventAt(DateTime dt)
        {
            CalendarEvent created = new CalendarEvent();
            created.IsMulityDay = false;
            created.EventData = CalendarManager.SelectedCalendar.CalObject.CreateEvent();
            created.EventData.Start = new iCalDateTime(dt, null, null);
            // A new event lasts one hour and is saved to the file before it is shown.
            created.EventData.End = created.EventData.Start.AddHours(1);
            created.Color = CalendarManager.SelectedCalendar.Color;
            Text t = new Text();
            t.Value = Languages.GetResString("CCalendarCalendarBoxNewEventMenuItem");
            created.EventData.Summary = t;
            created.ObjCalendarInfo = CalendarManager.SelectedCalendar;
            created.ObjOccurrence = created.EventData.GetOccurrences(created.EventData.Start)[0];
            SaveTimeZone(created);
            CalendarManager.SelectedCalendar.CalObject.SaveToIcs();

            created.IsSelected = true;
            mouseoperate.SelectedEventView = created;
            mouseoperate.Operate = OperationOfMouse.none;
            eventViewList.Add(created);
            if (this.SelectedItemChanged != null)
            {
                SelectedItemChanged(SenderType.WeekPanel, created);
            }
            this.PrepareBmp();
            this.DrawBmptoWindow();
            RefreshiCalendar();
        }

        public override void NewEventAtPoint()
        {
            if (!isFocusOn) return;
            if (CalendarManager.SelectedCalendar == null) return;
            if (!CalendarManager.SelectedCalendar.CanCreateEvent)
            {
                MessageBox.Show(Languages.GetResString("CCalendarPromptSelectedCalendarReadOnly"), Languages.GetResString("CCalendarPromptTitleInformation"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            DateTime dt = PtToDatetime(startPoint);
            if (dt == default(DateTime)) return;
            CreateEventAt(dt);
            if (this.ItemChanged != null)
            {
                ItemChanged(SenderType.WeekPanel, null);
            }
            TitleEdited(this, this);
            editing = true;
        }

        //粘贴到最后点击的时间
        public override void PasteEventAtPoint(DDay.iCal.Components.Event eventData, CalendarInfo destCalendar)
        {
            if (!isFocusOn) return;
            DateTime dt = PtToDatetime(startPoint);
            if (dt == default(DateTime)) return;
            DDay.iCal.Components.Event copy = eventData.Copy();
            // Moves the copy's start to the last clicked half hour and keeps the original
            // duration.
            copy.Start = copy.Start + (dt - copy.Start.Local);
            copy.End = copy.Start + (TimeSpan)eventData.Duration;
            // A fresh UID keeps the copy from sharing an identity with its source.
            copy.UID = Guid.NewGuid().ToString();
            destCalendar.CalObject.AddChild(copy);
            destCalendar.CalObject.SaveToIcs();
            RefreshiCalendar();
        }
        #endregion

        #region Drag & Drop
        //从全天事件栏拖进来的事件
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            if (drgevent.Data == null) return;
            DragEvent = (CalendarEvent)drgevent.Data.GetData("DesktopiCalendar.Kernel.Calendars.CalendarEvent");
            if (DragEvent == null) return;
            if (!isInPanelDrag && this.DragInHandle != null)
            {
                this.DragInHandle(SenderType.WeekPanel, null);
            }
            drgevent.Effect = DragDropEffects.Move;

            DateTime dt = PtToDatetime(ToContent(this.PointToClient(new Point(drgevent.X, drgevent.Y))));
            // A drop point outside the cells falls back to 08:00 on the first shown day.
            if (dt == default(DateTime)) dt = InternalCalendarView.FirstDate.AddHours(8);
            if (DragEvent.EventData.IsAllDay)
            {
                DragEvent.EventData.IsAllDay = false;
                // An all-day event becomes a one-hour event at the pointer time; timed events keep
                // their times.
                DragEvent.EventData.Start = DragEvent.EventData.Start + (dt - DragEvent.EventData.Start.Value);
                DragEvent.EventData.End = DragEvent.EventData.Start.AddHours(1);
            }
            DragEvent.ObjOccurrence.Period.StartTime = DragEvent.EventData.Start;
            DragEvent.ObjOccurrence.Period.EndTime = DragEvent.EventData.End;
            DragEvent.IsMulityDay = false;
            DragEvent.IsSelected = true;
            // Removing first keeps the dragged event in the list only once, at the end.
            eventViewList.Remove(DragEvent);
            eventViewList.Add(DragEvent);

            mouseoperate.SelectedEventView = DragEvent;
            mouseoperate.Date = dt;
            moving = true;
            DragRefresh();
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            if (drgevent.Data == null || DragEvent == null) return;
            Point pt = this.PointToClient(new Point(drgevent.X, drgevent.Y));
            // Drops over the hour column are refused.
            if (pt.X < TimeWidth)
            {
                drgevent.Effect = DragDropEffects.None;
            }
            else
            {
                drgevent.Effect = DragDropEffects.Move;
                HandleDrag(ToContent(pt));
            }
        }

        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
            // The event is removed so it is not drawn here after the pointer leaves.
            if (DragEvent != null) eventViewList.Remove(DragEvent);
            isInPanelDrag = false;
            moving = false;
            DragRefresh();
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            if (mouseoperate.SelectedEventView != null)
            {
                drgevent.Effect = DragDropEffects.Move;
                mouseoperate.Operate = OperationOfMouse.none;
                SaveTimeZone(mouseoperate.SelectedEventView);
                mouseoperate.SelectedEventView.ObjCalendarInfo.CalObject.SaveEvent(mouseoperate.SelectedEventView.EventData, false);
                RefreshiCalendar();
            }
            moving = false;
            isDirty = false;
            isInPanelDrag = true;
            DragEvent = null;
            if (this.ItemChanged != null)
            {
                ItemChanged(SenderType.WeekPanel, null);
            }
        }
        #endregion

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            PrepareBmp();
        }

        protected override bool NeedAddToEventViewList(CalendarEvent ev)
        {
            // This panel takes only timed, single-day events.
            return !ev.EventData.IsAllDay && !ev.IsMulityDay;
        }
    }
}
