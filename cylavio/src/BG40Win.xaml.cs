/*
 * A WPF user control that shows two DataGrids: mhdp_mhdlst, bound to the shared
 * CommonData.BG40Data table with some order statuses filtered out, and mhdp_mselst, bound to
 * CommonData.BGmdData. A right-button press on an order row records the pointer position, selects
 * the row and attaches contextMenu only for certain statuses. The menu click hit-tests that same
 * stored position again, confirms with the user, and sends a G306 cancel request keyed by the
 * row's localOrderNo through CommonData.asyncs. The constructor stores the instance in three
 * CommonData fields, so code holding those references can call Refresh to redraw a grid or show a
 * cancel-failure message. The remaining handlers give the seat-code and client-code text boxes
 * placeholder text and key and text filtering.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Xceed.Wpf.AvalonDock.Layout;
using ContextMenu = System.Windows.Controls.ContextMenu;
using MenuItem = System.Windows.Controls.MenuItem;

namespace cylavio
{
    /// <summary>
    /// BG40Win.xaml 的交互逻辑
    /// </summary>
    public partial class BG40Win : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Pointer position relative to mhdp_mhdlst, captured on every right-button press.
        /// MenuItem_Click hit-tests this stored point rather than the menu's own position, so it
        /// must be set by mhdp_mhdlst_PreviewMouseRightButtonDown before the menu can be used.
        /// </summary>
        private Point p;
        /// <summary>
        /// Row shape with twelve string columns. Every value is kept as text, including price and
        /// quantity, so nothing here parses or checks numbers. It is only built in DataBinding.
        /// </summary>
        public class reportItem
        {
            public string Repnum
            { get; set; }
            public string Market
            { get; set; }
            public string Con
            { get; set; }
            public string Cus
            { get; set; }
            public string Sta
            { get; set; }
            public string Sel
            { get; set; }
            public string Opn
            { get; set; }
            public string Pri
            { get; set; }
            public string Tot
            { get; set; }
            public string Lft
            { get; set; }
            public string Tim
            { get; set; }
            public string Jyy
            { get; set; }

            /// <summary>
            /// Arguments are assigned to the properties strictly by position, so callers must pass
            /// them in declaration order (repnum first, jyy last).
            /// </summary>
            public reportItem(string repnum,string market, string con, string cus, string sta, string sel, string opn, string pri,
                string tot,string lft, string tim, string jyy)
            {
                this.Repnum = repnum;
                this.Market = market;
                this.Con = con;
                this.Cus = cus;
                this.Sta = sta;
                this.Sel = sel;
                this.Opn = opn;
                this.Pri = pri;
                this.Tot = tot;
                this.Lft = lft;
                this.Tim = tim;
                this.Jyy = jyy;
            }
        }
        /// <summary>
        /// Row shape with ten string columns. It is also only used by DataBinding, and all of its
        /// values are plain strings.
        /// </summary>
        public class dealItem
        {
            public string Delnum
            { get; set; }
            public string Market
            { get; set; }
            public string Con
            { get; set; }
            public string Cus
            { get; set; }
            public string Sel
            { get; set; }
            public string Opn
            { get; set; }
            public string Pri
            { get; set; }
            public string Tot
            { get; set; }
            public string Num
            { get; set; }
            public string Tim
            { get; set; }
 
            /// <summary>
            /// Positional like reportItem: the ten arguments map in order from delnum to tim.
            /// </summary>
            public dealItem(string delnum, string market, string con, string cus, string sel, string opn, string pri,
                string tot, string num, string tim)
            {
                this.Delnum = delnum;
                this.Market = market;
                this.Con = con;
                this.Cus = cus;
                this.Sel = sel;
                this.Opn = opn;
                this.Pri = pri;
                this.Tot = tot;
                this.Num = num;
                this.Tim = tim;
            }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public BG40Win()
        {
            // Any failure is only logged, so the control can come up with one or both grids
            // unbound. Later handlers then hit-test rows whose items are not DataRowView.
            try
            {
                InitializeComponent();
                // The same instance is registered under three shared names. Whatever holds
                // BG40WinObj, BGmdWinObj or G306WinObj reaches this object, for example to call
                // Refresh.
                CommonData.BG40WinObj = this;
                CommonData.BGmdWinObj = this;
                CommonData.G306WinObj = this;

                // DefaultView is the single default view of the table. The row filter set next
                // therefore also applies to every other consumer of BG40Data.DefaultView, not just
                // this grid.
                mhdp_mhdlst.ItemsSource = CommonData.BG40Data.DefaultView;
                // DataView filter expression: rows whose orderStatus equals any of these nine
                // codes are hidden. For example, a row with status "04" disappears, while "o" or
                // "p" stays visible and can be offered for cancellation.
                CommonData.BG40Data.DefaultView.RowFilter = "orderStatus not in ('04', '07', '12', 'c', 'd', 's', 'u', 'a','e')";
                mhdp_mselst.ItemsSource = CommonData.BGmdData.DefaultView;
            }
            catch (Exception es)
            {
                string ss = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(ss);
            }
        }
        /// <summary>
        /// Fills both grids with ten identical rows of fixed literal values. The reportItem list
        /// goes to mhdp_mselst and the dealItem list to mhdp_mhdlst. Assigning ItemsSource replaces
        /// the DataView bindings made in the constructor, so the grids stop following BG40Data and
        /// BGmdData until ItemsSource is set again. Their items also stop being DataRowView, which
        /// the right-click and cancel handlers depend on.
        /// </summary>
        public void DataBinding()//测试报单数据
        {
            try
            {
                List<reportItem> items = new List<reportItem>();//市场 合约 客户 状态 席位 开平 价格 数量 剩余 报单时间 交易员
                for (int i = 0; i < 10; i++)
                {
                    reportItem item = new reportItem("111", "113421", "11.351", "111", "111", "1543511", "111", "111", "135", "135341", "1671", "1721");
                    items.Add(item);
                }
                List<dealItem> items2 = new List<dealItem>();//市场 合约 客户 状态 席位 开平 价格 数量 报单时间
                for (int i = 0; i < 10; i++)
                {
                    dealItem item = new dealItem("11.351", "111", "111", "1543511", "111", "111", "135", "135341", "1671", "1721");
                    items2.Add(item);
                }
                mhdp_mselst.ItemsSource = items;
                mhdp_mhdlst.ItemsSource = items2;
            }
            catch (Exception es)
            {
                string ss = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(ss);
            }
        }
        /// <summary>
        /// Selects the first entry when the combo box loads. A sender that is not a ComboBox fails
        /// the cast, and the exception is only logged.
        /// </summary>
        private void mhdp_seacod_Loaded(object sender, RoutedEventArgs e)//席位代码下拉框对数据进行初始化
        {
            try
            {
                ComboBox myComboBox = (ComboBox)sender;
                myComboBox.SelectedIndex = 0;
            }
            catch (Exception es)
            {
                string ss = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(ss);
            }
        }

        /// <summary>
        /// Cancel command from the order grid's context menu. It repeats the hit test at p because
        /// the menu click carries no row of its own. Only rows in status "o" or "p" may be
        /// cancelled here, and after OK is confirmed the request is sent with no local change to
        /// the row.
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)//菜单栏——撤单
        {
            try
            {
                Thread.Sleep(200);
                // If nothing lies under p, HitTest returns null and the VisualHit access below
                // throws. The catch block logs it and no request is sent.
                var aa = VisualTreeHelper.HitTest(mhdp_mhdlst, p);
                // Only a hit on a TextBlock, which is the cell text, resolves to a row. Clicks on
                // cell padding or empty grid area leave rww null and end the handler silently.
                TextBlock senders = aa.VisualHit as TextBlock;
                DataGridRow rww = null;
                if (senders != null)
                {
                    rww = GetParentObject<DataGridRow>(senders);
                    if (rww == null) { return; }
                    // Rows that are not laid out, visible, enabled or loaded, for instance
                    // recycled containers during scrolling, are ignored rather than cancelled.
                    if (!rww.IsArrangeValid || !rww.IsEnabled || !rww.IsHitTestVisible || !rww.IsVisible || !rww.IsLoaded) return;
                    if (rww.IsMeasureValid == false) return;
                    rww.IsSelected = true;
                }
                if (rww == null)
                {
                    return;
                }
                // Assumes the grid item is a DataRowView with an orderStatus column. If the `as`
                // cast yields null, the indexer throws and the exception is only logged.
                string status = (rww.Item as System.Data.DataRowView)["orderStatus"].ToString();

                // This check is narrower than the right-click check, which also accepts "05" and
                // "06". For those two statuses the menu appears, but clicking it shows the
                // not-allowed message.
                if (Array.IndexOf(new string[] { "o", "p" }, status) < 0)
                {
                    System.Windows.MessageBox.Show("当前报单状态不允许撤销！", "提示");
                    return;
                }
                string instID = (rww.Item as System.Data.DataRowView)["instID"].ToString();
                string clientID = (rww.Item as System.Data.DataRowView)["clientID"].ToString();
                string orderNo= (rww.Item as System.Data.DataRowView)["orderNo"].ToString();
                // The confirmation shows instrument, client and order number from the same row.
                // Choosing Cancel, or closing the dialog, falls into the empty branch and nothing
                // is sent.
                if (System.Windows.Forms.MessageBox.Show("合约代码：" + instID + "\n客户号：" + clientID + "\n报单编号：" + orderNo + "\n    是否撤单？", "是否撤单",
                    System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question)
                  != System.Windows.Forms.DialogResult.OK)
                {
                }
                else
                {
                    string entrNo = (rww.Item as System.Data.DataRowView)["localOrderNo"].ToString();
                    // An empty localOrderNo stops the request before anything goes to the
                    // connection, because the body needs it as its only key.
                    if (entrNo == "")
                    {
                        System.Windows.MessageBox.Show("交易流水号为空！", "提示");
                        return;
                    }
                    // Request body before the header is added. For example, localOrderNo "123"
                    // gives "entrNo=123", which getBusinessHead then wraps as a G306 message.
                    string strc = "entrNo=" + entrNo;
                    strc = DataParse.getBusinessHead("G306", strc, true, "");
                    CommonData.asyncs.Send(strc);
                }

            }
            catch (Exception es)
            {
                string ss = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(ss);
            }



        }
        ///<summary>
        ///寻找父容器 
        /// </summary>
        public T GetParentObject<T>(DependencyObject obj) where T : FrameworkElement//T：可以获取任意容器
        {
            try
            {
                // VisualTreeHelper.GetParent throws for objects that are not Visual or Visual3D.
                // The catch below turns that into a null result, the same as "not found".
                DependencyObject parent = VisualTreeHelper.GetParent(obj);
                while (parent != null)
                {
                    if (parent is T)//如果父控件类型是T，则返回
                    {
                        return (T)parent;
                    }
                    parent = VisualTreeHelper.GetParent(parent);
                }
                return null;
            }
            catch (Exception es)
            {
                string ss = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(ss);
                return null;
            }
        }

        private void callThrift(object obj)
        {
            
        }

        /// <summary>
        /// Decides, on every right-button press, whether the order grid offers a context menu. It
        /// runs as a tunnelling Preview event, so the decision is made before the DataGrid handles
        /// the click.
        /// </summary>
        private void mhdp_mhdlst_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The menu is removed first, so every early return below leaves the grid with no
                // menu. Otherwise a menu attached for an earlier cancellable row would open over a
                // row that is not cancellable.
                mhdp_mhdlst.ContextMenu = null;
                // The stored position is the only link to MenuItem_Click, which hit-tests it again
                // when the user picks the menu entry.
                p = e.GetPosition(mhdp_mhdlst);
                var aa = VisualTreeHelper.HitTest(mhdp_mhdlst, p);
                TextBlock senders = aa.VisualHit as TextBlock;
                DataGridRow rww = null;
                if (senders != null)
                {
                    rww = GetParentObject<DataGridRow>(senders);
                    if (rww == null) { return; }
                    if (!rww.IsArrangeValid || !rww.IsEnabled || !rww.IsHitTestVisible || !rww.IsVisible || !rww.IsLoaded) return;
                    if (rww.IsMeasureValid == false) return;
                    // Focusing and selecting the row makes the highlighted row match the one the
                    // menu acts on.
                    rww.Focus();
                    rww.IsSelected = true;
                }
                if (rww == null)
                {
                    return;
                }
                string status = (rww.Item as System.Data.DataRowView)["orderStatus"].ToString();
                // Statuses that get the menu. "o" and "p" can actually be cancelled in
                // MenuItem_Click, while "05" and "06" only get the menu.
                string[] statusArr = new string[] { "o", "p", "05", "06" };
                if (Array.IndexOf(statusArr, status) < 0)
                {
                    mhdp_mhdlst.ContextMenu = null;
                    return;
                }
                mhdp_mhdlst.ContextMenu = contextMenu;
            }
            catch (Exception es)
            {
                string ss = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(ss);
            }
        }

        private void mhdp_mhdlst_MouseDoubleClick(object sender, MouseButtonEventArgs e)//双击
        {
            
        }

        private void callthrift(object obj)
        {
            
        }

        /// <summary>
        /// Text filter for the seat-code box. It inspects only the first change in the event, and a
        /// failed ValidationRule.seachk check strips exactly the inserted characters. For example,
        /// with text "AB", typing "#" at offset 2 gives Offset 2 and AddedLength 1; if
        /// seachk("AB#") fails, Remove(2,1) restores "AB" and the caret returns to 2.
        /// </summary>
        private void mhdp_seacod_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox currentText = sender as TextBox;
            try
            {
                if (e.Changes.Count > 0)//如果有内容改变
                {
                    // The placeholder text is not user input, so it skips validation. Otherwise
                    // restoring the placeholder in LostFocus would be run through seachk.
                    if (currentText.Text == "席位代码") return;
                    TextChange[] lists = new TextChange[e.Changes.Count];
                    e.Changes.CopyTo(lists, 0);
                    int num = lists[0].Offset;//替换部分开始下标
                    if (lists[0].AddedLength > 0)//如果输入长度大于0
                    {
                        // Only an empty box gets "0" here. The assignment raises TextChanged
                        // again, and that nested call then processes the new "0".
                        if (currentText.Text == "") { currentText.Text = "0"; return; }
                        int currentNumber = 0;
                        if (ValidationRule.seachk(currentText.Text) != true)
                        {
                            // Setting Text raises TextChanged again, so the shortened text goes
                            // through this same check once more before the caret is placed.
                            currentText.Text = currentText.Text.Remove(num, lists[0].AddedLength);
                            currentText.Select(num, 0);
                        }
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception es)
            {
                // On any exception the box is cleared, which again raises TextChanged. A later
                // LostFocus will put the placeholder back.
                currentText.Text = "";
                string ss = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(ss);
            }
        }

        /// <summary>
        /// Key filter for the seat code: it lets digits from both the main row and the numpad,
        /// letters A to Z and Tab through. Every other key that reaches this handler is marked
        /// handled. Modifiers are not checked, so Shift+1 passes here as D1, and the resulting
        /// character is left to the TextChanged check.
        /// </summary>
        private void mhdp_seacod_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                TextBox currentText = sender as TextBox;
                if ((e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || (e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.A && e.Key <= Key.Z) || e.Key.ToString() == "Tab")
                {
                    e.Handled = false;
                    return;
                }
                else
                    e.Handled = true;
            }
            catch (Exception es)
            {
                string ss = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(ss);
            }
        }

        /// <summary>
        /// Key filter for the client code: numpad digits and Tab are accepted, and so are main-row
        /// digits and the period as long as the modifier state is not Shift.
        /// </summary>
        private void mhdp_cuscod_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                TextBox currentText = sender as TextBox;
                if ((e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || e.Key.ToString() == "Tab")
                {
                    if (currentText.Text.Contains(".") && e.Key == Key.Decimal)//限制只能输入一个小数点
                    {
                        e.Handled = true;
                        return;
                    }
                    e.Handled = false;
                }
                else if (((e.Key >= Key.D0 && e.Key <= Key.D9) || e.Key == Key.OemPeriod) && e.KeyboardDevice.Modifiers != ModifierKeys.Shift)
                {
                    // At most one decimal point: once the text holds ".", another period key is
                    // swallowed. For example, "12.5" followed by "." stays "12.5".
                    if (currentText.Text.Contains(".") && e.Key == Key.OemPeriod)//限制只能输入一个小数点
                    {
                        e.Handled = true;
                        return;
                    }
                    e.Handled = false;
                }
                else
                    e.Handled = true;

            }
            catch (Exception es)
            {
                string ss = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(ss);
            }
        }

        /// <summary>
        /// For the client-code box, the only text-level handling is the placeholder skip and
        /// putting "0" into an empty box after an insertion. Beyond the key filter there is no
        /// content validation.
        /// </summary>
        private void mhdp_cuscod_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                TextBox currentText = sender as TextBox;
                if (e.Changes.Count > 0)//如果有内容改变
                {
                    // Skipping the placeholder keeps the LostFocus restore from being treated as
                    // typed input.
                    if (currentText.Text == "客户代码") return;
                    TextChange[] lists = new TextChange[e.Changes.Count];
                    e.Changes.CopyTo(lists, 0);
                    int num = lists[0].Offset;//替换部分开始下标
                    if (lists[0].AddedLength > 0)//如果输入长度大于0
                    {
                        if (currentText.Text == "") { currentText.Text = "0"; return; }
                        int currentNumber = 0;
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception es)
            {
                string ss = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(ss);
            }
        }

        /// <summary>
        /// Same placeholder and empty-to-"0" handling as mhdp_seacod_TextChanged, but without the
        /// seachk check. On an exception it clears the box, just like that handler.
        /// </summary>
        private void mhdp_seacod_TextChanged_1(object sender, TextChangedEventArgs e)
        {
            TextBox currentText = sender as TextBox;
            try
            {
                if (e.Changes.Count > 0)//如果有内容改变
                {
                    if (currentText.Text == "席位代码") return;
                    TextChange[] lists = new TextChange[e.Changes.Count];
                    e.Changes.CopyTo(lists, 0);
                    int num = lists[0].Offset;//替换部分开始下标
                    if (lists[0].AddedLength > 0)//如果输入长度大于0
                    {
                        if (currentText.Text == "") { currentText.Text = "0"; return; }
                        int currentNumber = 0;
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception es)
            {
                currentText.Text = "";
                string ss = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(ss);
            }
        }

        /// <summary>
        /// Identical key filter to mhdp_seacod_KeyDown: digits, letters A to Z and Tab pass, and
        /// everything else is swallowed.
        /// </summary>
        private void mhdp_seacod_KeyDown_1(object sender, KeyEventArgs e)
        {
            try
            {
                TextBox currentText = sender as TextBox;
                if ((e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || (e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.A && e.Key <= Key.Z) || e.Key.ToString() == "Tab")
                {
                    e.Handled = false;
                    return;
                }
                else
                    e.Handled = true;
            }
            catch (Exception es)
            {
                string ss = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(ss);
            }
        }

        /// <summary>
        /// Identical key filter to mhdp_cuscod_KeyDown, including the single-period rule for
        /// main-row periods.
        /// </summary>
        private void mhdp_cuscod_KeyDown_1(object sender, KeyEventArgs e)
        {
            try
            {
                TextBox currentText = sender as TextBox;
                if ((e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || e.Key.ToString() == "Tab")
                {
                    if (currentText.Text.Contains(".") && e.Key == Key.Decimal)//限制只能输入一个小数点
                    {
                        e.Handled = true;
                        return;
                    }
                    e.Handled = false;
                }
                else if (((e.Key >= Key.D0 && e.Key <= Key.D9) || e.Key == Key.OemPeriod) && e.KeyboardDevice.Modifiers != ModifierKeys.Shift)
                {
                    if (currentText.Text.Contains(".") && e.Key == Key.OemPeriod)//限制只能输入一个小数点
                    {
                        e.Handled = true;
                        return;
                    }
                    e.Handled = false;
                }
                else
                    e.Handled = true;

            }
            catch (Exception es)
            {
                string ss = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(ss);
            }
        }

        /// <summary>
        /// Identical to mhdp_cuscod_TextChanged: placeholder skip plus "0" for an empty box, with
        /// no other checks.
        /// </summary>
        private void mhdp_cuscod_TextChanged_1(object sender, TextChangedEventArgs e)
        {
            try
            {
                TextBox currentText = sender as TextBox;
                if (e.Changes.Count > 0)//如果有内容改变
                {
                    if (currentText.Text == "客户代码") return;
                    TextChange[] lists = new TextChange[e.Changes.Count];
                    e.Changes.CopyTo(lists, 0);
                    int num = lists[0].Offset;//替换部分开始下标
                    if (lists[0].AddedLength > 0)//如果输入长度大于0
                    {
                        if (currentText.Text == "") { currentText.Text = "0"; return; }
                        int currentNumber = 0;
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception es)
            {
                string ss = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(ss);
            }
        }

        /// <summary>
        /// Placeholder restore: when the box is left empty, it shows "席位代码" again. The GotFocus and
        /// MouseLeftButtonDown handlers clear it, and the TextChanged handlers skip it.
        /// </summary>
        private void mhdp_selseacod_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox textBox = sender as TextBox;
                if (textBox.Text == "") textBox.Text = "席位代码";
            }
            catch (Exception es)
            {
                string ss = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(ss);
            }
        }

        /// <summary>
        /// Restores the "客户代码" placeholder in the same way when the client-code box loses focus
        /// while empty.
        /// </summary>
        private void mhdp_selcuscod_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox textBox = sender as TextBox;
                if (textBox.Text == "") textBox.Text = "客户代码";
            }
            catch (Exception es)
            {
                string ss = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(ss);
            }
        }

        /// <summary>
        /// Same placeholder restore as mhdp_selseacod_LostFocus, for the second seat-code box.
        /// </summary>
        private void mhdp_selseacod2_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox textBox = sender as TextBox;
                if (textBox.Text == "") textBox.Text = "席位代码";
            }
            catch (Exception es)
            {
                string ss = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(ss);
            }
        }

        /// <summary>
        /// Same placeholder restore as mhdp_selcuscod_LostFocus, for the second client-code box.
        /// </summary>
        private void mhdp_selcuscod2_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox textBox = sender as TextBox;
                if (textBox.Text == "") textBox.Text = "客户代码";
            }
            catch (Exception es)
            {
                string ss = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(ss);
            }
        }

        /// <summary>
        /// Clears the placeholder on a left click. The comparison trims whitespace, so the
        /// placeholder with spaces around it is also cleared. Text the user typed is left alone.
        /// </summary>
        private void mhdp_selseacod_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                TextBox textBox = sender as TextBox;
                if (textBox.Text.Trim() == "席位代码") textBox.Text = "";
            }
            catch (Exception es)
            {
                string ss = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(ss);
            }
        }

        /// <summary>
        /// Moving focus to the order grid when the pointer leaves makes the box lose focus, which
        /// triggers the LostFocus placeholder restore if it is empty.
        /// </summary>
        private void mhdp_selseacod_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            try
            {
                mhdp_mhdlst.Focus();
            }
            catch (Exception es)
            {
                string ss = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(ss);
            }
        }

        /// <summary>
        /// Same focus hand-off to the order grid for the client-code box, so an empty box gets its
        /// placeholder back.
        /// </summary>
        private void mhdp_selcuscod_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                mhdp_mhdlst.Focus();
            }
            catch (Exception es)
            {
                string ss = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(ss);
            }
        }

        /// <summary>
        /// Clears the client-code placeholder on a left click, and only when the trimmed text
        /// equals it exactly.
        /// </summary>
        private void mhdp_selcuscod_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                TextBox textBox = sender as TextBox;

                if (textBox.Text.Trim() == "客户代码") textBox.Text = "";
            }
            catch (Exception es)
            {
                string ss = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(ss);
            }
        }

        /// <summary>
        /// The second set of boxes hands focus to mhdp_mselst instead of the order grid, and
        /// LostFocus then restores the placeholder.
        /// </summary>
        private void mhdp_selseacod2_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                mhdp_mselst.Focus();
            }
            catch (Exception es)
            {
                string ss = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(ss);
            }
        }

        /// <summary>
        /// Same click-to-clear rule as mhdp_selseacod_MouseLeftButtonDown, for the second seat-code
        /// box.
        /// </summary>
        private void mhdp_selseacod2_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                TextBox textBox = sender as TextBox;
                if (textBox.Text.Trim() == "席位代码") textBox.Text = "";
            }
            catch (Exception es)
            {
                string ss = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(ss);
            }
        }

        /// <summary>
        /// Hands focus to mhdp_mselst so the second client-code box runs its LostFocus placeholder
        /// logic.
        /// </summary>
        private void mhdp_selcuscod2_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                mhdp_mselst.Focus();
            }
            catch (Exception es)
            {
                string ss = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(ss);
            }
        }

        /// <summary>
        /// Same click-to-clear rule as the first client-code box.
        /// </summary>
        private void mhdp_selcuscod2_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                TextBox textBox = sender as TextBox;

                if (textBox.Text.Trim() == "客户代码") textBox.Text = "";
            }
            catch (Exception es)
            {
                string ss = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(ss);
            }
        }

        /// <summary>
        /// Keyboard focus, for example via Tab, clears the placeholder the same way a mouse click
        /// does, so typing never appends to "席位代码".
        /// </summary>
        private void mhdp_selseacod_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox textBox = sender as TextBox;
                if (textBox.Text.Trim() == "席位代码") textBox.Text = "";
            }
            catch (Exception es)
            {
                string ss = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(ss);
            }
        }

        /// <summary>
        /// Clears "客户代码" on keyboard focus, so typed text does not follow the placeholder.
        /// </summary>
        private void mhdp_selcuscod_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox textBox = sender as TextBox;
                if (textBox.Text.Trim() == "客户代码") textBox.Text = "";
            }
            catch (Exception es)
            {
                string ss = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(ss);
            }
        }

        /// <summary>
        /// Keyboard-focus placeholder clear for the second seat-code box.
        /// </summary>
        private void mhdp_selseacod2_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox textBox = sender as TextBox;
                if (textBox.Text.Trim() == "席位代码") textBox.Text = "";
            }
            catch (Exception es)
            {
                string ss = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(ss);
            }
        }

        /// <summary>
        /// Keyboard-focus placeholder clear for the second client-code box.
        /// </summary>
        private void mhdp_selcuscod2_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox textBox = sender as TextBox;
                if (textBox.Text.Trim() == "客户代码") textBox.Text = "";
            }
            catch (Exception es)
            {
                string ss = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(ss);
            }
        }

        /// <summary>
        /// Dispatch on type: "BG40" re-renders the order grid and "BG37" re-renders mhdp_mselst,
        /// and x39 is ignored in both cases. Any other type treats x39 as a result code. "00000000"
        /// shows nothing, and any other code shows a cancel-failure message with its text from
        /// CommonData.errorInfoDic. It touches UI elements directly, so it has to run on the
        /// control's dispatcher thread.
        /// </summary>
        public void Refresh(string x39, string type)
        {
            try
            {
                if (type == "BG40")
                {
                    // Items.Refresh regenerates the rows from the bound view, which also
                    // re-applies the constructor's status row filter.
                    mhdp_mhdlst.Items.Refresh();
                }
                else if (type == "BG37")
                {
                    mhdp_mselst.Items.Refresh();
                }
                else
                {
                    if (x39 != "00000000")
                    {
                        string ss = "";
                        // An unknown code still shows the message, only with an empty reason after
                        // the colon.
                        if (CommonData.errorInfoDic.ContainsKey(x39))
                        {
                            ss = CommonData.errorInfoDic[x39];
                        }
                        MessageBox.Show("中立仓撤销失败: " + ss, "提示");
                    }
                }
            }
            catch (Exception es)
            {
                string ss = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(ss);
            }
        }

        /// <summary>
        /// Copies gridBGtj's Height property, which is the explicitly set value and not the
        /// rendered ActualHeight. If no height was set, it copies NaN and leaves BGtjCom
        /// auto-sized.
        /// </summary>
        private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                BGtjCom.Height = gridBGtj.Height;
            }
            catch (Exception es)
            {
                string ss = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(ss);
            }
        }

        /// <summary>
        /// Marking the event handled cancels the DataGrid's built-in column sort. Header clicks
        /// leave the rows in the order the bound view supplies them.
        /// </summary>
        private void mhdp_mhdlst_Sorting(object sender, DataGridSortingEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Same sort suppression for mhdp_mselst, so its row order also stays as the data view
        /// delivers it.
        /// </summary>
        private void mhdp_mselst_Sorting(object sender, DataGridSortingEventArgs e)
        {
            e.Handled = true;
        }
    }
}
