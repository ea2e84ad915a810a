/*
 * Implements the contract-list panel. The query button sends a G101 request through
 * CommonData.asyncs, optionally filtered by the contract picked in ccmp_concod. Refresh then takes
 * the rows that have arrived in CommonData.G101Data and spreads them into the shared contract
 * tables, lock map and per-contract lists used by other panels. It also builds the numbered
 * contract picker of the G333 panel and saves that order to cfg/contractOrder.ini. Refresh finally
 * rebuilds G101Data from G101Data_A, leaving only the filtered contracts.
 */
namespace cylavio
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// G101Win.xaml 的交互逻辑
    /// </summary>
    public partial class G101Win : UserControl
    {
        /// <summary>
        /// Binds the result grid to the default view of the shared G101Data table, so rows written
        /// there by Refresh show without further calls. Any failure is logged, not rethrown.
        /// </summary>
        public G101Win()
        {
            try
            {
                this.InitializeComponent();
                this.resultList.ItemsSource = CommonData.G101Data.DefaultView;

            }
            catch (Exception exception)
            {
                CommonData.logInstance.Debug("Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" + exception.StackTrace);
            }
        }


        /// <summary>
        /// Builds the G101 request body from the combo selection and hands the wrapped message to
        /// the async sender.
        /// </summary>
        private void G101Qry_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // With nothing selected, selectedItem is null and the next line throws into the
                // catch, so no request is sent.
                ComboBoxItem selectedItem = this.ccmp_concod.SelectedItem as ComboBoxItem;
                string Str = selectedItem.Content.ToString();
                string localPart;
                // The placeholder item means no filter: an empty body asks for every contract,
                // while any other item becomes "prodId=<item>".
                if (Str == "请选择")
                {
                    localPart = "";
                }
                else
                {
                    localPart = "prodId=" + Str;
                }

                localPart = DataParse.getBusinessHead("G101", localPart, true, "");
                CommonData.asyncs.Send(localPart);
            }
            catch (Exception exception)
            {
                string Str = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" + exception.StackTrace;
                CommonData.logInstance.Debug(Str);
            }
        }

        /// <summary>
        /// Closes this panel through the shared component registry, keyed by the same "G101" code
        /// the request uses.
        /// </summary>
        private void G101Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataParse.CloseComponent("G101");
            }
            catch (Exception exception)
            {
                string Str = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" + exception.StackTrace;
                CommonData.logInstance.Debug(Str);
            }
        }

        /// <summary>
        /// Called after G101 data has arrived; the x39 and type arguments are not read here. Every
        /// step adds to shared tables, so a second call appends rows again.
        /// </summary>
        public void Refresh(string x39, string type)
        {
            try
            {
                // The placeholder row goes into G101Data_A and G101Data_0102 before any contract.
                // When G101Data_A was empty on entry, this row is its first row, which the refill
                // loop at the end skips.
                System.Data.DataRow dr2 = CommonData.G101Data_A.NewRow();
                dr2["PRODID"] = "请选择";
                CommonData.G101Data_A.Rows.Add(dr2);
                CommonData.G101Data_0102.ImportRow(dr2);
                int count = CommonData.G101Data.Rows.Count;
                // Numbering of contracts not yet in the saved order continues from the count of
                // saved entries.
                int dicCount = CommonData.G333ContractOrder.Count;
                // Records each contract's VARIETYID against its PRODID for every received row,
                // before any filtering.
                for (int i = 0; i < count; i++)
                {
                    CommonData.concodVariteyID.Add(CommonData.G101Data.Rows[i]["PRODID"].ToString(), CommonData.G101Data.Rows[i]["VARIETYID"].ToString());
                }
                for (int i = 0; i < count; i++)
                {
                    string str = CommonData.G101Data.Rows[i]["PRODID"].ToString();
                    // Only contracts listed in mainConcodArray are spread further. Rows with a
                    // MARKETID other than "00", "01" or "02" match no case and skip the whole
                    // block.
                    if (CommonData.mainConcodArray.Contains(str))
                    {
                        switch (CommonData.G101Data.Rows[i]["MARKETID"].ToString())
                        {
                            case "00":
                            case "01":
                            case "02":
                                {
                                    // ImportRow appends a copy at the end, so Rows.Count - 1 below
                                    // addresses the row just added to G333ContractTable.
                                    CommonData.G301ContractInfoList.ImportRow(CommonData.G101Data.Rows[i]);
                                    CommonData.G333ContractTable.ImportRow(CommonData.G101Data.Rows[i]);
                                    // A contract already in the saved order keeps its saved
                                    // prefix, so SHOW_VALUE reads "<prefix>-<PRODID>".
                                    if (CommonData.G333ContractOrder.ContainsKey(CommonData.G101Data.Rows[i]["PRODID"].ToString()))
                                    {
                                        CommonData.G333ContractTable.Rows[CommonData.G333ContractTable.Rows.Count - 1]["SHOW_VALUE"] = CommonData.G333ContractOrder[CommonData.G101Data.Rows[i]["PRODID"].ToString()] + "-" + CommonData.G101Data.Rows[i]["PRODID"].ToString();
                                    }
                                    else
                                    {
                                        string info;
                                        // New contracts get one character as prefix. Counts 0 to 8
                                        // map through 0x31 to '1'..'9'. From 9 upward they map
                                        // through 0x58, so 9 becomes 'a' (0x61) and 10 becomes
                                        // 'b'. An ascending string sort of SHOW_VALUE therefore
                                        // puts the digit prefixes before the letters.
                                        if (dicCount < 9)
                                        {
                                            info = Convert.ToChar(dicCount + 0x31).ToString();
                                        }
                                        else
                                        {
                                            info = Convert.ToChar(dicCount + 0x58).ToString();
                                        }
                                        // Advanced only for new contracts, so saved ones do not
                                        // use up a prefix.
                                        dicCount++;
                                        CommonData.G333ContractTable.Rows[CommonData.G333ContractTable.Rows.Count - 1]["SHOW_VALUE"] = info + "-" + CommonData.G101Data.Rows[i]["PRODID"].ToString();
                                    }
                                    // G101Data_0102 collects markets "01" and "02" only, while
                                    // G101Data_A and G101Data_B receive all three markets.
                                    if (CommonData.G101Data.Rows[i]["MARKETID"].ToString() != "00")
                                    {
                                        CommonData.G101Data_0102.ImportRow(CommonData.G101Data.Rows[i]);
                                    }
                                    CommonData.G101Data_A.ImportRow(CommonData.G101Data.Rows[i]);
                                    CommonData.G101Data_B.ImportRow(CommonData.G101Data.Rows[i]);
                                    // A per-contract lock object is created once and reused on
                                    // later calls.
                                    if (!CommonData.BG01Locks.ContainsKey(CommonData.G101Data.Rows[i]["PRODID"].ToString()))
                                    {
                                        CommonData.BG01Locks.Add(CommonData.G101Data.Rows[i]["PRODID"].ToString(), new object());
                                    }


                                    // Each kept contract starts with an empty BG00 list under its
                                    // PRODID.
                                    System.Collections.Generic.List<BG00> list = new System.Collections.Generic.List<BG00>();
                                    CommonData.BG00Data.Add(CommonData.G101Data.Rows[i]["PRODID"].ToString(), list);

                                    break;
                                }
                        }
                        // Market "02" contracts also get default BG02 and BG05 rows. Each insert
                        // runs under that table's own lock and only when no row for the contract
                        // exists yet.
                        if (CommonData.G101Data.Rows[i]["MARKETID"].ToString() == "02")
                        {
                            CommonData.Type02Contractes.ImportRow(CommonData.G101Data.Rows[i]);

                            #region "BG02,BG05初始数据插入"
                            /*BG02*/
                            string instid = CommonData.G101Data.Rows[i]["PRODID"].ToString();
                            lock (CommonData.BG02LockObj)
                            {

                                // Single quotes are doubled so a PRODID containing one cannot
                                // break the DataTable filter expression.
                                System.Data.DataRow[] drbg02 = CommonData.BG02Data.Select("instID='" + instid.Replace("'", "''") + "'");
                                if (drbg02.Length == 0)
                                {
                                    System.Data.DataRow dr = CommonData.BG02Data.NewRow();
                                    dr["instID"] = CommonData.G101Data.Rows[i]["PRODID"];
                                    dr["bidLot"] = "0";
                                    dr["askLot"] = "0";
                                    dr["midBidLot"] = "0";
                                    dr["midAskLot"] = "0";

                                    CommonData.BG02Data.Rows.Add(dr);
                                }

                            }

                            /*BG05*/
                            lock (CommonData.BG05LockObj)
                            {

                                // Same existence check as for BG02, this time against BG05Data.
                                System.Data.DataRow[] drbg05 = CommonData.BG05Data.Select("instID='" + instid.Replace("'", "''") + "'");
                                if (drbg05.Length == 0)
                                {
                                    System.Data.DataRow drbg05New = CommonData.BG05Data.NewRow();
                                    drbg05New["instID"] = CommonData.G101Data.Rows[i]["PRODID"];
                                    drbg05New["payDirection"] = "-";
                                    drbg05New["deferFeeRate"] = "0";
                                    CommonData.BG05Data.Rows.Add(drbg05New);
                                }

                            }
                            #endregion


                        }
                    }
                }
                // The G333 picker, the saved order file and the G101Data refill happen only when
                // the G333 panel object exists.
                if (CommonData.G333WinObj != null)
                {
                    // Clone copies only the schema, so datatableAll starts empty and is filled in
                    // SHOW_VALUE order by the loop below.
                    CommonData.G333WinObj.datatableAll = CommonData.G333ContractTable.Clone();

                    System.Data.DataRow[] dr = CommonData.G333ContractTable.Select("", "SHOW_VALUE asc");
                    for (int i = 0; i < dr.Length; i++)
                    {
                        CommonData.G333WinObj.datatableAll.ImportRow(dr[i]);
                    }
                    CommonData.G333WinObj.sortTable(CommonData.G333WinObj.datatableAll);

                    // The picker shows the numbered text but yields the bare PRODID as its
                    // selected value.
                    CommonData.G333WinObj.conCode.ItemsSource = CommonData.G333WinObj.datatableAll.DefaultView;
                    CommonData.G333WinObj.conCode.DisplayMemberPath = "SHOW_VALUE";
                    CommonData.G333WinObj.conCode.SelectedValuePath = "PRODID";
                    try
                    {
                        // The file is overwritten (append is false), one SHOW_VALUE per line, in
                        // datatableAll row order. A write failure is logged and the rest of
                        // Refresh still runs.
                        System.IO.StreamWriter sw = new System.IO.StreamWriter("cfg/contractOrder.ini", false);
                        int rowCount = CommonData.G333WinObj.datatableAll.Rows.Count;
                        for (int i = 0; i < rowCount; i++)
                        {
                            sw.WriteLine(CommonData.G333WinObj.datatableAll.Rows[i]["SHOW_VALUE"].ToString());
                        }
                        sw.Close();
                    }
                    catch (System.Exception ex)
                    {
                        CommonData.logInstance.Debug("报单保存合约代码新顺序失败:" + ex.Message);
                        string Str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                        CommonData.logInstance.Debug(Str);
                    }
                    // G101Data is emptied and refilled from G101Data_A starting at index 1, so the
                    // grid bound to it ends up showing only the kept contracts, without the
                    // placeholder.
                    CommonData.G101Data.Rows.Clear();
                    int rcount = CommonData.G101Data_A.Rows.Count;
                    for (int i = 1; i < rcount; i++)
                    {
                        CommonData.G101Data.ImportRow(CommonData.G101Data_A.Rows[i]);
                    }
                }
            }
            catch (System.Exception exception)
            {
                CommonData.logInstance.Debug("G101:" + exception.Message);
                string Str = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" + exception.StackTrace;
                CommonData.logInstance.Debug(Str);
            }
        }


    }
}
