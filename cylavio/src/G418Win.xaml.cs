/*
 * Looks up seat clients by a 16-character customer trade ID and lets the user pick one to become
 * the current customer. G418Qry_Click sends a "G418" request; replies fill CommonData.G418Data,
 * the same table that feeds the trader combos of the G407, G415 and G416 panels. Double-clicking a
 * row copies its client fields into CommonData, optionally fills the G333 trade ID box, asks the
 * open G301, G303 and G305 panels to call UpdateCus, and then closes this panel.
 */
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using Newtonsoft.Json.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace cylavio
{
    /// <summary>
    /// G418Win.xaml 的交互逻辑
    /// </summary>
    public partial class G418Win : UserControl
    {
        public G418Win()
        {
            try
            {
                InitializeComponent();
                // Shares G418Data with other panels, so a new lookup also changes the client lists
                // they show.
                resultList.ItemsSource = CommonData.G418Data.DefaultView;
            }
            catch (Exception ex)
            {
                string errMsg = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errMsg);
            }
        }

        private void G418Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataParse.CloseComponent("G418");
            }
            catch (Exception ex)
            {
                string errMsg = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errMsg);
            }
        }

        private void G418Qry_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string cusTrdIDStr = "";
                cusTrdIDStr = cusTradeID.Text.ToString();

                // The ID must be exactly 16 characters; anything shorter or longer shows a warning
                // and sends nothing.
                if (cusTrdIDStr.Length != 16)
                {
                    MessageBox.Show("客户交易编码长度不是16位！");
                    return;
                }

                // A single key=value pair, so no trailing comma or paging field is added.
                string msgStr = "custTradeID=" + cusTrdIDStr;
                msgStr = DataParse.getBusinessHead("G418", msgStr, true, "");
                CommonData.asyncs.Send(msgStr);
            }
            catch (Exception ex)
            {
                string errMsg = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errMsg);
            }
        }

        /// <summary>
        /// Reply handler: success is "00000000"; other x39 codes are looked up in
        /// CommonData.errorInfoDic and shown, with an empty detail for unknown codes.
        /// </summary>
        public void Refresh(string x39, string type)
        {
                //-------------错误处理 x39--------------//
                //00000000 成功
                try
                {
                    if (x39 != "00000000")
                    {
                        string errinfo = "";
                        if (CommonData.errorInfoDic.ContainsKey(x39))
                        {
                            errinfo = CommonData.errorInfoDic[x39];
                        }
                        MessageBox.Show("席位客户查询失败: " + errinfo, "提示");
                    }
                    
                }
                catch (Exception ex)
                {
                    string errMsg = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                    CommonData.logInstance.Debug(errMsg);
                }
                
        }

        private void resultList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (resultList.SelectedItem != null)
                {
                    // Only in layout "c" is the G333 panel's trade ID box filled with the row's
                    // innerClientID.
                    if (CommonData.layout == "c")
                    {
                        CommonData.G333WinObj.trade_Id.Text = (resultList.SelectedItem as DataRowView)["innerClientID"].ToString();
                    }
                    // These CommonData values are set before the UpdateCus calls below, which read
                    // the new current customer.
                    CommonData.curCusStr = (resultList.SelectedItem as DataRowView)["CLIENTABBR"].ToString();
                    CommonData.tradeUserCode = (resultList.SelectedItem as DataRowView)["USERCODE"].ToString();


                    // Each panel field is read by name from CommonData through reflection;
                    // GetValue(null) reads it as a static field, and a field holding null, meaning
                    // that panel is not open, is skipped.
                    Type type = typeof(CommonData);
                    FieldInfo field = type.GetField("G301WinObj");
                    if (field != null)
                    {
                        UserControl obj = (UserControl)field.GetValue(null);
                        if (obj != null)
                        {
                            Type TestType = obj.GetType();
                            System.Reflection.MethodInfo testMethod = TestType.GetMethod("UpdateCus");
                            // UpdateCus is called with no arguments; if a panel type has no such
                            // public method, GetMethod returns null and the call throws, which
                            // skips the remaining panels and the close, and is only logged.
                            testMethod.Invoke(obj, new object[] { });

                        }
                    }
                    field = type.GetField("G303WinObj");
                    if (field != null)
                    {
                        UserControl obj = (UserControl)field.GetValue(null);
                        if (obj != null)
                        {
                            Type TestType = obj.GetType();
                            System.Reflection.MethodInfo testMethod = TestType.GetMethod("UpdateCus");
                            testMethod.Invoke(obj, new object[] { });
                        }
                    }
                    field = type.GetField("G305WinObj");
                    if (field != null)
                    {
                        UserControl obj = (UserControl)field.GetValue(null);
                        if (obj != null)
                        {
                            Type TestType = obj.GetType();
                            System.Reflection.MethodInfo testMethod = TestType.GetMethod("UpdateCus");
                            testMethod.Invoke(obj, new object[] { });
                        }
                    }
                    // The panel closes only after every open panel has been updated.
                    DataParse.CloseComponent("G418");
                }
            }
            catch (Exception ex)
            {
                string errMsg = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errMsg);
            }
        }
    }
}
