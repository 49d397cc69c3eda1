/*
 * Keeps a shared, static record of each tracked window's four edges, keyed by window instance, and
 * snaps a window to nearby edges of the others. Update stores the edges, copies the top-left
 * corner into the window's PositionManager entry and saves positions on a background task.
 * AutoDock moves a window within 10 units of another window's edge and then calls Update. Delete
 * drops a window so others stop snapping to it.
 */
using System.Collections.Generic;
using System.Windows;
using System.Threading.Tasks;

namespace DesktopiCalendar.Core
{
    class MagneticManager
    {
        /// <summary>
        /// Filled only by Update, so a window becomes a snap target after its first Update and
        /// stops being one after Delete.
        /// </summary>
        public static Dictionary<Window, double> LeftBorder { get; }
        public static Dictionary<Window, double> TopBorder { get; }
        public static Dictionary<Window, double> RightBorder { get; }
        public static Dictionary<Window, double> BottomBorder { get; }

        static MagneticManager()
        {
            LeftBorder = new Dictionary<Window, double>();
            TopBorder = new Dictionary<Window, double>();
            RightBorder = new Dictionary<Window, double>();
            BottomBorder = new Dictionary<Window, double>();
        }
        public static void Update(Window w)
        {
            LeftBorder[w] = w.Left;
            TopBorder[w] = w.Top;
            // Right and bottom edges come from Width and Height: Left 100 with Width 300 gives a
            // right edge of 400.
            RightBorder[w] = w.Left + w.Width;
            BottomBorder[w] = w.Top + w.Height;
            // Without a default, GetWindow returns null when no entry has this title, so the title
            // must already be registered or the next line throws.
            var pos = PositionManager.Instance.GetWindow(w.Title);
            pos.Coordinate.X = w.Left;
            pos.Coordinate.Y = w.Top;
            // Saving runs on a thread-pool task, so the caller does not wait for the file write.
            new Task(() =>
            {
                PositionManager.Serialize();
            }).Start();
        }

        public static void Delete(Window w)
        {
            LeftBorder.Remove(w);
            TopBorder.Remove(w);
            RightBorder.Remove(w);
            BottomBorder.Remove(w);
        }

        public static void AutoDock(Window w)
        {
            double top = w.Top;
            double bottom = w.Top + w.Height;
            double left = w.Left;
            double right = w.Left + w.Width;

            var hSet = HorizontalSet(w);
            foreach (double b in hSet)
            {
                // The snap range is 10 units either side, so with an edge at 200 a top of 195
                // becomes 200. For each edge the top is tried before the bottom, and the first
                // edge in HashSet enumeration order that matches wins.
                if (top >= b - 10 && top <= b + 10)
                {
                    w.Top = b;
                    break;
                }
                if (bottom >= b - 10 && bottom <= b + 10)
                {
                    // Aligns the bottom instead: with Height 100 and an edge at 400, a bottom of
                    // 405 puts Top at 300.
                    w.Top = b - w.Height;
                    break;
                }
            }

            var vSet = VerticalSet(w);
            foreach (double b in vSet)
            {
                if (left >= b - 10 && left <= b + 10)
                {
                    w.Left = b;
                    break;
                }
                if (right >= b - 10 && right <= b + 10)
                {
                    w.Left = b - w.Width;
                    break;
                }
            }
            Update(w);
        }

        /// <summary>
        /// Tops and bottoms of every other tracked window together form the snap lines for vertical
        /// placement, and equal values collapse into one.
        /// </summary>
        private static HashSet<double> HorizontalSet(Window w)
        {
            HashSet<double> doubleSet = new HashSet<double>();
            foreach (var k in TopBorder.Keys)
            {
                if (k != w)
                {
                    doubleSet.Add(TopBorder[k]);
                }
            }
            foreach (var k in BottomBorder.Keys)
            {
                if (k != w)
                {
                    doubleSet.Add(BottomBorder[k]);
                }
            }
            return doubleSet;
        }

        private static HashSet<double> VerticalSet(Window w)
        {
            HashSet<double> doubleSet = new HashSet<double>();
            foreach (var k in LeftBorder.Keys)
            {
                if (k != w)
                {
                    doubleSet.Add(LeftBorder[k]);
                }
            }
            foreach (var k in RightBorder.Keys)
            {
                if (k != w)
                {
                    doubleSet.Add(RightBorder[k]);
                }
            }
            return doubleSet;
        }
    }
}
