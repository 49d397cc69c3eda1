/*
 * Lists calendar event occurrences as fixed 20-pixel rows drawn into an off-screen bitmap, and
 * offers edit, delete and forward actions on the selected row. GetEvent or GetSearchResult fills
 * ListOccurrence from the calendar manager, sorts it, and PrepareContentViews turns each event
 * into an OccurrenceDetailView placed at index*20. PrepareBmp then sizes the bitmap and scroll
 * area, paints the background, pads with empty rows and draws every row over the seven column
 * cells of an internal list-mode CalendarView. A left click selects the row under the pointer and
 * redraws. Edits and deletes rerun the last query through RefreshData.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DDay.iCal;
using DDay.iCal.Components;
using DesktopiCalendar.Kernel.Calendars;
using DesktopiCalendar.Kernel;

using System.IO;
using System.ComponentModel;
using DesktopiCalendar.GUI;
using Jalveren.BigCalendar.Core;

namespace Jalveren.BigCalendar.Controls
{
	/// <summary>
	/// Summary description for ListPannel.
	/// </summary>
	public class ListPannel : GControl
	{
		/// <summary>
		/// Source of events and search results; it must be assigned before GetEvent,
		/// GetSearchResult or GetMaxDuration runs, because they use it without a null check.
		/// </summary>
		private CalendarManager calendars = null;

		public CalendarManager Calendars
		{
			get { return calendars; }
			set { calendars = value; }
		}

		/// <summary>
		/// The last query is remembered so RefreshData can repeat it; a non-null searchStr means
		/// the last query was a search.
		/// </summary>
		DateTime startTime;
		DateTime endTime;
		string searchStr = null;
		protected CalendarView InternalCalendarView;

		/// <summary>
		/// Filled in place by the calendar manager and then sorted with CalendarEvent.CompareEvent,
		/// so row order follows that comparison.
		/// </summary>
		List<CalendarEvent> ListOccurrence
            = new List<CalendarEvent>();

		/// <summary>
		/// One view per entry of ListOccurrence in the same order, followed by any empty filler
		/// rows that DrawContent appends; a view's index sets both its y position and its even or
		/// odd striping.
		/// </summary>
		List<OccurrenceDetailView> ListOccurrenceView
			= new List<OccurrenceDetailView>();

		private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemEdit;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDelete;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemForward;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// The list-mode CalendarView is built for the week of the current date, and its CellList
		/// supplies the seven column rectangles that every row copies.
		/// </summary>
		public ListPannel()
		{
			InitializeComponent();
			InternalCalendarView = new CalendarView();
			InternalCalendarView.View = ViewType.List;
			InternalCalendarView.SelectedDate = System.DateTime.Now;
			InternalCalendarView.BuildWeekList();
		}

		public CalendarView GetCalendarView()
		{
			return InternalCalendarView;
		}

		/// <summary>
		/// Example: 30 rows need 600 pixels, so a panel 500 pixels high shows a scrollbar.
		/// </summary>
		public bool ShouldShowScrollbar()
		{
			int height = ListOccurrence.Count*20;  
			return (height > Height);
		}

		/// <summary>
		/// The canvas is as tall as the panel or as all rows, whichever is larger, and narrower by
		/// the scrollbar width when rows overflow. The bitmap is replaced only when that size
		/// changes. Rows are resized to the current columns before DrawContent paints them.
		/// </summary>
		public override void PrepareBmp()
		{ 
			ThemeRender.LoadRenderList("AgendaList");
			Rectangle rect= new Rectangle(0,0,this.Width,this.Height);
			int height = ListOccurrence.Count*20;
			if (rect.Height<height)
				rect.Height=height;
			if (ShouldShowScrollbar())
				rect.Width=rect.Width-SystemInformation.VerticalScrollBarWidth;
			InternalCalendarView.Resize(
				rect.Width,rect.Height);
			// Setting AutoScrollMinSize to the full canvas lets the panel scroll over rows below
			// the visible height.
			this.AutoScrollMinSize = rect.Size;
			this.HorizontalScroll.Visible = false;
			this.VerticalScroll.Visible = false;
			
			if (OffBmp.Width!=rect.Width||OffBmp.Height!=rect.Height)
			{
				OffBmp.Dispose();
				OffBmp = new Bitmap(rect.Width,rect.Height);
			}
			DrawBackground();
			foreach(OccurrenceDetailView view in ListOccurrenceView)
			{
				view.Resize(this.Width , InternalCalendarView.CellList );
			}
			DrawContent();
			PerformLayout();
		}

		/// <summary>
		/// Only rebuilds the row views and does not repaint; RefreshData follows it with PrepareBmp
		/// and Invalidate. Clearing searchStr makes a later refresh repeat this range query.
		/// </summary>
		public void GetEvent(DateTime startTime, DateTime endTime)
		{
			this.startTime=startTime;
			this.endTime=endTime;
			this.searchStr = null;

            calendars.GetEvents(ListOccurrence, startTime, endTime);
            ListOccurrence.Sort(CalendarEvent.CompareEvent);
			PrepareContentViews();
		}

		/// <summary>
		/// Same flow as GetEvent, but the stored search string makes RefreshData repeat the search.
		/// </summary>
		public void GetSearchResult(string searchStr)
		{
			this.searchStr = searchStr;
			calendars.GetSearchResult(ListOccurrence, searchStr);
            ListOccurrence.Sort(CalendarEvent.CompareEvent);
			PrepareContentViews();
		}

		protected override void OnResize(EventArgs eventargs)
		{
			this.HorizontalScroll.Visible = false;
			this.VerticalScroll.Visible = false;
			base.OnResize (eventargs);
			PrepareBmp();
		}

		/// <summary>
		/// base.OnMouseClick raises MouseClick, which runs ListPannel_MouseClick and updates the
		/// selection before this loop looks for the selected row. The menu appears only when that
		/// row holds a real event.
		/// </summary>
		protected override void OnMouseClick( MouseEventArgs e )
		{
			base.OnMouseClick (e);
			if( e.Button == MouseButtons.Right)
			{

				foreach (OccurrenceDetailView view in ListOccurrenceView)
				{
					if( view.Selected && view.OccurrenceEvent != null)
					{
						// Edit and Delete follow CanCreateEvent, while Forward stays available for
						// any selected event.
						if( view.OccurrenceEvent.CanCreateEvent)
						{
							this.toolStripMenuItemEdit.Enabled = true;
							this.toolStripMenuItemDelete.Enabled = true;
						}
						else
						{
							this.toolStripMenuItemEdit.Enabled = false;
							this.toolStripMenuItemDelete.Enabled = false;
						}

						contextMenuStrip.Show(PointToScreen(e.Location));

						return ;

					}
				}

			}

		}

		protected override void OnMouseDoubleClick( MouseEventArgs e )
		{
			base.OnMouseDoubleClick (e);
			// Only the first selected event row is edited, and the list is reloaded only when the
			// dialog returns OK.
			foreach (OccurrenceDetailView view in ListOccurrenceView)
			{
				if( view.Selected && view.OccurrenceEvent != null)
				{
					FormEventEdit dlgEdit = new FormEventEdit( view.OccurrenceEvent , true);
					if( dlgEdit.ShowDialog() == DialogResult.OK)
					{
						RefreshData();
					}

					return;

				}
			}

		}

		/// <summary>
		/// Repeats whichever query ran last, repaints, and then calls
		/// SelectablePanel.RefreshiCalendar.
		/// </summary>
		private void RefreshData()
		{
			if (searchStr != null)
				GetSearchResult(searchStr);
			else
				GetEvent(startTime , endTime);
			PrepareBmp();
			Invalidate();

			SelectablePanel.RefreshiCalendar();

		}

		/// <summary>
		/// All views are created anew and start unselected, so any selection is cleared after each
		/// reload.
		/// </summary>
		protected void PrepareContentViews()
		{
			int index = 0;
			ListOccurrenceView.Clear();
            foreach (CalendarEvent evt in ListOccurrence)
            {
			    Point point = new Point(0, index++ * 20);
			    OccurrenceDetailView view = new OccurrenceDetailView(evt,
				    point, Width, InternalCalendarView.CellList);
			    ListOccurrenceView.Add(view);
            }
		}

		/// <summary>
		/// The calendar view is stretched to Width+1 and the bitmap height and placed at the
		/// origin, so its cells line up with the bitmap before the theme Background fills the whole
		/// bitmap.
		/// </summary>
		private void DrawBackground()
		{
			InternalCalendarView.Resize(Width+1, OffBmp.Height);
			InternalCalendarView.OffsetCells(0,0);
			GdiUtils gUtil = new GdiUtils(OffBmp);
			Rectangle rect = new Rectangle(0,0,OffBmp.Width,OffBmp.Height);
			ThemeRender.GetRender("Background").Render(rect,gUtil);
			gUtil.Dispose();
		}

		/// <summary>
		/// Empty rows are appended until the rows cover the visible height. Example: with 3 events
		/// and Height 100, rows at y 60 and 80 are added, and the loop stops at index 5 because
		/// 5*20 is not below 100.
		/// </summary>
		private void DrawContent()
		{
			GdiUtils gUtil = new GdiUtils(OffBmp);
			int index=ListOccurrenceView.Count;
			while (index*20<Height)
			{
				Point point = new Point(0, index++ * 20);
				OccurrenceDetailView view = new OccurrenceDetailView(null ,
					point, Width, InternalCalendarView.CellList);
				ListOccurrenceView.Add(view);
				
			}

			index = 0;
			foreach (OccurrenceDetailView view in ListOccurrenceView)
			{
				DrawView(view, index++ , gUtil);
			}

			// Cell borders are drawn after all rows so they stay visible over the row backgrounds.
			foreach (CellView view in InternalCalendarView.CellList)
			{
				ThemeRender.GetRender("CellBorder").Render(view.Rect , gUtil );
			}
			

			gUtil.Dispose();

		}

		/// <summary>
		/// Even indexes use EvenBackground and odd ones OddBackground; a selected row gets
		/// SelectedBackground on top. Each of the seven columns draws its text with a leading
		/// space, in the event calendar's color when the row holds an event.
		/// </summary>
		private void DrawView(OccurrenceDetailView occurrenceView, int index, GdiUtils gUtil)
		{
			if (index%2==0) 
			{
				ThemeRender.GetRender("EvenBackground").Render(occurrenceView.EventRect, gUtil);
			}
			else
			{
				ThemeRender.GetRender("OddBackground").Render(occurrenceView.EventRect, gUtil);
			}
			if (occurrenceView.Selected)
				ThemeRender.GetRender("SelectedBackground").Render(occurrenceView.EventRect, gUtil);

			for(int i=0;i<7;i++)
			{
				TextRender textRender = (TextRender)ThemeRender.GetRender("CellFont");
                if (occurrenceView.OccurrenceEvent != null)
					textRender.Color = occurrenceView.OccurrenceEvent.ObjCalendarInfo.Color;
				textRender.Render(" " +occurrenceView.Contents[i], occurrenceView.Views[i], gUtil );
			}
		}

		/// <summary>
		/// Returns the longest Duration of any event across all calendars, or a zero TimeSpan when
		/// the collection is null or holds no events.
		/// </summary>
		private TimeSpan GetMaxDuration()
		{
			TimeSpan duration = new TimeSpan();
			if (Calendars.CalendarCollection==null)
				return duration;

			foreach(iCalendar cal in Calendars.CalendarCollection)
			{
				foreach(Event evt in cal.Events)
				{
					if (duration<evt.Duration.Value)
						duration= evt.Duration.Value;
				}
			}
			return duration;
		}
		
		/// <summary>
		/// AutoScrollPosition.Y is zero or negative, so adding its absolute value turns the click
		/// into content coordinates. Example: a click at y 15 while scrolled 40 pixels tests y 55,
		/// which falls in row 2 (40 to 59). Every event row recomputes its selection, and filler
		/// rows are skipped.
		/// </summary>
		private void ListPannel_MouseClick(object sender, MouseEventArgs e)
		{
			Point srcPnt = new Point(e.Location.X,e.Location.Y);
			srcPnt.Offset(0, Math.Abs(AutoScrollPosition.Y));
			foreach (OccurrenceDetailView view in ListOccurrenceView)
			{
				if (view.OccurrenceEvent!=null)
					view.OnClick(srcPnt);
			}
			PrepareBmp();
			Invalidate();
		}

		private void toolStripMenuItemEdit_Click(object sender, System.EventArgs e)
		{
			foreach (OccurrenceDetailView view in ListOccurrenceView)
			{
				if( view.Selected && view.OccurrenceEvent != null)
				{
					FormEventEdit dlgEdit = new FormEventEdit( view.OccurrenceEvent , true);
					if( dlgEdit.ShowDialog() == DialogResult.OK)
					{
						RefreshData();

					}

					return;

				}
			}
		}

		/// <summary>
		/// The selected event is removed from its calendar object without confirmation, and the
		/// list is then reloaded.
		/// </summary>
		private void toolStripMenuItemDelete_Click(object sender, System.EventArgs e)
		{
			foreach (OccurrenceDetailView view in ListOccurrenceView)
			{
				if( view.Selected && view.OccurrenceEvent != null)
				{
                    view.OccurrenceEvent.ObjCalendarInfo.CalObject.DeleteEvent(view.OccurrenceEvent.EventData );

					RefreshData();

					return;

				}
			}
		}

		private void toolStripMenuItemForward_Click(object sender, System.EventArgs e)
		{
			foreach (OccurrenceDetailView view in ListOccurrenceView)
			{
				if( view.Selected && view.OccurrenceEvent != null)
				{
					SendEventTo(view.OccurrenceEvent);

					return;

				}
			}

		}

        /// <summary>
        /// The event is written to a temporary .ics file and a mail window opens with that file
        /// attached, the summary as subject and the description, or an empty string, as body. An
        /// empty file name from EventAsAttach stops the send, and any exception is swallowed.
        /// </summary>
        private void SendEventTo(CalendarEvent attachEvent)
        {
			if (attachEvent == null) return;
			try
			{
				string attachFileName = EventAsAttach(attachEvent);
				if (attachFileName == "")
				{
					return;
				}

				MAPI mailObj = new MAPI();
				mailObj.AddAttachment(attachFileName);
				// dummy address
				mailObj.AddRecipientTo("email@host.com");

                string description = string.Empty;
                if (attachEvent.EventData.Description != null)
                {
                    description = attachEvent.EventData.Description.Value;
                }
                mailObj.SendMailPopup((string)attachEvent.EventData.Summary, description);
			}
			catch (Exception)
			{
			}
        }

		/// <summary>
		/// The file name comes from the summary, with invalid file-name characters replaced by '_';
		/// a null summary yields just ".ics" in the temp folder. EventData.Parent is set back to
		/// the calendar captured at the start on both success and failure, so the event stays tied
		/// to its own calendar after being added to the temporary one. Returns "" on failure.
		/// </summary>
		private string EventAsAttach(CalendarEvent attachEvent)
		{
			iCalendar calendar = attachEvent.EventData.iCalendar;
			String azFile="";

			try
			{
				string fileName = (string)attachEvent.ObjOccurrence.Component.Summary;
				if (fileName != null)
				{
					foreach (char invalidChar in Path.GetInvalidFileNameChars())
						fileName = fileName.Replace(invalidChar, '_');
				}
				azFile = Path.GetTempPath() 
					+ fileName+".ics";

				if (File.Exists(azFile))
				{
					File.Delete(azFile);
				}

				iCalendar oTempCal = new iCalendar();
				oTempCal.AddChild(attachEvent.ObjOccurrence.Component);
				DDay.iCal.Serialization.iCalendarSerializer serializer = 
					new DDay.iCal.Serialization.iCalendarSerializer(oTempCal); 
				serializer.Serialize(azFile);
				attachEvent.EventData.Parent = calendar;
			}
			catch
			{
				attachEvent.EventData.Parent = calendar;
				azFile = "";
			}
			return azFile;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItemEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemForward = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// contextMenuStrip
			// 
			this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
					this.toolStripMenuItemEdit,
					this.toolStripMenuItemDelete,
					this.toolStripMenuItemForward});
			this.contextMenuStrip.Name = "contextMenuStrip1";
			this.contextMenuStrip.Size = new System.Drawing.Size(134, 70);
			// 
			// toolStripMenuItemEdit
			// 
			this.toolStripMenuItemEdit.Name = "toolStripMenuItemEdit";
			this.toolStripMenuItemEdit.Size = new System.Drawing.Size(133, 22);
			this.toolStripMenuItemEdit.Text = "Edit";
			this.toolStripMenuItemEdit.Click += new System.EventHandler(this.toolStripMenuItemEdit_Click);
			// 
			// toolStripMenuItemDelete
			// 
			this.toolStripMenuItemDelete.Name = "toolStripMenuItemDelete";
			this.toolStripMenuItemDelete.Size = new System.Drawing.Size(133, 22);
			this.toolStripMenuItemDelete.Text = "Delete";
			this.toolStripMenuItemDelete.Click += new System.EventHandler(this.toolStripMenuItemDelete_Click);
			// 
			// toolStripMenuItemForward
			// 
			this.toolStripMenuItemForward.Name = "toolStripMenuItemForward";
			this.toolStripMenuItemForward.Size = new System.Drawing.Size(133, 22);
			this.toolStripMenuItemForward.Text = "Forward...";
			this.toolStripMenuItemForward.Click += new System.EventHandler(this.toolStripMenuItemForward_Click);
			// 
			// ListPannel
			// 
			this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ListPannel_MouseClick);
			this.contextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
