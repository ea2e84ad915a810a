/*
 * Collects a funds transfer from the form, encodes it as comma-separated key=value pairs and sends
 * it with business code G201 over the shared CommonData.asyncs connection. Refresh then reports
 * the server's X39 result code: an error text on failure, or a redisplay of the first row of
 * CommonData.G201Data on success. Every handler catches its own exceptions and only writes
 * message, source and stack trace to the debug log, so failures here show no dialog to the user.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace cylavio
{
    public partial class G201Win
    {
        /// <summary>
        /// G201构造
        /// </summary>
        public G201Win()
        {
            // If InitializeComponent throws, the error is only logged and the window is still
            // created, without its controls.
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                string exInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(exInfo);
            }
        }
        /// <summary>
        /// G201查询
        /// </summary>
        private void G201Qry_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only emptiness is checked; text that is not a number passes here, throws at
                // Double.Parse below, and is logged, so nothing is sent and no prompt appears.
                if (transAmt.Text == "")
                {
                    MessageBox.Show("请填写转账金额！", "提示");
                    return;
                }
                if (password.Password == "")
                {
                    MessageBox.Show("请填写资金密码！", "提示");
                    return;
                }
                // The finished body looks like "transType=1,transOrt=2,transAmt=1235,password=…",
                // with no comma after the password because it is the last pair.
                string contentString = "transType=";
                // If no item is selected, Type is null and the next line throws into the catch.
                ComboBoxItem Type = transType.SelectedItem as ComboBoxItem;
                string ss = Type.Content.ToString();
                // Any item text other than this exact string encodes as 2, so the item texts must
                // match the literals here and in Refresh.
                if (ss == "普通出入金")
                {
                    contentString += "1,";
                }
                else
                {
                    contentString += "2,";
                }

                contentString += "transOrt=";
                ComboBoxItem Ort = transOrt.SelectedItem as ComboBoxItem;
                string pp = Ort.Content.ToString();
                // As with transType, every text other than "入金" becomes 2.
                if (pp == "入金")
                {
                    contentString += "1,";
                }
                else
                {
                    contentString += "2,";
                }



                string tAmount = transAmt.Text;
                Double a = Double.Parse(tAmount);
                // Changes the amount to cents, e.g. "12.345" gives 1235. Rounding to a whole number
                // drops fractions of a cent, and floating point error is cleaned up, so 0.29*100
                // gives 29.
                a = Math.Round(a * 100, 0, MidpointRounding.AwayFromZero);
                // After rounding, the value is a whole number, so ToString gives digits with no
                // decimal point, e.g. "1235".
                tAmount = a.ToString();
                contentString += "transAmt=" + tAmount + ",";

                contentString += "password=" + password.Password;

                // The body goes to DataParse.getBusinessHead with code G201, and its result is the
                // string that gets sent.
                contentString = DataParse.getBusinessHead("G201", contentString, true, "");    //获得完整的发送字符串
                CommonData.asyncs.Send(contentString);
            }
            catch (Exception ex)
            {
                string exInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(exInfo);
            }
        }

        private void G201Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataParse.CloseComponent("G201");
            }
            catch (Exception ex)
            {
                string exInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(exInfo);
            }
        }


        /// <summary>
        /// 根据服务器端返回的X39公共应答体的值来刷新界面
        /// </summary>
        /// <param name="x39"></param>
        /// <param name="type"></param>
        public void Refresh(string x39, string type)
        {
            try
            {
                //X39公共应答体：只在出错时才有
                //00000000：成功
                //其余：查表errorInfoDic，获取错误原因
                if (x39 != "00000000")
                {
                    // An X39 code that is not in errorInfoDic leaves reason empty, so the prompt
                    // shows only its fixed prefix.
                    string reason = "";
                    if (CommonData.errorInfoDic.ContainsKey(x39))
                    {
                        reason = CommonData.errorInfoDic[x39];
                    }
                    MessageBox.Show("资金转账失败: " + reason, "提示");
                }
                else
                {
                    // On success, the codes 1/2 in the first row are turned back into the same
                    // labels the query encoded; other values are left as they are. If the view has
                    // no rows, indexing throws and the success prompt is skipped.
                    if (CommonData.G201Data.DefaultView[0]["transType"].ToString() == "1")
                    {
                        CommonData.G201Data.DefaultView[0]["transType"] = "普通出入金";
                    }
                    else if (CommonData.G201Data.DefaultView[0]["transType"].ToString() == "2")
                    {
                        CommonData.G201Data.DefaultView[0]["transType"] = "基础保证金";
                    }

                    if (CommonData.G201Data.DefaultView[0]["transOrt"].ToString() == "1")
                    {
                        CommonData.G201Data.DefaultView[0]["transOrt"] = "入金";
                    }
                    else if (CommonData.G201Data.DefaultView[0]["transOrt"].ToString() == "2")
                    {
                        CommonData.G201Data.DefaultView[0]["transOrt"] = "出金";
                    }

                    // Clearing DataContext before setting it again makes the bindings update even
                    // when row 0 is the same object as before.
                    gd.DataContext = null;
                    gd.DataContext = CommonData.G201Data.DefaultView[0];
                    MessageBox.Show("资金划转已发起，请至资金划转流水查询结果! ", "提示");
                }
            }
            catch (Exception ex)
            {
                string exInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(exInfo);
            }
        }

     
    }
}
