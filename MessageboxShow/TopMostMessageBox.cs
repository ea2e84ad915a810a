/*
 * Shows a standard message box above other windows by giving it a hidden-size owner form. The
 * owner is made topmost before the box appears and disposed once the box closes. The shorter
 * overloads default to an empty title and an OK button.
 */
using System.Windows.Forms;

namespace MessageboxShow
{
   public static class TopMostMessageBox
    {
       public static DialogResult Show(string message)
       {
           return TopMostMessageBox.Show(message, string.Empty, MessageBoxButtons.OK);
       }
       public static DialogResult Show(string message, string title)
       {
           return TopMostMessageBox.Show(message, title, MessageBoxButtons.OK);
       }
       public static DialogResult Show(string message, string title, MessageBoxButtons buttons)
       {
           // A 1×1 owner at a manual position, so the owner itself stays out of sight.
           Form topmostForm = new Form();
           topmostForm.Size = new System.Drawing.Size(1, 1);
           topmostForm.StartPosition = FormStartPosition.Manual;
           System.Drawing.Rectangle rect = SystemInformation.VirtualScreen;
           topmostForm.Location = new System.Drawing.Point(rect.Bottom + 10, rect.Right + 10);
           topmostForm.Show();
           topmostForm.Focus();
           topmostForm.BringToFront();
           topmostForm.TopMost = true;
           MessageBoxIcon icon = MessageBoxIcon.None;
           // The icon follows the buttons: OKCancel gets Question, OK gets Asterisk, and any other
           // set gets none.
           if (buttons == MessageBoxButtons.OKCancel)
           {
               icon = MessageBoxIcon.Question;
           }
           else if (buttons == MessageBoxButtons.OK)
           {
               icon = MessageBoxIcon.Asterisk;

           }
           DialogResult result = MessageBox.Show(topmostForm, message, title, buttons, icon);
           topmostForm.Dispose();
           return result;
       }
    }
}
