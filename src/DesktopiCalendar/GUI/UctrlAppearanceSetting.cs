/*
 * A settings panel for the calendar's appearance. It lists as skins the folders under the skin
 * root that hold a skin.xml, numbers the screens from 1, and shows the sidebar style and
 * transparency controls. Those controls are enabled only when the chosen skin's general form has
 * SideBar set. Callers construct it and call SetAttribute to load stored values. Change handlers
 * are attached only at the end of SetAttribute, so later user edits set Changed and raise
 * OnChanged. GetAttribute then reads the current state back into a new AppearenceSetting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DesktopiCalendar.Kernel;

namespace DesktopiCalendar.GUI
{
    public delegate void SettingChanged();
    
    public partial class UctrlAppearanceSetting : UserControl
    {

        /// <summary>
        /// Invoked with no arguments after Changed is set to true; it is checked for null first, so
        /// having no subscriber is allowed.
        /// </summary>
        public SettingChanged OnChanged;
        /// <summary>
        /// Used by GetAttribute when no skin is selected, and by labelBackColor_Click to tell the
        /// current skin from a previewed one.
        /// </summary>
        private string styleName;
        public string StyleName { set { this.styleName = value; } }


        public UctrlAppearanceSetting()
        {
            // The skin from the stored skin file decides below whether the sidebar controls start
            // enabled.
            Setting setting = Setting.Instance();
            Skin skin = Skin.InitSkinObj(setting.AppSkinFilename);

            InitializeComponent();
            // This must run after InitializeComponent, because it overwrites the designer texts
            // and replaces the designer's fixed skin list.
            this.InitUIString();

            // The designer's placeholder items are replaced by 1-based screen numbers. With two
            // monitors the items are 1 and 2, and index 0 is preselected.
            this.comboBoxScreen.Items.Clear();
            for (int i = 0; i < Screen.AllScreens.Length; i++)
            {
                this.comboBoxScreen.Items.Add(i + 1);
            }
            this.comboBoxScreen.SelectedIndex = 0;

            // A skin without a sidebar disables every style and opacity control. Otherwise each of
            // them is re-enabled.
            if (!skin.ObjGeneralForm.SideBar)
            {
                grpBoxWindowsStyle.Enabled = false;
                grpboxOpacity.Enabled = false;
                tableLayoutPanel1.Enabled = false;
                rdobtnNormal.Enabled = false;
                rdoBtnSidebar.Enabled = false;
                rdoBtnSingleLine.Enabled = false;
                trackBar1.Enabled = false;
            }
            else
            {
                grpBoxWindowsStyle.Enabled = true;
                grpboxOpacity.Enabled = true ;
                tableLayoutPanel1.Enabled = true;
                rdobtnNormal.Enabled = true;
                rdoBtnSidebar.Enabled = true;
                rdoBtnSingleLine.Enabled = true;
                trackBar1.Enabled = true;
            }
        }

        /// <summary>
        /// 初始化文字
        /// </summary>
        private void InitUIString()
        {
            this.cboBoxChooseskin.Items.Clear();
            grpBoxAppearance.Text = Languages.FmtResString("uctrlAppearanceSettinggrpBoxAppearanceText");
            lblOpaque.Text = Languages.FmtResString("uctrlAppearanceSettinglblOpaqueText");
            lblePercent.Text = Languages.FmtResString("uctrlAppearanceSettinglblePercentText");
            lblTransparent.Text = Languages.FmtResString("uctrlAppearanceSettinglblTransparentText");
            btnEditskin.Text = Languages.FmtResString("uctrlAppearanceSettingbtnEditskinText");
            lblChooseskin.Text = Languages.FmtResString("uctrlAppearanceSettinglblChooseskinText");
            this.cboBoxChooseskin.Items.AddRange(GetSkinList().ToArray());
        }

        /// <summary>
        /// Returns the name of each subfolder of AppSkinRootPath that contains a skin.xml, in the
        /// order GetDirectories gives them. Folders without that file are skipped, so no such
        /// folders gives an empty list.
        /// </summary>
        private List<string> GetSkinList()
        {
            Setting setting = Setting.Instance();
            string path = setting.AppSkinRootPath;
            DirectoryInfo info = new DirectoryInfo(path);
            List<string> skinlist = new List<string>();
            DirectoryInfo[] dinfos = info.GetDirectories();
            for (int i = 0; i < dinfos.Length; i++)
            {
                if (File.Exists(dinfos[i].FullName + "\\skin.xml"))
                    skinlist.Add(dinfos[i].Name);
            }
            return skinlist;
        }

        /// <summary>
        /// Set to true by the change handlers; nothing in this class resets it.
        /// </summary>
        public bool Changed = false;

        public void SetAttribute(AppearenceSetting settings, string osType)
        {
            this.styleName = settings.StyleName;

            this.rdoBtnSidebar.Checked = settings.Sidebar;
            this.rdobtnNormal.Checked = settings.Normal;
            this.rdoBtnSingleLine.Checked = settings.SingleLine;
            // Matches by text, so a stored Screen of 2 selects item "2" at index 1. With no match,
            // the constructor's selection of index 0 stays.
            for (int i = 0; i < comboBoxScreen.Items.Count; i++)
            {
                if (comboBoxScreen.Items[i].ToString() == settings.Screen.ToString())
                {
                    comboBoxScreen.SelectedIndex = i ;
                    break ;
                }
            }

            // The TrackBar only accepts 0 to 100 here, per its Maximum, and throws for values
            // outside that range.
            this.trackBar1.Value = settings.Transparent;
            this.lblePercent.Text = this.trackBar1.Value.ToString() + "%";
            // An unknown StyleName leaves the skin selection as it is. GetAttribute then falls
            // back to styleName.
            for (int i = 0; i < this.cboBoxChooseskin.Items.Count; i++)
            {
                if (this.cboBoxChooseskin.Items[i].ToString() == settings.StyleName)
                {
                    this.cboBoxChooseskin.SelectedIndex = i;
                    break;
                }
            }

            // Attached only after the values above are set, so loading stored settings neither
            // marks Changed nor raises OnChanged.
            this.trackBar1.Scroll += new EventHandler(this.trackBar1_Scroll);
            this.cboBoxChooseskin.SelectedIndexChanged += new EventHandler(this.ctlChanged);
            this.comboBoxScreen.SelectedIndexChanged += new EventHandler(this.ctlChanged);
            
            this.rdobtnNormal.CheckedChanged += new EventHandler(this.ctlChanged);
            this.rdoBtnSingleLine.CheckedChanged += new EventHandler(this.ctlChanged);
            this.rdoBtnSidebar.CheckedChanged += new EventHandler(this.ctlChanged);

        }

        /// <summary>
        /// Screen is the selected index plus one, the inverse of the constructor's numbering. With
        /// no selection, Screen keeps the new object's default.
        /// </summary>
        public AppearenceSetting GetAttribute(bool movable)
        {
            AppearenceSetting settings = new AppearenceSetting();
            settings.Normal = this.rdobtnNormal.Checked;
            settings.Sidebar = this.rdoBtnSidebar.Checked;
            settings.SingleLine = this.rdoBtnSingleLine.Checked;
            settings.StyleName = this.cboBoxChooseskin.SelectedItem == null ? this.styleName : this.cboBoxChooseskin.SelectedItem.ToString();
            settings.Transparent = this.trackBar1.Value;
            settings.Movable = movable;
            if (this.comboBoxScreen.SelectedIndex >= 0)
            {
                settings.Screen = this.comboBoxScreen.SelectedIndex + 1;
            }
            return settings;
        }

        private void trackBar1_Scroll(object sender, EventArgs e)
        {
            // For example, a slider value of 75 shows "75%".
            this.lblePercent.Text = this.trackBar1.Value.ToString() + "%";
            this.Changed = true;
            if (OnChanged != null) OnChanged();
        }

        private void ctlChanged(object sender, EventArgs e)
        {
            this.Changed = true;

            if (OnChanged != null) OnChanged();
        }
           

        /// <summary>
        /// Only one shared edit window is kept in FormSkinEdit.staticForm. A second click activates
        /// it instead of opening another. The selected index passed in is -1 when no skin is
        /// selected.
        /// </summary>
        private void btnEditskin_Click(object sender, EventArgs e)
        {
            if (FormSkinEdit.staticForm == null)
            {
                FormSkinEdit.staticForm = new FormSkinEdit(this.cboBoxChooseskin.SelectedIndex );
                FormSkinEdit.staticForm.Show();
            }
            else
            {
                FormSkinEdit.staticForm.Activate();

            }


        }

        /// <summary>
        /// With no selection, or when the current skin is selected, the shared window opens with
        /// index 0. Any other skin opens by name in a modal window, which is disposed once it
        /// closes.
        /// </summary>
        private void labelBackColor_Click(object sender, EventArgs e)
        {
            // 弹出的子窗口是编辑当前的
            if (this.cboBoxChooseskin.SelectedItem == null || this.cboBoxChooseskin.SelectedItem.ToString() == styleName)
            {
                if (FormSkinEdit.staticForm == null)
                {
                    FormSkinEdit.staticForm = new FormSkinEdit(0);
                    FormSkinEdit.staticForm.Show();
                }
                else
                {
                    FormSkinEdit.staticForm.Activate();
                }
            }
            // 弹出子窗口是编辑预览的外观
            else
            {
                FormSkinEdit fse = new FormSkinEdit(this.cboBoxChooseskin.SelectedItem.ToString());
                fse.ShowDialog();
                fse.Dispose();
            }
        }

        /// <summary>
        /// The chosen skin is reloaded from AppSkinRootPath + name + "\skin.xml" to apply the same
        /// enable rule as the constructor. If it does not load, the controls keep their state.
        /// </summary>
        private void cboBoxChooseskin_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            string strName = cb.SelectedItem as string;
            if (strName != null)
            {
                Setting setting = Setting.Instance();
                Skin skin = Skin.LoadSkin(setting.AppSkinRootPath + strName + "\\skin.xml");
                if (skin != null)
                {
                    if (!skin.ObjGeneralForm.SideBar)
                    {
                        grpBoxWindowsStyle.Enabled = false;
                        grpboxOpacity.Enabled = false;
                        tableLayoutPanel1.Enabled = false;
                        rdobtnNormal.Enabled = false;
                        rdoBtnSidebar.Enabled = false;
                        rdoBtnSingleLine.Enabled = false;
                        trackBar1.Enabled = false;
                    }
                    else
                    {
                        grpBoxWindowsStyle.Enabled = true;
                        grpboxOpacity.Enabled = true;
                        tableLayoutPanel1.Enabled = true;
                        rdobtnNormal.Enabled = true;
                        rdoBtnSidebar.Enabled = true;
                        rdoBtnSingleLine.Enabled = true;
                        trackBar1.Enabled = true;
                    }
                }
            }
        }
    }
}
