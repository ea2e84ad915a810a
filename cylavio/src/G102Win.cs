/*
 * This window sends a G102 warehouse query and shows the results in a list bound to the shared
 * CommonData.G102Data table. When a reply arrives, Refresh rebuilds CommonData.G102Data_A as a
 * copy of G102Data with a "请选择" placeholder row on top. Each handler catches its own exceptions
 * and logs them through CommonData.logInstance.Debug without showing a message.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace cylavio
{
    public partial class G102Win
    {
        /// <summary>
        /// G102构造
        /// </summary>
        public G102Win()
        {
            try
            {
                InitializeComponent();
                // Binding to the DefaultView means rows later put into CommonData.G102Data appear
                // in the list without rebinding.
                resultList.ItemsSource = CommonData.G102Data.DefaultView;
            }
            catch (Exception ex)
            {
                // The failure is only written to the debug log, so the window stays open with no
                // message to the user.
                string exInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(exInfo);
            }
        }


        /// <summary>
        /// G102查询
        /// </summary>
        private void G102Qry_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string WAREHOUSEID = warehouseCode.Text;



                string contentString;
                // An empty warehouse code sends an empty body, which asks for all warehouses.
                if (WAREHOUSEID == "")
                {
                    contentString = "";
                }
                else
                {
                    contentString = "warehouseId=" + WAREHOUSEID ;
                }


                // The last argument is an empty id, so unlike requests that register a flow number
                // in CommonData.MsgUniqueMap, no id is recorded for this send.
                contentString = DataParse.getBusinessHead("G102", contentString, true, "");    //获得完整的发送字符串
                CommonData.asyncs.Send(contentString);
            }
            catch (Exception ex)
            {
                string exInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(exInfo);
            }
        }

        private void G102Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closing goes through DataParse.CloseComponent with this window's code rather
                // than closing the control directly.
                DataParse.CloseComponent("G102");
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
                //添加请选择
                CommonData.G102Data_A.Clear();
                // Clearing first stops placeholder and warehouse rows from piling up across
                // replies, and adding the placeholder before the copy keeps it at index 0, with id
                // "-1" marking no real warehouse.
                System.Data.DataRow dr = CommonData.G102Data_A.NewRow();
                dr["WARENAME"] = "请选择";
                dr["WAREHOUSEID"] = "-1";
                CommonData.G102Data_A.Rows.Add(dr);
                // The row count is read once before copying starts.
                int iCount = CommonData.G102Data.Rows.Count;

                // ImportRow copies the rows into G102Data_A, which only works while both tables
                // share the same columns.
                for (int i = 0; i < iCount; i++) {
                    CommonData.G102Data_A.ImportRow(CommonData.G102Data.Rows[i]);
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
