/*
 * Sets up the open-file dialogs that property-grid editors show for picking an image path. Both
 * editors limit the filter to common image extensions and use a localized title. The icon editor
 * also preselects a default file in the configured calendar-icons folder.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DesktopiCalendar.Kernel;

namespace DesktopiCalendar.GUI
{
    public class ImgCustomFileNameEditor : FileNameEditor
    {
        protected override void InitializeDialog(OpenFileDialog openFileDialog)
        {
            base.InitializeDialog(openFileDialog);
            openFileDialog.Filter = "Image Files(*.jpg;*.bmp;*.png;*.jpeg;*.gif)|*.jpg;*.bmp;*.png;*.jpeg;*.gif";
            openFileDialog.Title = Languages.FmtResString("formSkinEditOpenFileDialogTitleText");
        }
    }

    /// <summary>
    /// Editor for selecting an image path.
    /// </summary>
    public class IconCustomFileNameEditor : FileNameEditor
    {
        private Setting objSetting = Setting.Instance();
        protected override void InitializeDialog(OpenFileDialog openFileDialog)
        {
            base.InitializeDialog(openFileDialog);
            openFileDialog.Filter = "Image Files(*.jpg;*.bmp;*.png;*.jpeg;*.gif)|*.jpg;*.bmp;*.png;*.jpeg;*.gif";
            openFileDialog.Title = Languages.FmtResString("formSkinEditOpenFileDialogTitleText");
            // The folder and the file name are joined by plain concatenation, so AppCalendarIcons
            // has to end with a path separator for the preselected file to resolve.
            openFileDialog.FileName = objSetting.AppCalendarIcons + "DefaultCalendar.png";
        }
    }
}
