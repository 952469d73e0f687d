using System.Windows.Forms;

namespace SupportLibrary.Forms
{
    /// <summary>
    /// The application's message box: shows the text and returns the user's answer.
    /// </summary>
    public class ExMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons,
            MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }
}
