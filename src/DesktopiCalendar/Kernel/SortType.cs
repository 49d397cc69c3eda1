/*
 * Enumerates sort keys; None is the first value, 0.
 */
namespace DesktopiCalendar.Kernel
{
    public enum SortType
    {
        None,
        Created,
        DueDate,
        Priority,
        StartDate,
        Subject,
        Completed
    }
}
