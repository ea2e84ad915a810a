/*
 * Builds and sends a G543 request that cancels pledged goods under one pledge application number,
 * then reports the reply code. The constructor puts the application number in a read-only box.
 * add_Click and delChild keep a stack of G543ChildComponent rows in loopContent, each placed 40
 * pixels below the one before. query_Click joins the number and every row's getArg text into one
 * message, wraps it with DataParse.getBusinessHead and sends it through CommonData.asyncs; the
 * result arrives later through Refresh. Each method catches exceptions, logs their message, source
 * and stack trace at debug level, and does not rethrow.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Markup;

namespace cylavio
{
    /// <summary>
    /// 质押注销申请
    /// </summary>
    public partial class G543Win : System.Windows.Window
    {
        /// <summary>
        /// Holds the number passed in by the caller; it is used only to fill the text box, and
        /// query_Click reads the box rather than this field.
        /// </summary>
        private string applyNumber = "";
        public G543Win(string applyNo)
        {
            try
            {
                InitializeComponent();
                applyNumber = applyNo;
                pledgeApplyId_.Text = applyNumber;
                // With the box disabled the user cannot edit it, so query_Click always sends the
                // number this window was opened with.
                pledgeApplyId_.IsEnabled = false;
            }
            catch (Exception error)
            {
                string errorInfo = "Message:" + error.Message + "\nSource:" + error.Source + "\nStackTrace:" + error.StackTrace;
                CommonData.logInstance.Debug(errorInfo);
            }
        }

       

        //查询按钮
        private void query_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                #region 获取下单参数

                string pledgeApplyID = "";   //质押申报流水号

                // The box cannot be edited, so it is empty only when the constructor received an
                // empty applyNo.
                if (pledgeApplyId_.Text != "")
                {
                    pledgeApplyID = "pledgeApplyId=" + pledgeApplyId_.Text + ",";
                }
                else
                {
                    MessageBox.Show("质押申报流水号不能为空", "提示");
                    return;
                }

                // 注销物
                string structure2 = "listData=[";
                // Each row adds "{VARIETYID=..,WAREHOUSEID=..,STDWEIGHT=..}" with no separator
                // between rows, so two rows give listData=[{...}{...}].
                for (int i = 0; i < loopContent.Children.Count; i++)
                {
                    if (loopContent.Children[i] is G543ChildComponent)
                    {
                        string msg = (loopContent.Children[i] as G543ChildComponent).getArg();
                        if (msg != "")
                        {
                            structure2 = structure2 + "{" + msg + "}";
                        }
                        else
                        {
                            // getArg returns empty when the row's weight is blank, after it has
                            // shown its own prompt, or when it threw; in both cases nothing is
                            // sent.
                            return;
                        }
                    }
                }
                structure2 = structure2 + "]";

                // This check runs after the loop: with no rows the loop adds nothing, and this
                // stops the send with a prompt.
                if (loopContent.Children.Count == 0)
                {
                    MessageBox.Show("请设置交割品种、仓库代码及注销重量", "提示");
                    return;
                }
                #endregion

                // The result has the form pledgeApplyId=N,listData=[...], and the comma after the
                // number separates the two fields.
                string sendMsg = pledgeApplyID + structure2;
                sendMsg = DataParse.getBusinessHead("G543", sendMsg, true, "");
                CommonData.asyncs.Send(sendMsg);

            }
            catch (Exception error)
            {
                string errorInfo = "Message:" + error.Message + "\nSource:" + error.Source + "\nStackTrace:" + error.StackTrace;
                CommonData.logInstance.Debug(errorInfo);
            }
        }

        //增加
        private void add_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                G543ChildComponent childInstance = new G543ChildComponent();
                int count = this.loopContent.Children.Count;
                // Rows are stacked by top margin inside the same panel; the third row added (count
                // 2) gets a margin of 80.
                int newMargin = count * 40;
                childInstance.Margin = new Thickness(0, newMargin, 0, 0);
                this.loopContent.Children.Add(childInstance);

                // Preselecting the first variety and warehouse gives getArg a non-null
                // SelectedValue unless a list is empty.
                childInstance.varietyID_.SelectedIndex = 0;
                childInstance.warehouseID_.SelectedIndex = 0;
            }
            catch (Exception error)
            {
                string errorInfo = "Message:" + error.Message + "\nSource:" + error.Source + "\nStackTrace:" + error.StackTrace;
                CommonData.logInstance.Debug(errorInfo);
            }
        }

        //取消按钮
        private void cancle_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception error)
            {
                string errorInfo = "Message:" + error.Message + "\nSource:" + error.Source + "\nStackTrace:" + error.StackTrace;
                CommonData.logInstance.Debug(errorInfo);
            }
        }

        /// <summary>
        /// Removes a row and restacks the rest from the top so no gap is left; removing the middle
        /// row of three leaves margins of 0 and 40.
        /// </summary>
        public void delChild(UserControl child)
        {
            try
            {
                this.loopContent.Children.Remove(child);

                for (int i = 0; i < this.loopContent.Children.Count; i++)
                {
                    (this.loopContent.Children[i] as G543ChildComponent).Margin = new Thickness(0, i * 40, 0, 0);
                }
            }
            catch (Exception error)
            {
                string errorInfo = "Message:" + error.Message + "\nSource:" + error.Source + "\nStackTrace:" + error.StackTrace;
                CommonData.logInstance.Debug(errorInfo);
            }
        }

        //刷新界面(注册到全局变量中)
        public void Refresh(string x39, string type)   // x39返回码
        {
            try
            {
                // Return code "00000000" means success. Any other code is looked up in
                // CommonData.errorInfoDic, and an unknown code shows the failure text with no
                // detail.
                if (x39 != "00000000")
                {
                    string error = "";

                    if (CommonData.errorInfoDic.ContainsKey(x39))
                    {
                        error = CommonData.errorInfoDic[x39];
                    }

                    MessageBox.Show("质押注销申请失败: " + error, "提示");
                    return;
                }
                else
                {
                    MessageBox.Show("质押注销申请成功！", "提示");
                    return;
                }
            }
            catch (Exception error)
            {
                string errorInfo = "Message:" + error.Message + "\nSource:" + error.Source + "\nStackTrace:" + error.StackTrace;
                CommonData.logInstance.Debug(errorInfo);
            }
        }
    }
}
