/*
 * Edits the desktop motto text. SetConfig puts Motto.Content into a text box and starts watching
 * it, and GetAttribute wraps the current text in a new Motto. Each keystroke marks the page
 * Changed and raises OnChanged.
 */
using System;
using System.Windows.Forms;
using DesktopiCalendar.Kernel;

namespace DesktopiCalendar.GUI
{
    public partial class UctrlMottoSetting : UserControl
    {
        public SettingChanged OnChanged;
        public bool Changed = false;

        public UctrlMottoSetting()
        {
            InitializeComponent();
            this.InitUIString();
        }

        /// <summary>
        /// 初始化界面文字的多语言
        /// </summary>
        private void InitUIString()
        {
            this.grpBoxMotto.Text = Languages.FmtResString("uctrlMottoSettinggrpBoxMottoText");
        }

        /// <summary>
        /// 设置桌面小语的内容
        /// </summary>
        public void SetConfig(Motto motto)
        {
            this.txtBoxContent.Text = motto.Content;
            // Hooked after the text is set, so loading the content does not count as an edit.
            this.txtBoxContent.TextChanged += new EventHandler(this.ctlChanged);
        }

        /// <summary>
        /// 获取桌面小语的内容
        /// </summary>
        public Motto GetAttribute()
        {
            Motto motto = new Motto();
            motto.Content = this.txtBoxContent.Text;
            return motto;
        }

        private void ctlChanged(object sender, EventArgs e)
        {
            // Once set, Changed stays true; nothing in this class resets it.
            this.Changed = true;
            if (OnChanged != null) OnChanged();
        }
    }
}
