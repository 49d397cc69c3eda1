/*
 * Shows and edits all-day and multi-day events as horizontal bars in a strip of day cells shifted
 * right by the week panel's time column, for a week or a single day. AlignEventViews calls
 * CalcEventViewRect to give each listed event one 20-pixel bar from its start cell to its end
 * cell, then pushes overlapping bars down, and DrawContent sets the panel height from the result
 * before painting. OnMouseDown picks the cell, the event and a move, left-resize or right-resize
 * mode; dragging then runs through DoDragDrop, and OnDragOver feeds each pointer position to
 * HandleDrag, which shifts or stretches the event by whole days. OnMouseUp and OnDragDrop save the
 * calendar and clear the mode flags, which all of these handlers share with mouseoperate,
 * startPoint and eventViewList. Double-click and NewEventAtPoint create a one-day event in the
 * selected calendar and open its title for editing.
 */
namespace Jalveren.BigCalendar.Controls {
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;

    using DDay.iCal;
    using DDay.iCal.DataTypes;
    using DDay.iCal.Components;
    using DDay.iCal.Serialization;
    using DDay.iCal.Serialization.iCalendar;
    using DesktopiCalendar.Kernel.Calendars;
    using DesktopiCalendar.Kernel;
    using Jalveren.BigCalendar.Core;

    /// <summary>
    /// Receives only events accepted by NeedAddToEventViewList, that is all-day or multi-day ones,
    /// and lays out at most one bar per event.
    /// </summary>
    internal class AlldayWeekCalendarPanel : BaseCalendarPanel {
        /// <summary>
        /// Bars taller than this get a separate start-time line in RenderEventView; the standard
        /// bar is 20 pixels high, so it normally takes the one-line branch.
        /// </summary>
        private static int HalfHourHeight = 30;

        /// <summary>
        /// Client position of the last mouse down; OnMouseMove measures the drag threshold from it,
        /// and PasteEventAtPoint and NewEventAtPoint use it to pick the target day.
        /// </summary>
        private System.Drawing.Point startPoint;
        /// <summary>
        /// Set by OnMouseDown or OnDragEnter when the body of an event is grabbed; HandleDrag then
        /// shifts both start and end. Cleared on mouse up and drop.
        /// </summary>
        private bool moving = false; 
        /// <summary>
        /// Set when the mouse goes down within 5 pixels of the selected bar's left edge; HandleDrag
        /// then moves only the start date.
        /// </summary>
        private bool resizingLeft = false;
        /// <summary>
        /// Set when the mouse goes down within 5 pixels of the selected bar's right edge;
        /// HandleDrag then moves only the end date.
        /// </summary>
        private bool resizingRight = false;
        /// <summary>
        /// View object for the event most recently created by double-click or NewEventAtPoint; it
        /// is also added to eventViewList and made the selection.
        /// </summary>
        DesktopiCalendar.Kernel.Calendars.CalendarEvent tempCreatedEvent = null;

        #region Constructor and dispose
        /// <summary>
        /// Opens on the week that contains the current date, with title and subtitle hidden so the
        /// cells take the whole panel height.
        /// </summary>
        public AlldayWeekCalendarPanel() : base()
        {
            this.AllowDrop = true;

            this.InternalCalendarView.View = ViewType.Week;
            this.InternalCalendarView.SelectedDate = System.DateTime.Now;
            // The week list must be built before FirstDate and LastDate are read, because Start
            // and End are copied from them.
            this.InternalCalendarView.BuildWeekList();
            this.Start = InternalCalendarView.FirstDate;
            this.End = InternalCalendarView.LastDate;
            this.InternalCalendarView.IsTitleShow = false;
            this.InternalCalendarView.IsSubTitleShow = false;
            this.InternalCalendarView.SubTitleHeight = 0;
            this.AutoScroll = false;
        }
        /// <summary>
        /// Only Week and Day are handled; any other view type returns early, leaving the view
        /// unbuilt and Start and End unchanged.
        /// </summary>
        public AlldayWeekCalendarPanel(DateTime dateValue, ViewType typeValue) : base()
        {
            this.AllowDrop = true;
            this.InternalCalendarView.SelectedDate = dateValue;
            this.InternalCalendarView.IsTitleShow = false;
            this.InternalCalendarView.IsSubTitleShow = false;
            this.InternalCalendarView.SubTitleHeight = 0;
            switch (typeValue) {
                case ViewType.Week:
                    this.InternalCalendarView.View = ViewType.Week;
                    this.InternalCalendarView.BuildWeekList();
                    this.Start = InternalCalendarView.FirstDate;
                    this.End = InternalCalendarView.LastDate;
                    break;
                case ViewType.Day:
                    this.InternalCalendarView.View = ViewType.Day;
                    // In day view Start and End are both the selected date at midnight, so the
                    // strip covers a single cell.
                    this.InternalCalendarView.BuildDayList();
                    this.Start = dateValue.Date;
                    this.End = dateValue.Date;
                    break;
                default:
                    return;
            }
        }
        #endregion

        #region Rendering
        /// <summary>
        /// Paints one event bar onto the off-screen bitmap and stores the text area for later click
        /// tests.
        /// </summary>
        private void RenderEventView(DesktopiCalendar.Kernel.Calendars.CalendarEvent ev) {
            // An event with no layout rectangle, or one whose first rectangle is flagged out of
            // range, is not drawn.
            if (ev.Rects.Count < 1 || ev.Rects[0].OutOfRange)
                return;
            GdiUtils gu = new GdiUtils(OffBmp);
            Rectangle r = ev.Rects[0].Rect;
            Color foreColor = Color.White;
            bool isSelectedCalendar = ev.EventData.Parent == ActiveCalendar;
            StringFormat sf = new StringFormat();
            sf.Trimming = StringTrimming.EllipsisCharacter;
            sf.Alignment = StringAlignment.Near;
            sf.FormatFlags = StringFormatFlags.LineLimit;
            Rectangle flagR = r;
            flagR.X = flagR.Right - 15;
            flagR.Width = 12;
            flagR.Height = 12;
            // A bar higher than HalfHourHeight gets a 15-pixel start-time line above the summary;
            // a normal 20-pixel bar shows only the summary.
            if (r.Height > HalfHourHeight) {
                gu.DrawRoundRect(r, 5, ev.Color, ev.IsSelected, ev.IsSelected, false);
                Rectangle timeR = r;
                timeR.Height = 15;
                gu.DrawString(ev.ObjOccurrence.Period.StartTime.ToString("hh:mm"), timeR, foreColor, sf);
                // The summary is drawn below the time line by moving the rectangle's top down by
                // the line's height.
                r.Y += timeR.Height;
                gu.DrawString((string)ev.EventData.Summary, r, foreColor, sf);
            } else {
                gu.DrawRoundRect(r, 5, ev.Color, ev.IsSelected, ev.IsSelected, ev.IsSelected);
                gu.DrawString((string)ev.EventData.Summary, r, foreColor, sf);
            }
            // Calculate txt rect
            ev.TextRect = gu.CalcEventTextRect(ev.Summary, r);
            gu.Dispose();
        }
        /// <summary>
        /// Returns the date of the first cell containing the point, or default(DateTime) when the
        /// point lies in no cell; callers compare the result to default(DateTime) to detect a miss.
        /// </summary>
        private DateTime PtToDatetime(Point pt) {
            DateTime result = new DateTime();
            foreach (CellView cl in this.InternalCalendarView.CellList) {
                    if (cl.Rect.Contains(pt)) { 
                    result = cl.Date;
                    break;
                }
            }
            return result;
        }

        #endregion

        #region Mouse event handling

        /// <summary>
        /// Right-button moves are ignored. A left-button move on a selected, editable event more
        /// than 6 pixels from startPoint either starts an in-panel drag-and-drop or goes straight
        /// to HandleDrag.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e) { 
            base.OnMouseMove(e);
            if (e.Button == System.Windows.Forms.MouseButtons.Right) return;
            ChangeOperationState(e.Location);
            if (mouseoperate.SelectedEventView != null & e.Button == System.Windows.Forms.MouseButtons.Left) {
                if (mouseoperate.SelectedEventView.ObjCalendarInfo.CanCreateEvent) {
                    if (IsOutOfRect(startPoint, 6, e.Location)) {
                        // OnMouseDown sets Operate to drag for every event it hits, so the usual
                        // path is DoDragDrop; the positions then arrive through OnDragOver.
                        if (mouseoperate.Operate == OperationOfMouse.drag) {
                            // begin draging
                            isInPanelDrag = true;
                            this.DoDragDrop(mouseoperate.SelectedEventView, DragDropEffects.Move);
                        } else {
                            // handle drag by ourselves
                            HandleDrag(e.Location);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only updates the cursor, and only while a selected event has a rectangle and
        /// BetweenRectH accepts the point.
        /// </summary>
        private void ChangeOperationState(Point pt) {
            if (mouseoperate.SelectedEventView != null) {
                if (mouseoperate.SelectedEventView.Rects.Count > 0) {
                    if (BetweenRectH(mouseoperate.SelectedEventView.Rects[0].Rect, pt)) {
                        // Within 5 pixels of either end of the bar the split cursor signals that
                        // dragging will resize the event.
                        if (Math.Abs(pt.X - mouseoperate.SelectedEventView.Rects[0].Rect.X) < 5) {
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.VSplit;
                        } else if (Math.Abs(pt.X - (mouseoperate.SelectedEventView.Rects[0].Rect.X + mouseoperate.SelectedEventView.Rects[0].Rect.Width)) < 5) {
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.VSplit;
                        } else if (resizingLeft || resizingRight) {
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.VSplit;
                        } else {
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                        }
                    }
                }
            }
        }
 
        /// <summary>
        /// Records the press, updates cell and event selection, chooses the drag mode, notifies
        /// listeners and repaints.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            if (onClick != null) onClick(this, e);
            // PasteEventAtPoint and NewEventAtPoint do nothing until this is set.
            isFocusOn = true; 
            startPoint.X = e.Location.X;
            startPoint.Y = e.Location.Y;
            bool foundCell = false;
            
            // test cell selection
            foreach (CellView cv in this.InternalCalendarView.CellList) {
                // Every cell's selection is rewritten, so only the cell under the pointer stays
                // selected and clicking outside all cells clears them all.
                cv.IsSelected = cv.Rect.Contains(e.Location);
                if (cv.IsSelected) {
                    foundCell = true;
                }
            }
            // SelectedDateChanged is raised only when the press hit a cell, carrying that cell's
            // date.
            if (foundCell) {
                if (SelectedDateChanged != null) {
                    SelectedDateChanged(SenderType.AlldayPanel, PtToDatetime(e.Location).Date);
                }
            }
            
            // reset selected event 
            mouseoperate.SelectedEventView = null;
            // The loop does not stop at the first hit; when bars overlap at the point, the last
            // matching event in the list becomes the selection.
            foreach (DesktopiCalendar.Kernel.Calendars.CalendarEvent cev in this.eventViewList) {
                if (cev.Rects.Count > 0)
                    cev.IsSelected = cev.Rects[0].Rect.Contains(e.Location);
                else
                    cev.IsSelected = false;
                if (cev.IsSelected) {
                    // Counts presses on the same bar: a new bar restarts the count at 1, a repeat
                    // press increments it. OnClick starts title editing once it reaches 2.
                    if (clickRect != cev.Rects[0].Rect) {
                        clickRect = cev.Rects[0].Rect;
                        clickNum = 1;
                    } else
                        clickNum++;

                    // The hit event's calendar becomes the active calendar.
                    ActiveCalendar = (iCalendar)cev.EventData.Parent;
                    mouseoperate.SelectedEventView = cev;
                    mouseoperate.Operate = OperationOfMouse.drag;
                    mouseoperate.Location = e.Location;
                    mouseoperate.Date = PtToDatetime(e.Location);
                    if (ClickEvent != null) ClickEvent(this, e);
                }
            }

            // resize control
            if (mouseoperate.SelectedEventView != null && mouseoperate.SelectedEventView.Rects.Count > 0) {
                // Only one mode is chosen per press: left edge, then right edge, then body. The
                // !moving test stops an edge press from being taken as a resize while a move is
                // still flagged.
                if (Math.Abs(e.Location.X - mouseoperate.SelectedEventView.Rects[0].Rect.X) < 5 && !moving) {

                    if (BetweenRectH(mouseoperate.SelectedEventView.Rects[0].Rect, e.Location)) {
                        resizingLeft = true;
                    }
                } else if (Math.Abs(e.Location.X - (mouseoperate.SelectedEventView.Rects[0].Rect.X + mouseoperate.SelectedEventView.Rects[0].Rect.Width)) < 5 && !moving) {
                    if (BetweenRectH(mouseoperate.SelectedEventView.Rects[0].Rect, e.Location)) {
                        resizingRight = true;
                    }
                } else if (!resizingLeft && !resizingRight) {
                    // A body press enables moving only when BetweenRectV accepts the point.
                    if (BetweenRectV(mouseoperate.SelectedEventView.Rects[0].Rect, e.Location)) {
                        moving = true;
                    }
               }
            }
            // Raised on every press, with null when no event was hit, so listeners can clear their
            // own selection.
            if (this.SelectedItemChanged != null) {
                SelectedItemChanged(SenderType.AlldayPanel, mouseoperate.SelectedEventView);
            }

            // Rebuilds the off-screen bitmap with the new selection and copies it to the window.
            this.PrepareBmp();
            this.DrawBmptoWindow();
        }

        /// <summary>
        /// Ends any mouse operation: asks for focus, saves after a resize, opens the title editor
        /// for an event just made by double-click, and clears all mode flags.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);
            if (this.PanelGetFocus != null) {
                this.PanelGetFocus(SenderType.AlldayPanel, null);
            }
            this.AllowDrop = true;
            if (mouseoperate.SelectedEventView != null) {
                if (mouseoperate.Operate == OperationOfMouse.resize) {
                    // Only the resize operation saves here; moves are saved in OnDragDrop.
                    mouseoperate.SelectedEventView.ObjCalendarInfo.CalObject.SaveToIcs();
                    SelectablePanel.RefreshiCalendar();
                }
            }
            // newEvent is set by OnMouseDoubleClick; the title editor opens here, after the button
            // is released, instead of inside the double-click handler.
            if (newEvent) {
                newEvent = false;
                TitleEdited(this, e); 
                editing = true;
            }
            // Clearing the flags here stops a later mouse move from continuing the previous resize
            // or move.
            moving = false;
            resizingLeft = false;
            resizingRight = false;
            mouseoperate.Operate = OperationOfMouse.none;
        }
        /// <summary>
        /// The Delete key removes the selected event through DeleteCalendarEvent.
        /// </summary>
        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e) {
            if (e.KeyData == Keys.Delete) {
                DeleteCalendarEvent();
            }

        }
        /// <summary>
        /// Starts title editing on a second click on the text of the same event in a calendar that
        /// allows creating events; a click with no event selected resets the click count.
        /// </summary>
        protected override void OnClick(EventArgs e) {
            base.OnClick(e);
            editing = false;
            // The cursor position is converted to client coordinates because EventArgs carries no
            // location.
            Point mousePosition = this.PointToClient(System.Windows.Forms.Cursor.Position);
            if (mouseoperate.SelectedEventView != null) {
                if (!mouseoperate.SelectedEventView.CanCreateEvent) return;
                if (!mouseoperate.SelectedEventView.TextRect.Contains(mousePosition)) return;
                if (clickNum >= 2)  {
                    // Resetting the count and the remembered rectangle makes the next press on
                    // this bar count from 1 again.
                    clickNum = 0;
                    clickRect = new System.Drawing.Rectangle(0, 0, 0, 0);
                    TitleEdited(this, e);
                    editing = true;
                }
            } else {
                clickNum = 0;
                clickRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            }

         }

        /// <summary>
        /// On an existing event this opens the edit dialog; on an empty cell it creates a one-day
        /// event in the selected calendar, if that calendar allows it.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e) {
            // Resets the count so the presses of a double-click do not also trigger title editing
            // in OnClick.
            clickNum = 0;
            bool isAddEvent = false;
            if (mouseoperate.SelectedEventView != null) {
                // EditCalendarEvent's result decides whether ItemChanged is raised at the end.
                isAddEvent =   EditCalendarEvent();
            } else {
                if (CalendarManager.SelectedCalendar != null) {
                    if (CalendarManager.SelectedCalendar.CanCreateEvent) {
                        DateTime dt = this.PtToDatetime(e.Location);
                        // A double-click outside every cell gives default(DateTime), and no event
                        // is created.
                        if (dt != default(DateTime)) {
                            // Create a new event
                            tempCreatedEvent = new DesktopiCalendar.Kernel.Calendars.CalendarEvent();
                            tempCreatedEvent.IsMulityDay = false;
                            tempCreatedEvent.EventData = CalendarManager.SelectedCalendar.CalObject.CreateEvent();
                            // Starts at midnight of the clicked cell and ends 24 hours later.
                            // Clicking the cell for day D gives D 00:00 to D+1 00:00, which
                            // CalcEventViewRect draws as a single-day bar.
                            tempCreatedEvent.EventData.Start = new iCalDateTime(this.PtToDatetime(e.Location).Date);
                            tempCreatedEvent.EventData.End = tempCreatedEvent.EventData.Start.AddHours(24);
                            tempCreatedEvent.Color = CalendarManager.SelectedCalendar.Color;
                            DDay.iCal.DataTypes.Text t = new DDay.iCal.DataTypes.Text();
                          
                            t.Value = DesktopiCalendar.Kernel.Languages.GetResString("CCalendarCalendarBoxNewEventMenuItem");
                            tempCreatedEvent.EventData.Summary = t;
                            tempCreatedEvent.ObjCalendarInfo = CalendarManager.SelectedCalendar;
                            // The view needs an occurrence object because HandleDrag and rendering
                            // read its Period; the first occurrence at the start date is used.
                            tempCreatedEvent.ObjOccurrence = tempCreatedEvent.EventData.GetOccurrences(tempCreatedEvent.EventData.Start)[0];
                            isAddEvent = true;
                            mouseoperate.SelectedEventView = tempCreatedEvent;
                            if (mouseoperate.SelectedEventView != null) {
                                // Operate is left as none, so the mouse move after the
                                // double-click does not start a drag of the new event.
                                mouseoperate.Operate = OperationOfMouse.none;
                                mouseoperate.Location = e.Location;
                                mouseoperate.Date = PtToDatetime(e.Location);

                                // Added by hand so the new bar shows in the next repaint without
                                // reloading the calendars.
                                eventViewList.Add(mouseoperate.SelectedEventView);

                                if (this.SelectedItemChanged != null) {
                                    SelectedItemChanged(SenderType.AlldayPanel, mouseoperate.SelectedEventView);
                                }
                            }

                            CalendarManager.SelectedCalendar.CalObject.SaveToIcs();
                            this.PrepareBmp();
                            this.DrawBmptoWindow();
                            RefreshiCalendar();

                            // OnMouseUp sees this flag and opens the title editor.
                            newEvent = true;
                        }
                    }
                }
            }
            if (isAddEvent)
            {
                if (this.ItemChanged != null)
                {
                    ItemChanged(SenderType.AlldayPanel, null);
                }

            }
        }

        /// <summary>
        /// Adds a copy of the event to the target calendar on the day of the last mouse press,
        /// keeping its local start time and its duration.
        /// </summary>
        public override void PasteEventAtPoint(DDay.iCal.Components.Event eventData, CalendarInfo destCalendar) {
            // Does nothing unless this panel received a mouse press, so a paste goes to the panel
            // the user last clicked.
            if (!isFocusOn) return;
            DDay.iCal.Components.Event copy = eventData.Copy();
            DateTime curday = PtToDatetime(startPoint);
            // Takes the cell's date plus the source's local time of day; a source starting at
            // 14:30 on another day is placed at 14:30 on the clicked day.
            copy.Start.Value = curday.Date + eventData.Start.UTC.ToLocalTime().TimeOfDay;
            copy.End.Value = copy.Start.Value + (TimeSpan)eventData.Duration;
            // A fresh UID stops the copy from sharing its identity with the source event.
            copy.UID = Guid.NewGuid().ToString();
            destCalendar.CalObject.AddChild(copy);
            destCalendar.CalObject.SaveToIcs();
            RefreshiCalendar();
        }
       
        
        /// <summary>
        /// Creates a one-day event on the day of the last mouse press and opens its title for
        /// editing at once; it reports a read-only calendar or a missing selection with a message
        /// box.
        /// </summary>
        public override  void NewEventAtPoint() {

            if (!isFocusOn) return;

            if (CalendarManager.SelectedCalendar != null) {
                if (!CalendarManager.SelectedCalendar.CanCreateEvent) {
                    System.Windows.Forms.MessageBox.Show(DesktopiCalendar.Kernel.Languages.GetResString("CCalendarPromptSelectedCalendarReadOnly"), DesktopiCalendar.Kernel.Languages.GetResString("CCalendarPromptTitleInformation"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                } else if (CalendarManager.SelectedCalendar.CanCreateEvent) {
                    DateTime dt = this.PtToDatetime(startPoint);
                    // If the last press hit no cell, nothing is created and no message is shown.
                    if (dt != default(DateTime)) {
                        // Create a new event
                        tempCreatedEvent = new DesktopiCalendar.Kernel.Calendars.CalendarEvent();
                        tempCreatedEvent.IsMulityDay = false;
                        tempCreatedEvent.EventData = CalendarManager.SelectedCalendar.CalObject.CreateEvent();
                        // Same layout as a double-click: midnight of the pressed day to 24 hours
                        // later.
                        tempCreatedEvent.EventData.Start = new iCalDateTime(this.PtToDatetime(startPoint).Date);
                        tempCreatedEvent.EventData.End = tempCreatedEvent.EventData.Start.AddHours(24);
                        tempCreatedEvent.Color = CalendarManager.SelectedCalendar.Color;
                        DDay.iCal.DataTypes.Text t = new DDay.iCal.DataTypes.Text();
                        t.Value = DesktopiCalendar.Kernel.Languages.GetResString("CCalendarCalendarBoxNewEventMenuItem"); 
                        tempCreatedEvent.EventData.Summary = t;
                        tempCreatedEvent.ObjCalendarInfo = CalendarManager.SelectedCalendar;
                        tempCreatedEvent.ObjOccurrence = tempCreatedEvent.EventData.GetOccurrences(tempCreatedEvent.EventData.Start)[0];

                        // Saves before the view is added to the list; it is saved again below once
                        // it has been selected.
                        CalendarManager.SelectedCalendar.CalObject.SaveToIcs();

                        mouseoperate.SelectedEventView = tempCreatedEvent;
                        if (mouseoperate.SelectedEventView != null) {
                            mouseoperate.Operate = OperationOfMouse.none;

                            eventViewList.Add(mouseoperate.SelectedEventView);
                            if (this.SelectedItemChanged != null) {
                                SelectedItemChanged(SenderType.AlldayPanel, mouseoperate.SelectedEventView);
                            }
                        }
                        this.PrepareBmp();
                        this.DrawBmptoWindow();
                        if (this.PanelGetFocus != null) {
                            this.PanelGetFocus(SenderType.AlldayPanel, null);
                        }
                        if (mouseoperate.SelectedEventView != null) {
                            mouseoperate.SelectedEventView.ObjCalendarInfo.CalObject.SaveToIcs();
                        }
                        // Rebuilds the calendar collection before TitleEdited is raised and
                        // editing begins.
                        objCalendars.BuildCalendarCollection();
                        TitleEdited(this, this);
                        editing = true;
                        RefreshiCalendar();
                    }
                }
            } else { 
                    // Tells the user to pick a calendar, with different wording depending on
                    // whether any calendar exists at all.
                    if (CalendarManager.Instance().GetCalendarTotalNum() > 0)
                        MessageBox.Show(DesktopiCalendar.Kernel.Languages.GetResString("CCalendarPromptMsgPlsSelectCalendar1"), DesktopiCalendar.Kernel.Languages.GetResString("CCalendarPromptTitleInformation"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else
                        MessageBox.Show(DesktopiCalendar.Kernel.Languages.GetResString("CCalendarPromptMsgPlsSelectCalendar2"), DesktopiCalendar.Kernel.Languages.GetResString("CCalendarPromptTitleInformation"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion

        #region Drag & Drop
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override void OnDragDrop(DragEventArgs drgevent) {
            if (mouseoperate.SelectedEventView != null) {
                // The effect is set to None, so the drop is not reported to the source as a move.
                drgevent.Effect = DragDropEffects.None;
                mouseoperate.Operate = OperationOfMouse.none;
                mouseoperate.SelectedEventView.ObjCalendarInfo.CalObject.SaveToIcs();
                PrepareBmp();
                DrawBmptoWindow();
                RefreshiCalendar();
            }
            // Clears the mode flags and the in-panel marker whether or not an event was selected;
            // ItemChanged is then raised in every case.
            moving = false;
            resizingLeft = false;
            resizingRight = false;
            isInPanelDrag = false;
          
            if (this.ItemChanged != null) {
                ItemChanged(SenderType.AlldayPanel, null);
            }
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override void OnDragEnter(DragEventArgs drgevent) {
            if (drgevent.Data == null) return;
            DragEvent = (DesktopiCalendar.Kernel.Calendars.CalendarEvent)drgevent.Data.GetData("DesktopiCalendar.Kernel.Calendars.CalendarEvent");

            if (DragEvent == null) return;
            // DragInHandle is raised only for drags that began outside this panel.
            if (!isInPanelDrag) {
                if (this.DragInHandle != null) {
                    this.DragInHandle(SenderType.AlldayPanel, null);
                }
            }

            // Whole-day span of the event, from the date parts of its start and end.
            TimeSpan ts = DragEvent.EventData.End.Date - DragEvent.EventData.Start.Date;
            if (DragEvent != null) {
                drgevent.Effect = DragDropEffects.Move;
                // Only a timed event is converted to all-day; an all-day event entering the panel
                // keeps its dates until HandleDrag moves it.
                if (!DragEvent.EventData.IsAllDay) {
                    Point p = this.PointToClient(System.Windows.Forms.Cursor.Position);
                    DateTime dt = PtToDatetime(p);
                    // The new end is the cell under the cursor plus the span plus one day. An
                    // event running from 09:00 to 17:00 on one day has a span of 0, so it becomes
                    // one all-day bar; an event spanning two calendar days becomes a three-day
                    // bar.
                    DateTime dt1 = dt.AddDays(ts.TotalDays + 1);
                    DragEvent.EventData.IsAllDay = true;
                    // Dates are rewritten, and the event is inserted into this panel, only when it
                    // has no recurrence rule.
                    if (DragEvent.EventData.RRule == null ) {

                        this.moving = true;
                        // Puts the panel in move mode with the entry cell as the reference day, so
                        // the following OnDragOver calls shift the event relative to that cell.
                        this.mouseoperate.Operate = OperationOfMouse.drag;
                        this.mouseoperate.Date = dt;
                        DragEvent.EventData.Start = dt;
                        DragEvent.EventData.End = dt1;
                        DragEvent.EventData.Duration = dt1 - dt;
                        DragEvent.ObjOccurrence.Period.StartTime = dt;
                        DragEvent.ObjOccurrence.Period.EndTime = dt1;

                        DragEvent.IsMulityDay = false;
                        DragEvent.IsSelected = true;
                        // Removing before adding keeps a single entry even when the event was
                        // already listed, and puts it last in the list.
                        eventViewList.Remove(DragEvent);

                        eventViewList.Add(DragEvent);

                        isInPanelDrag = true;
                    }
                    this.PrepareBmp();
                    this.DrawBmptoWindow();

                }
            } 
        }
        /// <summary>
        /// Takes the selected event out of this panel's list only; nothing is saved and the
        /// selection itself is not cleared.
        /// </summary>
        public void RemoveSelected() {
            if (mouseoperate.SelectedEventView != null) {
                this.eventViewList.Remove(mouseoperate.SelectedEventView);
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override void OnDragLeave(EventArgs e) {
            base.OnDragLeave(e);
        }

        /// <summary>
        /// Rejects drops over the time column on the left and over the scrollbar strip on the
        /// right; inside that range every drag-over position is passed to HandleDrag.
        /// </summary>
        protected override void OnDragOver(DragEventArgs drgevent) {
            if (drgevent.Data == null) return;
            Point pt = this.PointToClient(new Point(drgevent.X, drgevent.Y));
            if (pt.X < WeekCalendarPanel.TimeWidth || pt.X > this.Width - System.Windows.Forms.SystemInformation.VerticalScrollBarWidth) {
                drgevent.Effect = DragDropEffects.None;
            } else {
                drgevent.Effect = DragDropEffects.Move;
                // The dragged event becomes the selection, so HandleDrag works on it.
                mouseoperate.SelectedEventView = (DesktopiCalendar.Kernel.Calendars.CalendarEvent)drgevent.Data.GetData("DesktopiCalendar.Kernel.Calendars.CalendarEvent");
                System.Diagnostics.Debug.Print("allday drag over {0}", mouseoperate.SelectedEventView.Rects.Count);
                HandleDrag(this.PointToClient(Cursor.Position ));
           }

        }

        /// <summary>
        /// Changes the selected event by whole days, according to the mode flags, for the cell
        /// under the pointer, then repaints.
        /// </summary>
        private void HandleDrag(Point pt) {
            
            DateTime dt = PtToDatetime(pt);
            // A point in no cell gives default(DateTime), which is earlier than a month ago, so
            // misses return here along with cells more than a month in the past.
            if(dt.Date<System.DateTime.Now.AddMonths(-1))
            {
                return;
            }
            // Distance in days from the reference cell; both are cell dates, so ts.Days is a
            // whole-day count.
            TimeSpan ts = dt - mouseoperate.Date;
            if (mouseoperate.SelectedEventView == null) {
                return;
            }
            if (!mouseoperate.SelectedEventView.ObjCalendarInfo.CanCreateEvent) {
                return;
            }
            iCalDateTime icDateTime = null;
            
            // Left resize moves the start to the cell under the mouse, but only if that cell is
            // not after the current end date, so the event cannot be turned inside out.
            if (resizingLeft) {
                icDateTime = new iCalDateTime(PtToDatetime(this.PointToClient(System.Windows.Forms.Control.MousePosition)));
                // The difference in dates must be zero or more; dragging the left edge onto the
                // end's own day is still accepted.
                if (mouseoperate.SelectedEventView.ObjOccurrence.Period.EndTime.Value.Date.Subtract(icDateTime.Value.Date).TotalDays >= 0) {
                    mouseoperate.SelectedEventView.EventData.Start = icDateTime;
                    mouseoperate.SelectedEventView.ObjOccurrence.Period.StartTime = icDateTime;
                    mouseoperate.SelectedEventView.EventData.DTStamp.IsUniversalTime = true;
                    mouseoperate.SelectedEventView.EventData.DTStamp.Value = DateTime.Now.ToUniversalTime();
                    if (mouseoperate.SelectedEventView.EventData.Last_Modified == null) {//根据ical规范，此项为非必须元素，兼容导入的ics文件中不包含此项
                        mouseoperate.SelectedEventView.EventData.Last_Modified = new iCalDateTime();
                    }
                    mouseoperate.SelectedEventView.EventData.Last_Modified.IsUniversalTime = true;
                    mouseoperate.SelectedEventView.EventData.Last_Modified.Value = DateTime.Now.ToUniversalTime();
                }
            } else if (resizingRight) {
                icDateTime = new iCalDateTime(PtToDatetime(this.PointToClient(System.Windows.Forms.Control.MousePosition)));
                // Right resize accepts any cell on or after the start date.
                if (icDateTime.Value.Date.Subtract(mouseoperate.SelectedEventView.ObjOccurrence.Period.StartTime.Value.Date).TotalDays >= 0) {
                    // The end is stored as the day after the chosen cell, because an all-day end
                    // is the following midnight; releasing on day D gives an end of D+1.
                    mouseoperate.SelectedEventView.EventData.End = icDateTime.AddDays(1);
                    mouseoperate.SelectedEventView.ObjOccurrence.Period.EndTime = icDateTime.AddDays(1);
                    mouseoperate.SelectedEventView.EventData.DTStamp.IsUniversalTime = true;
                    mouseoperate.SelectedEventView.EventData.DTStamp.Value = DateTime.Now.ToUniversalTime();
                    if (mouseoperate.SelectedEventView.EventData.Last_Modified == null) {//根据ical规范，此项为非必须元素，兼容导入的ics文件中不包含此项
                        mouseoperate.SelectedEventView.EventData.Last_Modified = new iCalDateTime();
                    }
                    mouseoperate.SelectedEventView.EventData.Last_Modified.IsUniversalTime = true;
                    mouseoperate.SelectedEventView.EventData.Last_Modified.Value = DateTime.Now.ToUniversalTime();
                }
            } else if (moving) {
                System.Diagnostics.Debug.Print("moving span days {0}", ts.Days);
                // Start and end move by the same number of days, so the length is kept. With the
                // reference cell D and the pointer over D+2, both shift by 2.
                mouseoperate.SelectedEventView.EventData.Start = mouseoperate.SelectedEventView.EventData.Start.AddDays(ts.Days);
                mouseoperate.SelectedEventView.EventData.End = mouseoperate.SelectedEventView.EventData.End.AddDays(ts.Days);
                mouseoperate.SelectedEventView.ObjOccurrence.Period.StartTime = mouseoperate.SelectedEventView.EventData.Start;
                mouseoperate.SelectedEventView.ObjOccurrence.Period.EndTime = mouseoperate.SelectedEventView.EventData.End;
                mouseoperate.SelectedEventView.EventData.DTStamp.IsUniversalTime = true;
                mouseoperate.SelectedEventView.EventData.DTStamp.Value = DateTime.Now.ToUniversalTime();
                if (mouseoperate.SelectedEventView.EventData.Last_Modified == null) {//根据ical规范，此项为非必须元素，兼容导入的ics文件中不包含此项
                    mouseoperate.SelectedEventView.EventData.Last_Modified = new iCalDateTime();
                }
                mouseoperate.SelectedEventView.EventData.Last_Modified.IsUniversalTime = true;
                mouseoperate.SelectedEventView.EventData.Last_Modified.Value = DateTime.Now.ToUniversalTime();
            }
            // Moving the reference day to the current cell makes each call shift only by the
            // change since the last call; a repeat call over the same cell shifts by 0.
            mouseoperate.Date = dt; 
            this.PrepareBmp();
            this.DrawBmptoWindow();
        }
        #endregion

        /// <summary>
        /// Lays the cells out to the right of the time column, draws the background, the all-day
        /// label in the left 50 pixels, and each cell's border and selection fill.
        /// </summary>
        protected override void DrawBackground() {
            base.DrawBackground();
            // Cell width excludes the time column and the scrollbar width, and the cells are
            // offset by the time column, so each day lines up with the week panel's columns.
            this.InternalCalendarView.Resize(this.Width - WeekCalendarPanel.TimeWidth
                - System.Windows.Forms.SystemInformation.VerticalScrollBarWidth, this.Height);
            this.InternalCalendarView.OffsetCells(WeekCalendarPanel.TimeWidth, 0);
            GdiUtils gu = new GdiUtils(OffBmp);
            ThemeRender.GetRender("Background").Render(this.ClientRectangle, gu);

            Rectangle r = this.ClientRectangle;
            r.Width = 50;
            gu.DrawString(
                DesktopiCalendar.Kernel.Languages.FmtResString("CCalendarHeaderAllDay"),
                r, Color.LightGray);
            foreach (CellView cv in InternalCalendarView.CellList) {
                ThemeRender.GetRender("CellBorder").Render(cv.Rect, gu);
                if (cv.IsSelected)
                    ThemeRender.GetRender("CellSelectedBackground").Render(cv.Rect, gu);
            }
            gu.Dispose();
        }

        /// <summary>
        /// Lays out the bars, resizes the panel to fit them, and draws the selected bar after all
        /// others so it stays on top.
        /// </summary>
        protected override void DrawContent() {
            base.DrawContent();

            // Draw All Day Event
            this.Height = AlignEventViews();
            foreach (DesktopiCalendar.Kernel.Calendars.CalendarEvent ev in eventViewList) {
                if (ev.IsSelected) {
                    // A selected event is not drawn in this loop but is remembered as the
                    // selection.
                    mouseoperate.SelectedEventView = ev;
                }
                else RenderEventView(ev);
            }
            if (mouseoperate.SelectedEventView != null) {
        // A selection no longer in the list, for example after RemoveSelected, is not drawn.
        if( eventViewList.Contains(mouseoperate.SelectedEventView)){
                RenderEventView(mouseoperate.SelectedEventView);

            }
    }

        }


        /// <summary>
        /// Places every bar and returns the panel height needed to show the stacked bars, at least
        /// 21 pixels.
        /// </summary>
        private int AlignEventViews() {
            int h = 0;
            // With at least one event the height starts at one 20-pixel row plus a one-pixel gap.
            if (eventViewList.Count > 0) h = 1 * 20 + 1; //头部加一行，用于新建
            #region 分配各事件的位置
            foreach (DesktopiCalendar.Kernel.Calendars.CalendarEvent ev in this.eventViewList) {
                
                CalcEventViewRect(ev);
            }
            // Each pass compares every pair and moves the later event of an overlapping pair down
            // by its height plus one. Three one-day bars on the same day end up at y 0, 21 and 42,
            // giving a height of 63; the second pass finds nothing left to move in that case.
            for (int i = 0; i < 2; i++) {//多次比较，将配置中发生变更的事件重新处理
                for (int j = 0; j < eventViewList.Count; j++) {
                    for (int k = j + 1; k < eventViewList.Count; k++) {
                        DesktopiCalendar.Kernel.Calendars.CalendarEvent ev1 = eventViewList[j];
                        DesktopiCalendar.Kernel.Calendars.CalendarEvent ev2 = eventViewList[k];
                        if (ev1.Rects.Count > 0 & ev2.Rects.Count > 0) {
                        if (ev1.Rects[0].Rect.IntersectsWith(ev2.Rects[0].Rect)) {
                            RectExtend r2 = ev2.Rects[0];
                            r2.Rect.Offset(0, r2.Rect.Height + 1);
                            if (h < r2.Rect.Bottom + 1) h = r2.Rect.Bottom + 1;
                            ev2.Rects[0] = r2;
                        }}
                    }
                }
            }
            #endregion
            if (h < 1 * 20 +1) h = 1 * 20+1; //头部加一行，用于新建
            return h;
}

        /// <summary>
        /// Builds the single layout rectangle of an all-day or multi-day event from its first to
        /// its last visible cell, or leaves the rectangles unchanged when the event does not apply.
        /// </summary>
        private void CalcEventViewRect(DesktopiCalendar.Kernel.Calendars.CalendarEvent ev) {
            // Events without dates, events ending before the first shown day, all-day events
            // ending on or before it, and events starting after the last shown day get no new
            // rectangle.
            if (ev.EndDate == default(DateTime) || ev.StartDate == default(DateTime)) return;
            if (ev.StartDate < this.InternalCalendarView.FirstDate && ev.EndDate < this.InternalCalendarView.FirstDate) {
                return;
            } else if (ev.EndDate <= this.InternalCalendarView.FirstDate && ev.EventData.IsAllDay)
                return;
            if (ev.StartDate > InternalCalendarView.LastDate) {
                return;
            }
            if (ev.EventData.IsAllDay || ev.IsMulityDay) {
                // remove first RectExtend item.
                ev.Rects.Clear();
                if (ev.Summary != null && ev.Summary.Contains("zzzz")) {
                    System.Diagnostics.Debug.Print("ddd");
                }
                // Occurrence times are turned into local time so they match the cell dates; an
                // event that starts before the visible range is clamped to the first day.
                DateTime startTime = ev.ObjOccurrence.Period.StartTime.UTC.ToLocalTime();
                if (startTime < this.InternalCalendarView.FirstDate)
                    startTime = this.InternalCalendarView.FirstDate;
                DateTime endTime = ev.ObjOccurrence.Period.EndTime.UTC.ToLocalTime();
                RectExtend re = new RectExtend();
 
                CellView cv = this.InternalCalendarView.GetCellbyDate(startTime.Date);
                if (cv == null) {
                    // If no cell carries the start date, the first cell is used.
                    cv = this.InternalCalendarView.CellList[0];
                }
                // An all-day end is the following midnight, so one day is taken off to reach the
                // last covered cell: an event from D to D+1 ends in cell D. When start and end are
                // equal, a day is added instead.
                if (ev.EventData.IsAllDay && startTime == endTime) endTime = endTime.AddDays(1);
                else if (ev.EventData.IsAllDay)
                    endTime = endTime.AddDays(-1);
                CellView cv2 = this.InternalCalendarView.GetCellbyDate(endTime.Date);
                if (cv2 == null) {
                    // If the end date has no cell, as when the event runs past the shown range,
                    // the bar stops at the last cell.
                    cv2 = this.InternalCalendarView.CellList[this.InternalCalendarView.CellList.Count - 1];
                }
                // Every bar starts at y 0; AlignEventViews moves overlapping bars down afterwards.
                re.Rect = new Rectangle() {
                    X = cv.Rect.Left,
                    Y = 0,
                    Width = cv2.Rect.Right - cv.Rect.Left,
                    Height = 1 * 20
                };
                ev.Rects.Add(re);
                      
            }
        }

        /// <summary>
        /// Repeats the cell layout of DrawBackground so the cells follow the new size, then
        /// rebuilds the bitmap.
        /// </summary>
        protected override void OnResize(EventArgs e) {
            base.OnResize(e);
            this.InternalCalendarView.Resize(this.Width - WeekCalendarPanel.TimeWidth - System.Windows.Forms.SystemInformation.VerticalScrollBarWidth, this.Height);
            this.InternalCalendarView.OffsetCells(WeekCalendarPanel.TimeWidth, 0);
            PrepareBmp();

        }

        /// <summary>
        /// Makes the off-screen bitmap match the client size and resizes the view before the base
        /// class builds the picture.
        /// </summary>
        public override void PrepareBmp() {
            ThemeRender.LoadRenderList("WeekCalendar");

            Rectangle clientRect = this.ClientRectangle;
            // A zero width or height is raised to 1, because a Bitmap cannot be created with a
            // zero dimension.
            if (clientRect.Width == 0) clientRect.Width = 1;
            if (clientRect.Height == 0) clientRect.Height = 1;
            // The bitmap is replaced only when the size has changed, and the old one is disposed
            // first.
            if (OffBmp.Width != clientRect.Width || OffBmp.Height != clientRect.Height) {
                OffBmp.Dispose();
                OffBmp = new Bitmap(clientRect.Width, clientRect.Height);
            }
            this.InternalCalendarView.Resize(clientRect.Width, clientRect.Height);
            
            base.PrepareBmp();
        }

        /// <summary>
        /// Keeps this panel's list to all-day and multi-day events.
        /// </summary>
        protected override bool NeedAddToEventViewList(DesktopiCalendar.Kernel.Calendars.CalendarEvent ev) {
            return ev.EventData.IsAllDay || ev.IsMulityDay;
        }
        public override void SetCalendarCollection(iCalendarCollection col) {
            base.SetCalendarCollection(col);
            // After the calendars are loaded, the height is recomputed at once, so the strip fits
            // its bars before the first paint.
            this.Height = AlignEventViews();
        }
    }
}
