/*
 * Static helpers: copying a CFont's face, size, style and colour onto WPF text elements, saving
 * and loading objects as XML files, changing a window's native z-order and attributes through
 * Win32 calls, and running work on the thread pool with a follow-up callback. PositionManager uses
 * the XML pair for its position file. Both XML helpers turn errors into silence or a default
 * result rather than exceptions.
 */
using DesktopiCalendar.Dll;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Media;
using System.Xml.Serialization;


namespace DesktopiCalendar.Core
{
    public class Utils
    {
        //字体设置
        public static void SetFont(Run textBlock, CFont cFont)
        {
            // Style 2 gives italic, 1 gives bold and any other value plain, so one value cannot be
            // both; Style 1 yields FontStyles.Normal with FontWeights.Bold. The colour copies
            // ToRGBColor's alpha and RGB channels into a WPF brush. The five overloads repeat this
            // mapping, so change them together.
            textBlock.FontFamily = new FontFamily(cFont.FontName);
            textBlock.FontSize = cFont.Size;
            textBlock.FontStyle = cFont.Style == 2 ? FontStyles.Italic : FontStyles.Normal;
            textBlock.FontWeight = (cFont.Style == 1) ? FontWeights.Bold : FontWeights.Normal;
            Color drawColor = Color.FromArgb(cFont.ToRGBColor().A, cFont.ToRGBColor().R, cFont.ToRGBColor().G, cFont.ToRGBColor().B);
            textBlock.Foreground = new SolidColorBrush(drawColor);
        }

        public static void SetFont(TextBlock textBlock, CFont cFont)
        {
            textBlock.FontFamily = new FontFamily(cFont.FontName);
            textBlock.FontSize = cFont.Size;
            textBlock.FontStyle = cFont.Style == 2 ? FontStyles.Italic : FontStyles.Normal;
            textBlock.FontWeight = (cFont.Style == 1) ? FontWeights.Bold : FontWeights.Normal;
            Color drawColor = Color.FromArgb(cFont.ToRGBColor().A, cFont.ToRGBColor().R, cFont.ToRGBColor().G, cFont.ToRGBColor().B);
            textBlock.Foreground = new SolidColorBrush(drawColor);
        }
        
        public static void SetFont(Label label, CFont cFont)
        {
            label.FontFamily = new FontFamily(cFont.FontName);
            label.FontSize = cFont.Size;
            label.FontStyle = cFont.Style == 2 ? FontStyles.Italic : FontStyles.Normal;
            label.FontWeight = (cFont.Style == 1) ? FontWeights.Bold : FontWeights.Normal;
            Color drawColor = Color.FromArgb(cFont.ToRGBColor().A, cFont.ToRGBColor().R, cFont.ToRGBColor().G, cFont.ToRGBColor().B);
            label.Foreground = new SolidColorBrush(drawColor);
        }

        public static void SetFont(CalendarComponent component, CFont cFont)
        {
            component.FontFamily = new FontFamily(cFont.FontName);
            component.FontSize = cFont.Size;
            component.FontStyle = cFont.Style == 2 ? FontStyles.Italic : FontStyles.Normal;
            component.FontWeight = (cFont.Style == 1) ? FontWeights.Bold : FontWeights.Normal;
            Color drawColor = Color.FromArgb(cFont.ToRGBColor().A, cFont.ToRGBColor().R, cFont.ToRGBColor().G, cFont.ToRGBColor().B);
            component.Foreground = new SolidColorBrush(drawColor);
        }

        public static void SetFont(PNodeItem item, CFont cFont)
        {
            item.FontFamily = new FontFamily(cFont.FontName);
            item.FontSize = cFont.Size;
            item.FontStyle = cFont.Style == 2 ? FontStyles.Italic : FontStyles.Normal;
            item.FontWeight = (cFont.Style == 1) ? FontWeights.Bold : FontWeights.Normal;
            Color drawColor = Color.FromArgb(cFont.ToRGBColor().A, cFont.ToRGBColor().R, cFont.ToRGBColor().G, cFont.ToRGBColor().B);
            item.Foreground = new SolidColorBrush(drawColor);
        }
        #region 窗口层级操作

        public static bool IsInDesignMode(DependencyObject dependency)
        {
            return DesignerProperties.GetIsInDesignMode(dependency);
        }
        #endregion

        #region xml序列化操作

        /// <summary>
        /// Overwrites filePath with T as XML. Any exception, from building the serializer to
        /// writing, is caught and discarded, so a failed save gives the caller no sign and may
        /// leave the file truncated.
        /// </summary>
        public static void XmlSerialize<T>(T o, string filePath)
        {
            try
            {
                XmlSerializer xml = new XmlSerializer(typeof(T));
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(filePath, false))
                {
                    xml.Serialize(sw, o);
                    sw.Flush();
                    sw.Close();
                }
            }
            catch (Exception)
            {
            }

        }

        //xml反序列化

        public static T XmlDeSerialize<T>(string filePath)
        {
            // A missing file, an unreadable one, or XML that does not fit T all return default(T),
            // which is null for reference types.
            if (System.IO.File.Exists(filePath))
            {
                try
                {
                    XmlSerializer xml = new XmlSerializer(typeof(T));
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(filePath))
                    {
                        T o = (T)xml.Deserialize(sr);
                        sr.Close();
                        return o;
                    }
                }
                catch (Exception)
                {
                }
            }
            return default(T);
        }
        #endregion

        public static void MinAllWindows()
        {
            // FindWindow gives a zero handle when no window of class Shell_TrayWnd exists; the
            // message carries a fixed command id.
            IntPtr pTaskBarHandle = Win32.FindWindow("Shell_TrayWnd", null);
            Win32.SendMessage(pTaskBarHandle, Win32.WM_COMMAND, (IntPtr)0x1A3, IntPtr.Zero);
        }

        public static void SetDesktop(Window window)
        {
            // WindowInteropHelper.Handle is zero until the native window exists, so this helper
            // and the ones below must run after the window's source is initialized.
            IntPtr windowHandle = (new WindowInteropHelper(window)).Handle;
            IntPtr desktopHandle = User32.GetDesktopHandle();
            // unSetDesktop writes zero back to this same index to undo this step.
            User32.SetWindowLong(windowHandle, -8, desktopHandle);
            User32.SetWindowPos(windowHandle, User32.HWND_BOTTOM, 0, 0, 0, 0, 19);
        }

        public static void SetBottom(Window window)
        {
            IntPtr windowHandle = (new WindowInteropHelper(window)).Handle;
            User32.SetWindowPos(windowHandle, User32.HWND_BOTTOM, 0, 0, 0, 0, 19);
        }

        public static void RemoveIcon(Window window)
        {
            IntPtr windowHandle = (new WindowInteropHelper(window)).Handle;
            // Reads the current value and ORs in bit 0x1, so bits already set are kept: 0x100
            // becomes 0x101.
            int old = User32.GetWindowLong(windowHandle, -20);
            User32.SetWindowLong(windowHandle, -20, (IntPtr)(old | 0x00000001));
            User32.SetWindowPos(windowHandle, IntPtr.Zero, 0, 0, 0, 0, 0x1|0x2|0x4|0x0020);
        }

        /// <summary>
        /// async void, so the caller cannot await it and regains control at the first await.
        /// function runs on the thread pool, then callback runs on the caller's synchronization
        /// context, such as the UI thread. An exception from function is rethrown at the await,
        /// skips callback and surfaces on that context.
        /// </summary>
        public static async void RunAsync(Action function,Action callback)
        {
            await Task.Run(() => {
            function();
            });
            callback?.Invoke();
        }

        /// <summary>
        /// Hands function's result to callback: a Func returning 5 leads to callback(5).
        /// </summary>
        public static async void RunAsync<TResult>(Func<TResult> function, Action<TResult> callback)
        {
            var result = await Task.Run(() =>
            {
                return function();
            });
            callback?.Invoke(result);
        }
    
        /// <summary>
        /// 恢复为主窗体
        /// </summary>
        public static void unSetDesktop(Window window)
        {
            IntPtr windowHandle = (new WindowInteropHelper(window)).Handle;
            IntPtr desktopHandle = User32.GetDesktopHandle();
            // Only the index that SetDesktop set is reset; the z-order stays as it was.
            User32.SetWindowLong(windowHandle, -8, IntPtr.Zero);
        }
    }
}
