/*
 * This trading page lets the user pick a contract, order type, side and quantity, checks them, and
 * sends a G301 order after a confirmation dialog. Choosing a contract or client sends G404 funds,
 * G413 client and G405 or G406 position queries, each under a flow number registered in
 * CommonData.MsgUniqueMap as "G333WinObj" so that replies reach the instance the constructor
 * publishes as CommonData.G333WinObj. The Update methods read the public G404, G405, G406 and G420
 * objects and copy their values onto labels through the dispatcher. The contract's marketId
 * decides between storage and position wording, whether open/close is offered, and which position
 * query is sent.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.AvalonDock.Layout;

namespace cylavio
{
    /// <summary>
    /// 经典版交易页面（layout=c）：G301Win 的同级页面，为所选客户报单并显示其资金与持仓
    /// </summary>
    public partial class G333Win : UserControl
    {
        /// <summary>
        /// Code of the selected contract; "" means none is chosen, which blocks position queries
        /// and orders.
        /// </summary>
        public string prodId = "";
        /// <summary>
        /// Market code of the selected contract from CommonData.Contract_Map_Market; it stays ""
        /// when the contract is not in that map.
        /// </summary>
        private string marketId = "";
        /// <summary>
        /// Always set to the same value as marketId; when it is empty, orderBtn_Click refuses to
        /// send.
        /// </summary>
        private string entrType = "";
        /// <summary>
        /// The sort window lists the SHOW_VALUE entries of this table in the order of its
        /// DefaultView.
        /// </summary>
        public DataTable datatableAll = new DataTable();
        public G404 G404Data = new G404();
        public G405 G405Data = new G405();
        public G406 G406Data = new G406();
        public G420 G420Data = new G420();
        /// <summary>
        /// Serialises showPosition so that the check against prodId and the label update happen as
        /// one step.
        /// </summary>
        private object G4056Lock = new object();

        public G333Win()
        {
            try
            {
                InitializeComponent();
                // Publishes this instance as the shared page object, so the most recently built
                // page is the one the shared code sees.
                CommonData.G333WinObj = this;
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }

        /// <summary>
        /// 会员（branchType 01）尚未选择客户
        /// </summary>
        private static bool clientMissing
        {
            // Only branch type "01" can count as missing a client; for any other branch type this
            // is always false.
            get { return CommonData.branchType == "01" && CommonData.tradeUserCode == ""; }
        }

        /// <summary>
        /// 合约列表按显示值（排序号-合约代码）排序
        /// </summary>
        public void sortTable(DataTable table)
        {
            // Only the view is sorted, so the rows in the table keep their order; the table needs
            // a SHOW_VALUE column for this to work.
            table.DefaultView.Sort = "SHOW_VALUE asc";
        }

        #region 合约及客户选择
        private void conCode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The event also fires when the selection is cleared, and then SelectedValue is
                // null.
                if (conCode.SelectedValue == null)
                {
                    return;
                }
                prodId = conCode.SelectedValue.ToString();
                // The quantity goes back to 1 whenever the contract changes.
                trade_Num.Text = "1";
                // 限价类指令填入所选合约的最新价，市价类保持“-”
                if (!marketOrder)
                {
                    string price = "";
                    // Searches BG01Data row by row for the contract; if no row matches, the price
                    // box is left empty.
                    foreach (DataRow dr in CommonData.BG01Data.Select())
                    {
                        if (dr["PROD_ID"].ToString() == prodId)
                        {
                            price = dr["NEW_PRICE"].ToString();
                            break;
                        }
                    }
                    trade_Price.Text = price;
                }
                // Both values are reset before the lookup, so a contract missing from the map
                // leaves them empty and ordering is refused.
                marketId = "";
                entrType = "";
                if (CommonData.Contract_Map_Market.ContainsKey(prodId))
                {
                    marketId = CommonData.Contract_Map_Market[prodId];
                    entrType = marketId;
                }
                // 0 市场没有开平，1 市场只能开仓
                kaiping.IsEnabled = marketId == "2";
                // For every market except "2", the open/close box is locked on its first item.
                if (marketId != "2")
                {
                    kaiping.SelectedIndex = 0;
                }
                // Market "0" uses storage wording and every other market uses position wording;
                // the values are cleared so the previous contract's figures do not show before the
                // new reply arrives.
                bool isStorage = marketId == "0";
                positionText.Content = isStorage ? "库存信息" : "持仓信息";
                longPositionText.Content = isStorage ? "库存总量" : "可用多仓";
                shortPositionText.Content = isStorage ? "可用库存" : "可用空仓";
                positionValue.Content = "";
                longPositionValue.Content = "";
                shortPositionValue.Content = "";
                // Index 0 is the down limit and index 1 the up limit; orderBtn_Click reads these
                // labels back for its price checks.
                if (CommonData.highDownLimit.ContainsKey(prodId))
                {
                    lowLimit.Content = CommonData.highDownLimit[prodId][0];
                    topLimit.Content = CommonData.highDownLimit[prodId][1];
                }
                // 报价表显示所选合约的档位
                if (CommonData.G999WinObj != null && CommonData.contractDealInfo.ContainsKey(prodId))
                {
                    CommonData.G999WinObj.G999BidAskList.ItemsSource = CommonData.contractDealInfo[prodId].DefaultView;
                }
                // Returns early when no client has been chosen.
                queryPosition();
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }

        /// <summary>
        /// 选择客户（G418）后查询客户信息、资金和持仓；选择客户的处理结束后才发送
        /// </summary>
        private void trade_Id_TextChanged(object sender, TextChangedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    if (clientMissing)
                    {
                        return;
                    }
                    // The client, funds and position queries each get their own flow number, all
                    // routed back to this page.
                    string msgG413 = "tradeUserCode=" + CommonData.tradeUserCode;
                    string uniqueId = DataParse.getUUID();
                    msgG413 = DataParse.getBusinessHead("G413", msgG413, true, uniqueId);
                    CommonData.MsgUniqueMap.Add(uniqueId, "G333WinObj");
                    CommonData.asyncs.Send(msgG413);
                    queryFunds();
                    queryPosition();
                }
                catch (Exception e1)
                {
                    string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                    CommonData.logInstance.Debug(str);
                }
            }));
        }

        private void orderTypeBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The handler can run while the XAML is still loading, before trade_Price has been
            // created.
            if (trade_Price == null)
            {
                return;
            }
            bool market = marketOrder;
            trade_Price.IsEnabled = !market;
            // "-" is what orderBtn_Click reads as a market order and sends as price 0; limit
            // orders start at "0.00", which must be changed because a zero price is rejected.
            trade_Price.Text = market ? "-" : "0.00";
        }

        /// <summary>
        /// 市价类指令（3、4、5）没有价格
        /// </summary>
        private bool marketOrder
        {
            get
            {
                string tag = orderTag();
                return tag == "3" || tag == "4" || tag == "5";
            }
        }

        private string orderTag()
        {
            ComboBoxItem item = orderTypeBox.SelectedItem as ComboBoxItem;
            // With no selection the tag is "", so the order is treated as a limit order.
            return item == null ? "" : item.Tag.ToString();
        }

        /// <summary>
        /// 打开品种排序窗口
        /// </summary>
        private void sortMenu_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The single shared sort window is reused, and its list is refilled from
                // datatableAll on every click.
                G333ContractSort sortWin = CommonData.G333ContractSortWinObj;
                sortWin.listBox.Items.Clear();
                foreach (DataRowView row in datatableAll.DefaultView)
                {
                    sortWin.listBox.Items.Add(new ListBoxItem { Content = row["SHOW_VALUE"].ToString() });
                }
                // The pane is created once and registered in LayoutAnchorableMap; later clicks
                // only show it again.
                if (CommonData.LayoutAnchorableMap.ContainsKey("G333ContractSort"))
                {
                    CommonData.LayoutAnchorableMap["G333ContractSort"].Show();
                    return;
                }
                LayoutAnchorable la = new LayoutAnchorable();
                la.Title = "品种排序";
                la.Content = sortWin;
                la.FloatingWidth = 300;
                la.FloatingHeight = 400;
                la.FloatingLeft = 300;
                la.FloatingTop = 150;
                CommonData.ldp.Children.Add(la);
                CommonData.LayoutAnchorableMap.Add("G333ContractSort", la);
                la.Float();
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        #endregion

        #region 查询
        private void queryFunds()
        {
            // There is no client check here, so the request is sent with whatever tradeUserCode is
            // current, even an empty one.
            string tradeUserCode = "tradeUserCode=" + CommonData.tradeUserCode;
            string flowNo = DataParse.getUUID();
            tradeUserCode = DataParse.getBusinessHead("G404", tradeUserCode, true, flowNo);
            CommonData.MsgUniqueMap.Add(flowNo, "G333WinObj");    //查询资金账户
            CommonData.asyncs.Send(tradeUserCode);
        }

        private void queryPosition()
        {
            if (prodId == "" || clientMissing)
            {
                return;
            }
            // 0 市场查询库存（G406），其他市场查询持仓（G405）
            string flowNo = DataParse.getUUID();
            string tradeCode = marketId == "0" ? "G406" : "G405";
            string msg = "prodId=" + prodId + ",tradeUserCode=" + CommonData.tradeUserCode;
            msg = DataParse.getBusinessHead(tradeCode, msg, true, flowNo);
            CommonData.MsgUniqueMap.Add(flowNo, "G333WinObj");    //分品种查询持仓
            CommonData.asyncs.Send(msg);
        }

        private void query_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                queryFunds();
                queryPosition();
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        #endregion

        #region 下单
        private void orderBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The checks run in order, and the first one that fails shows its message and
                // returns without sending anything.
                if (prodId == "")
                {
                    MessageBox.Show("请选择合约代码", "提示");
                    return;
                }
                if (entrType == "")
                {
                    MessageBox.Show("请选择委托类型", "提示");
                    return;
                }
                ComboBoxItem side = buysel.SelectedItem as ComboBoxItem;
                if (side == null)
                {
                    MessageBox.Show("请选择买卖方向", "提示");
                    return;
                }
                if (clientMissing)
                {
                    MessageBox.Show("请选择客户", "提示");
                    return;
                }
                // Text that is not a whole number makes Convert throw, and the catch then shows
                // "下单失败".
                int tradeAmt = Convert.ToInt32(trade_Num.Text);
                if (tradeAmt <= 0)
                {
                    MessageBox.Show("委托手数不能为0", "提示");
                    return;
                }
                string price = "0";
                if (trade_Price.Text != "-")
                {
                    double entrust = Convert.ToDouble(trade_Price.Text);
                    if (entrust == 0)
                    {
                        MessageBox.Show("委托价格不能为0", "提示");
                        return;
                    }
                    // An empty limit label counts as 0, and a 0 limit skips that check. For
                    // example, with an up limit of 5.00 a price of 5.10 is rejected, while with an
                    // empty up limit any price passes.
                    double low = Convert.ToDouble(lowLimit.Content == null || lowLimit.Content.ToString() == "" ? "0" : lowLimit.Content);
                    double top = Convert.ToDouble(topLimit.Content == null || topLimit.Content.ToString() == "" ? "0" : topLimit.Content);
                    if (entrust > top && top != 0)
                    {
                        MessageBox.Show("委托价格高于涨停价格", "提示");
                        return;
                    }
                    if (entrust < low && low != 0)
                    {
                        MessageBox.Show("委托价格低于跌停价格", "提示");
                        return;
                    }
                    price = trade_Price.Text;
                }
                // conditionType is always sent as 0.
                string body = "orderType=" + orderTag() + ",entrType=" + entrType + ",prodId=" + prodId + ",";
                body += "tradeOrt=" + side.Tag + ",";
                // tradeFlg is left out only for market "0"; market "1" still sends the locked
                // first item of the open/close box.
                if (marketId != "0")
                {
                    body += "tradeFlg=" + ((ComboBoxItem)kaiping.SelectedItem).Tag + ",";
                }
                body += "tradeAmt=" + tradeAmt + ",conditionType=0,";
                body += "tradeUserCode=" + CommonData.tradeUserCode + ",entrUserCode=" + CommonData.entrUserCode + ",";
                body += "tradePrice=" + price;
                // The full message is built before the dialog, but it is sent only if the user
                // presses OK.
                body = DataParse.getBusinessHead("G301", body, true, "");

                string alert = "合约代码：" + prodId + "\n手      数：" + tradeAmt + "\n价      格：" + price + "\n";
                alert += "开平标志：" + (marketId != "0" ? ((ComboBoxItem)kaiping.SelectedItem).Content : "--") + "\n";
                alert += "买卖方向：" + side.Content + "\n报单指令：" + ((ComboBoxItem)orderTypeBox.SelectedItem).Content + "\n";
                alert += "客户名称：" + custname_.Content + "\n\t\t确定下单？";
                if (MessageBox.Show(alert, "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
                {
                    CommonData.asyncs.Send(body);
                }
            }
            catch (Exception e1)
            {
                // Any exception, including failed number parsing, ends in this generic message.
                MessageBox.Show("下单失败", "提示");
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        #endregion

        #region 刷新
        public void RefreshBG(string errorInfoCode, string detailErrorInfo)
        {
            try
            {
                // Both "00000000" and "" count as success, and on failure the detail text from the
                // reply is shown as it is.
                if (errorInfoCode != "00000000" && errorInfoCode != "")
                {
                    MessageBox.Show(detailErrorInfo, "提示");
                }
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }

        public void Refresh(string errorInfoCode, string type)
        {
            try
            {
                if (errorInfoCode != "00000000")
                {
                    string detail = "";
                    // An unknown code leaves the reason empty, so only the prefix is shown.
                    if (CommonData.errorInfoDic.ContainsKey(errorInfoCode))
                    {
                        detail = CommonData.errorInfoDic[errorInfoCode];
                    }
                    MessageBox.Show("下单数据发送失败: " + detail, "提示");
                }
                else
                {
                    MessageBox.Show("下单数据发送成功", "提示");
                    // After a successful order, funds and position are queried again so the page
                    // shows the updated balances.
                    if (!clientMissing)
                    {
                        queryFunds();
                        queryPosition();
                    }
                }
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        #endregion

        #region Update
        public void UpdateFunInfo()
        {
            try
            {
                // Invoke blocks the calling thread until the UI thread has set the labels.
                Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    custname_.Content = G404Data.custname;
                    balAval_.Content = G404Data.balAval;
                    balDraw_.Content = G404Data.balDraw;
                    formFroz_.Content = G404Data.formFroz;
                }));
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }

        public void UpdatePositionInfo()
        {
            try
            {
                // The long and short amounts go into the same labels that the contract change
                // relabelled for positions.
                showPosition(G405Data.PRODID, G405Data.LONGAMT, G405Data.SHORTAMT);
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }

        public void UpdateStorageInfo()
        {
            try
            {
                // Current and usable storage reuse the position labels, which read "库存总量" and
                // "可用库存" for market "0".
                showPosition(G406Data.PRODID, G406Data.CURRSTOR, G406Data.USESTOR);
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }

        /// <summary>
        /// 只显示当前所选合约的持仓或库存，迟到的其他合约回报丢弃
        /// </summary>
        private void showPosition(string replyProdId, string first, string second)
        {
            lock (G4056Lock)
            {
                // For example, if the user switches from contract A to contract B before A's reply
                // arrives, A's figures are dropped.
                if (replyProdId == prodId)
                {
                    // The lock is held until the UI thread has applied the values, because Invoke
                    // waits for it.
                    Application.Current.Dispatcher.Invoke((Action)(() =>
                    {
                        positionValue.Content = replyProdId;
                        longPositionValue.Content = first;
                        shortPositionValue.Content = second;
                    }));
                }
            }
        }

        public void UpdateEntrNum()
        {
            try
            {
                Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    entrNum_.Content = G420Data.entrNum;
                }));
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        #endregion
    }
}
