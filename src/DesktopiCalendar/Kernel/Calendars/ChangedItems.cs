using System;

using DDay.iCal;
using DDay.iCal.Components;

using DesktopiCalendar.Kernel;

namespace DesktopiCalendar.Kernel.Calendars
{
    /// <summary>
    /// Base class of changed component
    /// </summary>
    public class ChangedComponent
    {
        /// <summary>
        /// Type of change for a unique component
        /// </summary>
        public enum ChangeType { Added = 1, Modified = 2, Deleted = 3 };
        public ChangeType ChType;

        /// <summary>
        /// Type of unique component: event, todo
        /// </summary>
        public enum ComponentType { iCalEvent = 1, iCalTodo = 2 };
        public ComponentType CoType;

        /// <summary>
        /// Unique Identity
        /// </summary>
        public string ID;

        /// <summary>
        /// Time of latest modify
        /// </summary>
        public DateTime LastModified;

        /// <summary>
        /// Whether this change is conflicted
        /// </summary>
        public bool Conflicted = false;

        /// <summary>
        /// Store the core object 
        /// </summary>
        public UniqueComponent CoreObj;

        /// <summary>
        /// Sets only the two kinds. ID, LastModified and CoreObj are filled in by the derived
        /// constructors.
        /// </summary>
        public ChangedComponent(ChangeType chType, ComponentType coType)
        {
            this.ChType = chType;
            this.CoType = coType;
        }
    }

    /// <summary>
    /// Store the changed event
    /// </summary>
    public class ChangedEvent : ChangedComponent
    {
        /// <summary>
        /// The changed event
        /// </summary>
        public Event ObjEvent;

        /// <summary>
        /// New a Changed Event
        /// </summary>
        /// <param name="objEvent">instance of an event</param>
        /// <param name="chType">change type of the event</param>
        public ChangedEvent(Event objEvent, ChangedComponent.ChangeType chType) : base(chType, ChangedComponent.ComponentType.iCalEvent)
        {
            this.ObjEvent = objEvent;
            // Recurrence instances share a UID, so HandleConflict, which matches on ID alone,
            // pairs every instance of a series with every other.
            ID = objEvent.UID;
            // The change time falls back from LAST-MODIFIED to DTSTAMP, then to ten years before
            // now. An undated component therefore loses a conflict against any dated one.
            if (objEvent.Last_Modified != null)
            {
                LastModified = objEvent.Last_Modified.Value;
            }
            else if (objEvent.DTStamp != null)
            {
                LastModified = objEvent.DTStamp.Value;
            }
            else if ((objEvent.DTStamp == null) && (objEvent.Last_Modified == null))
            {
                LastModified = DateTime.Now.AddYears(-10);
            }
            CoreObj = objEvent;
        }
    }

    /// <summary>
    /// Store the changed todo
    /// </summary>
    public class ChangedTodo : ChangedComponent
    {
        /// <summary>
        /// The changed todo
        /// </summary>
        public Todo ObjTodo;

        /// <summary>
        /// New a Changed Todo
        /// </summary>
        /// <param name="objTodo">instance of an todo</param>
        /// <param name="chType">change type of the todo</param>
        public ChangedTodo(Todo objTodo, ChangedComponent.ChangeType chType) : base (chType, ChangedComponent.ComponentType.iCalTodo)
        {
            this.ObjTodo = objTodo;
            ID = objTodo.UID;
            // Uses the same fallback order as ChangedEvent: LAST-MODIFIED, then DTSTAMP, then ten
            // years before now.
            if (objTodo.Last_Modified != null)
            {
                LastModified = objTodo.Last_Modified.Value;
            }
            else if (objTodo.DTStamp != null)
            {
                LastModified = objTodo.DTStamp.Value;
            }
            else if ((objTodo.DTStamp == null) && (objTodo.Last_Modified == null))
            {
                LastModified = DateTime.Now.AddYears(-10);
            }
            CoreObj = objTodo;
        }
    }
}
