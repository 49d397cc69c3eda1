using System;
using System.Collections;
using DDay.iCal;
using System.Collections.Generic;
using DesktopiCalendar.Kernel.Calendars;

using DesktopiCalendar.Logic;
using Jalveren.BigCalendar.Core;

namespace Jalveren.BigCalendar.Controls 
{
	/// <summary>
	/// Represents an event compare use to short by StartDate.
	/// </summary>
    public class EventSort : IComparer
    {
        /// <summary>
        /// Compares the specified a.
        /// </summary>
        /// <param name="a">A.</param>
        /// <param name="b">The b.</param>
        /// <returns></returns>
        public int Compare(Object a, Object b)
        {
            // Both arguments must be CalendarEvent instances; any other type makes the cast throw,
            // and a null makes the StartDate read throw.
            CalendarEvent aa = (CalendarEvent)a;
            CalendarEvent bb = (CalendarEvent)b;

            if (aa.StartDate < bb.StartDate)
            {
                return -1;
            }
            else if (aa.StartDate > bb.StartDate)
            {
                return 1;
            }

            // Events with equal start dates compare as equal, so their relative order after a sort
            // is not fixed.
            return 0;//如果第一个相同则相等
        }
    }

	/// <summary>
	/// Represents an event comprae use to draw.
	/// </summary>
	public class DrawOrderSort:IComparer<CalendarEvent>
	{
		#region IComparer<CalendarEvent> Members

		/// <summary>
		/// Compares the specified v1.
		/// </summary>
		/// <param name="v1">The v1.</param>
		/// <param name="v2">The v2.</param>
		/// <returns></returns>
		public int Compare(CalendarEvent v1, CalendarEvent v2)
		{
			// Selected events sort before unselected ones. Among events with the same selection
			// state, solid ones sort first. Any other pair returns 0.
			if (v1.IsSelected && !v2.IsSelected)
			{
				return -1;
			}
			else if (!v1.IsSelected && v2.IsSelected)
			{
				return 1;
			}
			else if (v1.IsSolid && !v2.IsSolid)
            {
                return -1;
            }
			else if (!v1.IsSolid && v2.IsSolid)
            {
                return 1;
            }
			return 0;
		}

		#endregion
	}
}
