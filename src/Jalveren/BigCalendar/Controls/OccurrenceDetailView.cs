/*
 * Models one list row: a full-width EventRect at a given y, seven column rectangles copied from
 * calendar cells, and seven display strings. The Occurrence setter fills column 0 with the local
 * long date, column 1 with "All day" or a local start-end time range, column 2 with the summary
 * and column 3 with the location; the other columns stay empty. OnClick sets or clears the
 * selection by hit-testing EventRect.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using DDay.iCal.Components;
using DDay.iCal.Serialization;
using DesktopiCalendar.Kernel.Calendars;
using Jalveren.BigCalendar.Core;

namespace Jalveren.BigCalendar.Controls
{
    public class OccurrenceDetailView
    {
        /// <summary>
        /// Matches the 20-pixel row spacing that ListPannel uses to place and count rows.
        /// </summary>
        static int ViewHeight = 20;
        private bool selected = false;
        private Occurrence occurrence = null;

        public Occurrence Occurrence
        {
            get
            {
                return occurrence;
            }
            // Times are converted from UTC to local time. Example: an event from 9:00 to 10:30
            // shows its long date and then "9:00 - 10:30" in the culture's short time pattern.
            private set
            {
                occurrence = value;
                if (occurrence != null)
                {
                    // Use "this.occurrence", instead of "occurrence"
                    Event evt = this.occurrence.Component as Event;

                    if (this.occurrence.Period != null && this.occurrence.Period.Duration != null)
                    {
                        // Event occurrence period start & end time
                        Contents[0] = this.occurrence.Period.StartTime.UTC.ToLocalTime().ToLongDateString();
                        if (evt.IsAllDay)
                            Contents[1] = "All day";
                        else
                            Contents[1] = this.occurrence.Period.StartTime.UTC.ToLocalTime().ToString("t");

                        if (evt.IsAllDay == false)
                            Contents[1] = Contents[1] + " - " + this.occurrence.Period.EndTime.UTC.ToLocalTime().ToString("t");
                    }
                    else
                    {
                        // Clears the columns when the occurrence has no period or duration; the
                        // summary and location are still filled in below.
                        Contents[0] = "";
                        Contents[1] = "";
                        Contents[2] = "";
                        Contents[3] = "";
                        Contents[5] = "";
                    }

                    if (evt.Summary != null)
                        Contents[2] = evt.Summary.Value;
                    else
                        Contents[2] = "";

                    if (evt.Location != null)
                        Contents[3] = evt.Location.Value;
                    else
                        Contents[3] = "";
                }
                else
                {
                    for (int i = 0; i < 7; i++)
                    {
                        Contents[i] = "";
                    }
                }
            }
        }

        public CalendarEvent OccurrenceEvent = null;

        public Rectangle EventRect = new Rectangle();
        public List<Rectangle> Views = new List<Rectangle>();
        public List<string> Contents = new List<string>();

        /// <summary>
        /// Expects at least seven cellViews. Contents receives seven empty strings before the
        /// Occurrence setter writes into them. A null evt leaves a blank filler row.
        /// </summary>
        public OccurrenceDetailView(CalendarEvent evt,
            Point point, int width, List<CellView> cellViews)
        {
            EventRect.Location = point;
            EventRect.Width = width;
            EventRect.Height = ViewHeight;

            for (int i = 0; i < 7; i++)
            {
                CellView cellMonthView = cellViews[i];

                Rectangle rect = new Rectangle();
                rect.X = cellMonthView.Rect.X;
                rect.Y = point.Y;
                rect.Height = ViewHeight;
                rect.Width = cellMonthView.Rect.Width;
                Views.Add(rect);
                Contents.Add("");
            }
            if (evt != null) Occurrence = evt.ObjOccurrence;
            OccurrenceEvent = evt;
        }

        /// <summary>
        /// Expects the point in content coordinates, so a click on any other row clears this row's
        /// selection.
        /// </summary>
        public void OnClick(Point point)
        {
            if (EventRect.Contains(point))
                selected = true;
            else
                selected = false;
        }

        public bool Selected
        {
            get
            {
                return selected;
            }
        }

        /// <summary>
        /// Rectangle is a struct, so changing a copy does not update the list. Each rectangle gets
        /// the new x and width, keeps its y and height, and is appended; the seven old entries are
        /// then removed from the front.
        /// </summary>
        public void Resize(int width, List<CellView> cellViews)
        {
            EventRect.Width = width;

            for (int i = 0; i < 7; i++)
            {
                CellView cellMonthView = cellViews[i];

                Rectangle rect = this.Views[i];
                rect.X = cellMonthView.Rect.X;
                rect.Width = cellMonthView.Rect.Width;
                Views.Add(rect);

            }
            Views.RemoveRange(0, 7);
        }
    }
}
