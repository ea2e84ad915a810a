/*
 * Shows an information box with one OK button under the same caption used by the other prompts.
 */
using System.Windows;

namespace cylavio
{
    public static class Util
    {
        /// <summary>
        /// 提示框
        /// </summary>
        public static void MessageBoxInfo(string info)
        {
            MessageBox.Show(info, "提示", MessageBoxButton.OK, MessageBoxImage.Information);
        }
    }
}
