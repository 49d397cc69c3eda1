/*
 * Drives the calendar list, the print list and the to-do panel through their own mouse handlers,
 * then checks what they show and what they write back. Each test first calls Work() for the
 * calendar it checks. A click is simulated by invoking the protected Control mouse methods by
 * reflection at the centre of a node's checkbox rectangle, shifted into panel coordinates. The
 * print test resets the calendar's active flag in a finally block, and the to-do test rewrites the
 * .ics from TestData.WorkIcs once its checks are done.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DDay.iCal.DataTypes;
using DesktopiCalendar.GUI;
using DesktopiCalendar.Kernel.Calendars;
using Jalveren.BigCalendar.Controls;
using Jalveren.BigCalendar.Controls.TaskTree;
using Xunit;
using static DesktopiCalendar.Tests.TestData;

namespace DesktopiCalendar.Tests
{
    public class BigCalendarListTests
    {
        // The mouse at the centre of a node's rectangle (a left click: the events in the order WinForms raises them).
        private static void Mouse(System.Windows.Forms.Control panel, TaskTreeView treeView, Rectangle rect, params string[] handlers)
        {
            // Node rectangles are relative to the tree's content area, so they are shifted by
            // ContentBounds.Location before the centre is taken; e.g. a 16×16 box at (4,4) with
            // content at (0,30) becomes (4,34) and gives the point (12,42).
            rect.Offset(treeView.ContentBounds.Location);
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, rect.X + rect.Width / 2, rect.Y + rect.Height / 2, 0);
            // Each name is looked up on Control itself and invoked by reflection; because these
            // are virtual methods the panel's overrides run, and all of them get the same
            // MouseEventArgs.
            foreach (string handler in handlers)
                typeof(System.Windows.Forms.Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel, new object[] { e });
        }

        private static void ClickCheckBox(System.Windows.Forms.Control panel, TaskTreeView treeView, TaskTreeNode node)
        {
            Mouse(panel, treeView, node.CkbRect, "OnMouseDown", "OnMouseClick", "OnMouseUp");
        }

        [Fact]
        public void NewCalendarDialogStaysOpenWithoutANameAndClosesWithOkOnceNamed()
        {
            Work();
            FormAddCalendar form = new FormAddCalendar();
            Button ok = Field<Button>(form, "btnOk");
            bool openWithoutName = false;
            int ticks = 0;
            // ShowDialog blocks until the form closes, so the clicks come from a WinForms timer
            // whose ticks run in the dialog's message loop. The first tick clicks with an empty
            // name, the second after a name is typed, and any later tick closes the form if it is
            // still open.
            using (Timer timer = new Timer { Interval = 200 })
            {
                timer.Tick += delegate
                {
                    if (++ticks == 1)
                        ok.PerformClick();
                    else if (ticks == 2)
                    {
                        // Read after the first click: had the empty name closed the dialog,
                        // Visible would be false here.
                        openWithoutName = form.Visible;
                        Field<TextBox>(form, "txtName").Text = "Family";
                        ok.PerformClick();
                    }
                    else
                        form.Close();
                };
                timer.Start();
                // OK must come from the named click, since the Close on a third tick would give
                // Cancel.
                Assert.Equal(DialogResult.OK, form.ShowDialog());
            }
            Assert.True(openWithoutName);
            Assert.Equal("Family", form.CalendarName);
        }

        [Fact]
        public void CalendarListShowsCategoriesWithTheirCalendarsAndUntickingOneHidesItsEvents()
        {
            CalendarInfo work = Work();
            using (CalendarListPanel panel = new CalendarListPanel { Size = new Size(174, 370) })
            {
                int checkedChanged = 0;
                panel.CheckedChanged += (s, e) => checkedChanged++;

                // The panel builds its tree on construction: one category named Default, whose
                // only child carries the Work calendar as its attached object.
                TaskTreeNode category = panel.treeView[0];
                Assert.Equal(1, panel.treeView.Count);
                Assert.Equal(TaskTreeNode.NodeType.NodeCategory, category.Type);
                Assert.Equal("Default", category.Text);
                Assert.Equal(1, category.Count);
                Assert.Same(work, category[0].Attached);
                Mouse(panel, panel.treeView, category.Bounds, "OnMouseMove");

                ClickCheckBox(panel, panel.treeView, panel.treeView[0][0]);
                List<CalendarEvent> events = new List<CalendarEvent>();
                // With Work unticked, all of January 2026 yields no events, and CheckedChanged has
                // fired exactly once.
                CalendarManager.Instance().GetEvents(events, new DateTime(2026, 1, 1), new DateTime(2026, 1, 31, 23, 59, 59));
                Assert.False(work.IsActive);
                Assert.Equal(1, checkedChanged);
                Assert.Empty(events);

                ClickCheckBox(panel, panel.treeView, panel.treeView[0][0]);
                Assert.True(work.IsActive);

                // 比滚动条还窄（如窗口最小化时），恢复后照常绘制
                panel.Width = 10;
                panel.Width = 174;
                panel.DrawToBitmap(new Bitmap(174, 370), new Rectangle(0, 0, 174, 370));
            }
        }

        [Fact]
        public void PrintCalendarListShowsAHiddenCalendarWithTheHiddenIcon()
        {
            CalendarInfo work = Work();
            // An inactive calendar must show the image key Work_checked in the print list; the
            // flag is set back to true in finally whatever the assertion gives.
            work.IsActive = false;
            try
            {
                using (CalendarListView listView = new CalendarListView(true))
                    Assert.Equal("Work_checked", Field<TreeView>(listView, "tvCalendarList").Nodes[0].Nodes[0].ImageKey);
            }
            finally
            {
                work.IsActive = true;
            }
        }

        [Fact]
        public void TodoListShowsACalendarsTodosAndTickingOneSavesItCompleted()
        {
            CalendarInfo work = Work();
            using (CalendarListBox listBox = new CalendarListBox())
            using (TodoPanel panel = new TodoPanel { Size = new Size(200, 300) })
            {
                // SetCalendars takes the calendars selected in a CalendarListBox, so the first
                // node is Work with its to-dos as children, in the order asserted next.
                panel.SetCalendars(listBox.GetSelectedCalendar());
                TaskTreeView treeView = Field<TaskTreeView>(panel, "treeView");

                Assert.Equal("Work", treeView[0].Text);
                Assert.Equal(new[] { "Book tickets", "Write report" }, new[] { treeView[0][0].Text, treeView[0][1].Text });

                ClickCheckBox(panel, treeView, treeView[0][0]);
                Assert.Equal(TodoStatus.Completed, BaseCalendar.LoadCalendar(work.LocalPath).Todos["todo-2"].Status);
                Assert.Equal("Write report", treeView[0][0].Text);
                Assert.Equal(1, treeView[0].Count);
            }
            // Restores the .ics text and reloads the calendar object, so the completed to-do is
            // gone from the data later tests read.
            File.WriteAllText(work.LocalPath, TestData.WorkIcs);
            work.CalObject.LoadFromIcs();
        }
    }
}
