/*
 * A WPF control for placing orders on one chosen contract and showing the current user's funds,
 * position and storage. Picking a row in commonContractList sets prodId and selectedProid and
 * binds the bid/ask grid to that contract's table. It then sends up to three requests built by
 * DataParse.getBusinessHead through CommonData.asyncs: G404 for funds, G405 for the position and
 * G406 for storage. UpdateFunInfo, UpdatePositionInfo and UpdateStorageInfo copy G404Data,
 * G405Data and G406Data onto the screen on the UI thread. placeOrder_Click sends a G305 order
 * after the user confirms it. Refresh reports the result and sends the three queries again. Every
 * handler logs exceptions through CommonData.logInstance.Debug and does not rethrow them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace cylavio
{
    /// <summary>
    ///     G305Win.xaml 的交互逻辑
    /// </summary>
    public partial class G305Win : UserControl
    {
        /// <summary>
        /// Public copy of the selected contract id. It is set together with prodId on selection and
        /// is used by the query builders and by the Update methods to match replies to the current
        /// contract.
        /// </summary>
        public string selectedProid = "";

        /// <summary>
        /// Contract id of the current selection. It stays empty until a row is picked, and
        /// reduce_lot_Click and placeOrder_Click check it before acting.
        /// </summary>
        private string prodId = "";

        /// <summary>
        /// Trade direction sent with an order: "b" when the direction button reads 收货, otherwise
        /// "s". It is reassigned on every order click.
        /// </summary>
        private string tradeOrt = "";

        private string tradeAmt = "";

        /// <summary>
        /// Reply holders for the funds (G404), position (G405) and storage (G406) queries. The
        /// matching Update methods read them, and they are public so other code can fill them.
        /// </summary>
        public G404 G404Data = new G404();
        public G405 G405Data = new G405();
        public G406 G406Data = new G406();
        /// <summary>
        /// G405Lock is taken while UpdatePositionInfo reads G405Data, and G406Lock while
        /// UpdateStorageInfo reads G406Data.
        /// </summary>
        private object G405Lock = new object();
        private object G406Lock = new object();

        /// <summary>
        ///     初始化函数
        /// </summary>
        public G305Win()
        {
            try
            {
                InitializeComponent();
                // Registers this instance in CommonData so that other code, and sv1_ScrollChanged,
                // reach it through G305WinObj.
                CommonData.G305WinObj = this;
                commonContractList.ItemsSource = CommonData.Type02Contractes.DefaultView;
                // The bid/ask grid shows the shared default table until a contract is chosen; a
                // selection swaps in that contract's own table.
                G305BidAskList.ItemsSource = CommonData.defaultCD.DefaultView;
                // Maps the thickness setting "1" through "10" to a fixed top offset for the line
                // element. Any other value, including an empty one, leaves the top at zero.
                switch (CommonData.thickness)
                {
                    case "1":
                        line.Margin = new Thickness(0, 50, 0, 0);
                        break;
                    case "2":
                        line.Margin = new Thickness(0, 80, 0, 0);
                        break;
                    case "3":
                        line.Margin = new Thickness(0, 108, 0, 0);
                        break;
                    case "4":
                        line.Margin = new Thickness(0, 136, 0, 0);
                        break;
                    case "5":
                        line.Margin = new Thickness(0, 164, 0, 0);
                        break;
                    case "6":
                        line.Margin = new Thickness(0, 191, 0, 0);
                        break;
                    case "7":
                        line.Margin = new Thickness(0, 219, 0, 0);
                        break;
                    case "8":
                        line.Margin = new Thickness(0, 247, 0, 0);
                        break;
                    case "9":
                        line.Margin = new Thickness(0, 274, 0, 0);
                        break;
                    case "10":
                        line.Margin = new Thickness(0, 302, 0, 0);
                        break;
                    default:
                        line.Margin = new Thickness(0, 0, 0, 0);
                        break;
                }
            }
            catch (Exception exception)
            {
                // The message, source and stack trace are logged and the exception is swallowed,
                // so a failing constructor still yields a control. The same pattern closes every
                // handler in this class.
                var text = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" +
                           exception.StackTrace;
                CommonData.logInstance.Debug(text);
            }
        }

        /// <summary>
        ///     当控件大小变化时，表格自动调整大小
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                // Sizes the scroll viewer to the control's Width and Height properties.
                sv1.Width = Width;
                sv1.Height = Height;
            }
            catch (Exception exception)
            {
                var text = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" +
                           exception.StackTrace;
                CommonData.logInstance.Debug(text);
            }
        }

        /// <summary>
        ///     减手数点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void reduce_lot_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Without a selected contract, nothing changes and a prompt is shown.
                if (prodId == "")
                {
                    MessageBox.Show("请选择合约代码", "提示");
                    return;
                }
                // Decrements the lot and clamps it at 1. "3" gives 2, while "1" gives 0, which is
                // raised back to "1". Text that float.Parse rejects throws and is only logged.
                double num = float.Parse(lot_value.Text) - 1f;
                if (num <= 1.0)
                    lot_value.Text = "1";
                else
                    lot_value.Text = num.ToString();
                lot_value.Focus();
                ((Button) sender).Focus();
            }
            catch (Exception exception)
            {
                var text = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" +
                           exception.StackTrace;
                CommonData.logInstance.Debug(text);
            }
        }

        /// <summary>
        ///     增手数点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void increase_lot_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var text = lot_value.Text;
                // Unlike the decrement, there is no contract check and no upper limit: "3" becomes
                // "4".
                var text2 = (float.Parse(text) + 1f).ToString();
                lot_value.Text = text2;
                lot_value.Focus();
                ((Button) sender).Focus();
            }
            catch (Exception exception)
            {
                var text = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" +
                           exception.StackTrace;
                CommonData.logInstance.Debug(text);
            }
        }

        /// <summary>
        ///     收货/交货点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sale_buy_direction_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Toggles the label between 收货 and 交货. placeOrder_Click reads this label to choose
                // tradeOrt.
                sale_buy_direction.Content = sale_buy_direction.Content as string == "收货" ? "交货" : "收货";
                sale_buy_direction.Focus();
                ((Button) sender).Focus();
            }
            catch (Exception exception)
            {
                var text = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" +
                           exception.StackTrace;
                CommonData.logInstance.Debug(text);
            }
        }

        /// <summary>
        ///     客户名称发生改变时，客户名称框获得焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void custom_code_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                custname_.Focus();
            }
            catch (Exception exception)
            {
                var text = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" +
                           exception.StackTrace;
                CommonData.logInstance.Debug(text);
            }
        }

        /// <summary>
        ///     提交订单按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void placeOrder_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The direction is set before validation, so tradeOrt is updated even when a check
                // below stops the order.
                if (sale_buy_direction.Content as string == "收货")
                    tradeOrt = "b";
                else
                    tradeOrt = "s";
                if (prodId == "")
                {
                    MessageBox.Show("请选择合约代码！", "提示");
                    return;
                }
                if (lot_value.Text == "")
                {
                    MessageBox.Show("输入委托数量！", "提示");
                    return;
                }
                if (custname_.Text == "")
                {
                    MessageBox.Show("请选择客户", "提示");
                    return;
                }
                // The body is comma-separated key=value pairs in this order: prodId, tradeOrt,
                // conditionType=0, tradeUserCode, entrUserCode, tradeAmt. For example:
                // prodId=X,tradeOrt=b,conditionType=0,tradeUserCode=U,entrUserCode=E,tradeAmt=3.
                var text = "conditionType=0,";
                var text2 = "";
                text2 = "tradeUserCode=" + CommonData.tradeUserCode + ",";
                var text3 = "entrUserCode=" + CommonData.entrUserCode + ",";
                var text4 = "prodId=" + prodId + ",";
                text4 = text4 + "tradeOrt=" + tradeOrt + "," + text + text2 + text3;
                text4 = text4 + "tradeAmt=" + lot_value.Text;
                // Unlike the queries, no uuid is generated for this request and nothing is added
                // to MsgUniqueMap.
                text4 = DataParse.getBusinessHead("G305", text4, true, "");
                var text5 = "";
                text5 = text5 + "合约代码：" + prodId + "\n";
                text5 = text5 + "委托数量：" + lot_value.Text + "\n";
                text5 = text5 + "买卖方向：" + sale_buy_direction.Content + "\n";
                text5 += "\t\t确定要进行交易吗？";
                // The order is sent only when the user clicks OK; Cancel or closing the dialog
                // drops it.
                var messageBoxResult = MessageBox.Show(text5, "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question);
                if (messageBoxResult == MessageBoxResult.OK)
                    CommonData.asyncs.Send(text4);
            }
            catch (Exception exception)
            {
                var text = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" +
                           exception.StackTrace;
                CommonData.logInstance.Debug(text);
            }
        }

        /// <summary>
        ///     当合约行情列表中的合约发生改变时，点差表合约的信息的发生改变 1、下方委托挂单列表发送改变
        ///     2、发送查询客户持仓，客户库存两个请求
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void commonContractList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // A null selection, such as when the list is cleared, does nothing.
                if (commonContractList.SelectedItem != null)
                {
                    // Clears the position and storage fields on the UI thread so the previous
                    // contract's values do not stay visible while the new replies are pending.
                    Application.Current.Dispatcher.Invoke(delegate
                    {
                        PRODIDA_.Text = "";
                        LONGAMT_.Text = "";
                        SHORTAMT_.Text = "";
                        PRODIDB_.Text = "";
                        CURRSTOR_.Text = "";
                        USESTOR_.Text = "";
                    });
                    prodId = ((DataRowView) commonContractList.SelectedItem)["PRODID"].ToString();
                    // Looks the contract up in contractDealInfo by id. An id with no entry throws
                    // and is logged, leaving prodId already changed but selectedProid not.
                    G305BidAskList.ItemsSource = CommonData.contractDealInfo[prodId].DefaultView;
                    selectedProid = prodId;
                    // With branch type "01" and no trade user code, the new selection is kept but
                    // no queries are sent.
                    if (CommonData.branchType == "01" && CommonData.tradeUserCode == "")
                    {
                        return;
                    }

                    // The funds query carries only the trade user code. Each request gets a fresh
                    // uuid, which is passed to getBusinessHead and recorded in MsgUniqueMap under
                    // "G305WinObj".
                    var text = "tradeUserCode=" + CommonData.tradeUserCode;
                    var uuid = DataParse.getUUID();
                    var text2 = "";
                    text2 = DataParse.getBusinessHead("G404", text, true, uuid);
                    CommonData.MsgUniqueMap.Add(uuid, "G305WinObj");
                    CommonData.asyncs.Send(text2);
                    var uuid2 = DataParse.getUUID();
                    // Position query for the selected contract and user.
                    var text3 = "prodId=" + selectedProid + ",tradeUserCode=" + CommonData.tradeUserCode;
                    text3 = DataParse.getBusinessHead("G405", text3, true, uuid2);
                    CommonData.MsgUniqueMap.Add(uuid2, "G305WinObj");
                    CommonData.asyncs.Send(text3);
                    // The storage query is sent only for contracts present in ProdType02Map. Its
                    // prodId is the text before the first ':' of the mapped value.
                    if (!CommonData.ProdType02Map.ContainsKey(selectedProid))
                        return;
                    var array = CommonData.ProdType02Map[selectedProid].Split(':');
                    var uuid3 = DataParse.getUUID();
                    var text4 = "prodId=" + array[0] + ",tradeUserCode=" + CommonData.tradeUserCode;
                    text4 = DataParse.getBusinessHead("G406", text4, true, uuid3);
                    CommonData.MsgUniqueMap.Add(uuid3, "G305WinObj");
                    CommonData.asyncs.Send(text4);
                }
            }
            catch (Exception exception)
            {
                var text = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" +
                           exception.StackTrace;
                CommonData.logInstance.Debug(text);
            }
        }
        /// <summary>
        /// Shows x40 as a prompt for any code other than "00000000" or an empty string; those two
        /// codes show nothing.
        /// </summary>
        public void RefreshBG(string x39, string x40)
        {
            try
            {
                if (x39 != "00000000" && x39 != "")
                {
                    MessageBox.Show(x40, "提示");
                }
            }
            catch (Exception exception)
            {
                var text = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" +
                           exception.StackTrace;
                CommonData.logInstance.Debug(text);
            }
        }
        /// <summary>
        ///     表格下单事件结束后的回调处理，成功后重新查询资金、持仓和库存
        /// </summary>
        /// <param name="x39"></param>
        /// <param name="type"></param>
        public void Refresh(string x39, string type)
        {
            try
            {
                // Any code other than "00000000" is reported as a failure, with the text from
                // errorInfoDic, or with no text when the code is not listed. No queries follow.
                if (x39 != "00000000")
                {
                    var text = "";
                    if (CommonData.errorInfoDic.ContainsKey(x39))
                        text = CommonData.errorInfoDic[x39];
                    MessageBox.Show("中立仓申报数据发送失败: " + text, "提示");
                    return;
                }
                MessageBox.Show("中立仓申报数据发送成功", "提示");

                // The same branch and user-code guard as on selection, checked after the success
                // message is shown.
                if (CommonData.branchType == "01" && CommonData.tradeUserCode == "")
                {
                    return;
                }

                // After a success, re-sends the same three queries as a new selection, so funds,
                // position and storage reflect the order.
                var text2 = "tradeUserCode=" + CommonData.tradeUserCode;
                var uuid = DataParse.getUUID();
                var text3 = "";
                text3 = DataParse.getBusinessHead("G404", text2, true, uuid);
                CommonData.MsgUniqueMap.Add(uuid, "G305WinObj");
                CommonData.asyncs.Send(text3);
                var uuid2 = DataParse.getUUID();
                var text4 = "prodId=" + selectedProid + ",tradeUserCode=" + CommonData.tradeUserCode;
                text4 = DataParse.getBusinessHead("G405", text4, true, uuid2);
                CommonData.MsgUniqueMap.Add(uuid2, "G305WinObj");
                CommonData.asyncs.Send(text4);
                if (!CommonData.ProdType02Map.ContainsKey(selectedProid))
                    return;
                var array = CommonData.ProdType02Map[selectedProid].Split(':');
                var uuid3 = DataParse.getUUID();
                var text5 = "prodId=" + array[0] + ",tradeUserCode=" + CommonData.tradeUserCode;
                text5 = DataParse.getBusinessHead("G406", text5, true, uuid3);
                CommonData.MsgUniqueMap.Add(uuid3, "G305WinObj");
                CommonData.asyncs.Send(text5);
            }
            catch (Exception exception)
            {
                var text = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" +
                           exception.StackTrace;
                CommonData.logInstance.Debug(text);
            }
        }

        /// <summary>
        ///     更新客户持仓信息
        /// </summary>
        public void UpdatePositionInfo()
        {
            try
            {
                lock (G405Lock)
                {
                    // Only a reply for the currently selected contract is shown, so a late reply
                    // for an earlier selection is ignored. Dispatcher.Invoke runs while the lock
                    // is held, so the lock stays taken until the UI thread has copied the values.
                    if (G405Data.PRODID == selectedProid)
                        Application.Current.Dispatcher.Invoke(delegate
                        {
                            PRODIDA_.Text = G405Data.PRODID;
                            LONGAMT_.Text = G405Data.LONGAMT;
                            SHORTAMT_.Text = G405Data.SHORTAMT;
                        });
                }
            }
            catch (Exception exception)
            {
                var text = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" +
                           exception.StackTrace;
                CommonData.logInstance.Debug(text);
            }
        }

        /// <summary>
        ///     更新客户库存信息
        /// </summary>
        public void UpdateStorageInfo()
        {
            try
            {
                lock (G406Lock)
                {
                    // Storage replies are matched against the first ':'-separated part of the
                    // ProdType02Map entry, the same id the G406 query was sent with. Contracts
                    // without an entry show nothing.
                    if (CommonData.ProdType02Map.ContainsKey(selectedProid))
                    {
                        var array = CommonData.ProdType02Map[selectedProid].Split(':');
                        if (G406Data.PRODID == array[0])
                            Application.Current.Dispatcher.Invoke(delegate
                            {
                                PRODIDB_.Text = G406Data.PRODID;
                                CURRSTOR_.Text = G406Data.CURRSTOR;
                                USESTOR_.Text = G406Data.USESTOR;
                            });
                    }
                }
            }
            catch (Exception exception)
            {
                var text = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" +
                           exception.StackTrace;
                CommonData.logInstance.Debug(text);
            }
        }

        /// <summary>
        ///     资金查询之后的回调函数
        /// </summary>
        public void UpdateFunInfo()
        {
            try
            {
                // Funds are not filtered by contract. The same four values go to this control and
                // to the G303 and G301 windows, which must already be registered in CommonData.
                Application.Current.Dispatcher.Invoke(delegate
                {
                    custname_.Text = G404Data.custname;
                    balAval_.Text = G404Data.balAval;
                    balDraw_.Text = G404Data.balDraw;
                    formFroz_.Text = G404Data.formFroz;
                    CommonData.G303WinObj.custname_.Text = G404Data.custname;
                    CommonData.G303WinObj.balAval_.Text = G404Data.balAval;
                    CommonData.G303WinObj.balDraw_.Text = G404Data.balDraw;
                    CommonData.G303WinObj.formFroz_.Text = G404Data.formFroz;
                    CommonData.G301WinObj.custname_.Text = G404Data.custname;
                    CommonData.G301WinObj.balAval_.Text = G404Data.balAval;
                    CommonData.G301WinObj.balDraw_.Text = G404Data.balDraw;
                    CommonData.G301WinObj.formFroz_.Text = G404Data.formFroz;
                });
            }
            catch (Exception exception)
            {
                var text = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" +
                           exception.StackTrace;
                CommonData.logInstance.Debug(text);
            }
        }

        /// <summary>
        ///     点击查询按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void query_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                // Needs a selected contract but, unlike selection and Refresh, applies no branch
                // or user-code guard before sending the three queries.
                if (selectedProid == "")
                {
                    MessageBox.Show("请选择待查合约号", "提示");
                    return;
                }

                var text = "tradeUserCode=" + CommonData.tradeUserCode;
                var uuid = DataParse.getUUID();
                var text2 = "";
                text2 = DataParse.getBusinessHead("G404", text, true, uuid);
                CommonData.MsgUniqueMap.Add(uuid, "G305WinObj");
                CommonData.asyncs.Send(text2);
                var uuid2 = DataParse.getUUID();
                var text3 = "prodId=" + selectedProid + ",tradeUserCode=" + CommonData.tradeUserCode;
                text3 = DataParse.getBusinessHead("G405", text3, true, uuid2);
                CommonData.MsgUniqueMap.Add(uuid2, "G305WinObj");
                CommonData.asyncs.Send(text3);
                if (!CommonData.ProdType02Map.ContainsKey(selectedProid))
                    return;
                var array = CommonData.ProdType02Map[selectedProid].Split(':');
                var uuid3 = DataParse.getUUID();
                var text4 = "prodId=" + array[0] + ",tradeUserCode=" + CommonData.tradeUserCode;
                text4 = DataParse.getBusinessHead("G406", text4, true, uuid3);
                CommonData.MsgUniqueMap.Add(uuid3, "G305WinObj");
                CommonData.asyncs.Send(text4);
            }
            catch (Exception exception)
            {
                var text = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" +
                           exception.StackTrace;
                CommonData.logInstance.Debug(text);
            }
        }

        /// <summary>
        ///     当表格滚动时，红线自动滚动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sv1_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            try
            {
                // The line's top moves opposite to the scroll by a row height chosen by font size:
                // 29 for "s", 33 for "m" and 37 for "l". For example, a top of 50 with a
                // VerticalChange of 1 at size "s" gives 21. Any other font size leaves num at 0,
                // which moves the line to the top.
                var num = 0.0;
                if (CommonData.fontsize == "s")
                    num = line.Margin.Top - e.VerticalChange * 29.0;
                else if (CommonData.fontsize == "m")
                    num = line.Margin.Top - e.VerticalChange * 33.0;
                else if (CommonData.fontsize == "l") num = line.Margin.Top - e.VerticalChange * 37.0;
                CommonData.G305WinObj.line.Margin = new Thickness(0.0, num, 0.0, 0.0);
            }
            catch (Exception exception)
            {
                var text = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" +
                           exception.StackTrace;
                CommonData.logInstance.Debug(text);
            }
        }

        /// <summary>
        ///     输入合约手数的键盘事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lot_value_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                var textBox = sender as TextBox;
                // Numpad digits, the numpad decimal key and Tab pass through, but a second decimal
                // point is stopped when the text already holds one.
                if (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9 ||
                    e.Key == Key.Decimal || e.Key.ToString() == "Tab")
                {
                    if (textBox.Text.Contains(".") && e.Key == Key.Decimal)
                    {
                        e.Handled = true;
                        return;
                    }

                    e.Handled = false;
                }
                else if ((e.Key >= Key.D0 && e.Key <= Key.D9 || e.Key == Key.OemPeriod) &&
                         e.KeyboardDevice.Modifiers != ModifierKeys.Shift)
                {
                    // Main-row digits and the period pass only when the modifier state is not
                    // exactly Shift, so Shift+digit symbols are stopped; every other key is marked
                    // handled.
                    if (textBox.Text.Contains(".") && e.Key == Key.OemPeriod)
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
            catch (Exception exception)
            {
                var text = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" +
                           exception.StackTrace;
                CommonData.logInstance.Debug(text);
            }
        }

        /// <summary>
        ///     是否是数字
        /// </summary>
        /// <param name="str_number"></param>
        /// <returns></returns>
        public bool IsNumber(string str_number)
        {
            try
            {
                // int.TryParse accepts leading and trailing whitespace, so any space is rejected
                // first. A sign is still accepted, so "-5" counts as a number.
                if (str_number.Contains(" ")) return false;
                var num = 0;
                // Accepts integers only: "3.5" and values beyond the int range return false.
                return int.TryParse(str_number, out num);
            }
            catch (Exception exception)
            {
                var text = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" +
                           exception.StackTrace;
                CommonData.logInstance.Debug(text);
                return false;
            }
        }

        /// <summary>
        ///     委托数量发生改变时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lot_value_TextChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = sender as TextBox;
            try
            {
                // Only the first recorded change is examined, and only insertions. Deletions leave
                // the text as it is, so the box can be emptied.
                if (e.Changes.Count > 0)
                {
                    var array = new TextChange[e.Changes.Count];
                    e.Changes.CopyTo(array, 0);
                    var num = array[0].Offset;
                    if (array[0].AddedLength > 0)
                    {
                        if (textBox.Text == "")
                        {
                            textBox.Text = "0";
                            return;
                        }

                        // Text that is not an integer loses the inserted characters, and the caret
                        // returns to the insertion point. For example, typing "." after "3" gives
                        // "3.", which is cut back to "3".
                        if (!IsNumber(textBox.Text))
                        {
                            textBox.Text = textBox.Text.Remove(num, array[0].AddedLength);
                            textBox.Select(num, 0);
                        }

                        // Normalises the number, for example "007" to "7". Each assignment raises
                        // TextChanged again, and this stops once the text no longer changes.
                        textBox.Text = int.Parse(textBox.Text).ToString();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception exception)
            {
                // Any failure, including int.Parse on text that is still not numeric, resets the
                // box to "0" before logging.
                textBox.Text = "0";
                var text = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" +
                           exception.StackTrace;
                CommonData.logInstance.Debug(text);
            }
        }

        /// <summary>
        ///     切席席位改变时的回调函数
        /// </summary>
        public void UpdateCus()
        {
            try
            {
                // Copies CommonData.curCusStr into the customer name box on the UI thread.
                Application.Current.Dispatcher.Invoke(delegate
                {
                    custname_.Text = CommonData.curCusStr;
                });
            }
            catch (Exception exception)
            {
                var text = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" +
                           exception.StackTrace;
                CommonData.logInstance.Debug(text);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Branch "01" enables the seat-customer button and "02" disables it. Any other
                // branch type leaves the button's state from XAML.
                if (CommonData.branchType == "01")
                {                    
                    seatCusSelBtn.IsEnabled = true;
                }
                if (CommonData.branchType == "02")
                {
                    seatCusSelBtn.IsEnabled = false;
                }
            }
            catch (Exception exception)
            {
                var text = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" +
                           exception.StackTrace;
                CommonData.logInstance.Debug(text);
            }
        }

        private void G305BidAskList_Sorting(object sender, DataGridSortingEventArgs e)
        {
            // Marking the event handled cancels column sorting, so rows keep the order of the
            // bound table.
            e.Handled = true;
        }
    }
}
