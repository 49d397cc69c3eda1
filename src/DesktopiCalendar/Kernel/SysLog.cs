/*
 * Keeps one shared log, created on first use with a directory prefix. Each message is timestamped,
 * printed to the debug output and appended to applog.txt under that prefix. Writes go through a
 * Strings buffer that SaveToFile empties, so only the new line is appended. Reading the log first
 * trims the file to today's entries once it exceeds 200 KB, then returns the whole text. File
 * errors during writing or reading are swallowed.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

namespace DesktopiCalendar.Kernel
{
	/// <summary>
	/// 系统日志信息输出类
	/// </summary>
	public class SysLog
	{
		private Strings log;
		private string logPath;

		private static SysLog iCalendarLog;

		private SysLog(string path)
		{
			log = new Strings();
			logPath = path;
		}

		private void addLog(string msg)
		{
			lock(this)
			{
				Debug.Print(msg);
				// The yyyy-MM-dd prefix written here is what filterLog matches to keep today's
				// lines.
				log.Add(string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}",DateTime.Now,msg));
				try
				{
					// With overwrite false the line is appended, and SaveToFile clears the buffer
					// afterwards, so the buffer holds only this message.
					log.SaveToFile(logPath+"applog.txt",false);
				}
				catch (Exception){}
			}
		}

		private void filterLog()
		{
			lock(this)
			{
				try
				{
					Strings tmp = new Strings();
					tmp.LoadFromFile(logPath+"applog.txt");
					for(int i=0;i<tmp.Count;i++)
					{
						// Lines not starting with today's date are dropped, including continuation
						// lines of multi-line messages.
						if (tmp[i].StartsWith(string.Format("{0:yyyy-MM-dd}",DateTime.Today)))
						{
							log.Add(tmp[i]);
						}
					}
					// Overwrite true truncates the file, so it ends up holding only today's lines.
					log.SaveToFile(logPath+"applog.txt",true);
				}
				catch(Exception){}
			}
		}

		private string getLogs()
		{
			string logstr = "";
			lock(this)
			{
				try
				{
					FileInfo fi = new FileInfo(logPath+"applog.txt");
					// The limit is 200*1024 = 204800 bytes. A missing file throws here, and the
					// method then returns an empty string.
					if (fi.Length>200*1024)
					{
						// filterLog takes the same lock again; Monitor locks are reentrant, so
						// this does not deadlock.
						filterLog();
					}
					Strings logs = new Strings();
					logs.LoadFromFile(logPath+"applog.txt");
					for (int i=0;i<logs.Count;i++)
					{
						logstr += logs[i]+"\r\n";
					}
				}
				catch(Exception){}
			}
			return logstr;
		}


		public static void InitSysLog(string path)
		{
			// Only the first call sets the path; later calls with another path are ignored.
			if (iCalendarLog == null) iCalendarLog = new SysLog(path);
		}

		public static void AddLog(string msg)
		{
			if (iCalendarLog == null) 
				InitSysLog(Setting.Instance().AppDataPath);
			iCalendarLog.addLog(msg);
		}

		public static void AddLog(string msg, object[] args)
		{
			iCalendarLog.addLog(string.Format(msg,args));
		}

		public static void AddLog(string value, object arg)
		{
			iCalendarLog.addLog(string.Format(value,arg));
		}

		public static string GetLogs()
		{
			if (iCalendarLog != null)
				return iCalendarLog.getLogs();
			else
                return "";
		}

        
		public static string GetSysInfo() {
			CultureInfo ci = System.Globalization.CultureInfo.CurrentCulture;
			string str = "";
			str += string.Format("Platform:\t\t{0}\r\n", SysLog.GetOSType());
			str += string.Format("Verson:\t\t{0}\r\n",Application.ProductVersion);
            str += string.Format(".Net Framework:\t{0}\r\n", Environment.Version.ToString());
            str += string.Format("Culture Name:\t{0} : {1}\r\n", ci.EnglishName, ci.Name);
            str += string.Format("Native Name:\t{0}\r\n", ci.NativeName);
			str += string.Format("Application:\r\n{0}\r\n",Application.ExecutablePath);
			str += string.Format("Calendar Path:\r\n" + Setting.Instance().AppDataPath + "CalendarData\r\n");
			str += string.Format("Skin Path:\r\n" + Setting.Instance().AppSkinFilename);
			str += string.Format("Long Date format:\r\n" + DateTime.Now.ToLongDateString());
			str += string.Format("Short Date format:\r\n" + DateTime.Now.ToShortDateString());
			return str;
		}

		private static string GetOSType()
		{
			// get friendly service pack version using WMI
			string stringName = null;
			string strTmpName = "Unknown";
			string stringVersion = null;
			try
			{
				stringVersion = Environment.OSVersion.ServicePack;

				System.Management.WqlObjectQuery wqlObjQuery = new System.Management.WqlObjectQuery("select * from win32_OperatingSystem");
				System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(wqlObjQuery);
				foreach (System.Management.ManagementObject os in searcher.Get())
				{
					// With several WMI results the last one wins, and only the text before the
					// first '|' is kept.
					stringName = os["name"].ToString();
					string[] arrayTmp = stringName.Split('|');
					strTmpName = arrayTmp[0];
				}
			}
			catch 
			{
				return Languages.FmtResString("WordUnknown");
			}
            return strTmpName + " " + stringVersion;
		}
	}
}
