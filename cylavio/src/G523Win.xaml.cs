/*
 * Collects a rent application id, an interest value, an origAppStd side choice and a list of
 * G541ChildComponent rows. It joins them into one comma-separated key=value string, wraps that
 * string with DataParse.getBusinessHead under code G523 and sends it through CommonData.asyncs.
 * The rows live in the loopContent panel: add_Click appends each new row 40 units below the
 * previous one, and delChild removes a row and repacks the rest. Refresh turns a result code into
 * a message box. Each handler catches its exceptions and logs them through
 * CommonData.logInstance.Debug instead of letting them escape.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace cylavio
{
    /// <summary>
    /// G523Win.xaml 的交互逻辑
    /// </summary>
    public partial class G523Win : Window
    {
        /// <summary>
        /// Id passed to the constructor; it is shown read-only in rentAppId_, and query_Click reads
        /// the text box rather than this field.
        /// </summary>
        private string appId;
        public G523Win(String appid)
        {
            // If InitializeComponent or the setup below throws, the window is still constructed
            // and the failure is only logged.
            try
            {
                InitializeComponent();
                appId = appid;
                this.rentAppId_.Text = appId;
                // Disabled so the user cannot edit the id that query_Click sends.
                this.rentAppId_.IsEnabled = false;
            }
            catch (System.Exception e)
            {
                string error = "Message:" + e.Message + "\n" + "Source:" + e.Source + "\n" + 
                                "StackTrace:" + e.StackTrace;
                CommonData.logInstance.Debug(error);
            }
        }


        private void query_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string reqAppId = "";
                string interest = "";
                string origAppStdStr = "";

                // Throws if no item is selected; the catch below logs it and nothing is sent. Text
                // other than the two matched options leaves origAppStdStr empty, so that key is
                // left out of the request.
                string origAppStd = (this.origAppStd_.SelectedItem as ComboBoxItem).Content.ToString();
                if (origAppStd == "收金方")
                {
                    origAppStdStr = "origAppStd=2,";
                }
                else if (origAppStd == "还金方")
                {
                    origAppStdStr = "origAppStd=1,";
                }

                // Both required checks stop the send with a message box before any row is read.
                if (this.rentAppId_.Text != "")
                {
                    reqAppId = "rentAppId=" + this.rentAppId_.Text + ",";
                }
                else
                {
                    MessageBox.Show("租借流水号不能为空", "提示");
                    return;
                }

                if (this.interest_.Text != "")
                {
                    interest = "interest=" + this.interest_.Text + ",";
                }
                else
                {
                    MessageBox.Show("租借利息不能为空", "提示");
                    return;
                }

                //租借子表
                string loopString = "listData=[";
                // Each row adds one {...} group with no separator between groups, so two rows give
                // listData=[{a}{b}]. Children of any other type are skipped.
                for (int i = 0; i < this.loopContent.Children.Count; i++)
                {
                    if (this.loopContent.Children[i] is G541ChildComponent)
                    {
                        string bdetail = (this.loopContent.Children[i] as G541ChildComponent).getArg();
                        // An empty result from any row cancels the whole send here without a
                        // message box from this method.
                        if (bdetail == "")
                        {
                            return;
                        }
                        loopString = loopString + "{" + bdetail + "}";
                    }
                }
                loopString = loopString + "]";

                // Checked after the loop, so an empty panel still builds listData=[] before being
                // rejected.
                if (this.loopContent.Children.Count == 0)
                {
                    MessageBox.Show("请设置交割品种、仓库代码及租借重量", "提示");
                    return;
                }
                
                // Example: id 7, interest 5, 还金方 and one row returning x=1 give
                // rentAppId=7,interest=5,origAppStd=1,listData=[{x=1}].
                string data = reqAppId + interest + origAppStdStr + loopString;
                data = DataParse.getBusinessHead("G523", data, true, "");
                CommonData.asyncs.Send(data);
            }
            catch (System.Exception ex)
            {
                string error = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" +
                                "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(error);
            }
        }

        private void cancle_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void add_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                G541ChildComponent holidayChild = new G541ChildComponent();

                // Rows are stacked by top margin, with the row at index n placed at n*40; the
                // third row added to an empty panel gets a top of 80.
                int count = this.loopContent.Children.Count;
                double top = count * 40;
                holidayChild.Margin = new Thickness(0, top, 0, 0);
                this.loopContent.Children.Add(holidayChild);
                // Defaults the new row to the first variety and the first warehouse entry.
                holidayChild.varietyID_.SelectedIndex = 0;
                holidayChild.warehouseID_.SelectedIndex = 0;
            }
            catch (System.Exception ex)
            {
                string error = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" +
                                "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(error);
            }
        }

        /// <summary>
        /// Removes a row, then resets each remaining row's top margin to index*40 to close the gap.
        /// For example, removing the middle one of three rows moves the last row from 80 to 40.
        /// </summary>
        public void delChild(UserControl child)
        {
            try
            {
                this.loopContent.Children.Remove(child);
                for (int i = 0; i < this.loopContent.Children.Count; i++)
                {
                    (this.loopContent.Children[i] as G541ChildComponent).Margin = new Thickness(0, (i*40), 0, 0);
                }
            }
            catch (System.Exception ex)
            {
                string error = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" +
                                "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(error);
            }
        }

        /// <summary>
        /// Only the exact code 00000000 counts as success. Any other code shows a failure box with
        /// its text from CommonData.errorInfoDic, or with no text if the code is not in the
        /// dictionary.
        /// </summary>
        public void Refresh(string x39, string type)
        {
            try
            {
                if (x39 != "00000000")
                {
                    string errorInfo = "";
                    if (CommonData.errorInfoDic.ContainsKey(x39))
                    {
                        errorInfo = CommonData.errorInfoDic[x39];
                    }
                    MessageBox.Show("租借还金申请失败: " + errorInfo, "提示");
                }
                else
                {
                    MessageBox.Show("租借还金申请成功", "提示");
                }
            }
            catch (System.Exception ex)
            {
                string error = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" +
                                "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(error);
            }
        }
    }
}
