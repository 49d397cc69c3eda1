/*
 * Shows the desktop to-do list: a skinned, draggable window that lists the to-dos of all
 * calendars, filtered by completion and priority, sorted and split into pages. Refresh rebuilds
 * everything from the current skin and settings. It runs on load, whenever XEventHandler reports a
 * visibility change, and after each page button. The window position is read from PositionManager
 * at construction and written back whenever the loaded window moves. The add, menu and close
 * buttons open the to-do editor, open the context menu, or store that the list is hidden.
 */
using DDay.iCal.Components;
using DDay.iCal.DataTypes;
using DesktopiCalendar.Control;
using DesktopiCalendar.Core;
using DesktopiCalendar.GUI;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DesktopiCalendar
{
    /// <summary>
    /// TodoWindow.xaml 的交互逻辑：待办，按优先级筛选、排序，按 MaxTask 分页
    /// </summary>
    public partial class TodoWindow : Window
    {
        private int page = 0;   //当前页

        public TodoWindow()
        {
            InitializeComponent();

            XEventHandler.VisibleChanged += () =>
            {
                // The refresh is marshalled onto the window's dispatcher, and nothing is refreshed
                // before Window_Loaded has run.
                this.Dispatcher.Invoke(() =>
                {
                    if (this.IsLoaded)
                        // 刷新
                        this.Refresh();
                });
            };

            SetWindowLocation();
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);

            // 保存窗口锚点
            if (this.IsLoaded)
            {
                // Only moves after loading are stored, so the position applied during construction
                // is not written back. Saving runs on a separate task so the file write does not
                // hold up dragging.
                var win = PositionManager.Instance.GetWindow(this.Title);
                win.Coordinate.X = this.Left;
                win.Coordinate.Y = this.Top;

                new Task(() => { PositionManager.Serialize(); }).Start();
            }
        }

        /// <summary>
        /// 定位窗体
        /// </summary>
        protected void SetWindowLocation()
        {
            var windowPos = PositionManager.Instance.GetWindow(this.Title);
            // With no stored position the window keeps its startup location from XAML; the
            // two-argument call is given a new WindowPos for this title.
            if (windowPos == null)
            {
                // 未找到则新建
                PositionManager.Instance.GetWindow(this.Title, new PositionManager.WindowPos());
            }
            else
            {
                this.WindowStartupLocation = WindowStartupLocation.Manual;
                this.Left = windowPos.Coordinate.X;
                this.Top = windowPos.Coordinate.Y;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.Refresh();

            Utils.SetDesktop(this);
            Utils.SetBottom(this);
        }

        /// <summary>
        /// 刷新：皮肤和当前页的待办
        /// </summary>
        private void Refresh()
        {
            var setting = Setting.Instance();
            var todoTask = setting.ObjTodoTask;
            string skinPath = setting.AppSkinPath;
            TodoForm form = Skin.InitSkinObj(setting.AppSkinFilename).ObjTodoForm;
            Background background = form.ObjBackground;

            // 窗体和边距
            this.Width = background.Width;
            this.Height = background.Height;
            this.mainGrid.RowDefinitions[0].Height = new GridLength(background.MarginTop);
            this.mainGrid.RowDefinitions[2].Height = new GridLength(background.MarginBottom);
            this.mainGrid.ColumnDefinitions[0].Width = new GridLength(background.MarginLeft);
            this.mainGrid.ColumnDefinitions[4].Width = new GridLength(background.MarginRight);

            // 背景
            if (!string.IsNullOrEmpty(background.Bitmap))
            {
                this.mainBorder.Image = new BitmapImage(new Uri(skinPath + background.Bitmap));
                this.mainBorder.ImageMargin = new Thickness(background.MarginLeft, background.MarginTop, background.MarginRight, background.MarginBottom);
            }
            else
            {
                // Without a bitmap the border gets a nearly invisible brush (alpha 1 of 255)
                // rather than none. It is therefore still painted and takes the mouse clicks used
                // for dragging.
                this.mainBorder.Background = new SolidColorBrush(Color.FromArgb(0x01, 0x20, 0x20, 0x20));
                this.mainBorder.Image = null;
            }

            // 标题和按钮
            this.tbkTodos.Text = form.ObjHeader.Text;
            Utils.SetFont(this.tbkTodos, form.ObjHeader.Font);
            SetButton(btnAdd, form.ObjAddBtn.Img, form.ObjAddBtn, skinPath);
            SetButton(btnMenu, form.ObjMenuBtn.Img, form.ObjMenuBtn, skinPath);
            SetButton(btnClose, form.ObjCloseBtn.Img, form.ObjCloseBtn, skinPath);

            // 待办：不显示已完成的，排序后分页
            List<CalendarTodo> allTodos = new List<CalendarTodo>();
            CalendarManager.Instance().GetTodos(allTodos);
            List<CalendarTodo> todos = allTodos.FindAll(todo => (todoTask.ShowTaskDone || todo.ObjTodo.Status != TodoStatus.Completed) && MatchLevel(todo.ObjTodo, todoTask.ShowTaskLevel));
            TodoSort.Instance().Sort(todos);
            // A MaxTask of 0 or less means a single page holding everything. The floor of 1 keeps
            // the next line from dividing by zero when the list is empty.
            int pageSize = todoTask.MaxTask > 0 ? todoTask.MaxTask : Math.Max(todos.Count, 1);
            // This is ceiling division with at least one page. For example, 7 to-dos with MaxTask
            // 3 give (7 + 2) / 3 = 3 pages.
            int pageCount = Math.Max((todos.Count + pageSize - 1) / pageSize, 1);
            // Pulls the page back when the list has shrunk: page 2, with only 2 to-dos left and
            // MaxTask 3, becomes page 0.
            page = Math.Min(page, pageCount - 1);

            todoList.Children.Clear();
            // Shows indices from page * pageSize up to, but not including, (page + 1) * pageSize,
            // cut at the list end. With 7 to-dos and size 3, page 2 shows only index 6.
            for (int i = page * pageSize; i < Math.Min((page + 1) * pageSize, todos.Count); i++)
            {
                todoList.Children.Add(CreateItem(todos[i], form, setting));
            }

            // 翻页按钮：不能翻时用 ImgD
            btnPre.IsEnabled = page > 0;
            btnNext.IsEnabled = page < pageCount - 1;
            SetButton(btnPre, btnPre.IsEnabled ? form.ObjPreBtn.Img : form.ObjPreBtn.ImgD, form.ObjPreBtn, skinPath);
            SetButton(btnNext, btnNext.IsEnabled ? form.ObjNxtBtn.Img : form.ObjNxtBtn.ImgD, form.ObjNxtBtn, skinPath);
        }

        // 优先级筛选：ShowTaskLevel 0 全部，1 高，2 中，3 低；iCalendar 的优先级 1-4 高，5 中，6-9 低
        private static bool MatchLevel(Todo todo, int level)
        {
            // A to-do without a priority counts as 0, which fails levels 1 to 3, so it shows only
            // under level 0. Any level outside 1 to 3 lets every to-do through.
            int priority = todo.Priority == null ? 0 : (int)todo.Priority;
            switch (level)
            {
                case 1: return priority >= 1 && priority <= 4;
                case 2: return priority == 5;
                case 3: return priority >= 6;
                default: return true;
            }
        }

        // 一条待办：到期标志和标题，已完成的加删除线
        private static UIElement CreateItem(CalendarTodo todo, TodoForm form, Setting setting)
        {
            StackPanel item = new StackPanel() { Orientation = Orientation.Horizontal };
            bool done = todo.ObjTodo.Status == TodoStatus.Completed;
            if (!done && todo.ObjTodo.Due != null)
            {
                // Completed to-dos and ones without a due date get no icon. A due date before
                // today in local time picks the overdue icon; today or later picks the future
                // icon.
                string flag = todo.ObjTodo.Due.Local.Date < DateTime.Today ? setting.AppOutdayIcon : setting.AppFutureIcon;
                item.Children.Add(new Image() { Source = new BitmapImage(new Uri(flag)), Width = 16, Height = 16, Margin = new Thickness(0, 0, 2, 0) });
            }
            TextBlock tbkTodo = new TextBlock() { Text = todo.ObjTodo.Summary, TextTrimming = TextTrimming.CharacterEllipsis };
            // A TextMaxWidth of 0 or less leaves the title unbounded, so the ellipsis trimming
            // only applies when the skin sets a width.
            if (form.ObjBackground.TextMaxWidth > 0)
            {
                tbkTodo.MaxWidth = form.ObjBackground.TextMaxWidth;
            }
            Utils.SetFont(tbkTodo, form.ObjEventList.Font);
            if (done)
            {
                tbkTodo.TextDecorations = TextDecorations.Strikethrough;
            }
            item.Children.Add(tbkTodo);
            return item;
        }

        private static void SetButton(ImageButton button, string img, NpButton npButton, string skinPath)
        {
            // One bitmap serves the normal, hover and pressed states, so the button shows no
            // change on hover or press. Its size comes from the skin entry.
            var newImg = new BitmapImage(new Uri(skinPath + img));
            button.NormalImage = newImg;
            button.HoverImage = newImg;
            button.PressedImage = newImg;
            button.Width = npButton.Width;
            button.Height = npButton.Height;
        }

        #region 按钮
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            // 默认日历上的新待办（同新建事件：默认日历，否则第一个可写日历）；保存后经 XEventHandler 刷新
            List<CalendarInfo> calendars = CalendarManager.Instance().GetTodoCalendars();
            CalendarInfo info = calendars.Find(cal => cal.AsDefault) ?? (calendars.Count > 0 ? calendars[0] : null);
            // When no to-do calendar exists, no editor opens.
            if (info != null)
                new FormTodoEdit(info, false, 0).ShowDialog();
        }

        private void btnPre_Click(object sender, RoutedEventArgs e)
        {
            // Refresh caps page at the last page and disables the previous button on the first
            // page, so page stays in range.
            page--;
            Refresh();
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            page++;
            Refresh();
        }

        private void btnMenu_Click(object sender, RoutedEventArgs e)
        {
            contextMenu.PlacementTarget = btnMenu;
            contextMenu.IsOpen = true;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // 隐藏待办窗体
            Setting.Instance().StoreDisplay("DisplayTask", false);
            // The window is not closed here. It only stores the setting and raises a Task refresh
            // through XEventHandler.
            XEventHandler.ShouldRefresh(RefreshType.Task);
        }
        #endregion

        private void Window_Activated(object sender, EventArgs e)
        {
            // Repeats the Utils.SetBottom call from Window_Loaded on each activation;
            // Window_StateChanged does the same on each state change.
            Utils.SetBottom(this);
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            Utils.SetBottom(this);
        }
    }
}
