/*
 * Mutable value type holding a rectangle, an out-of-range flag and start and end cell indexes; its
 * methods change only the copy they are called on.
 */
using System.Drawing;

namespace Jalveren.BigCalendar.Controls
{
    public struct RectExtend
    {
        public Rectangle Rect;
        public bool OutOfRange;
        public int StartCellIndex;
        public int EndCellIndex;

        public void OffsetRect(int x, int y)
        {
            this.Rect.Offset(x, y);
        }

        public void ChangeRectWidth(int value)
        {
            this.Rect.Width = value;
        }
    }
}
