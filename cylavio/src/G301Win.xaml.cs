/*
 * Code-behind for an order-entry panel: the user picks a contract, an order instruction, a
 * buy/sell direction, an open/close flag, a quantity and a price. On OK in a confirmation dialog,
 * the panel checks these and sends one comma-separated key=value message through
 * CommonData.asyncs. Selecting a contract loads its latest price, its price limits, its market
 * type and its quote table. It also sends a funds query (G404) and a position (G405) or storage
 * (G406) query, each under a fresh flow number recorded in CommonData.MsgUniqueMap. The public
 * Update methods read G404Data, G405Data and G406Data and marshal onto the UI dispatcher, so they
 * can be called from any thread. Key, text and focus handlers keep the quantity an integer and the
 * price a number with at most two decimals, and handUpdate estimates how many lots the available
 * funds cover.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Data;

namespace cylavio
{
    public partial class G301Win : UserControl
    {
        //Price拷贝
        private string curPrice = "0.00";
        /// <summary>
        /// Tag of the chosen instruction button, sent as orderType. Empty means none is chosen, and
        /// sending then stops with a prompt. Contract selection skips loading the latest price when
        /// this is "3", "4" or "5".
        /// </summary>
        private string orderType = "";
        /// <summary>
        /// Caption of the chosen instruction button, shown only in the confirmation dialog.
        /// </summary>
        private string orderTypeInfo;
        /// <summary>
        /// Holds the same Tag as orderType, but the version "2.5" check does not clear it. The
        /// price step buttons read this one, so they still see the last clicked button.
        /// </summary>
        private string orderTypeTag;
        /// <summary>
        /// Set on contract selection from the same map entry as marketId, or "" when the contract
        /// is unmapped. Sending requires it to be non-empty.
        /// </summary>
        private string entrType = "";
        /// <summary>
        /// PRODID of the selected contract row. An empty value means no contract is chosen, and
        /// most buttons stop with a prompt.
        /// </summary>
        private string prodId = "";
        /// <summary>
        /// Market type of the selected contract. "0" means storage (G406 query, no open/close
        /// flag), "1" means open only, and "2" means the open/close button toggles. It stays null
        /// until a mapped contract is chosen; null counts as "not 0", so G405 is queried and
        /// tradeFlg is sent.
        /// </summary>
        private string marketId;
        /// <summary>
        /// Public copy of prodId. The Update methods compare reply data against it, and the queries
        /// use it as the prodId value.
        /// </summary>
        public string selectedProid = "";
        /// <summary>
        /// Funds data that UpdateFunInfo reads.
        /// </summary>
        public G404 G404Data = new G404();
        /// <summary>
        /// Position data that UpdatePositionInfo reads while holding G4056Lock.
        /// </summary>
        public G405 G405Data = new G405();
        /// <summary>
        /// Storage data that UpdateStorageInfo reads while holding G4056Lock.
        /// </summary>
        public G406 G406Data = new G406();
        /// <summary>
        /// Lock object taken by UpdatePositionInfo and UpdateStorageInfo around their reads of
        /// G405Data and G406Data.
        /// </summary>
        private object G4056Lock = new object();

        /// <summary>
        /// 交易页面构造函数
        /// </summary>
        public G301Win()
        {
            // Any failure during setup is only logged, so the control can end up partly
            // initialised without notice.
            try
            {
                InitializeComponent();
                // Registers this instance globally. GridView_ScrollChanged moves the separator
                // line through this reference rather than through this.
                CommonData.G301WinObj = this;
                cltmod_conlst.ItemsSource = CommonData.G301ContractInfoList.DefaultView;
                // The quote grid shows a default table until a contract is selected, when it is
                // rebound to that contract's table.
                G301BidAskList.ItemsSource = CommonData.defaultCD.DefaultView;

                // Collects the six instruction buttons so button_Click_2 can colour the clicked
                // one red and the rest white.
                LB.Add(fstp_xjobtn);
                LB.Add(fstp_sjobtn);
                LB.Add(fstp_xjabtn);
                LB.Add(fstp_sjabtn);
                LB.Add(fstp_ptxbtn);
                LB.Add(fstp_szxbtn);
                Thickness t;
                // CommonData.thickness picks the starting top offset of the separator line, from
                // "1" to "10" at about 27 to 30 pixels per step. For example, "3" gives 108. Any
                // other value, including null, puts the line at the top.
                switch (CommonData.thickness)
                {
                    case "1":
                        t = new Thickness(0, 50, 0, 0);
                        break;
                    case "2":
                        t = new Thickness(0, 80, 0, 0);
                        break;
                    case "3":
                        t = new Thickness(0, 108, 0, 0);
                        break;
                    case "4":
                        t = new Thickness(0, 136, 0, 0);
                        break;
                    case "5":
                        t = new Thickness(0, 164, 0, 0);
                        break;
                    case "6":
                        t = new Thickness(0, 191, 0, 0);
                        break;
                    case "7":
                        t = new Thickness(0, 219, 0, 0);
                        break;
                    case "8":
                        t = new Thickness(0, 247, 0, 0);
                        break;
                    case "9":
                        t = new Thickness(0, 274, 0, 0);
                        break;
                    case "10":
                        t = new Thickness(0, 302, 0, 0);
                        break;
                    default:
                        t = new Thickness(0, 0, 0, 0);
                        break;
                }
                // The scroll handler later shifts this margin relative to its current value, so
                // this is the baseline it starts from.
                line.Margin = t;
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        /// <summary>
        /// 页面大小改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                // Sizes the scroll viewer to the control's Width and Height properties on every
                // size change.
                sv1.Width = this.Width;
                sv1.Height = this.Height;
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }

        #region 委托类型
        /// <summary>
        /// Filled in the constructor. Its order does not matter, because button_Click_2 only
        /// compares references.
        /// </summary>
        List<Button> LB = new List<Button>();
        /// <summary>
        /// 委托类型选择按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_Click_2(object sender, RoutedEventArgs e)
        {
            try
            {
                //Price拷贝
                if (fstp_rds_aplpri.Text != null && fstp_rds_aplpri.Text != "-")
                {
                    // Saves the typed price before a market-style button replaces it with "-", so
                    // a later limit-style click can restore it. When the box already shows "-",
                    // curPrice keeps its earlier value, which starts as "0.00".
                    this.curPrice = fstp_rds_aplpri.Text.ToString();
                }
                Button b = (Button)sender;
                // Exactly one button in LB, the clicked one, ends up red.
                foreach (Button b2 in LB)
                {
                    if (b2 != b)
                    {
                        b2.Foreground = Brushes.White;
                    }
                    else
                    {
                        b2.Foreground = Brushes.Red;
                    }
                }
                b.Focus();
                // The button's Tag is the value sent as orderType, so the XAML Tags define the
                // wire codes.
                this.orderType = b.Tag.ToString();
                this.orderTypeInfo = b.Content.ToString();
                this.orderTypeTag = b.Tag.ToString();
                // Under version 2.5 only instruction "0" is accepted. Any other click shows a
                // notice and clears orderType, so sending is refused until "0" is picked, even
                // though the button stays highlighted and orderTypeTag keeps the Tag.
                if (CommonData.version == "2.5")
                {
                    if (this.orderType != "0")
                    {
                        MessageBox.Show("2.5代不支持非普通限价指令", "提示");
                        this.orderType = "";
                    }
                }
                // These three buttons lock the price box at "-". Sending then skips the
                // price-limit checks and sends tradePrice=0, and the price step buttons do
                // nothing.
                if (b.Name == "fstp_sjobtn" || b.Name == "fstp_sjabtn" || b.Name == "fstp_szxbtn")
                {
                    fstp_rds_aplpri.Text = "-";
                    fstp_rds_aplpri.IsEnabled = false;
                }
                else
                {
                    // Every other instruction button re-enables the box with the saved curPrice.
                    fstp_rds_aplpri.Text = this.curPrice;
                    fstp_rds_aplpri.IsEnabled = true;
                }
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        #endregion
        #region 手数部分

        /// <summary>
        /// 手数减1按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fstp_sub1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Without a selected contract, the quantity cannot be stepped.
                if (prodId == "")
                {
                    MessageBox.Show("请选择合约代码", "提示");
                    return;
                }
                // Decrements and floors at 1. For example, "5" becomes "4", and both "1" and "0"
                // become "1". Non-numeric text throws, is logged, and leaves the box unchanged.
                Double decTemp = float.Parse(this.fstp_rds_aplnum.Text) - 1;
                if (decTemp <= 1)
                {
                    this.fstp_rds_aplnum.Text = "1";
                }
                else
                {
                    this.fstp_rds_aplnum.Text = decTemp.ToString();
                }
                // Focus moves to the quantity box and back to the clicked button after the new
                // value is written.
                fstp_rds_aplnum.Focus();
                ((Button)sender).Focus();
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        /// <summary>
        /// 手数加1按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fstp_add1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (prodId == "")
                {
                    MessageBox.Show("请选择合约代码", "提示");
                    return;
                }
                string originalTradeAmount = this.fstp_rds_aplnum.Text;
                // Parses as int with no upper cap. At int.MaxValue the addition overflows without
                // an exception (the default unchecked context), so the text becomes a negative
                // number.
                string tradeAmount = ((int.Parse(originalTradeAmount)) + 1).ToString();
                this.fstp_rds_aplnum.Text = tradeAmount;
                fstp_rds_aplnum.Focus();
                ((Button)sender).Focus();
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }

        /// <summary>
        /// 价格减1按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fstp_sub2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // "-" means a market-style instruction is active, and there is no price to step.
                if (fstp_rds_aplpri.Text == "-")
                {
                    return;
                }
                // Tag "3" also blocks stepping, matching the price-load skip in contract
                // selection.
                if (this.orderTypeTag == "3")//最优
                {
                    return;
                }
                if (prodId == "")
                {
                    MessageBox.Show("请选择合约代码", "提示");
                    return;
                }
                double lowLimitwn;
                // An unreadable lower limit counts as 0, so the floor is effectively zero.
                try
                {
                    lowLimitwn = Convert.ToDouble(lowLimit.Text);
                }
                catch (Exception)
                {
                    lowLimitwn = 0.0;
                }
                //新价=现价-1
                Double pri = float.Parse(fstp_rds_aplpri.Text) - 1;
                if (pri < lowLimitwn)
                {
                    fstp_rds_aplpri.Text = lowLimitwn.ToString("F2");
                }
                else
                {
                    fstp_rds_aplpri.Text = pri.ToString("F2");
                }
                // Same focus hop as the quantity buttons.
                fstp_rds_aplpri.Focus();
                ((Button)sender).Focus();
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        /// <summary>
        /// 价格加1按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fstp_add2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same Tag "3" block as the decrement button.
                if (this.orderTypeTag == "3")
                {
                    return;
                }
                if (prodId == "")
                {
                    MessageBox.Show("请选择合约代码", "提示");
                    return;
                }
                double topLimitwn;
                try
                {
                    // An unreadable upper limit counts as 0, and the check below treats 0 as "no
                    // cap".
                    topLimitwn = Convert.ToDouble(topLimit.Text);
                }
                catch (Exception)
                {
                    topLimitwn = 0.0;
                }
                // This "-" check runs after the limit parse, but the outcome is the same as
                // checking first: nothing changes.
                if (fstp_rds_aplpri.Text == "-")
                {
                    return;
                }
                //新价=现价+1
                Double pri = float.Parse(fstp_rds_aplpri.Text) + 1;
                // For example, 99.50 with a cap of 100.00 gives 100.50, which is clamped to
                // "100.00". With no cap, the result is simply the price plus one.
                if (topLimitwn != 0 && pri > topLimitwn)
                {
                    fstp_rds_aplpri.Text = topLimitwn.ToString("F2");
                }
                else
                {
                    fstp_rds_aplpri.Text = pri.ToString("F2");
                }
                fstp_rds_aplpri.Focus();
                ((Button)sender).Focus();
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        /// <summary>
        /// 买卖方向按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fstp_buybtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Flips the caption between sell (卖出) and buy (买入). Sending reads the caption to
                // decide tradeOrt, so the caption is the only record of the direction.
                fstp_buybtn.Content = fstp_buybtn.Content == (object)"卖出" ? "买入" : "卖出";
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }

        /// <summary>
        /// 开平按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fstp_kaibtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Market "1" is open-only, so clicks are ignored. Market "0" or null falls through
                // both checks and changes nothing.
                if (marketId == "1")
                {
                    return;
                }
                if (marketId == "2")
                {
                    // For market "2" the caption flips between close (平仓) and open (开仓), and
                    // sending maps close to tradeFlg=1.
                    fstp_kaibtn.Content = fstp_kaibtn.Content == (object)"平仓" ? "开仓" : "平仓";
                }
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        #endregion
        #region 下单
        /// <summary>
        /// 报价下单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fstp_dwnbtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                #region 业务头
                // The message is built from pieces and concatenated in a fixed order: orderType,
                // then entrType and prodId, then direction, open/close flag and quantity, then
                // conditionType, tradeUserCode, entrUserCode, and tradePrice last with no trailing
                // comma. An example result is
                // orderType=0,entrType=2,prodId=P,tradeOrt=b,tradeFlg=0,tradeAmt=1,conditionType=0,tradeUserCode=U,entrUserCode=E,tradePrice=10.50.
                string businessHead1 = "";
                string businessHead2 = "";
                string businessHead3 = "";
                string businessHead4 = "";
                string bisinessBody1 = "";
                string bisinessBody2 = "";
                string businessBody3 = "";
                //委托价格
                if (fstp_rds_aplnum.Text == null)
                {
                    MessageBox.Show("委托手数不能为空", "提示");
                    return;
                }
                if (fstp_rds_aplpri.Text == null)
                {
                    MessageBox.Show("委托价格不能为空", "提示");
                    return;
                }
                // Both limit boxes must parse. When they are empty, for example before any
                // contract with limits was selected, Convert throws and the user sees the generic
                // failure dialog instead of the contract prompt.
                double lowLimitwn = Convert.ToDouble(lowLimit.Text);
                double topLimitwn = Convert.ToDouble(topLimit.Text);
                if (fstp_rds_aplpri.Text != "-")
                {
                    Double entrust = Convert.ToDouble(fstp_rds_aplpri.Text);
                    // A limit of 0 disables that side of the check. For example, with a cap of
                    // 100.00, a price of 100.01 is refused; with a cap of 0, any non-zero price
                    // passes.
                    if (entrust == 0)
                    {
                        MessageBox.Show("委托价格不能为0", "提示");
                        return;
                    }
                    if (entrust > topLimitwn && topLimitwn != 0)
                    {
                        MessageBox.Show("委托价格高于涨停价格", "提示");
                        return;
                    }
                    if (entrust < lowLimitwn && lowLimitwn != 0)
                    {
                        MessageBox.Show("委托价格低于跌停价格", "提示");
                        return;
                    }
                }
                //委托手数
                int tradeAmt = Convert.ToInt32(fstp_rds_aplnum.Text);
                if (tradeAmt == 0)
                {
                    MessageBox.Show("委托手数不能为0", "提示");
                    return;
                }
                //报单指令
                if (orderType == "")
                {
                    MessageBox.Show("请选择报单指令", "提示");
                    return;
                }
                // Each piece ends with a comma, so the pieces can be joined without separators.
                businessHead1 = "orderType=" + orderType + ",";
                //委托类型
                if (entrType == "")
                {
                    MessageBox.Show("请选择委托类型", "提示");
                    return;
                }
                businessHead2 = "entrType=" + entrType + ",";
                //合约代码
                if (prodId == "")
                {
                    MessageBox.Show("请选择合约代码", "提示");
                    return;
                }
                businessHead2 = businessHead2 + "prodId=" + prodId + ",";
                if (this.custname_.Text == "")
                {
                    MessageBox.Show("请选择客户", "提示");
                    return;
                }
                //买卖方向
                if (fstp_buybtn.Content.ToString() == "买入")
                {
                    businessHead3 = "tradeOrt=b,";
                }
                else
                {
                    businessHead3 = "tradeOrt=s,";
                }
                //开平标志
                if (marketId != "0")
                {
                    if (fstp_kaibtn.Content.ToString() == "平仓")
                    {
                        businessHead3 = businessHead3 + "tradeFlg=1,";
                    }
                    else
                    {
                        businessHead3 = businessHead3 + "tradeFlg=0,";
                    }
                }
                //委托数量
                businessHead3 = businessHead3 + "tradeAmt=" + this.fstp_rds_aplnum.Text + ",";
                //成交价格
                if (fstp_rds_aplpri.Text != "-")
                {
                    // A market-style instruction ("-") is sent as tradePrice=0.
                    businessHead4 = businessHead4 + "tradePrice=" + fstp_rds_aplpri.Text;
                }
                else
                {
                    businessHead4 += "tradePrice=0";
                }
                bisinessBody1 = "conditionType=0,";
                bisinessBody2 = "";
                // A branch of type "01" must have a customer selected before the order can be
                // built.
                if (CommonData.branchType == "01" && CommonData.tradeUserCode == "")
                {
                    MessageBox.Show("请选择客户", "提示");
                    return;
                }
                bisinessBody2 = "tradeUserCode=" + CommonData.tradeUserCode + ",";
                businessBody3 = "entrUserCode=" + CommonData.entrUserCode + ",";
                string businessBodylist = businessHead1 + businessHead2 + businessHead3 + bisinessBody1 + bisinessBody2 + businessBody3 + businessHead4;
                #endregion
                // Wraps the body under code G301. Unlike the funds and position queries, it passes
                // an empty flow number and adds nothing to MsgUniqueMap.
                businessBodylist = DataParse.getBusinessHead("G301", businessBodylist, true, "");
                #region 提示框
                // The confirmation repeats the fields being sent, including price 0 for "-" and
                // "--" for the open/close flag on storage contracts.
                string alert = "";
                alert = alert + "合约代码：" + prodId + "\n";
                alert = alert + "手      数：" + fstp_rds_aplnum.Text + "\n";
                alert = alert + "价      格：" + (fstp_rds_aplpri.Text != "-" ? fstp_rds_aplpri.Text : "0") + "\n";
                if (marketId != "0")
                {
                    alert = alert + "开平标志：" + fstp_kaibtn.Content.ToString() + "\n";
                }
                else
                {
                    alert += "开平标志：--\n";
                }
                alert = alert + "买卖方向：" + fstp_buybtn.Content.ToString() + "\n";
                alert = alert + "报单指令：" + orderTypeInfo + "\n";
                alert = alert + "客户名称：" + custname_.Text.ToString() + "\n";
                alert += "\t\t确定下单？";
                MessageBoxResult messageBoxResult = MessageBox.Show(alert, "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question);
                #endregion
                // Only OK sends. Cancel discards the built message with no other effect.
                if (messageBoxResult == MessageBoxResult.OK)
                {
                    CommonData.asyncs.Send(businessBodylist);
                }
            }
            catch (Exception e1)
            {
                // Any exception while building or sending, including parse failures above, is
                // reported as a failed order and logged.
                MessageBox.Show("下单失败", "提示");
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        #endregion
        #region 左侧行情列表事件
        /// <summary>
        /// 合约行发生改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cltmod_conlst_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The selection is null when the list is cleared or rebound; nothing is reset in
                // that case.
                if (this.cltmod_conlst.SelectedItem == null)
                {
                    return;
                }
                this.prodId = ((DataRowView)this.cltmod_conlst.SelectedItem)["PRODID"].ToString();
                selectedProid = prodId;
                // Each new contract starts at quantity 1.
                this.fstp_rds_aplnum.Text = "1";
                string price = "";
                // For every instruction except "3", "4" and "5", the latest price is copied from
                // the other quote list. That list's matching row is also selected, which keeps the
                // two lists in step.
                if (this.orderType != "3" && this.orderType != "4" && this.orderType != "5")
                {
                    foreach (DataRowView dr in CommonData.BG01WinObj.mifp_miflst.Items)
                    {
                        if (dr["PROD_ID"].ToString() == prodId)
                        {
                            CommonData.BG01WinObj.mifp_miflst.SelectedItem = dr;
                            if (dr["NEW_PRICE"] != null)
                            {
                                // A DBNull cell is not null, so it yields "" rather than being
                                // skipped.
                                price = dr["NEW_PRICE"].ToString();
                            }
                            break;
                        }
                    }
                    // When no row matches, price stays "" and the price box's TextChanged handler
                    // turns it into "0.00" while the box is unfocused.
                    fstp_rds_aplpri.Text = price;
                }


                #region 查询企业信息及交易限制
                // Only mapped contracts update marketId and the open/close button. An unmapped
                // contract keeps the previous contract's marketId.
                if (CommonData.Contract_Map_Market.ContainsKey(prodId))
                {
                    marketId = CommonData.Contract_Map_Market[prodId];
                    // First pass: storage clears and disables the button, open-only shows "open"
                    // disabled, and any other value enables toggling.
                    if (marketId == "0")
                    {
                        fstp_kaibtn.Content = "";
                        fstp_kaibtn.IsEnabled = false;
                        fstp_kaibtn.Style = (Style)this.FindResource("styleKaipingButtonDisable");
                    }
                    else if (marketId == "1")
                    {
                        fstp_kaibtn.Content = "开仓";
                        fstp_kaibtn.Style = (Style)this.FindResource("styleKaipingButtonDisable");
                        fstp_kaibtn.IsEnabled = false;
                    }
                    else
                    {
                        fstp_kaibtn.Content = "开仓";
                        fstp_kaibtn.Style = (Style)this.FindResource("styleKaipingButton");
                        fstp_kaibtn.IsEnabled = true;
                    }

                    //当前分公司号如果为营业部代码，则不查询
                    if (CommonData.branchType == "01" && CommonData.tradeUserCode == "") { }
                    else
                    {
                        string tradeUserCode = "tradeUserCode=" + CommonData.tradeUserCode;
                        // Each query gets a new flow number, registered in MsgUniqueMap under
                        // "G301WinObj" before the send.
                        string tradeUserCodeFlowNo = DataParse.getUUID();
                        tradeUserCode = DataParse.getBusinessHead("G404", tradeUserCode, true, tradeUserCodeFlowNo);
                        CommonData.MsgUniqueMap.Add(tradeUserCodeFlowNo, "G301WinObj");    //分品种查询资金账户
                        CommonData.asyncs.Send(tradeUserCode);

                        string positionFlowNotUUID = DataParse.getUUID();
                        // Storage contracts are queried with G406 and all others with G405. The
                        // reply data feeds UpdateStorageInfo or UpdatePositionInfo.
                        string tradeCode = marketId == "0" ? "G406" : "G405";
                        string tradeUserCodeMsg = "prodId=" + selectedProid + ",tradeUserCode=" + CommonData.tradeUserCode;
                        tradeUserCodeMsg = DataParse.getBusinessHead(tradeCode, tradeUserCodeMsg, true, positionFlowNotUUID);
                        CommonData.MsgUniqueMap.Add(positionFlowNotUUID, "G301WinObj");    //分品种查询持仓
                        CommonData.asyncs.Send(tradeUserCodeMsg);
                    }

                    // Second pass, which overrides the first: "0" ends disabled with black text;
                    // "1" ends enabled with the caption "open" and white text; "2" ends enabled
                    // with white text. The click handler still ignores clicks for "1".
                    if (marketId == "0")
                    {
                        fstp_kaibtn.IsEnabled = false;
                        fstp_kaibtn.Foreground = Brushes.Black;
                    }
                    else if (marketId == "1")
                    {
                        fstp_kaibtn.IsEnabled = true;
                        fstp_kaibtn.Content = "开仓";
                        fstp_kaibtn.Foreground = Brushes.White;
                    }
                    else if (marketId == "2")
                    {
                        fstp_kaibtn.IsEnabled = true;
                        fstp_kaibtn.Foreground = Brushes.White;
                    }
                }

                #endregion

                #region 设置波动范围
                //波动范围 begin
                if (CommonData.highDownLimit.ContainsKey(prodId)) //判断highDownLimit中是否对应此合约
                {
                    // The handler already runs on the UI thread, so this synchronous Invoke
                    // executes inline. Without a limit entry, the limit boxes keep the previous
                    // contract's values, which the price step buttons and sending then use.
                    Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    // Index 0 is the lower limit and index 1 the upper limit. Setting the boxes
                    // triggers their TextChanged handlers, which reformat them to two decimals.
                    string downLimit = CommonData.highDownLimit[prodId][0];
                    string highLimit = CommonData.highDownLimit[prodId][1];
                    string prvsClr = ((Convert.ToDouble(highLimit) + Convert.ToDouble(downLimit)) / 2).ToString("F2");

                    //下载表格前，设置涨跌停价格
                    lowLimit.Text = downLimit;
                    topLimit.Text = highLimit;
                }));
                }
                //波动范围 end
                #endregion

                #region 设置entrType

                //entrType赋值
                if (CommonData.Contract_Map_Market.ContainsKey(prodId))
                {
                    // entrType takes the same map value as marketId, or "" for an unmapped
                    // contract, which blocks sending.
                    entrType = CommonData.Contract_Map_Market[prodId];
                }
                else
                {
                    entrType = "";
                }

                #endregion

                #region 显示合约对应4个档位
                // Throws when contractDealInfo has no entry for the contract. The exception is
                // logged, and the panel labels below are then not updated.
                G301BidAskList.ItemsSource = CommonData.contractDealInfo[prodId].DefaultView;  // 4个报价表
                #endregion

                #region 修改操作面板中的显示
                // Switches the three labels between storage wording (total and available stock)
                // for market "0" and position wording (available long and short) for other
                // markets.
                Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    //库存信息
                    if (CommonData.Contract_Map_Market.ContainsKey(selectedProid))
                    {
                        string mI = CommonData.Contract_Map_Market[selectedProid];
                        if (mI == "0")
                        {
                            positionText.Text = "库存信息";
                            longPositionText.Text = "库存总量";
                            shortPositionText.Text = "可用库存";
                        }
                        else
                        {
                            positionText.Text = "持仓信息";
                            longPositionText.Text = "可用多仓";
                            shortPositionText.Text = "可用空仓";
                        }
                    }
                }));

                #endregion

            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        /// <summary>
        /// Keeps the separator line aligned while the grid scrolls. It shifts the line by the
        /// scrolled rows times a row height chosen by font size: 29 for "s", 33 for "m", 37 for
        /// "l". For example, scrolling down two rows with "m" lowers the top margin by 66. An
        /// unknown font size sets it to 0.
        /// </summary>
        private void GridView_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            try
            {
                double a = 0;
                if (CommonData.fontsize == "s")
                {
                    a = line.Margin.Top - (e.VerticalChange) * 29;
                }
                else if (CommonData.fontsize == "m")
                {
                    a = line.Margin.Top - (e.VerticalChange) * 33;
                }
                else if (CommonData.fontsize == "l")
                {
                    a = line.Margin.Top - (e.VerticalChange) * 37;
                }
                CommonData.G301WinObj.line.Margin = new Thickness(0, a, 0, 0);
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        #endregion

        #region 刷新
        /// <summary>
        /// Shows the detail text only for a non-empty code other than "00000000". The code is shown
        /// without being looked up.
        /// </summary>
        public void RefreshBG(string errorInfoCode, string detailErrorInfo)
        {
            try
            {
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

        /// <summary>
        /// 刷新数据
        /// </summary>
        /// <param name="errorInfoCode"></param>
        public void Refresh(string errorInfoCode, string type)
        {
            try
            {
                string showdetial4 = "";
                // A failed send looks the code up in errorInfoDic. An unknown code shows the
                // failure prefix with an empty detail.
                if (errorInfoCode != "00000000")
                {
                    if (CommonData.errorInfoDic.ContainsKey(errorInfoCode))
                    {
                        showdetial4 = CommonData.errorInfoDic[errorInfoCode];
                    }
                    MessageBox.Show("下单数据发送失败: " + showdetial4, "提示");
                }
                else
                {
                    MessageBox.Show("下单数据发送成功", "提示");

                    //刷新数据
                    //当前分公司号如果为营业部代码，则不查询
                    if (CommonData.branchType == "01" && CommonData.tradeUserCode == "") { }
                    else
                    {
                        string tradeUserCode = "tradeUserCode=" + CommonData.tradeUserCode;
                        string tradeUserCodeFlowNo = DataParse.getUUID();
                        tradeUserCode = DataParse.getBusinessHead("G404", tradeUserCode, true, tradeUserCodeFlowNo);
                        CommonData.MsgUniqueMap.Add(tradeUserCodeFlowNo, "G301WinObj");    //分品种查询资金账户
                        CommonData.asyncs.Send(tradeUserCode);

                        string positionFlowNotUUID = DataParse.getUUID();
                        string tradeCode = marketId == "0" ? "G406" : "G405";
                        string tradeUserCodeMsg = "prodId=" + selectedProid + ",tradeUserCode=" + CommonData.tradeUserCode;
                        tradeUserCodeMsg = DataParse.getBusinessHead(tradeCode, tradeUserCodeMsg, true, positionFlowNotUUID);
                        CommonData.MsgUniqueMap.Add(positionFlowNotUUID, "G301WinObj");    //分品种查询持仓
                        CommonData.asyncs.Send(tradeUserCodeMsg);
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
        /// <summary>
        /// Shows position figures only when the reply's PRODID matches the contract now selected,
        /// so a late reply for an earlier contract is dropped. Invoke is synchronous, so the lock
        /// is held until the UI thread has written the values.
        /// </summary>
        public void UpdatePositionInfo()
        {
            //修改持仓信息
            try
            {
                lock (this.G4056Lock)
                {
                    if (this.G405Data.PRODID == selectedProid)
                    {
                        Application.Current.Dispatcher.Invoke((Action)(() =>
                        {
                            positionValue.Text = G405Data.PRODID;
                            longPositionValue.Text = G405Data.LONGAMT;
                            shortPositionValue.Text = G405Data.SHORTAMT;
                        }));
                    }
                }
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }

        /// <summary>
        /// Copies CommonData.curCusStr into the customer box on the UI thread; exceptions are
        /// caught and logged inside the dispatched action.
        /// </summary>
        public void UpdateCus()
        {
            //修改客户名称
            Application.Current.Dispatcher.Invoke((Action)(() =>
            {
                try
                {
                    custname_.Text = CommonData.curCusStr;
                }
                catch (Exception e1)
                {
                    string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                    CommonData.logInstance.Debug(str);
                }
            }));
        }

        /// <summary>
        /// Same contract match and lock as UpdatePositionInfo. Total stock (CURRSTOR) goes in the
        /// long field and usable stock (USESTOR) in the short field, under the storage labels set
        /// on selection.
        /// </summary>
        public void UpdateStorageInfo()
        {
            //修改库存信息
            try
            {
                lock (this.G4056Lock)
                {
                    if (this.G406Data.PRODID == selectedProid)
                    {
                        Application.Current.Dispatcher.Invoke((Action)(() =>
                        {
                            try
                            {
                                positionValue.Text = this.G406Data.PRODID;
                                longPositionValue.Text = this.G406Data.CURRSTOR;
                                shortPositionValue.Text = this.G406Data.USESTOR;
                            }
                            catch (Exception e1)
                            {
                                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                                CommonData.logInstance.Debug(str);
                            }
                        }));
                    }
                }
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        //修改资金信息
        public void UpdateFunInfo()
        {
            // Writes the funds figures to this panel, then to G303WinObj and G305WinObj. If a
            // later panel throws, for example because it is null, the earlier panels keep the new
            // values and the rest are skipped.
            Application.Current.Dispatcher.Invoke((Action)(() =>
            {

                try
                {
                    custname_.Text = G404Data.custname;                  //客户名称
                    balAval_.Text = G404Data.balAval;              //可用资金
                    balDraw_.Text = G404Data.balDraw;               //可取资金
                    formFroz_.Text = G404Data.formFroz;                 //冻结资金

                    CommonData.G303WinObj.custname_.Text = G404Data.custname;                  //客户名称
                    CommonData.G303WinObj.balAval_.Text = G404Data.balAval;              //可用资金
                    CommonData.G303WinObj.balDraw_.Text = G404Data.balDraw;               //可取资金
                    CommonData.G303WinObj.formFroz_.Text = G404Data.formFroz;                 //冻结资金

                    CommonData.G305WinObj.custname_.Text = G404Data.custname;                  //客户名称
                    CommonData.G305WinObj.balAval_.Text = G404Data.balAval;              //可用资金
                    CommonData.G305WinObj.balDraw_.Text = G404Data.balDraw;               //可取资金
                    CommonData.G305WinObj.formFroz_.Text = G404Data.formFroz;                 //冻结资金
                }
                catch (Exception e1)
                {
                    string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                    CommonData.logInstance.Debug(str);
                }
            }));
        }
        #endregion
        #region 查询
        /// <summary>
        /// 查询资金及持仓
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void query_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                // Requires a contract but, unlike selection and Refresh, does not check the
                // branch-customer condition before querying.
                if (selectedProid == "")
                {
                    MessageBox.Show("请选择待查合约号", "提示");
                    return;
                }

                string tradeUserCode = "tradeUserCode=" + CommonData.tradeUserCode;
                string tradeUserCodeFlowNo = DataParse.getUUID();
                tradeUserCode = DataParse.getBusinessHead("G404", tradeUserCode, true, tradeUserCodeFlowNo);
                CommonData.MsgUniqueMap.Add(tradeUserCodeFlowNo, "G301WinObj");    //分品种查询资金账户
                CommonData.asyncs.Send(tradeUserCode);

                string positionFlowNotUUID = DataParse.getUUID();
                // Same code choice as selection: G406 for storage, otherwise G405.
                string tradeCode = marketId == "0" ? "G406" : "G405";
                string tradeUserCodeMsg = "prodId=" + selectedProid + ",tradeUserCode=" + CommonData.tradeUserCode;
                tradeUserCodeMsg = DataParse.getBusinessHead(tradeCode, tradeUserCodeMsg, true, positionFlowNotUUID);
                CommonData.MsgUniqueMap.Add(positionFlowNotUUID, "G301WinObj");    //分品种查询持仓
                CommonData.asyncs.Send(tradeUserCodeMsg);
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        #endregion

        #region 数字键盘
        /// <summary>
        /// 委托手数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fstp_rds_aplnum_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Sender is cast with as, so the catch block relies on it being a TextBox.
            TextBox t = sender as TextBox;
            try
            {
                // Only the first change record is inspected, and only insertions are validated.
                // Deletions pass untouched and can leave the box empty until it loses focus.
                if (e.Changes.Count > 0)
                {
                    TextChange[] tca = new TextChange[e.Changes.Count];
                    e.Changes.CopyTo(tca, 0);
                    int offset = tca[0].Offset;
                    if (tca[0].AddedLength > 0)
                    {
                        if (t.Text == "")
                        {
                            t.Text = "0";
                            return;
                        }
                        // Removes the inserted text and puts the caret back when the result is not
                        // an int. For example, typing "a" after "12" restores "12", and a digit
                        // that would overflow int is also undone.
                        if (!IsNumber(t.Text))
                        {
                            t.Text = t.Text.Remove(offset, tca[0].AddedLength);
                            t.Select(offset, 0);
                        }
                        // Normalises the text through int, so "007" becomes "7".
                        t.Text = int.Parse(t.Text).ToString();
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception e1)
            {
                // If the remaining text still cannot be parsed, the box is reset to "0".
                t.Text = "0";
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }

        /// <summary>
        /// 整数字符串用此方法
        /// </summary>
        /// <param name="str_number"></param>
        /// <returns></returns>
        public bool IsNumber(String str_number)
        {
            try
            {
                // Rejects any space, then accepts whatever int.TryParse accepts, including a
                // leading sign such as "-5". A null argument throws inside the try and returns
                // false.
                if (str_number.Contains(" "))
                    return false;
                else
                {
                    int result = 0;
                    return int.TryParse(str_number, out result);
                }
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
                return false;
            }
        }

        /// <summary>
        /// 判断是否有两位小数点
        /// </summary>
        /// <param name="str_telephone"></param>
        /// <returns></returns>
        public bool IsTwo(String str_telephone)
        {
            try
            {
                // Matches one to nine digits, a dot, and one or two decimals. For example, "12.5"
                // and "12.50" match, while "12.505", ".5" and "1234567890.1" do not.
                return System.Text.RegularExpressions.Regex.IsMatch(str_telephone, @"^[0-9]{1,9}\.\d{1,2}$");
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
                return false;
            }
        }

        /// <summary>
        /// 判断是否有小数点
        /// </summary>
        /// <param name="str_telephone"></param>
        /// <returns></returns>
        public bool IsZero(String str_telephone)
        {
            try
            {
                // Matches digits followed by a trailing dot, such as "12.". This lets a half-typed
                // decimal survive the price check.
                return System.Text.RegularExpressions.Regex.IsMatch(str_telephone, @"^[0-9]{1,9}\.$");
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
                return false;
            }
        }
        /// <summary>
        /// 校验委托手数键盘事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fstp_rds_aplnum_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                TextBox t = sender as TextBox;
                // Allows keypad digits, the keypad decimal and Tab. A second decimal point is
                // blocked only when the text already has one.
                if ((e.Key >= System.Windows.Input.Key.NumPad0 && e.Key <= System.Windows.Input.Key.NumPad9) || e.Key == System.Windows.Input.Key.Decimal || e.Key.ToString() == "Tab")
                {
                    //(数字键盘输入点)
                    if (t.Text.Contains(".") && e.Key == System.Windows.Input.Key.Decimal)
                    {
                        e.Handled = true;
                        return;
                    }
                    e.Handled = false;
                }
                else if (((e.Key >= System.Windows.Input.Key.D0 && e.Key <= System.Windows.Input.Key.D9) || e.Key == System.Windows.Input.Key.OemPeriod) && e.KeyboardDevice.Modifiers != System.Windows.Input.ModifierKeys.Shift)//shift按键
                {
                    if (t.Text.Contains(".") && e.Key == System.Windows.Input.Key.OemPeriod)
                    {
                        e.Handled = true;
                        return;
                    }
                    e.Handled = false;
                }
                else
                {
                    // Every other key that reaches this handler is marked handled and ignored.
                    e.Handled = true;
                }
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        /// <summary>
        /// 委托手数实现输入后等于0情况
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fstp_rds_aplnum_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Refills an empty quantity with "0" only when focus has really left; sending then
                // refuses 0.
                if (!fstp_rds_aplnum.IsFocused)
                {
                    if (this.fstp_rds_aplnum.Text == "")
                    {
                        this.fstp_rds_aplnum.Text = "0";
                    }
                }
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }

        /// <summary>
        /// Keeps the price box a valid price while typing and then refreshes the lot estimate.
        /// Accepted forms are an integer, digits with a trailing dot, or up to two decimals. An
        /// insertion that breaks these is removed, and leading zeros are trimmed, so "05" becomes
        /// "5" and "00.5" becomes "0.5". The "-" shown for market-style instructions is left alone.
        /// </summary>
        private void fstp_rds_aplpri_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (e.Changes.Count > 0)
                {
                    TextBox t = sender as TextBox;
                    // An empty box that is not being edited, for example after a code-side
                    // assignment of "", becomes "0.00".
                    if (t.Text == "" && !t.IsFocused)
                    {
                        t.Text = "0.00";
                        return;
                    }
                    TextChange[] tca = new TextChange[e.Changes.Count];
                    e.Changes.CopyTo(tca, 0);
                    int offset = tca[0].Offset;
                    if (tca[0].AddedLength > 0)
                    {
                        if (t.Text == "")
                        {
                            t.Text = "0";
                            return;
                        }
                        if (t.Text == "-")
                        {
                            return;
                        }
                        // All three checks must fail before the insertion is removed. For example,
                        // "12.5" with "7" typed fails all three, so "12.57" is kept while "12.573"
                        // is rolled back.
                        if (!IsZero(t.Text) && !IsNumber(t.Text) && !IsTwo(t.Text))
                        {
                            t.Text = t.Text.Remove(offset, tca[0].AddedLength);
                            t.Select(offset, 0);
                        }
                        else if (!t.Text.StartsWith("0.") && t.Text.Length > 1 && t.Text.StartsWith("0"))
                        {

                            t.Text = t.Text.TrimStart('0');
                            if (t.Text == "")
                            {
                                t.Text = "0";
                            }
                            else if (t.Text.StartsWith("."))
                                t.Text = "0" + t.Text;
                        }
                    }
                    else if (tca[0].RemovedLength > 0)
                    {
                        if (!t.Text.StartsWith("0.") && t.Text.Length > 1 && t.Text.StartsWith("0"))
                        {

                            t.Text = t.Text.TrimStart('0');
                            if (t.Text == "")
                            {
                                t.Text = "0";
                            }
                            else if (t.Text.StartsWith("."))
                                t.Text = "0" + t.Text;
                        }
                    }
                    // Runs after every change, including deletions, so the lot estimate follows
                    // the price.
                    this.handUpdate();
                }
                else
                {
                    return;
                }
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }


        /// <summary>
        /// Estimates affordable lots as available funds divided by (price times the contract's
        /// value from ConcodHandNum), truncated. For example, with funds 10000, price 25.00 and a
        /// value of 100, 10000 / 2500 gives "4 手". No contract, or a price of "" or "0", clears the
        /// estimate. A missing map entry or empty funds leaves the old text, and a price of "-"
        /// throws and is logged.
        /// </summary>
        public void handUpdate()
        {
            try
            {
                if ((prodId != "") && (fstp_rds_aplpri.Text != "") && (fstp_rds_aplpri.Text != "0"))
                {
                    string balcom = "";
                    if (CommonData.ConcodHandNum.TryGetValue(prodId, out balcom))
                    {
                        if (balAval_.Text != "" && balAval_.Text != "-")
                        {
                            double account = double.Parse(balAval_.Text.ToString().Trim(','));
                            double otherHand = double.Parse(balcom);
                            double price = double.Parse(fstp_rds_aplpri.Text);
                            double num1 = account / (price * otherHand);
                            int num2 = (int)num1;
                            handAval.Text = num2.ToString() + " 手";
                        }
                    }
                }
                else
                {
                    handAval.Text = "";
                }
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        /// <summary>
        /// 校验委托价格键盘事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fstp_rds_aplpri_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                TextBox t = sender as TextBox;
                // Same key filter as the quantity box.
                if ((e.Key >= System.Windows.Input.Key.NumPad0 && e.Key <= System.Windows.Input.Key.NumPad9) || e.Key == System.Windows.Input.Key.Decimal || e.Key.ToString() == "Tab")
                {
                    //(数字键盘输入点)
                    if (t.Text.Contains(".") && e.Key == System.Windows.Input.Key.Decimal)
                    {
                        e.Handled = true;
                        return;
                    }
                    e.Handled = false;
                }
                else if (((e.Key >= System.Windows.Input.Key.D0 && e.Key <= System.Windows.Input.Key.D9) || e.Key == System.Windows.Input.Key.OemPeriod) && e.KeyboardDevice.Modifiers != System.Windows.Input.ModifierKeys.Shift)//shift按键
                {
                    if (t.Text.Contains(".") && e.Key == System.Windows.Input.Key.OemPeriod)
                    {
                        e.Handled = true;
                        return;
                    }
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        /// <summary>
        /// 委托价格实现输入后等于0情况
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fstp_rds_aplpri_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Refills an empty price with "0.00" once focus has really left.
                if (!fstp_rds_aplpri.IsFocused)
                {
                    if (this.fstp_rds_aplpri.Text == "")
                    {
                        this.fstp_rds_aplpri.Text = "0.00";
                    }
                }
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        /// <summary>
        /// 下跌停板格式化为两位小数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lowLimit_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Reformats the lower limit to two decimals with group separators, for example
                // "1234.5" becomes "1,234.50". The nested TextChanged this raises parses that text
                // back under the current culture. Empty text fails to parse and is left as is.
                TextBox t = (TextBox)sender;
                if (t.Text.ToString() != null)
                {
                    //个数.两小数点
                    t.Text = string.Format("{0:N2}", double.Parse(t.Text.ToString()));
                }
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        /// <summary>
        /// 上涨停板格式化为两位小数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void topLimit_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                TextBox t = (TextBox)sender;
                if (t.Text.ToString() != null)
                {
                    //个数.两小数点
                    t.Text = string.Format("{0:N2}", double.Parse(t.Text.ToString()));
                }
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        #endregion
        /// <summary>
        /// 如果是营业部，3.3，没有客户
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Under version 2.5 five of the six instruction buttons are disabled, leaving only
                // fstp_ptxbtn clickable, which matches the Tag "0" rule in button_Click_2.
                if (CommonData.version == "2.5")
                {
                    fstp_xjobtn.IsEnabled = false;
                    fstp_xjabtn.IsEnabled = false;
                    fstp_sjobtn.IsEnabled = false;
                    fstp_sjabtn.IsEnabled = false;
                    fstp_szxbtn.IsEnabled = false;
                }
                // Branch type "01" enables customer selection and "02" disables it. Any other
                // value leaves the state set in XAML.
                if (CommonData.branchType == "01")
                {
                    seatCusSelBtn.IsEnabled = true;
                }
                if (CommonData.branchType == "02")
                {
                    seatCusSelBtn.IsEnabled = false;
                }
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }

        #region 报价表的点击事件
        /// <summary>
        /// Clicking a quote row copies its price into the price box, formatted to two decimals with
        /// group separators removed. For example, "1234.5" becomes "1234.50". The copy happens only
        /// while the box is enabled, so market-style "-" is kept.
        /// </summary>
        private void G301BidAskList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if ((G301BidAskList.SelectedItem != null) && ((G301BidAskList.SelectedItem as DataRowView)["price"] != null))
                {
                    string pri = (G301BidAskList.SelectedItem as DataRowView)["price"].ToString();
                    if (pri != "")
                    {
                        pri = string.Format("{0:N2}", double.Parse(pri));
                        pri = pri.Replace(",", string.Empty); 
                        if (fstp_rds_aplpri.IsEnabled)
                        {
                            fstp_rds_aplpri.Text = pri;
                        }
                    }
                    else
                    {
                        // An empty price cell writes "0.00" even while the box is disabled,
                        // replacing "-".
                        fstp_rds_aplpri.Text = "0.00";
                    }
                }
            }
            catch (Exception e1)
            {
                string str = "Message:" + e1.Message + "\nSource:" + e1.Source + "\nStackTrace:" + e1.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }

        /// <summary>
        /// Cancels every column sort so the quote rows keep their bound order.
        /// </summary>
        private void G301BidAskList_Sorting(object sender, DataGridSortingEventArgs e)
        {
            e.Handled = true;
        }
        #endregion

    }
}
