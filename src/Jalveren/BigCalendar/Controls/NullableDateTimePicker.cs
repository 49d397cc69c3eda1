/*
 * Extends DateTimePicker so it can hold no date. While the picker is null, the base custom format
 * is set to the quoted NullValue so only that text shows. Format and CustomFormat are kept in
 * shadow fields and pushed to the base only when it is not null. A date assigned through Value, a
 * date-change notification caught in WndProc, or any ValueChanged takes the picker out of the null
 * state by reapplying the stored format.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Threading;
using System.Globalization;
namespace Jalveren.BigCalendar.Controls
{
    [ComVisible(false)]
    public class NullableDateTimePicker : DateTimePicker
    {
		private struct NMHDR 
		{
			public IntPtr HwndFrom;
			public IntPtr IdFrom;
			public int Code;
		}
		
		private bool _isNull;
		private string _nullValue;
		private DateTimePickerFormat _format;
		private string _customFormat;

		
        public NullableDateTimePicker()
		{
			//we have to set this to get the control to
			//display the text in the NullValue property
			base.Format = DateTimePickerFormat.Custom;
			//This should be set the same as NullValue's default
			NullValue = " ";
		}

		/// <summary>
		/// Null or DBNull enters the null state. A DateTime first leaves the null state, which
		/// restores the display format, and is then assigned to the base.
		/// </summary>
		[Bindable(true), 
        Browsable(false)]
		public new object Value
		{
			get
			{
				if(_isNull) return null;
				
                return base.Value;
			}
			set
			{
				if(value == null || value == System.DBNull.Value) 
                {
                    SetToNullValue();
                } 
                else 
                {
                    SetToDateTimeValue();
                    base.Value = (DateTime)value;
                }
			}
		}
		
        [Browsable(true), 
        TypeConverter(typeof(System.Enum))]
		public new DateTimePickerFormat Format 
		{
			get 
			{
				return _format;
			}
			set 
			{
				_format = value;
				if(!_isNull) SetFormat();
				OnFormatChanged(EventArgs.Empty);
			}
		}

		[DefaultValue(" ")]
		public new string CustomFormat 
		{
			get 
			{
				return _customFormat;
			}
			set 
			{
				_customFormat = value;
				if(!_isNull) SetFormat();
			}
		}

		[Browsable(true), 
        Category("Behavior"),
	    Description("The string used to display null values in the control")]
        [DefaultValue(" ")]
		public string NullValue
		{
			get
			{
				return _nullValue;
			}
			set
			{
				_nullValue = value;
			}
		}
		
        private string FormatAsString
		{
			get {return base.CustomFormat; }
			set {base.CustomFormat = value; }
		}

		/// <summary>
		/// Turns the chosen format into a pattern for the current culture. Time drops ":ss", so
		/// "HH:mm:ss" becomes "HH:mm".
		/// </summary>
		private void SetFormat()
		{
			CultureInfo ci = Thread.CurrentThread.CurrentCulture;
			DateTimeFormatInfo dtInfo = ci.DateTimeFormat;
			
			switch(_format)
			{
				case DateTimePickerFormat.Long:
					FormatAsString = dtInfo.LongDatePattern;
					break;
				case DateTimePickerFormat.Short:
					FormatAsString = dtInfo.ShortDatePattern;
					break;
				case DateTimePickerFormat.Time:
					FormatAsString = dtInfo.ShortTimePattern.Replace(":ss","");
					break;
				case DateTimePickerFormat.Custom:
					FormatAsString = CustomFormat;
					break;
			}
		}
		
		/// <summary>
		/// Wrapping the text in single quotes makes the picker show it literally; a null or empty
		/// NullValue shows a single space instead.
		/// </summary>
		private void SetToNullValue()
		{
			_isNull = true;
			base.CustomFormat = (_nullValue != null && _nullValue != string.Empty ? 
				"'" + _nullValue + "'" : " ");
		}

		/// <summary>
		/// Acts only while null: it reapplies the format, clears the flag and raises ValueChanged
		/// through the base.
		/// </summary>
		private void SetToDateTimeValue()
		{
			if(_isNull)
			{
				SetFormat();
				_isNull = false;
				base.OnValueChanged(new EventArgs());
			}
		}

		/// <summary>
		/// While null, notifications are checked before base handling, so a date the user picks
		/// leaves the null state.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if(_isNull)
			{
				// Trap WM_NOTIFY message
				if( m.Msg == 0x4E ) 
				{
					NMHDR nmhdr;
					// Get NMHDR structure
					nmhdr = (NMHDR) m.GetLParam(typeof(NMHDR));
					// DTN_DATETIMECHANGE?
					if (nmhdr.Code == -746 || nmhdr.Code == -722) 
						SetToDateTimeValue();
				}
			}
			base.WndProc (ref m);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			// Delete assigns null through Value and then raises ValueChanged.
			if(e.KeyCode == Keys.Delete)
			{
				Value = null;
				OnValueChanged(EventArgs.Empty);
			}
			base.OnKeyUp (e);
		}
		
        /// <summary>
        /// Any value change, including those the base control raises, leaves the null state before
        /// listeners are notified.
        /// </summary>
        protected override void OnValueChanged(EventArgs eventargs)
		{
			SetToDateTimeValue();
			base.OnValueChanged (eventargs);
		}
	}
}
