/*
 * Drives a WPF panel for placing delivery orders and showing the selected contract's funds,
 * positions and storage. The constructor registers the instance in CommonData.G303WinObj and binds
 * the contract list and deal grid to shared tables. Picking a contract switches the deal grid to
 * that contract's table, stores its id in prodId and selectedProid, and sends G404, G405 and, when
 * ProdType02Map has the contract, G406 queries. Each query id is recorded against "G303WinObj" in
 * MsgUniqueMap. Replies reach the screen through RefreshBG, Refresh and the Update* methods, which
 * write to controls through the dispatcher, while placeOrder_Click builds a G303 message and sends
 * it after confirmation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Data;

namespace cylavio
{
    /// <summary>
    /// G303Win.xaml 的交互逻辑
    /// </summary>
    public partial class G303Win : UserControl
    {
        /// <summary>
        /// An empty string means no contract has been chosen, and reduce_lot_Click and
        /// placeOrder_Click refuse to act until commonContractList_SelectionChanged sets it.
        /// </summary>
        private string prodId = "";

        public G303Win()
        {            
            try
            {
                InitializeComponent();
                // The instance is published before anything else, because sv2_ScrollChanged moves
                // the line element through CommonData.G303WinObj rather than through this.
                CommonData.G303WinObj = this;
                
                // Items are DataRowView rows of Type02Contractes, and the selection handler reads
                // their PRODID column.
                commonContractList.ItemsSource = CommonData.Type02Contractes.DefaultView;
                //合约委托实时交易信息
                G303BidAskList.ItemsSource = CommonData.defaultCD.DefaultView;
                // The line element's starting offset comes from CommonData.thickness, a string
                // from "1" to "10"; for example "3" puts it 108 units down, and any other value,
                // empty included, puts it at top 0. sv2_ScrollChanged then shifts it from this
                // starting point.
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
            catch (Exception e)
            {
                // Every handler in this class logs the exception text, source and stack at debug
                // level and swallows it. Here that means a failure part way through leaves the
                // bindings or the line offset unset, but the control is still created.
                string fileMessage = "Message:" + e.Message + "\nSource:" + e.Source + "\nStackTrace:" + e.StackTrace;
                CommonData.logInstance.Debug(fileMessage);
            }
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                // This copies the Width and Height properties, not ActualWidth and ActualHeight,
                // so the scroll viewer follows whatever size was assigned to the control.
                sv1.Width = this.Width;
                sv1.Height = this.Height;
            }
            catch (Exception f)
            {
                string fileMessage = "Message:" + f.Message + "\nSource:" + f.Source + "\nStackTrace:" + f.StackTrace;
                CommonData.logInstance.Debug(fileMessage);
            }
        }

        //合约列表中选择合约
        private void commonContractList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Clearing the selection (null) does nothing, so the grid and the stored ids keep
                // the last contract.
                if (commonContractList.SelectedItem != null)
                {
                    // Invoke runs the delegate on the UI thread and waits for it. The values shown
                    // are whatever G405Data and G406Data hold now, which can still belong to the
                    // previous contract until the new replies arrive and the Update* methods
                    // rewrite them.
                    Application.Current.Dispatcher.Invoke(delegate
                    {
                        PRODIDA_.Text = G405Data.PRODID;
                        LONGAMT_.Text = G405Data.LONGAMT;
                        SHORTAMT_.Text = G405Data.SHORTAMT;

                        PRODIDB_.Text = G406Data.PRODID;
                        CURRSTOR_.Text = G406Data.CURRSTOR;
                        USESTOR_.Text = G406Data.USESTOR;
                    });
                    // The cast assumes each list item is a DataRowView with a PRODID column. The
                    // deal grid is then pointed at the per-contract table kept in contractDealInfo
                    // under that id.
                    prodId = (commonContractList.SelectedItem as DataRowView)["PRODID"].ToString();
                    G303BidAskList.ItemsSource = CommonData.contractDealInfo[prodId].DefaultView;

                    // selectedProid is the value the Update* filters and the later queries read,
                    // so it must change together with prodId.
                    selectedProid = prodId;  

                    
                    // The queries are skipped only when branchType is "01" and tradeUserCode is
                    // empty. Any other branch type sends them, even with an empty user code.
                    if (!(CommonData.branchType == "01" && CommonData.tradeUserCode == ""))
                    {
                        //客户资金
                        string busiParam = "tradeUserCode=" + CommonData.tradeUserCode;
                        string uniqueID = DataParse.getUUID();
                        string message = DataParse.getBusinessHead("G404", busiParam, true, uniqueID);
                        // The id is registered with "G303WinObj" before the send, so the entry
                        // already exists by the time the request goes out.
                        CommonData.MsgUniqueMap.Add(uniqueID, "G303WinObj");
                        CommonData.asyncs.Send(message);

                        //品种位置
                        uniqueID = DataParse.getUUID();
                        busiParam = "prodId=" + selectedProid + ",tradeUserCode=" + CommonData.tradeUserCode;
                        message = DataParse.getBusinessHead("G405", busiParam, true, uniqueID);
                        CommonData.MsgUniqueMap.Add(uniqueID, "G303WinObj");
                        CommonData.asyncs.Send(message);

                        //储位
                        if (CommonData.ProdType02Map.ContainsKey(selectedProid))
                        {
                            // The ProdType02Map value is colon-separated, and only its first field
                            // is sent as prodId for G406. The storage query can therefore name a
                            // different product than the selected contract, and UpdateStorageInfo
                            // matches replies on that same first field.
                            string[] valueMessage = CommonData.ProdType02Map[selectedProid].Split(new char[] { ':' });
                            uniqueID = DataParse.getUUID();
                            busiParam = "prodId=" + valueMessage[0] + ",tradeUserCode=" + CommonData.tradeUserCode;
                            message = DataParse.getBusinessHead("G406", busiParam, true, uniqueID);
                            CommonData.MsgUniqueMap.Add(uniqueID, "G303WinObj");
                            CommonData.asyncs.Send(message);
                        }
                    }

                }
            }
            catch (Exception f)
            {
                string fileMessage = "Message:" + f.Message + "\nSource:" + f.Source + "\nStackTrace:" + f.StackTrace;
                CommonData.logInstance.Debug(fileMessage);
            }
        }

        //减少手数
        private void reduce_lot_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //未选择合约不能更改委托数量
                if (prodId == "")
                {
                    MessageBox.Show("请选择合约代码", "提示");
                    return;
                }
                // The text is parsed as a float and reduced by one, and any result of 1 or less is
                // clamped to "1". For example "5" becomes "4", "2" becomes "1", and "1.5" gives
                // 0.5, which also becomes "1". Non-numeric or empty text throws, is logged, and
                // leaves the box unchanged.
                double a = float.Parse(lot_value.Text) - 1;
                if (a <= 1)
                {
                    lot_value.Text = "1";
                }
                else
                {
                    lot_value.Text = a.ToString();
                }
                // Focus goes to the box and then back to the button, which ends with the clicked
                // button focused.
                lot_value.Focus();
                (sender as Button).Focus();
            }
            catch (Exception f)
            {
                string fileMessage = "Message:" + f.Message + "\nSource:" + f.Source + "\nStackTrace:" + f.StackTrace;
                CommonData.logInstance.Debug(fileMessage);
            }
        }

        //增加手数
        private void increase_lot_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string str = lot_value.Text;
                // Unlike reduce_lot_Click, this does not require a chosen contract. "7" becomes
                // "8", and empty or non-numeric text throws and is logged, leaving the box
                // unchanged.
                string strMod = (float.Parse(str) + 1).ToString();
                lot_value.Text = strMod;
                lot_value.Focus();
                (sender as Button).Focus();
            }
            catch (Exception f)
            {
                string fileMessage = "Message:" + f.Message + "\nSource:" + f.Source + "\nStackTrace:" + f.StackTrace;
                CommonData.logInstance.Debug(fileMessage);
            }
        }

        //更改买入卖出方向
        private void sale_buy_direction_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The label flips between 收货 and 交货. Any other content, including non-string or
                // null content, becomes 收货, and placeOrder_Click reads this label to pick the
                // side.
                sale_buy_direction.Content = ((sale_buy_direction.Content as string) == "收货" ? "交货" : "收货");
                sale_buy_direction.Focus();
                (sender as Button).Focus();
            }
            catch (Exception f)
            {
                string fileMessage = "Message:" + f.Message + "\nSource:" + f.Source + "\nStackTrace:" + f.StackTrace;
                CommonData.logInstance.Debug(fileMessage);
            }
        }

        //选择客户
        private void custom_code_Click(object sender, RoutedEventArgs e)
        {
            //客户名获得焦点
            try
            {
                // This only moves keyboard focus to the customer name box and selects nothing
                // itself.
                custname_.Focus();
            }
            catch (Exception f)
            {
                string fileMessage = "Message:" + f.Message + "\nSource:" + f.Source + "\nStackTrace:" + f.StackTrace;
                CommonData.logInstance.Debug(fileMessage);
            }
        }

        /// <summary>
        /// Holds the side code from the most recent placeOrder_Click: "b" when the label reads 收货,
        /// otherwise "s".
        /// </summary>
        private string tradeOrt = "";
        private string tradeAmt = "";
        /// <summary>
        /// 发起委托操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void placeOrder_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // 委托方向
                if ((sale_buy_direction.Content as string) == "收货")
                {
                    // The side is worked out before validation, so it is overwritten even when a
                    // later check makes the method return early.
                    tradeOrt = "b";
                }
                else
                {
                    tradeOrt = "s";
                }
                // 合约代码
                if (prodId == "")
                {
                    // The checks run in order (contract, quantity, then customer), and the first
                    // failure shows a prompt and returns without sending.
                    MessageBox.Show("请选择合约代码！", "提示");
                    return;
                }
                // 委托数量
                if (lot_value.Text == "")
                {
                    MessageBox.Show("输入委托数量！", "提示");
                    return;
                }
                // 客户
                if (custname_.Text == "")
                {
                    // custname_ is filled by UpdateFunInfo or UpdateCus, so an order needs a funds
                    // reply or a customer choice first.
                    MessageBox.Show("请选择客户","提示");
                    return;
                }
                // The payload is a comma-separated list of key=value pairs, with conditionType
                // always 0. For example:
                // prodId=P,tradeOrt=b,conditionType=0,tradeUserCode=U,entrUserCode=E,tradeAmt=3.
                string tradeCondType = "conditionType=0,";
                string tradeSeat = "";
                tradeSeat = "tradeUserCode=" + CommonData.tradeUserCode + ",";
                string tradeEntr = "entrUserCode=" + CommonData.entrUserCode + ",";
                string tradePCod = "prodId=" + prodId + ",";
                string message = "";
                message = tradePCod + "tradeOrt=" + tradeOrt + "," + tradeCondType + tradeSeat + tradeEntr;
                message += "tradeAmt=" + lot_value.Text;
                // Unlike the queries, the order goes out with an empty unique id and without a
                // MsgUniqueMap entry.
                message = DataParse.getBusinessHead("G303", message, true, "");
                //打印提交订单

                string message1 = "";
                message1 += "合约代码：" + prodId + "\n";
                message1 += "委托数量：" + lot_value.Text + "\n";
                message1 += "买卖方向：" + sale_buy_direction.Content + "\n";
                message1 += "\t\t确定要进行交易吗？";

                // The confirmation shows the contract, quantity and side label. Only OK sends the
                // prepared message, and Cancel drops it.
                MessageBoxResult mrt = MessageBox.Show(message1, "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question);

                if (mrt == MessageBoxResult.OK)
                {
                    CommonData.asyncs.Send(message);
                }
            }
            catch (Exception f)
            {
                string fileMessage = "Message:" + f.Message + "\nSource:" + f.Source + "\nStackTrace:" + f.StackTrace;
                CommonData.logInstance.Debug(fileMessage);
            }
        }

        /// <summary>
        /// 委托申报结果数据更新
        /// </summary>
        /// <param name="x39">错误信息ID</param>
        /// <param name="x40">错误信息内容</param>
        public void RefreshBG(string x39, string x40)
        {
            try
            {
                if (x39 != "00000000")
                {
                    MessageBox.Show(x40, "提示");
                }
            }
            catch (Exception f)
            {
                string fileMessage = "Message:" + f.Message + "\nSource:" + f.Source + "\nStackTrace:" + f.StackTrace;
                CommonData.logInstance.Debug(fileMessage);
            }
        }

        /// <summary>
        /// "00000000" and an empty x39 both count as success, and the type argument is not read. On
        /// failure the text comes from errorInfoDic, and an unknown code gives a prompt with blank
        /// detail. On success the same funds, position and storage queries as a contract selection
        /// are sent again for selectedProid.
        /// </summary>
        public void Refresh(string x39, string type)
        {
            try
            {
                if (x39 != "00000000" && x39 != "")
                {
                    string info = "";
                    if (CommonData.errorInfoDic.ContainsKey(x39))
                    {
                        info = CommonData.errorInfoDic[x39];
                    }
                    MessageBox.Show("交割申报数据发送失败: " + info, "提示");
                }
                else
                {
                    MessageBox.Show("交割申报数据发送成功", "提示");

                    if (!(CommonData.branchType == "01" && CommonData.tradeUserCode == ""))
                    {
                        //客户资金查询
                        string busiParam = "tradeUserCode=" + CommonData.tradeUserCode;
                        string uniqueID = DataParse.getUUID();
                        string message = DataParse.getBusinessHead("G404", busiParam, true, uniqueID);
                        CommonData.MsgUniqueMap.Add(uniqueID, "G303WinObj");
                        CommonData.asyncs.Send(message);

                        uniqueID = DataParse.getUUID();
                        busiParam = "prodId=" + selectedProid + ",tradeUserCode=" + CommonData.tradeUserCode;
                        message = DataParse.getBusinessHead("G405", busiParam, true, uniqueID);
                        CommonData.MsgUniqueMap.Add(uniqueID, "G303WinObj");
                        CommonData.asyncs.Send(message);

//储位
                        if (CommonData.ProdType02Map.ContainsKey(selectedProid))
                        {
                            string[] valueMessage = CommonData.ProdType02Map[selectedProid].Split(new char[] { ':' });
                            uniqueID = DataParse.getUUID();
                            busiParam = "prodId=" + valueMessage[0] + ",tradeUserCode=" + CommonData.tradeUserCode;
                            message = DataParse.getBusinessHead("G406", busiParam, true, uniqueID);
                            CommonData.MsgUniqueMap.Add(uniqueID, "G303WinObj");
                            CommonData.asyncs.Send(message);
                        }
                    }                    
                }
            }
            catch (Exception f)
            {
                string fileMessage = "Message:" + f.Message + "\nSource:" + f.Source + "\nStackTrace:" + f.StackTrace;
                CommonData.logInstance.Debug(fileMessage);
            }

        }

        /// <summary>
        /// Mirrors prodId for the reply filters and the queries. It is public and read as the
        /// current contract by UpdatePositionInfo and UpdateStorageInfo.
        /// </summary>
        public string selectedProid = "";         
        /// <summary>
        /// UpdateFunInfo, UpdatePositionInfo and UpdateStorageInfo read these public reply holders,
        /// and the selection handler also shows the G405 and G406 values directly.
        /// </summary>
        public G404 G404Data = new G404();
        public G405 G405Data = new G405();
        /// <summary>
        /// Taken by UpdatePositionInfo while it compares G405Data with the selection and copies it
        /// to the screen.
        /// </summary>
        private object G405Lock = new object();
        //储位信息
        public G406 G406Data = new G406();
        /// <summary>
        /// Taken by UpdateStorageInfo around its comparison and copy of G406Data.
        /// </summary>
        private object G406Lock = new object();
        public string PRODIDA = "";
        public string LONGAMT = "";
        public string SHORTAMT = "";
        public string PRODIDB = "";
        public string CURRSTOR = "";
        public string USESTOR = "";
        //更新品种位置（长、短委托标准仓单数量）
        public void UpdatePositionInfo()
        {
            try
            {
                // The lock is held while Invoke runs the delegate synchronously on the UI thread,
                // so the values copied are the ones that passed the comparison.
                lock (G405Lock)  // avoid the (multithreading) data chaos
                {
//G405返回中有品种代码
                    if (G405Data.PRODID == selectedProid)
                    {
                        // A reply is shown only when its PRODID equals the current selection. For
                        // example, a late reply for a contract the user has already left is
                        // ignored.
                        Application.Current.Dispatcher.Invoke(delegate
                        {
                            PRODIDA_.Text = G405Data.PRODID;
                            LONGAMT_.Text = G405Data.LONGAMT;
                            SHORTAMT_.Text = G405Data.SHORTAMT;
                        });
                    }
                    
                } 
            }
            catch (Exception f)
            {
                string fileMessage = "Message:" + f.Message + "\nSource:" + f.Source + "\nStackTrace:" + f.StackTrace;
                CommonData.logInstance.Debug(fileMessage);
            }
        }
        //更新储位信息
        public void UpdateStorageInfo()
        {
            try
            {
                lock (G406Lock)  // avoid the (multithreading) data chaos
                {
//G406返回中有品种代码
                    if (CommonData.ProdType02Map.ContainsKey(selectedProid))
                    {
                        // As with the G406 query, only the first colon field of the mapping is
                        // compared. A contract missing from ProdType02Map leaves the storage boxes
                        // untouched.
                        string[] valueMessage = CommonData.ProdType02Map[selectedProid].Split(new char[] { ':' });
                        if (G406Data.PRODID == valueMessage[0])
                        {
                            Application.Current.Dispatcher.Invoke(delegate
                            {
                                PRODIDB_.Text = G406Data.PRODID;
                                CURRSTOR_.Text = G406Data.CURRSTOR;
                                USESTOR_.Text = G406Data.USESTOR;
                            });
                        }
                    }                  
                } 
            }
            catch (Exception f)
            {
                string fileMessage = "Message:" + f.Message + "\nSource:" + f.Source + "\nStackTrace:" + f.StackTrace;
                CommonData.logInstance.Debug(fileMessage);
            }
        }
        //更新资金
        public void UpdateFunInfo()
        {
            try
            {
                // The same funds values are written into this panel and into the G301 and G305
                // panels. If either of those objects is missing, the writes made before it stay,
                // and the exception reaches the catch below.
                Application.Current.Dispatcher.Invoke(delegate
                {
                    //客户资金
                    custname_.Text = G404Data.custname;
                    balAval_.Text = G404Data.balAval;
                    balDraw_.Text = G404Data.balDraw;
                    formFroz_.Text = G404Data.formFroz;
                    CommonData.G301WinObj.custname_.Text = G404Data.custname;
                    CommonData.G301WinObj.balAval_.Text = G404Data.balAval;
                    CommonData.G301WinObj.balDraw_.Text = G404Data.balDraw;
                    CommonData.G301WinObj.formFroz_.Text = G404Data.formFroz;
                    CommonData.G305WinObj.custname_.Text = G404Data.custname;
                    CommonData.G305WinObj.balAval_.Text = G404Data.balAval;
                    CommonData.G305WinObj.balDraw_.Text = G404Data.balDraw;
                    CommonData.G305WinObj.formFroz_.Text = G404Data.formFroz;
                });
            }
            catch (Exception f)
            {
                string fileMessage = "Message:" + f.Message + "\nSource:" + f.Source + "\nStackTrace:" + f.StackTrace;
                CommonData.logInstance.Debug(fileMessage);
            }
           
        }

        //查询客户资金及品种位置
        private void query_Click_1(object sender, RoutedEventArgs e)
        {



            try
            {
                //查信
                if (selectedProid == "")
                {
                    // Unlike the selection handler and Refresh, this query does not check
                    // branchType or the user code. It needs only a chosen contract.
                    MessageBox.Show("请选择待查合约号", "提示");
                    return;
                }
                string busiParam = "tradeUserCode=" + CommonData.tradeUserCode;
                string uniqueID = DataParse.getUUID();
                string message = DataParse.getBusinessHead("G404", busiParam, true, uniqueID);
                CommonData.MsgUniqueMap.Add(uniqueID, "G303WinObj");
                CommonData.asyncs.Send(message);
                uniqueID = DataParse.getUUID();
                busiParam = "prodId=" + selectedProid + ",tradeUserCode=" + CommonData.tradeUserCode;
                message = DataParse.getBusinessHead("G405", busiParam, true, uniqueID);
                CommonData.MsgUniqueMap.Add(uniqueID, "G303WinObj");
                CommonData.asyncs.Send(message);
//储位
                if (CommonData.ProdType02Map.ContainsKey(selectedProid))
                {
                    string[] valueMessage = CommonData.ProdType02Map[selectedProid].Split(new char[] { ':' });
                    uniqueID = DataParse.getUUID();
                    busiParam = "prodId=" + valueMessage[0] + ",tradeUserCode=" + CommonData.tradeUserCode;
                    message = DataParse.getBusinessHead("G406", busiParam, true, uniqueID);
                    CommonData.MsgUniqueMap.Add(uniqueID, "G303WinObj");
                    CommonData.asyncs.Send(message);
                }
            }
            catch (Exception f)
            {

                string fileMessage = "Message:" + f.Message + "\nSource:" + f.Source + "\nStackTrace:" + f.StackTrace;
                CommonData.logInstance.Debug(fileMessage);

            }
        }

        //同时滚动合约和均价
        private void sv2_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            try
            {
                double margTop = 0;
                // The line moves against the scroll change times a per-font row height of 29, 33
                // or 37. For example, a VerticalChange of 2 with font "m" moves it up 66. Any
                // other font size sets margTop to 0 and snaps the line to the top.
                if (CommonData.fontsize == "s")
                {
                    margTop = line.Margin.Top - e.VerticalChange * 29; //最好是每一行的高度
                }
                else if (CommonData.fontsize == "m")
                {
                    margTop = line.Margin.Top - e.VerticalChange * 33; //最好是每一行的高度
                }
                else if (CommonData.fontsize == "l")
                {
                    margTop = line.Margin.Top - e.VerticalChange * 37; //最好是每一行的高度
                }
                // This writes through CommonData.G303WinObj, which the constructor set to this
                // instance.
                CommonData.G303WinObj.line.Margin = new Thickness(0, margTop, 0, 0);
            }
            catch (Exception f)
            {
                string fileMessage = "Message:" + f.Message + "\nSource:" + f.Source + "\nStackTrace:" + f.StackTrace;
                CommonData.logInstance.Debug(fileMessage);
            }
        }

        /// <summary>
        /// 数字输入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lot_value_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                TextBox tx = sender as TextBox;
                // Numpad digits, the numpad decimal key and Tab pass whatever the modifiers are.
                // Top-row digits and OemPeriod pass only when the modifiers are not exactly Shift
                // alone, so a second dot is refused when the text already holds one. Every other
                // key is marked handled.
                if ((e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || e.Key == Key.Decimal || (e.Key.ToString() == "Tab"))
                {
                    if (tx.Text.Contains(".") && e.Key == Key.Decimal)
                    {
                        e.Handled = true;

                        return;
                    }
                    e.Handled = false;
                }
                else if (((e.Key >= Key.D0 && e.Key <= Key.D9) || e.Key == Key.OemPeriod) &&
                    !(e.KeyboardDevice.Modifiers == ModifierKeys.Shift))
                {
                    if (tx.Text.Contains(".") && e.Key == Key.OemPeriod)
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
            catch (Exception f)
            {
                string fileMessage = "Message:" + f.Message + "\nSource:" + f.Source + "\nStackTrace:" + f.StackTrace;
                CommonData.logInstance.Debug(fileMessage);
            }
        }


        /// <summary>
        /// Only insertions are checked. Deletions and events with no change pass through untouched.
        /// </summary>
        private void lot_value_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tx = sender as TextBox;
            try
            {
                if (e.Changes.Count > 0)
                {
                    TextChange[] tcList = new TextChange[e.Changes.Count];
                    e.Changes.CopyTo(tcList, 0);
                    // 修改位置
                    int pos = tcList[0].Offset;

                    if (tcList[0].AddedLength > 0)
                    {
                        if (tx.Text == "")
                        {
                            tx.Text = "0";
                            return;
                        }


                        // Text that is no longer an integer has the inserted characters removed
                        // and the caret put back at the insertion point. For example, typing "."
                        // after "12" gives "12.", which fails IsNumber and returns to "12", so
                        // decimals let through by the KeyDown filter are stripped here.
                        if (!IsNumber(tx.Text))
                        {
                            tx.Text = tx.Text.Remove(pos, tcList[0].AddedLength);
                            tx.Select(pos, 0);
                        }
                        // Re-parsing normalizes the text, so "007" becomes "7". Any parse failure
                        // falls to the catch, which resets the box to "0".
                        tx.Text = int.Parse(tx.Text).ToString();
                    }
                }
                else
                {
                    return;
                }

            }
            catch (Exception f)
            {
                tx.Text = "0";
                string fileMessage = "Message:" + f.Message + "\nSource:" + f.Source + "\nStackTrace:" + f.StackTrace;
                CommonData.logInstance.Debug(fileMessage);

            }
        }

        /// <summary>
        /// 数字检查
        /// </summary>
        /// <param name="str_number"></param>
        /// <returns></returns>
        public bool IsNumber(String str_number)
        {
            try
            {
                // Spaces are rejected explicitly because Int32.TryParse with default styles
                // accepts leading and trailing white space. A leading sign such as "-3" still
                // passes. A null argument throws inside the try and returns false.
                if (str_number.Contains(" ")) return false;
                int qa = 0;
                return Int32.TryParse(str_number, out qa);
            }
            catch (Exception f)
            {
                string fileMessage = "Message:" + f.Message + "\nSource:" + f.Source + "\nStackTrace:" + f.StackTrace;
                CommonData.logInstance.Debug(fileMessage);
                return false;
            }
        }

        /// <summary>
        /// Selecting a row in the deal grid has no effect.
        /// </summary>
        private void G303BidAskList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
        /// <summary>
        /// Shows CommonData.curCusStr as the customer name, which satisfies the customer check in
        /// placeOrder_Click.
        /// </summary>
        public void UpdateCus()
        {
            try
            {
                Application.Current.Dispatcher.Invoke(delegate
                {
                    custname_.Text = CommonData.curCusStr;
                });
            }
            catch (Exception f)
            {
                string fileMessage = "Message:" + f.Message + "\nSource:" + f.Source + "\nStackTrace:" + f.StackTrace;
                CommonData.logInstance.Debug(fileMessage);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Branch type "01" enables the customer selection button and "02" disables it. Any
                // other value leaves the button as the XAML declares it.
                if (CommonData.branchType == "01")
                {
                    seatCusSelBtn.IsEnabled = true;
                }
                if (CommonData.branchType == "02")
                {
                    seatCusSelBtn.IsEnabled = false;
                }
            }
            catch (Exception f)
            {
                string fileMessage = "Message:" + f.Message + "\nSource:" + f.Source + "\nStackTrace:" + f.StackTrace;
                CommonData.logInstance.Debug(fileMessage);
            }
        }
//排序

        private void G303BidAskList_Sorting(object sender, DataGridSortingEventArgs e)
        {
            // Marking the event handled cancels DataGrid's built-in column sort, so rows keep the
            // order of the bound view.
            e.Handled = true;
        }
    }
}
