/*
 * Describes calendars and how they are saved. CalendarInfo holds identity, paths, flags and sync
 * times and is written with XmlSerializer, which skips the live calendar object and the Color
 * property; the color is stored as an ARGB integer instead. CalendarCategory groups calendars
 * under a name and ID, Bridanex groups categories under a UnionID, and AccountInfo carries an
 * account ID.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace DesktopiCalendar.Kernel.Calendars
{
    /// <summary>
    /// 一个日历（服务器上的一个CalDAV集合）及其加载的iCalendar
    /// </summary>
    public class CalendarInfo
    {
        public string CalendarID { get; set; }
        public string Name { get; set; }
        public string LocalPath { get; set; }
        public string CalendarType { get; set; }
        public string Icon { get; set; }
        public string AccessLevel { get; set; }
        public string Url { get; set; }
        public bool IsActive { get; set; }
        public bool IsReadOnly { get; set; }
        public bool IsSelected { get; set; }
        public bool AsDefault { get; set; }
        public DateTime LastModifyTime { get; set; }
        public DateTime LastSyncTime { get; set; }
        public DateTime UpdateTimeOnServer { get; set; }
        public bool NeedSave { get; set; }
        public bool ErrorOccured { get; set; }
        public string ErrorMsg { get; set; }

        [XmlIgnore]
        public Color Color { get; set; }

        //XmlSerializer不能保存Color，用ARGB值保存
        [XmlElement("Color")]
        public int ColorArgb
        {
            // The color round-trips through an int; for example, opaque red is stored as -65536
            // and rebuilt by FromArgb.
            get { return Color.ToArgb(); }
            set { Color = Color.FromArgb(value); }
        }

        [XmlIgnore]
        public BaseCalendar CalObject { get; set; }

        [XmlIgnore]
        public bool CanCreateEvent
        {
            // Both Can... properties are false when no calendar object is loaded; otherwise the
            // loaded object decides.
            get { return CalObject != null && CalObject.CanCreateEvent(); }
        }

        [XmlIgnore]
        public bool CanCreateTodo
        {
            get { return CalObject != null && CalObject.CanCreateTodo(); }
        }

        //删除旧版本保存在注册表中的同步时间
        public void RemoveCalenarInfoInReg(string name)
        {
            // Opens the current-user key for writing; a missing key yields null, and then nothing
            // is done.
            RegistryKey rk = Registry.CurrentUser.OpenSubKey("Software\\bridanex\\icalendar", true);
            if (rk != null)
            {
                // Falls back to the file name of LocalPath when name is empty; passing false
                // suppresses the error when the value is absent.
                rk.DeleteValue(string.IsNullOrEmpty(name) ? Path.GetFileName(LocalPath ?? "") : name, false);
                rk.Close();
            }
        }
    }

    /// <summary>
    /// 日历分类
    /// </summary>
    public class CalendarCategory
    {
        public string Name { get; set; }
        public string CategoryId { get; set; }
        public List<CalendarInfo> ListItem { get; set; } = new List<CalendarInfo>();
    }

    /// <summary>
    /// 一个账号的日历分类
    /// </summary>
    public class Bridanex
    {
        public string UnionID { get; set; }
        public List<CalendarCategory> ListCategory { get; set; } = new List<CalendarCategory>();
    }

    public class AccountInfo
    {
        public string AccountID { get; set; }
    }
}
