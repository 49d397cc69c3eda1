/*
 * Keeps Win32 constants for use with native window styles.
 */
namespace DesktopiCalendar.Kernel
{
    internal static class NativeMethods
    {
        //TreeView 风格：不显示水平滚动条
        public const int TVS_NOHSCROLL = 0x8000;
    }
}
