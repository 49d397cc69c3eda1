/*
 * Shows every calendar from the shared CalendarManager in a grid and lets the user edit, activate,
 * add, delete or export them. The grid rows, the calendars list and the customerCalendars list are
 * kept parallel, so index i means the same calendar in all three. Property-grid edits go to
 * CustomerCalendar wrappers and are copied back only when OK is pressed. Toggling Active, adding
 * and deleting act at once and save through CalendarManager. The form listens to the manager's
 * sync event from Load until FormClosing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DesktopiCalendar.GUI;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Core;
using DesktopiCalendar.Kernel.Calendars;
using System.Drawing;
using System.Drawing.Design;
using Jalveren.BigCalendar.Forms;

namespace DesktopiCalendar {

	public partial class FormCalendarManagement:Form {
		/// <summary>
		/// Reset to null in FormClosing.
		/// </summary>
		public static FormCalendarManagement		staticForm;
		private CalendarManager						objCalManager;
		/// <summary>
		/// Property-grid wrappers, one per entry of calendars at the same index; rebuilt together
		/// with it.
		/// </summary>
		private List<CustomerCalendar>				customerCalendars;
		private List<CalendarInfo>					calendars;
		private string								cldSettingFile;

		public FormCalendarManagement(string cldSettingFile) {
			InitializeComponent();

			objCalManager = CalendarManager.Instance();
			customerCalendars = new List<CustomerCalendar>();
			this.cldSettingFile = cldSettingFile;
		}

		private void FormCalendarManagement_Load(object sender, EventArgs e) {
			// Must stay paired with the unsubscribe in FormClosing, or the manager would keep
			// calling into a closed form.
			CalendarManager.Instance().CalendarListSyncEvent += CalendarListSyncEvent;
			DisplayCalendarList();
			InitUIString();
		}

		private void CalendarListSyncEvent(object sender, EventArgs e) {
			// The event may arrive off the UI thread, so the refresh is queued with BeginInvoke;
			// the IsDisposed check avoids BeginInvoke on a disposed form, which throws.
			if(!IsDisposed)
				BeginInvoke((MethodInvoker)delegate {
					DisplayCalendarList();
				});
		}

		private void InitUIString() {
			CalendarName.HeaderText = Languages.FmtResString("dataGridViewCMName");
			Source.HeaderText = Languages.FmtResString("dataGridViewCMSource");
			Active.HeaderText = Languages.FmtResString("dataGridViewCMActive");
			labelCList.Text = Languages.FmtResString("formCalendarManagementLabelCList");
			groupBoxCM.Text = Languages.FmtResString("formCalendarManagementGroupBoxCM");
			btnNew.Text = Languages.FmtResString("formCalendarManagementbtnNewText");
			btnDelete.Text = Languages.FmtResString("formCalendarManagementbtnDeleteText");
			btnSaveAs.Text = Languages.FmtResString("formCalendarManagementbtnSaveAsText");
			btnOk.Text = Languages.FmtResString("formEventEditbtnOkText");
			btnCancel.Text = Languages.FmtResString("formEventEditbtnCancelText");
			this.Text = Languages.FmtResString("formCalendarText");
		}

		/// <summary>
		/// Rebuilds all three parallel collections from the manager, so any wrapper edits not yet
		/// applied with OK are discarded.
		/// </summary>
		private void DisplayCalendarList() {
			dataGridViewCM.Rows.Clear();
			customerCalendars.Clear();

			calendars = objCalManager.GetAllCalendars();
			foreach(CalendarInfo calendarInfo in calendars) {
				customerCalendars.Add(new CustomerCalendar(calendarInfo));
				dataGridViewCM.Rows.Add();
				// The row just added is always the last one.
				DataGridViewRow row = dataGridViewCM.Rows[dataGridViewCM.Rows.Count-1];
				UpdateRow(calendarInfo, row);
			}
		}

		/// <summary>
		/// The Source cell is filled only for read-only calendars, and the Status cell only when
		/// the calendar's data could not be loaded; in that case the checkbox shows false and is
		/// locked, but calendarInfo.IsActive itself is left untouched.
		/// </summary>
		private void UpdateRow(CalendarInfo calendarInfo, DataGridViewRow row) {
			row.Cells[0].Value = calendarInfo.Name;
			if(calendarInfo.IsReadOnly)
				row.Cells[1].Value = "只读";
			DataGridViewCheckBoxCell cell = (DataGridViewCheckBoxCell)row.Cells[2];
			cell.Value = calendarInfo.IsActive;
			if(calendarInfo.CalObject == null || !calendarInfo.CalObject.HasiCalObject) {
				cell.ReadOnly = true;
				cell.Value = false;
				row.Cells[3].Value = Languages.FmtResString("formCalendarManagementOpenFailed");
			}
		}

		private void FormCalendarManagement_FormClosing(object sender,FormClosingEventArgs e) {
			staticForm = null;
			CalendarManager.Instance().CalendarListSyncEvent -= CalendarListSyncEvent;
		}

		private void dataGridViewCM_SelectionChanged(object sender, EventArgs e) {
			if(dataGridViewCM.SelectedRows.Count>0) {
				// The selected row index doubles as the index into calendars and
				// customerCalendars.
				int row = dataGridViewCM.SelectedRows[0].Index;
				if(row >= 0) {
					CalendarInfo calendarInfo = calendars[row];
					propertyGridCM.SelectedObject = customerCalendars[row];
					// The two fixed calendar IDs cannot be deleted, so the Delete button is
					// disabled for them.
					if(("f63f6721-5b6e-4760-8c85-231bf095ff6a-subscribe" == calendarInfo.CalendarID) ||
						 ("f63f6721-5b6e-4760-8c85-231bf095ff6a-default" == calendarInfo.CalendarID)) {
						btnDelete.Enabled = false;
					} else {
						btnDelete.Enabled = true;
					}
				}
			} else {
				propertyGridCM.SelectedObject = null;
			}
		}

		private void btnCancel_Click(object sender, EventArgs e) {
			Close();
		}

		/// <summary>
		/// Applies wrapper edits to the matching CalendarInfo objects, saves once if anything
		/// changed, then closes; on an exception the error is logged and shown and the dialog stays
		/// open.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e) {
			try {
				List<CalendarInfo> changedCalendars = new List<CalendarInfo>();
				
				foreach(CustomerCalendar customerCalendar in customerCalendars) {
					// Changed is set only by the Color and Icon setters, so wrappers whose other
					// values alone differ are skipped.
					if(customerCalendar.Changed) {
						// IndexOf gives the wrapper's position, which equals its calendar's index
						// in the parallel list.
						CalendarInfo calendarInfo = calendars[customerCalendars.IndexOf(customerCalendar)];
						calendarInfo.Name = customerCalendar.CldName;
						calendarInfo.LocalPath = customerCalendar.Path;
						// The wrapper's color is rebuilt from a '#'-prefixed hex string of its A,
						// R, G and B components.
						calendarInfo.Color = ColorTranslator.FromHtml("#"+ImageProcessing.WriteHexString(customerCalendar.Color.A, customerCalendar.Color.R, customerCalendar.Color.G, customerCalendar.Color.B));
						if(calendarInfo.CalObject != null) calendarInfo.CalObject.AttachPropertiestoCalendar();
						calendarInfo.Icon = customerCalendar.Icon;
						changedCalendars.Add(calendarInfo);
					}
				}

				if(changedCalendars.Count > 0) {
					objCalManager.SaveToFile();
					XEventHandler.ShouldRefresh(RefreshType.Refresh_calendarEditor);
				}
			} catch(Exception ex) {
				SysLog.AddLog("Store calendar changes of calendar management: " + ex.Message);
				MessageBox.Show(ex.Message,Languages.FmtResString("StringError"),MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}

			Close();
		}

		/// <summary>
		/// A new collection gets a fresh GUID as its ID and the name and color entered in the add
		/// dialog; the list is then redrawn so the new calendar gets its own row.
		/// </summary>
		private void btnNew_Click(object sender, EventArgs e) {
			FormAddCalendar.staticForm = new FormAddCalendar();
			FormAddCalendar.staticForm.ShowDialog();
			if(FormAddCalendar.staticForm.DialogResult == DialogResult.OK) {
				Collection collection = new Collection();
				collection.ID = Guid.NewGuid().ToString();
				collection.Name = FormAddCalendar.staticForm.CalendarName;
				collection.Color = FormAddCalendar.staticForm.CColor;
				objCalManager.CreateNewCalendar(collection);
				DisplayCalendarList();
			}
			// Disposed whatever the dialog result, since ShowDialog does not dispose the form.
			FormAddCalendar.staticForm.Dispose();
		}

		private void btnDelete_Click(object sender, EventArgs e) {
			try {
				if(dataGridViewCM.SelectedRows.Count > 0) {
					// Cancelling the confirmation leaves everything unchanged.
					if(MessageBox.Show(Languages.FmtResString("formCalendarMessageText3"), Languages.FmtResString("formCalendarMessageText4"),MessageBoxButtons.OKCancel,MessageBoxIcon.Question)
						== DialogResult.Cancel)
						return;

					int row = dataGridViewCM.SelectedRows[0].Index;
					if(row >= 0) {
						// The list, the views and the saved file are updated only when the manager
						// reports that the removal succeeded.
						if(objCalManager.RemoveCalendarInfo(calendars[row], true)){
							DisplayCalendarList();
							if(MainForm.MooCalendar != null) MainForm.MooCalendar.RefreshData();
							XEventHandler.ShouldRefresh(RefreshType.Refresh_calendarEditor | RefreshType.Refresh_EventEditForm | RefreshType.Refresh_EventViewForm | RefreshType.Refresh_pageCalendar | RefreshType.Refresh_monthAgendaNoteForm);
							objCalManager.SaveToFile();
						}
					}
				}
			} catch(Exception ex) {
				SysLog.AddLog("Delete calendar: " + ex.Message);
				MessageBox.Show(ex.Message,Languages.FmtResString("StringError"),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Copies the selected calendar's local file to the chosen .ics path, overwriting an
		/// existing file; copy errors are logged and shown.
		/// </summary>
		private void btnSaveAs_Click(object sender, EventArgs e) {
			if(dataGridViewCM.SelectedRows.Count == 0)
				return;
			using(SaveFileDialog saveFileDialog = new SaveFileDialog()) {
				saveFileDialog.Filter = "File filter(*.ics)|*.ics";
				string saveFileName = null;
				if(saveFileDialog.ShowDialog() == DialogResult.OK) {
					try {
						saveFileName = saveFileDialog.FileName;
						System.IO.File.Copy(calendars[dataGridViewCM.SelectedRows[0].Index].LocalPath, saveFileName, true);
					} catch(Exception ex) {
						SysLog.AddLog("Save calendar as copy: " + ex.Message);
						MessageBox.Show(ex.Message,Languages.FmtResString("StringError"),MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
				}
			}
		}

		public void ShouldRefresh() {
			DisplayCalendarList();
		}

		/// <summary>
		/// Column 2 is the Active checkbox, and row index -1 is the header row.
		/// </summary>
		private void dataGridViewCM_CellContentClick(object sender, DataGridViewCellEventArgs e) {
			if(e.ColumnIndex != 2 || e.RowIndex == -1) {
				return;
			}

			CalendarInfo calendarInfo = calendars[e.RowIndex];
			DataGridViewCheckBoxCell cell = (DataGridViewCheckBoxCell)dataGridViewCM.Rows[e.RowIndex].Cells[2];
			if(calendarInfo.CalObject == null || !calendarInfo.CalObject.HasiCalObject) {
				MessageBox.Show(Languages.FmtResString("formCalendarManagementOpenFailedMsg"),Languages.FmtResString("StringWarning"),MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			// EditedFormattedValue is read because the cell's Value has not yet been committed
			// when CellContentClick fires; the change is applied, views refreshed and saved
			// immediately, without waiting for OK.
			calendarInfo.IsActive = Convert.ToBoolean(cell.EditedFormattedValue.ToString());
			if(MainForm.MooCalendar != null) MainForm.MooCalendar.RefreshData();
			XEventHandler.ShouldRefresh(RefreshType.Refresh_calendarEditor | RefreshType.Refresh_EventEditForm | RefreshType.Refresh_EventViewForm | RefreshType.Refresh_pageCalendar | RefreshType.Refresh_monthAgendaNoteForm);
			objCalManager.SaveToFile();
		}
	}

	/// <summary>
	/// Editable view of one calendar shown in the property grid; ReadOnly marks Path, Link and
	/// LastModify as display-only there.
	/// </summary>
	class CustomerCalendar {
		private string path;
		private string link;
		private string lastModify;
		private Color color;
		public string CldName;
		private string icon;

		[ReadOnly(true)]
		public string Path {
			get { return path; }
			set { path = value; }
		}
		[ReadOnly(true)]
		public string Link {
			get { return link; }
			set { link = value; }
		}

		[ReadOnly(true)]
		public string LastModify {
			get { return lastModify; }
			set { lastModify = value; }
		}
		public Color Color {
			get { return color; }
			set {
				color = value;
				Changed = true;
			}
		}

		[Editor(typeof(IconCustomFileNameEditor),typeof(UITypeEditor))]
		public string Icon {
			get { return icon; }
			set {
				icon = value;
				Changed = true;
			}
		}

		/// <summary>
		/// The constructor writes the backing fields directly, so a new wrapper starts with Changed
		/// false.
		/// </summary>
		public bool  Changed = false;

		public CustomerCalendar(CalendarInfo calendarInfo) {
			path = calendarInfo.LocalPath;
			link = calendarInfo.Url;
			// Invariant culture keeps the shown timestamp format the same on every system locale.
			lastModify = calendarInfo.LastModifyTime.ToString(System.Globalization.CultureInfo.InvariantCulture);
			color = calendarInfo.Color;
			CldName = calendarInfo.Name;
			icon = calendarInfo.Icon;
		}
	}
}
