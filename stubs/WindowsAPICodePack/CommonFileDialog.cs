// Stand-in for the Windows API Code Pack's common file dialogs (no NuGet package of it is served
// here). Only the members AnalyzeBin calls; ShowDialog hands on to WPF's own Microsoft.Win32 file
// dialogs, which cannot show custom controls, so a combo box's items become the file-type list.
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.WindowsAPICodePack.Dialogs.Controls;
using Microsoft.WindowsAPICodePack.Shell;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        None,
        Ok,
        Cancel,
    }

    public abstract class CommonFileDialog
    {
        public string Title { get; set; } = "";
        public string InitialDirectory { get; set; } = "";
        public string DefaultFileName { get; set; } = "";
        public string FileName { get; private set; } = "";
        public Collection<CommonFileDialogControl> Controls { get; } = new Collection<CommonFileDialogControl>();
        public ShellObject FileAsShellObject => new ShellObject(FileName);

        protected abstract Microsoft.Win32.FileDialog CreateDialog();

        public CommonFileDialogResult ShowDialog()
        {
            Microsoft.Win32.FileDialog dialog = CreateDialog();
            dialog.Title = Title;
            dialog.InitialDirectory = InitialDirectory;
            dialog.FileName = DefaultFileName;
            // Only the first combo box is used and any other control is ignored, whereas the Code
            // Pack shows the controls added to Controls in the dialog itself.
            CommonFileDialogComboBox comboBox = Controls.OfType<CommonFileDialogComboBox>().FirstOrDefault();
            if (comboBox != null)
            {
                // Each item becomes a filter matching every file, so picking one never narrows the
                // listed files; in the Code Pack the combo box is a separate control beside the
                // filter list.
                dialog.Filter = string.Join("|", comboBox.Items.Select(item => item.Text + "|*.*"));
                dialog.FilterIndex = comboBox.SelectedIndex + 1;
            }
            if (dialog.ShowDialog() != true)
                return CommonFileDialogResult.Cancel;
            FileName = dialog.FileName;
            if (comboBox != null)
                comboBox.SelectedIndex = dialog.FilterIndex - 1;
            return CommonFileDialogResult.Ok;
        }
    }

    public class CommonOpenFileDialog : CommonFileDialog
    {
        protected override Microsoft.Win32.FileDialog CreateDialog() => new Microsoft.Win32.OpenFileDialog();
    }

    public class CommonSaveFileDialog : CommonFileDialog
    {
        protected override Microsoft.Win32.FileDialog CreateDialog() => new Microsoft.Win32.SaveFileDialog();
    }
}

namespace Microsoft.WindowsAPICodePack.Dialogs.Controls
{
    public abstract class CommonFileDialogControl
    {
    }

    public class CommonFileDialogComboBox : CommonFileDialogControl
    {
        public Collection<CommonFileDialogComboBoxItem> Items { get; } = new Collection<CommonFileDialogComboBoxItem>();
        public int SelectedIndex { get; set; } = -1;
    }

    public class CommonFileDialogComboBoxItem
    {
        public string Text { get; set; }

        public CommonFileDialogComboBoxItem(string text)
        {
            Text = text;
        }
    }
}
