/*
 * Keeps a per-client, per-instrument statistics table in the shared CommonData.BGtjData and shows
 * it in the reportList grid. There are two update paths. updateBGtjDataTable moves onto the UI
 * thread, finds or creates the row for the message's clientID and instID, and lets
 * UpdateDataRowBGtj fold the trade directly into the row's string cells. UpdateTjDatatable instead
 * keeps sixteen running numbers per client_instrument key in CommonData.TJDataDic and copies all
 * of them into the row. Messages parked in CommonData.TJMsgDic are replayed through
 * UpdateTjDatatable when the left mouse button goes down on liushuiSel, and both paths end by
 * asking the instance registered in CommonData.BGtjWinObj to refresh the grid.
 */
using Manager.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Manager.Dictionary;
using System.Windows.Threading;
using System.Reflection;

namespace cylavio
{
    /// <summary>
    /// BGtjWin.xaml 的交互逻辑
    /// </summary>
    public partial class BGtjWin : UserControl
    {
        /// <summary>
        /// Registers this instance in CommonData.BGtjWinObj, which both update paths use to reach
        /// Refresh. It also binds the grid to the default view of the shared table, so rows added
        /// to CommonData.BGtjData appear without rebinding. Any failure here, including one from
        /// InitializeComponent, is logged rather than thrown.
        /// </summary>
        public BGtjWin()
        {
            try
            {
                InitializeComponent();
                CommonData.BGtjWinObj = this;
                reportList.ItemsSource = CommonData.BGtjData.DefaultView;
            }
            catch (Exception ex)
            {

                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }

        private void UserControl_SizeChanged_1(object sender, SizeChangedEventArgs e)
        {

        }
       

        /// <summary>
        /// Re-reads every bound row so that cell values written through the DataRow indexer show up
        /// in the grid. Only the literal type "BGtj" triggers it; x39 is not read, and any other
        /// type does nothing.
        /// </summary>
        public void Refresh(string x39, string type)
        {
            try
            {
                if (type == "BGtj")
                {
                    reportList.Items.Refresh();
                }

            }
            catch (Exception ex)
            {

                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }

        private void liushuiSel_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted DataTable.Select literal: a'b
        /// becomes a''b, giving clientID='a''b'. Null is returned unchanged.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// 更新数据表
        /// </summary>
        /// <param name="datatable"></param>
        /// <param name="message"></param>
        /// <param name="type"></param>
        public static void updateBGtjDataTable(DataTable datatable, string message, string type)
        {
            try
            {
                // The table is bound to the DataGrid, so the lookup, the cell writes and Rows.Add
                // all run on the UI thread; a call from a network thread is handed over to it.
                if (!System.Windows.Application.Current.Dispatcher.CheckAccess())
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => updateBGtjDataTable(datatable, message, type)));
                    return;
                }
                DataRow rowtem = null;
                DataRow[] rowtems;
                int rowtemsnum = 0;
                string clientID = DataParse.getField(NameDefine.clientID, message);
                string instID = DataParse.getField(NameDefine.instID, message);
                // The row key is the pair clientID and instID; when more than one row matches,
                // only the first is used.
                rowtems = datatable.Select(NameDefine.clientID + "='" + EscapeFilterValue(clientID) + "' and " + NameDefine.instID + "='" + EscapeFilterValue(instID) + "'");
                rowtemsnum = rowtems.Length;
                bool newrow = false;
                //说明是新合同----查找行数为0
                if (rowtemsnum == 0)
                {
                    // A new row is filled while still detached and is only added after
                    // UpdateDataRowBGtj has set its columns, so the grid sees it only once it is
                    // populated. newrow tells the updater to write starting values instead of
                    // adding onto existing cells.
                    rowtem = datatable.NewRow();
                    newrow = true;
                }
                else
                {
                    rowtem = rowtems[0];
                }
                UpdateDataRowBGtj(type, rowtem, message, newrow);
                if (rowtemsnum == 0)
                {
                    datatable.Rows.Add(rowtem);
                }
            }
            catch (Exception ex)
            {
                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
            }

        }

        /// <summary>
        /// Applies one trade message to a row whose columns hold text. The message is a flat list
        /// of key=value pairs separated by commas, for example
        /// clientID=c1,instID=i1,buyOrSell=b,tradeVolume=3. When a middleFlag key is present, only
        /// the four in/out volume columns are touched; otherwise the volume-weighted price and
        /// quantity columns are updated. newflg chooses between writing starting values and adding
        /// onto the values already in the cells.
        /// </summary>
        private static void UpdateDataRowBGtj(string type, DataRow rowtem, string message, bool newflg)
        {
            try
            {
                string middleFlag = "";
                string clientID = "";
                string instID = "";
                string buyOrSell = "";
                string offsetFlag = "";
                string matchPrice = "";
                string tradeVolume = "";
                string marketID = "";
                Dictionary<string, string> collects = new Dictionary<string, string>();
                char[] separator = { '=', ',' };
                // Splitting on both '=' and ',' yields key, value, key, value, and the loop takes
                // them in pairs. An odd count or a repeated key throws before any cell is written,
                // and the catch below then skips the whole update, including the refresh.
                string[] array = message.Split(separator);
                int arraynum = array.Length;
                for (int i = 0; i < arraynum; i = i + 2)
                {
                    collects.Add(array[i], array[i + 1]);
                }
                // A key missing from the message leaves its variable null, because TryGetValue
                // sets the out argument to its default on failure.
                collects.TryGetValue("clientID", out clientID);
                collects.TryGetValue("instID", out instID);
                collects.TryGetValue("buyOrSell", out buyOrSell);
                collects.TryGetValue("offsetFlag", out offsetFlag);
                collects.TryGetValue("matchPrice", out matchPrice);
                collects.TryGetValue("tradeVolume", out tradeVolume);
                collects.TryGetValue("marketID", out marketID);
                // The presence of middleFlag, not its value, selects the volume branch. Its value
                // then picks plain versus Mid columns, and any value other than "0" counts as Mid.
                if (collects.TryGetValue("middleFlag", out middleFlag))
                {

                    if (newflg == true)
                    {
                        // A new row starts every price and quantity column at zero and puts this
                        // trade's volume into exactly one of the four in/out columns. A buy ("b")
                        // goes into inAmount or inAmountMid; any other side goes into the matching
                        // out column.
                        rowtem[NameDefine.clientID] = clientID;
                        rowtem[NameDefine.instID] = instID;
                        rowtem["buyavg"] = "0";
                        rowtem["buynum"] = "0";
                        rowtem["selavg"] = "0";
                        rowtem["selnum"] = "0";
                        rowtem["openBuyPrice"] = "0";
                        rowtem["openBuyAmount"] = "0";
                        rowtem["openSelPrice"] = 0;
                        rowtem["openSelAmount"] = 0;
                        rowtem["pingBuyPrice"] = "0";
                        rowtem["pingBuyAmount"] = "0";
                        rowtem["pingSelPrice"] = "0";
                        rowtem["pingSelAmount"] = "0";
                        if (middleFlag == "0")
                        {
                            if (buyOrSell == "b")
                            {
                                rowtem["outAmount"] = "0";
                                rowtem["inAmount"] = tradeVolume;
                            }
                            else
                            {
                                rowtem["outAmount"] = tradeVolume;
                                rowtem["inAmount"] = "0";

                            }
                            rowtem["outAmountMid"] = "0";
                            rowtem["inAmountMid"] = "0";
                        }
                        else
                        {
                            if (buyOrSell == "b")
                            {
                                rowtem["outAmountMid"] = "0";
                                rowtem["inAmountMid"] = tradeVolume;
                            }
                            else
                            {
                                rowtem["outAmountMid"] = tradeVolume;
                                rowtem["inAmountMid"] = "0";

                            }
                            rowtem["outAmount"] = "0";
                            rowtem["inAmount"] = "0";

                        }


                    }
                    else
                    {
                        // Existing cells are parsed back with double.Parse, so they must hold
                        // numeric text. The trade volume is added to one column and the others
                        // keep their values; for example, inAmount "5" plus a buy of 3 with
                        // middleFlag "0" gives "8".
                        string outAmount = rowtem["outAmount"].ToString();
                        string inAmount = rowtem["inAmount"].ToString();
                        string outAmountMid = rowtem["outAmountMid"].ToString();
                        string inAmountMid = rowtem["inAmountMid"].ToString();
                        if (middleFlag == "0")
                        {
                            if (buyOrSell == "b")
                            {
                                rowtem["inAmount"] = (double.Parse(inAmount) + double.Parse(tradeVolume)).ToString();
                            }
                            else
                            {
                                rowtem["outAmount"] = (double.Parse(outAmount) + double.Parse(tradeVolume)).ToString();

                            }
                        }
                        else
                        {
                            if (buyOrSell == "b")
                            {

                                rowtem["inAmountMid"] = (double.Parse(inAmountMid) + double.Parse(tradeVolume)).ToString();
                            }
                            else
                            {
                                rowtem["outAmountMid"] = (double.Parse(outAmountMid) + double.Parse(tradeVolume)).ToString();

                            }
                        }
                    }
                }
                else
                {

                    // New row without middleFlag: all four in/out columns start at zero.
                    // offsetFlag "0" seeds the openBuy or openSel pair, "1" seeds the pingBuy or
                    // pingSel pair, and any other flag seeds neither. The overall buyavg/buynum or
                    // selavg/selnum pair is seeded as well, except for marketID "02" under flags
                    // "0" and "1", where it stays zero.
                    if (newflg == true)
                    {
                        rowtem["clientID"] = clientID;
                        rowtem["instID"] = instID;
                        rowtem["outAmount"] = "0";
                        rowtem["inAmount"] = "0";
                        rowtem["outAmountMid"] = "0";
                        rowtem["inAmountMid"] = "0";
                        if (offsetFlag == "0")
                        {
                            if (buyOrSell == "b")
                            {
                                if (marketID == "02")
                                {
                                    rowtem["buyavg"] = "0";
                                    rowtem["buynum"] = "0";
                                    rowtem["selavg"] = "0";
                                    rowtem["selnum"] = "0";
                                }
                                else
                                {
                                    rowtem["buyavg"] = matchPrice;
                                    rowtem["buynum"] = tradeVolume;
                                    rowtem["selavg"] = "0";
                                    rowtem["selnum"] = "0";
                                }
                                rowtem["openBuyPrice"] = matchPrice;
                                rowtem["openBuyAmount"] = tradeVolume;
                                rowtem["openSelPrice"] = "0";
                                rowtem["openSelAmount"] = "0";
                                rowtem["pingBuyPrice"] = "0";
                                rowtem["pingBuyAmount"] = "0";
                                rowtem["pingSelPrice"] = "0";
                                rowtem["pingSelAmount"] = "0";
                            }
                            else
                            {
                                if (marketID == "02")
                                {
                                    rowtem["buyavg"] = "0";
                                    rowtem["buynum"] = "0";
                                    rowtem["selavg"] = "0";
                                    rowtem["selnum"] = "0";
                                }
                                else
                                {
                                    rowtem["buyavg"] = "0";
                                    rowtem["buynum"] = "0";
                                    rowtem["selavg"] = matchPrice;
                                    rowtem["selnum"] = tradeVolume;
                                }
                                rowtem["openBuyPrice"] = "0";
                                rowtem["openBuyAmount"] = "0";
                                rowtem["openSelPrice"] = matchPrice;
                                rowtem["openSelAmount"] = tradeVolume;
                                rowtem["pingBuyPrice"] = "0";
                                rowtem["pingBuyAmount"] = "0";
                                rowtem["pingSelPrice"] = "0";
                                rowtem["pingSelAmount"] = "0";

                            }

                        }
                        else if (offsetFlag == "1")
                        {
                            if (buyOrSell == "b")
                            {
                                if (marketID == "02")
                                {
                                    rowtem["buyavg"] = "0";
                                    rowtem["buynum"] = "0";
                                    rowtem["selavg"] = "0";
                                    rowtem["selnum"] = "0";
                                }
                                else
                                {
                                    rowtem["buyavg"] = matchPrice;
                                    rowtem["buynum"] = tradeVolume;
                                    rowtem["selavg"] = "0";
                                    rowtem["selnum"] = "0";
                                }
                                rowtem["openBuyPrice"] = "0";
                                rowtem["openBuyAmount"] = "0";
                                rowtem["openSelPrice"] = "0";
                                rowtem["openSelAmount"] = "0";
                                rowtem["pingBuyPrice"] = matchPrice;
                                rowtem["pingBuyAmount"] = tradeVolume;
                                rowtem["pingSelPrice"] = "0";
                                rowtem["pingSelAmount"] = "0";
                            }
                            else
                            {
                                if (marketID == "02")
                                {
                                    rowtem["buyavg"] = "0";
                                    rowtem["buynum"] = "0";
                                    rowtem["selavg"] = "0";
                                    rowtem["selnum"] = "0";
                                }
                                else
                                {
                                    rowtem["buyavg"] = "0";
                                    rowtem["buynum"] = "0";
                                    rowtem["selavg"] = matchPrice;
                                    rowtem["selnum"] = tradeVolume;
                                }
                                rowtem["openBuyPrice"] = "0";
                                rowtem["openBuyAmount"] = "0";
                                rowtem["openSelPrice"] = "0";
                                rowtem["openSelAmount"] = "0";
                                rowtem["pingBuyPrice"] = "0";
                                rowtem["pingBuyAmount"] = "0";
                                rowtem["pingSelPrice"] = matchPrice;
                                rowtem["pingSelAmount"] = tradeVolume;
                            }
                        }
                        else
                        {
                            if (buyOrSell == "b")
                            {
                                rowtem["buyavg"] = matchPrice;
                                rowtem["buynum"] = tradeVolume;
                                rowtem["selavg"] = "0";
                                rowtem["selnum"] = "0";
                                rowtem["openBuyPrice"] = "0";
                                rowtem["openBuyAmount"] = "0";
                                rowtem["openSelPrice"] = "0";
                                rowtem["openSelAmount"] = "0";
                                rowtem["pingBuyPrice"] = "0";
                                rowtem["pingBuyAmount"] = "0";
                                rowtem["pingSelPrice"] = "0";
                                rowtem["pingSelAmount"] = "0";
                            }
                            else
                            {
                                rowtem["buyavg"] = "0";
                                rowtem["buynum"] = "0";
                                rowtem["selavg"] = matchPrice;
                                rowtem["selnum"] = tradeVolume;
                                rowtem["openBuyPrice"] = "0";
                                rowtem["openBuyAmount"] = "0";
                                rowtem["openSelPrice"] = "0";
                                rowtem["openSelAmount"] = "0";
                                rowtem["pingBuyPrice"] = "0";
                                rowtem["pingBuyAmount"] = "0";
                                rowtem["pingSelPrice"] = "0";
                                rowtem["pingSelAmount"] = "0";
                            }
                        }
                    }
                    else
                    {
                        // Existing row without middleFlag: each touched price column becomes a
                        // volume-weighted average through getAvgPrice. It is computed before its
                        // quantity column is increased, because getAvgPrice needs the old
                        // quantity. marketID "02" keeps the overall buyavg/selavg pair unchanged
                        // under flags "0" and "1", matching how new rows are seeded.
                        if (offsetFlag == "0")
                        {
                            if (buyOrSell == "b")
                            {
                                if (marketID != "02")
                                {
                                    // Example: buyavg "10" over buynum "4" plus a fill of 2 at 13
                                    // gives (10*4 + 13*2)/6 = 11, and buynum becomes 6.
                                    rowtem["buyavg"] = getAvgPrice(rowtem["buyavg"].ToString(), rowtem["buynum"].ToString(), matchPrice, tradeVolume);
                                    double fNum = double.Parse(rowtem["buynum"].ToString()) + double.Parse(tradeVolume);
                                    rowtem["buynum"] = fNum.ToString();
                                }
                                rowtem["openBuyPrice"] = getAvgPrice(rowtem["openBuyPrice"].ToString(), rowtem["openBuyAmount"].ToString(), matchPrice, tradeVolume);
                                double fOpenBuyAmount = double.Parse(rowtem["openBuyAmount"].ToString()) + double.Parse(tradeVolume);
                                rowtem["openBuyAmount"] = fOpenBuyAmount.ToString();
                            }
                            else
                            {
                                if (marketID != "02")
                                {
                                    rowtem["selavg"] = getAvgPrice(rowtem["selavg"].ToString(), rowtem["selnum"].ToString(), matchPrice, tradeVolume);
                                    double fNum = double.Parse(rowtem["selnum"].ToString()) + double.Parse(tradeVolume);
                                    rowtem["selnum"] = fNum.ToString();
                                }
                                rowtem["openSelPrice"] = getAvgPrice(rowtem["openSelPrice"].ToString(), rowtem["openSelAmount"].ToString(), matchPrice, tradeVolume);
                                double fSelBuyAmount = double.Parse(rowtem["openSelAmount"].ToString()) + double.Parse(tradeVolume);
                                rowtem["openSelAmount"] = fSelBuyAmount.ToString();
                            }

                        }
                        else if (offsetFlag == "1")
                        {
                            if (buyOrSell == "b")
                            {
                                if (marketID != "02")
                                {
                                    rowtem["buyavg"] = getAvgPrice(rowtem["buyavg"].ToString(), rowtem["buynum"].ToString(), matchPrice, tradeVolume);
                                    double fNum = double.Parse(rowtem["buynum"].ToString()) + double.Parse(tradeVolume);
                                    rowtem["buynum"] = fNum.ToString();
                                }
                                rowtem["pingBuyPrice"] = getAvgPrice(rowtem["pingBuyPrice"].ToString(), rowtem["pingBuyAmount"].ToString(), matchPrice, tradeVolume);
                                double frowtemBuyAmount = double.Parse(rowtem["pingBuyAmount"].ToString()) + double.Parse(tradeVolume);
                                rowtem["pingBuyAmount"] = frowtemBuyAmount.ToString();
                            }
                            else
                            {
                                if (marketID != "02")
                                {
                                    rowtem["selavg"] = getAvgPrice(rowtem["selavg"].ToString(), rowtem["selnum"].ToString(), matchPrice, tradeVolume);
                                    double fNum = double.Parse(rowtem["selnum"].ToString()) + double.Parse(tradeVolume);
                                    rowtem["selnum"] = fNum.ToString();
                                }
                                rowtem["pingSelPrice"] = getAvgPrice(rowtem["pingSelPrice"].ToString(), rowtem["pingSelAmount"].ToString(), matchPrice, tradeVolume);
                                double frowtemSelAmount = double.Parse(rowtem["pingSelAmount"].ToString()) + double.Parse(tradeVolume);
                                rowtem["pingSelAmount"] = frowtemSelAmount.ToString();
                            }
                        }
                        else
                        {
                            // Any offsetFlag other than "0" or "1" updates only the overall pair,
                            // whatever the marketID.
                            if (buyOrSell == "b")
                            {
                                rowtem["buyavg"] = getAvgPrice(rowtem["buyavg"].ToString(), rowtem["buynum"].ToString(), matchPrice, tradeVolume);
                                double fNum = double.Parse(rowtem["buynum"].ToString()) + double.Parse(tradeVolume);
                                rowtem["buynum"] = fNum.ToString();
                            }
                            else
                            {
                                rowtem["selavg"] = getAvgPrice(rowtem["selavg"].ToString(), rowtem["selnum"].ToString(), matchPrice, tradeVolume);
                                double fNum = double.Parse(rowtem["selnum"].ToString()) + double.Parse(tradeVolume);
                                rowtem["selnum"] = fNum.ToString();
                            }
                        }
                    }
                }
                // The refresh goes through reflection on the public static CommonData field
                // BGtjWinObj and its Refresh method. If that field holds null, the GetType call
                // throws and the catch skips the refresh. Passing "BGtj" as the type is what makes
                // Refresh reload the grid.
                Type t = typeof(CommonData);
                FieldInfo objField = t.GetField("BGtjWinObj");
                if (objField != null)
                {
                    object refObj = objField.GetValue(null);
                    Type objType = refObj.GetType();
                    MethodInfo newMethod = objType.GetMethod("Refresh");

                    // When this runs from updateBGtjDataTable it is already on the UI thread,
                    // where Dispatcher.Invoke runs the delegate directly.
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {

                        newMethod.Invoke(refObj, new string[] { "00000000", "BGtj" });
                    }));

                }

            }
            catch (Exception ex)
            {
                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }

        /// <summary>
        /// Returns, as text, the volume-weighted average of two price/quantity pairs:
        /// (oldPrice*oldNum + newPrice*newNum)/(oldNum + newNum). For example, "10", "4", "13", "2"
        /// gives "11". If both quantities are zero the division is 0/0 and the result is NaN. Any
        /// text that double.Parse rejects is logged and an empty string is returned, which the
        /// callers then write into the cell.
        /// </summary>
        public static string getAvgPrice(string oldPrice, string oldNum, string newPrice, string newNum)
        {
            string outPrice = "";
            try
            {
                double midPrice = (double.Parse(oldPrice) * double.Parse(oldNum) + double.Parse(newPrice) * double.Parse(newNum));
                midPrice = midPrice / (double.Parse(oldNum) + double.Parse(newNum));
                outPrice = midPrice.ToString();
                return outPrice;
            }
            catch (Exception ex)
            {
                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
                return outPrice;
            }

        }

        private void ToggleSwitchButton_UnChecked(object sender, RoutedEventArgs e)
        {
            try
            {
              
            }
            catch (Exception)
            {
            }
        }

        private void ToggleSwitchButton_Checked_1(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Replays every message parked in CommonData.TJMsgDic into the table while holding
        /// CommonData.BGtjLockObj, then empties the dictionary and refreshes the grid once. The
        /// text of each key before its first '_' is passed to UpdateTjDatatable as the message
        /// type. Nothing is replayed when the lock object is null, and every exception here is
        /// discarded without logging.
        /// </summary>
        private void liushuiSel_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                Type t = typeof(CommonData);
                FieldInfo objField = t.GetField("BGtjData");
                DataTable tj = (DataTable)objField.GetValue(null);
                FieldInfo lockField = t.GetField("BGtjLockObj");
                object lockobj = lockField.GetValue(null);
                if (lockobj != null)
                {
                    lock (lockobj)
                    {
                        foreach (string str in CommonData.TJMsgDic.Keys)
                        {
                            string type = str.Split('_')[0];
                            string message = CommonData.TJMsgDic[str];
                            UpdateTjDatatable(type, message);
                        }
                        // The clear stays inside the lock, after the loop, so code that also locks
                        // BGtjLockObj cannot see the dictionary between the replay and the clear.
                        CommonData.TJMsgDic.Clear();
                        reportList.Items.Refresh();

                    }

                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Rebuilds the row for the message's clientID and instID from running totals rather than
        /// from its cells. CommonData.TJDataDic maps "clientID_instID" to sixteen doubles. Slots
        /// 0–11 hold price/quantity pairs (buy, sell, openBuy, openSel, pingBuy, pingSel), and
        /// slots 12–15 hold plain volumes (outAmount, inAmount, outAmountMid, inAmountMid). Type
        /// BG33 updates one price pair, BG37 and BGmd add to one volume slot, and any other type
        /// changes nothing but still rewrites the row.
        /// </summary>
        public void UpdateTjDatatable(string type, string message)
        {
            try
            {
                DataRow rowtem = null;
                DataRow[] rowtems;
                int rowtemsnum = 0;
                string clientID = DataParse.getField(NameDefine.clientID, message);
                string instID = DataParse.getField(NameDefine.instID, message);
                rowtems = CommonData.BGtjData.Select(NameDefine.clientID + "='" + EscapeFilterValue(clientID) + "' and " + NameDefine.instID + "='" + EscapeFilterValue(instID) + "'");
                rowtemsnum = rowtems.Length;
                bool newrow = false;
                //说明是新合同----查找行数为0
                if (rowtemsnum == 0)
                {
                    rowtem = CommonData.BGtjData.NewRow();
                    newrow = true;
                }
                else
                {
                    rowtem = rowtems[0];
                }
                // A new key starts with sixteen zeros, so the first weighted average reduces to
                // the trade's own price: (p*n + 0*0)/(n + 0) = p.
                string keyClientInstID = clientID + "_" + instID;
                if (!CommonData.TJDataDic.ContainsKey(keyClientInstID))
                {
                    List<double> a = new List<double>();
                    for (int i = 0; i < 16; i++)
                    {
                        a.Add(0);
                    }
                    CommonData.TJDataDic.Add(keyClientInstID, a);
                }

                // Slot choice by market: "00" uses the overall buy (0) or sell (2) pair. "01" uses
                // the open pairs (4, 6) only for offsetFlag "0". "02" also uses the ping pairs (8,
                // 10) for offsetFlag "1".
                if (type == CommandCollect.BG33)
                {
                    string marketID = DataParse.getField(NameDefine.marketID, message);
                    string buyOrSell = DataParse.getField(NameDefine.buyOrSell, message);
                    string offsetFlag = DataParse.getField(NameDefine.offsetFlag, message);
                    // index stays 0 for an unknown market, or an unmatched side or
                    // flag, so such trades are folded into the buy average slot.
                    int index = 0;
                    if (marketID == "00")
                    {
                        if (buyOrSell == "b")
                        {
                            index = 0;
                        }
                        else if (buyOrSell == "s")
                        {
                            index = 2;
                        }
                    }
                    else if (marketID == "01")
                    {
                        if (offsetFlag == "0" && buyOrSell == "b")
                        {
                            index = 4;
                        }
                        else if (offsetFlag == "0" && buyOrSell == "s")
                        {
                            index = 6;
                        }
                    }
                    else if (marketID == "02")
                    {
                        if (offsetFlag == "0" && buyOrSell == "b")
                        {
                            index = 4;
                        }
                        else if (offsetFlag == "0" && buyOrSell == "s")
                        {
                            index = 6;
                        }
                        else if (offsetFlag == "1" && buyOrSell == "b")
                        {
                            index = 8;
                        }
                        else if (offsetFlag == "1" && buyOrSell == "s")
                        {
                            index = 10;
                        }
                    }
                    double tradePrice = double.Parse(DataParse.getField(NameDefine.matchPrice, message));
                    double tradeNum = double.Parse(DataParse.getField(NameDefine.tradeVolume, message));
                    // index holds the average and index + 1 its quantity. Example: slot 4 at 10
                    // over 5, followed by a fill of 5 at 12, gives (12*5 + 10*5)/10 = 11 and a
                    // quantity of 10. A zero-volume trade on an empty pair divides 0 by 0 and
                    // stores NaN.
                    double tradaAvgTem = CommonData.TJDataDic[keyClientInstID][index];
                    double tradaNumTem = CommonData.TJDataDic[keyClientInstID][index + 1];
                    CommonData.TJDataDic[keyClientInstID][index] = (tradePrice * tradeNum + tradaAvgTem * tradaNumTem) / (tradeNum + tradaNumTem);
                    CommonData.TJDataDic[keyClientInstID][index + 1] = tradaNumTem + tradeNum;
                }
                else if (type == CommandCollect.BG37 || type == CommandCollect.BGmd)
                {
                    string buyOrSell = DataParse.getField(NameDefine.buyOrSell, message);
                    string middleFlag = DataParse.getField(NameDefine.middleFlag, message);
                    double tradeNum = double.Parse(DataParse.getField("tradeVolume", message));
                    // middleFlag "0" feeds the plain volumes and "1" the Mid volumes. Sells go to
                    // the out slot (12 or 14) and buys to the in slot (13 or 15); any other
                    // combination adds nothing.
                    if (middleFlag == "0" && buyOrSell == "s")
                    {
                        CommonData.TJDataDic[keyClientInstID][12] = CommonData.TJDataDic[keyClientInstID][12] + tradeNum;
                    }
                    else if (middleFlag == "0" && buyOrSell == "b")
                    {
                        CommonData.TJDataDic[keyClientInstID][13] = CommonData.TJDataDic[keyClientInstID][13] + tradeNum;
                    }
                    if (middleFlag == "1" && buyOrSell == "s")
                    {
                        CommonData.TJDataDic[keyClientInstID][14] = CommonData.TJDataDic[keyClientInstID][14] + tradeNum;
                    }
                    else if (middleFlag == "1" && buyOrSell == "b")
                    {
                        CommonData.TJDataDic[keyClientInstID][15] = CommonData.TJDataDic[keyClientInstID][15] + tradeNum;
                    }
                }

                // Every column is copied from the list, so after each call the row matches the
                // accumulated state. The cells are written on the calling thread, while adding a
                // new row and the refresh are sent to the UI thread through Dispatcher.Invoke,
                // which waits for each to finish.
                rowtem[NameDefine.clientID] = clientID;
                rowtem[NameDefine.instID] = instID;
                rowtem["buyavg"] = CommonData.TJDataDic[keyClientInstID][0].ToString();
                rowtem["buynum"] = CommonData.TJDataDic[keyClientInstID][1].ToString();
                rowtem["selavg"] = CommonData.TJDataDic[keyClientInstID][2].ToString();
                rowtem["selnum"] = CommonData.TJDataDic[keyClientInstID][3].ToString();
                rowtem["openBuyPrice"] = CommonData.TJDataDic[keyClientInstID][4].ToString();
                rowtem["openBuyAmount"] = CommonData.TJDataDic[keyClientInstID][5].ToString();
                rowtem["openSelPrice"] = CommonData.TJDataDic[keyClientInstID][6].ToString();
                rowtem["openSelAmount"] = CommonData.TJDataDic[keyClientInstID][7].ToString();
                rowtem["pingBuyPrice"] = CommonData.TJDataDic[keyClientInstID][8].ToString();
                rowtem["pingBuyAmount"] = CommonData.TJDataDic[keyClientInstID][9].ToString();
                rowtem["pingSelPrice"] = CommonData.TJDataDic[keyClientInstID][10].ToString();
                rowtem["pingSelAmount"] = CommonData.TJDataDic[keyClientInstID][11].ToString();
                rowtem["outAmount"] = CommonData.TJDataDic[keyClientInstID][12].ToString();
                rowtem["inAmount"] = CommonData.TJDataDic[keyClientInstID][13].ToString();
                rowtem["outAmountMid"] = CommonData.TJDataDic[keyClientInstID][14].ToString();
                rowtem["inAmountMid"] = CommonData.TJDataDic[keyClientInstID][15].ToString();

                // Only a row that was not found is added; an existing row is already in the table
                // and has just had its cells overwritten.
                if (rowtemsnum == 0)
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        CommonData.BGtjData.Rows.Add(rowtem);
                    }));
                }

                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {

                    // This call depends on the grid instance registered by the constructor.
                    CommonData.BGtjWinObj.Refresh("00000000", CommandCollect.BGtj);
                }));




            }
            catch (Exception ex)
            {
                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
            }

        }
    }
}
