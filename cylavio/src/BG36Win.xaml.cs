/*
 * Code-behind for a WPF control with two DataGrids: seep_seelst shows CommonData.BG36Data (orders)
 * and seep_sdelst shows CommonData.BG37Data (deals), both through the tables' shared DefaultView.
 * A right-click on the order grid saves the pointer position in p, selects the row under it and
 * enables the context menu only for certain order statuses. The menu's click handler then
 * hit-tests that same saved point, asks for confirmation and sends a "G304" cancel request built
 * from the row's localOrderNo. The remaining handlers filter keys in the seat-code and
 * customer-code filter boxes, swap the placeholder text in and out on focus, and keep the grids
 * from sorting themselves. Refresh redraws a grid or shows a failure message, depending on the
 * type it is given.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.Xml.Linq;
using System.Windows.Input;
using System.Net.NetworkInformation;
using System.Windows.Threading;
using System.Windows.Media;

namespace cylavio
{
    /// <summary>
    /// BG36Win.xaml 的交互逻辑
    /// </summary>
    public partial class BG36Win : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Pointer position relative to seep_seelst, saved by
        /// seep_seelst_PreviewMouseRightButtonDown and read again by MenuItem_Click. The
        /// right-button handler must therefore run before a menu click, or the click resolves the
        /// wrong row.
        /// </summary>
        System.Windows.Point p;
        public BG36Win()
        {
            try
            {
                InitializeComponent();
                // Registers this one instance under three CommonData fields, so code that reaches
                // the control through any of them gets the same grids and the same Refresh method.
                CommonData.BG36WinObj = this;
                CommonData.BG37WinObj = this;
                CommonData.G304WinObj = this;    
                // DataTable.DefaultView is a single shared DataView, so the RowFilter set below
                // also applies to every other binding to BG36Data.DefaultView.
                seep_seelst.ItemsSource = CommonData.BG36Data.DefaultView;
                // DataView filter syntax: rows whose orderStatus equals any listed code are
                // hidden. For example, a row with status '04' is hidden, while one with status 'o'
                // stays visible and can later be cancelled.
                CommonData.BG36Data.DefaultView.RowFilter = "orderStatus not in ('04', '07', '12', 'c', 'd', 's', 'u', 'a','e')";
                seep_sdelst.ItemsSource = CommonData.BG37Data.DefaultView;
            }
            catch (Exception ex)
            {
                string errorMessage = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errorMessage);
            }
                      
        }
        /// <summary>
        /// Plain string holder for one order-grid row. It is used only by DataBinding, which fills
        /// seep_seelst with these objects instead of DataRowView rows.
        /// </summary>
        public class reportItem
        {
            public string Repnum { get; set; }
            public string Market { get; set; }
            public string Con { get; set; }
            public string Cus { get; set; }
            public string Sta { get; set; }
            public string Sel { get; set; }
            public string Opn { get; set; }
            public string Pri { get; set; }
            public string Tot { get; set; }
            public string Lft { get; set; }
            public string Tim { get; set; }
            public string Jyy { get; set; }
            public reportItem(string repnum, string market, string con, string cus, string sta, string sel, string opn, string pri, string tot, string lft, string tim, string jyy)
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
        /// Plain string holder for one deal-grid row, used by DataBinding to fill seep_sdelst.
        /// </summary>
        public class dealItem
        {
            public string Delnum { get; set; }
            public string Market { get; set; }
            public string Con { get; set; }
            public string Cus { get; set; }
            public string Sel { get; set; }
            public string Opn { get; set; }
            public string Pri { get; set; }
            public string Tot { get; set; }
            public string Num { get; set; }
            public string Tim { get; set; }
            public dealItem(string delnum, string market, string con, string cus, string sel, string opn, string pri, string tot, string num, string tim)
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
        /// Replaces both grid sources with ten identical rows of fixed strings each. Afterwards the
        /// grids hold reportItem and dealItem objects rather than DataRowView rows. The
        /// constructor's RowFilter and the row.Item casts in the right-click and menu handlers both
        /// assume the DataView sources set in the constructor.
        /// </summary>
        public void DataBinding()
        {
            try
            {
                var repList = new List<reportItem>();
                for (int i = 0; i < 10; i++)
                {
                    reportItem item = new reportItem("111", "113421", "11.351", "111", "111", "1543511", "111", "111", "135", "135341", "1671", "1721");
                    repList.Add(item);
                }
                var delList = new List<dealItem>();
                for (int i = 0; i < 10; i++)
                {
                    dealItem item = new dealItem("11.351", "111", "111", "1543511", "111", "111", "135", "135341", "1671", "1721");
                    delList.Add(item);
                }
                seep_seelst.ItemsSource = repList;
                seep_sdelst.ItemsSource = delList;
             
            }
            catch (Exception ex)
            {
                string errorMessage = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errorMessage);
            }            
        }
        private void seep_seelst_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            
        }

        private void seep_seacod_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The cast throws if the handler is attached to anything other than a ComboBox;
                // the catch only logs it.
                ComboBox cmb = (ComboBox)sender;
                cmb.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                string errorMessage = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errorMessage);
            }
        }

        /// <summary>
        /// Cancels the order under the point saved by the last right-click. The row must still
        /// resolve through a TextBlock, pass the layout checks and have status "o" or "p". The user
        /// must confirm in a dialog, and localOrderNo must be non-empty before anything is sent.
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Threading.Thread.Sleep(200);
                // Hit-tests with the saved point p, not the menu's own position, so the target is
                // the row that was right-clicked.
                System.Windows.Media.HitTestResult hitTestResult = VisualTreeHelper.HitTest(seep_seelst, p);
                // Only a hit on a TextBlock leads to a row. A hit on cell padding or other visuals
                // leaves row null and ends the handler below.
                TextBlock target = hitTestResult.VisualHit as TextBlock;
                DataGridRow row = null;
                if (target != null)
                {
                    row = GetParentObject<DataGridRow>(target);
                    if (row == null)
                    {
                        return;
                    }
                    // Skips rows that are not measured, arranged, loaded, enabled, visible and
                    // hit-testable, so a recycled or half-laid-out row is never selected.
                    if (!row.IsArrangeValid || !row.IsEnabled || !row.IsHitTestVisible || !row.IsVisible || ! row.IsLoaded || !row.IsMeasureValid)
                    {
                        return;
                    } 
                    row.IsSelected = true;
                    
                }
                if(row == null)
                {
                    return;
                }
                string orderStatus = (row.Item as System.Data.DataRowView)["orderStatus"].ToString();
                // This list is narrower than the one in the right-click handler. Rows with status
                // "05" or "06" get the menu, but clicking it only shows the not-allowed message.
                string[] arr = new string[] { "o", "p" };
                if (Array.IndexOf(arr, orderStatus) < 0)
                {
                    System.Windows.MessageBox.Show("当前报单状态不允许撤销！", "提示");
                    return;
                }
                string instID = (row.Item as System.Data.DataRowView)["instID"].ToString();
                string clientID = (row.Item as System.Data.DataRowView)["clientID"].ToString();
                string orderNo = (row.Item as System.Data.DataRowView)["orderNo"].ToString();
                // Uses the WinForms message box because it offers OK/Cancel. Contract, client and
                // order numbers are shown only for confirmation; the request itself carries only
                // localOrderNo.
                System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show("合约代码：" + instID + "\n客户号：" + clientID + "\n报单编号：" + orderNo+"\n    是否撤单？", "是否撤单", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question);
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    string entrNo = (row.Item as System.Data.DataRowView)["localOrderNo"].ToString();
                    // An empty localOrderNo stops the request with a message, because the request
                    // body below is built from that value alone.
                    if (entrNo == "")
                    {
                        System.Windows.MessageBox.Show("交易流水号为空！", "提示");
                        return;
                    }
                    // The body is "entrNo=" plus the value, e.g. "entrNo=123". It is wrapped by
                    // DataParse.getBusinessHead with code "G304" and then sent through
                    // CommonData.asyncs.
                    string bizCont = "entrNo=" + entrNo;
                    bizCont = DataParse.getBusinessHead("G304", bizCont, true, "");
                    CommonData.asyncs.Send(bizCont);
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errorMessage);
            }
        }
        private void callThrift(object obj)
        {
        }
        /// <summary>
        /// Walks up the visual tree starting from obj's parent, so obj itself is never returned,
        /// and returns the first ancestor of type T. It returns null when no such ancestor exists
        /// or when the walk throws; callers treat null as "no row".
        /// </summary>
        public T GetParentObject<T>(DependencyObject obj) where T : FrameworkElement
        {
            try
            {
                DependencyObject parent = VisualTreeHelper.GetParent(obj);
                while (parent != null)
                {
                    if (parent is T)
                    {
                        return (T)parent;
                    }
                    parent = VisualTreeHelper.GetParent(parent);
                }
                return null;
            }
            catch (Exception ex)
            {
                string errorMessage = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errorMessage);
                return null;
            }
        }

        /// <summary>
        /// Runs in the preview (tunnelling) phase, before the grid opens its context menu. Clearing
        /// ContextMenu first means every right-click starts with no menu. The menu is reattached
        /// only when a valid row with an allowed status is under the pointer.
        /// </summary>
        private void seep_seelst_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                seep_seelst.ContextMenu = null;
                // Stored in the field p so that MenuItem_Click can repeat this same hit test
                // later.
                p = e.GetPosition(seep_seelst);
                System.Windows.Media.HitTestResult hitTestResult = VisualTreeHelper.HitTest(seep_seelst, p);
                TextBlock target = hitTestResult.VisualHit as TextBlock;
                DataGridRow row = null;
                if (target != null)
                {
                    row = GetParentObject<DataGridRow>(target);
                    if (row == null)
                    {
                        return;
                    }
                    if (!row.IsArrangeValid || !row.IsEnabled || !row.IsHitTestVisible || !row.IsVisible || !row.IsLoaded || !row.IsMeasureValid)
                    {
                        return;
                    }
                    // Focus and selection move to the clicked row, so the row the menu acts on is
                    // also the highlighted one.
                    row.Focus();
                    row.IsSelected = true;
                }
                if (row == null)
                {
                    return;
                }
                string orderStatus = (row.Item as System.Data.DataRowView)["orderStatus"].ToString();
                // Allowed statuses for showing the menu. A row with "06" passes here, and one with
                // "04" is left with no menu at all.
                string[] arr = new string[] { "o", "p","05","06"};
                if (Array.IndexOf(arr, orderStatus) < 0)
                {
                    seep_seelst.ContextMenu = null;
                    return;
                }
                // contextMenu is the named menu element; attaching it here is what lets the grid
                // open it on the right-button release.
                seep_seelst.ContextMenu = contextMenu;  
            }
            catch (Exception ex)
            {
                string errorMessage = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errorMessage);
            }
        }

        private void seep_seelst_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
         
        }
        private void callthrift(object obj)
        {
        }

        /// <summary>
        /// Reacts only to edits that carry at least one TextChange. The placeholder text returns
        /// early, so when LostFocus writes the placeholder back, the empty-to-"0" rule below is not
        /// triggered.
        /// </summary>
        private void seep_seacod_TextChanged(object sender, TextChangedEventArgs e)
        {
            // tb is declared outside the try so the catch can clear the box.
            TextBox tb = sender as TextBox;
            try
            {
                if (e.Changes.Count > 0)
                {
                    if (tb.Text == "席位代码")
                    {
                        return;
                    }
                    TextChange[] tcArr = new TextChange[e.Changes.Count];
                    e.Changes.CopyTo(tcArr, 0);
                    int intStart = tcArr[0].Offset;
                    // When the first change added characters but the box is empty, it is set to
                    // "0". That assignment raises TextChanged again; the text is then "0", not
                    // empty, so the second pass stops.
                    if (tcArr[0].AddedLength > 0)
                    {
                        if (tb.Text == "")
                        {
                            tb.Text = "0";
                            return;
                        }
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                tb.Text = "";
                string errorMessage = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errorMessage);
            }
        }

        /// <summary>
        /// Leaves the key unhandled, so the TextBox accepts it, only for top-row digits, keypad
        /// digits, letters A–Z and Tab. Every other key is marked handled and does not reach the
        /// TextBox as input.
        /// </summary>
        private void seep_seacod_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if ((e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || (e.Key >= Key.A && e.Key <= Key.Z) || e.Key.ToString() == "Tab")
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errorMessage);
            }
        }   

        /// <summary>
        /// Numeric filter for the customer-code box. Keypad digits and Tab pass. Top-row digits and
        /// the main period key pass only when the modifier state is not exactly Shift, and a second
        /// period is rejected.
        /// </summary>
        private void seep_cuscod_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if ((e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || e.Key.ToString()=="Tab")
                {
                    if (tb.Text.Contains(".") && e.Key == Key.Decimal)
                    {
                        e.Handled = true;
                        return;
                    }
                    e.Handled = false;
                }
                else if(((e.Key >= Key.D0 && e.Key <= Key.D9) || e.Key == Key.OemPeriod) && e.KeyboardDevice.Modifiers != ModifierKeys.Shift)
                {
                    // Keeps at most one decimal point: with "12.5" already in the box, pressing
                    // the period key is marked handled and nothing is inserted.
                    if (tb.Text.Contains(".") && e.Key == Key.OemPeriod)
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
            catch (Exception ex)
            {
                string errorMessage = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errorMessage);
            }
        }

        /// <summary>
        /// Same rules as seep_seacod_TextChanged but for the customer-code placeholder. On error
        /// this one only logs and leaves the text unchanged.
        /// </summary>
        private void seep_cuscod_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if (e.Changes.Count > 0)
                {
                    if (tb.Text == "客户代码")
                    {
                        return;
                    }
                    TextChange[] tcArr = new TextChange[e.Changes.Count];
                    e.Changes.CopyTo(tcArr, 0);
                    int intStart = tcArr[0].Offset;
                    if (tcArr[0].AddedLength > 0)
                    {
                        if (tb.Text == "")
                        {
                            tb.Text = "0";
                            return;
                        }
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errorMessage);
            }
        }

        /// <summary>
        /// Applies the same key filter as seep_seacod_KeyDown, for the second seat-code box.
        /// </summary>
        private void seep_seacod_KeyDown_1(object sender, KeyEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if ((e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || (e.Key >= Key.A && e.Key <= Key.Z) || e.Key.ToString() == "Tab")
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errorMessage);
            }
        }

        /// <summary>
        /// Applies the same rules as seep_seacod_TextChanged, including clearing the box on error.
        /// </summary>
        private void seep_seacod_TextChanged_1(object sender, TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            try
            {
                if (e.Changes.Count > 0)
                {
                    if (tb.Text == "席位代码")
                    {
                        return;
                    }
                    TextChange[] tcArr = new TextChange[e.Changes.Count];
                    e.Changes.CopyTo(tcArr, 0);
                    int intStart = tcArr[0].Offset;
                    if (tcArr[0].AddedLength > 0)
                    {
                        if (tb.Text == "")
                        {
                            tb.Text = "0";
                            return;
                        }
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                tb.Text = "";
                string errorMessage = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errorMessage);
            }
        }

        /// <summary>
        /// Like seep_cuscod_TextChanged, but also checks non-empty text with ValidationRule.cuschk
        /// and takes the newly added characters back out when the check fails.
        /// </summary>
        private void seep_cuscod_TextChanged_1(object sender, TextChangedEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if (e.Changes.Count > 0)
                {
                    if (tb.Text == "客户代码")
                    {
                        return;
                    }
                    TextChange[] tcArr = new TextChange[e.Changes.Count];
                    e.Changes.CopyTo(tcArr, 0);
                    int intStart = tcArr[0].Offset;
                    if (tcArr[0].AddedLength > 0)
                    {
                        if (tb.Text == "")
                        {
                            tb.Text = "0";
                            return;
                        }
                        else
                        {
                            // Worked case: typing "a" at offset 2 into "12" gives "12a" with
                            // AddedLength 1. If cuschk rejects it, Remove(2, 1) restores "12". The
                            // removal raises TextChanged again with nothing added, so the check is
                            // not repeated.
                            if (!ValidationRule.cuschk(tb.Text))
                            {
                                tb.Text = tb.Text.Remove(intStart, tcArr[0].AddedLength);
                                // Puts the caret back where the rejected input began, because
                                // assigning Text resets the selection.
                                tb.Select(intStart, 0);
                            }
                        }
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errorMessage);
            }
        }

        /// <summary>
        /// Applies the same key filter as seep_cuscod_KeyDown, including the single-period rule.
        /// </summary>
        private void seep_cuscod_KeyDown_1(object sender, KeyEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if ((e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || e.Key.ToString() == "Tab")
                {
                    if (tb.Text.Contains(".") && e.Key == Key.Decimal)
                    {
                        e.Handled = true;
                        return;
                    }
                    e.Handled = false;
                }
                else if (((e.Key >= Key.D0 && e.Key <= Key.D9) || e.Key == Key.OemPeriod) && e.KeyboardDevice.Modifiers != ModifierKeys.Shift)
                {
                    if (tb.Text.Contains(".") && e.Key == Key.OemPeriod)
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
            catch (Exception ex)
            {
                string errorMessage = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errorMessage);
            }
        }

        /// <summary>
        /// Restores the placeholder when the box is left empty. The TextChanged handlers return
        /// early on this exact string, so writing it does not trigger their "0" rule.
        /// </summary>
        private void seep_selseacod_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if (tb.Text == "") tb.Text = "席位代码";
            }
            catch (Exception ex)
            {
                string errorMessage = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errorMessage);
            }
        }

        private void seep_selcuscod_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // Writes the customer-code placeholder when the box is left empty. It must stay
                // equal to the string the TextChanged handlers and the clearing handlers compare
                // against.
                TextBox tb = sender as TextBox;
                if (tb.Text == "") tb.Text = "客户代码";
            }
            catch (Exception ex)
            {
                string errorMessage = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errorMessage);
            }
        }

        private void seep_selseacod2_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if (tb.Text == "") tb.Text = "席位代码";
            }
            catch (Exception ex)
            {
                string errorMessage = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errorMessage);
            }
        }

        private void seep_selcuscod2_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if (tb.Text == "") tb.Text = "客户代码";
            }
            catch (Exception ex)
            {
                string errorMessage = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errorMessage);
            }
        }

        /// <summary>
        /// Clears the placeholder on a left click so typing starts in an empty box. The comparison
        /// trims the text, while LostFocus writes it with no spaces.
        /// </summary>
        private void seep_selseacod_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if (tb.Text.Trim() == "席位代码") tb.Text = "";
            }
            catch (Exception ex)
            {
                string errorMessage = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errorMessage);
            }
        }

        private void seep_selcuscod_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if (tb.Text.Trim() == "客户代码") tb.Text = "";
            }
            catch (Exception ex)
            {
                string errorMessage = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errorMessage);
            }
        }

        /// <summary>
        /// Moving focus to the order grid when the pointer leaves makes the text box lose focus,
        /// which in turn runs its LostFocus handler and restores the placeholder if the box is
        /// empty.
        /// </summary>
        private void seep_selcuscod_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            try
            {
                seep_seelst.Focus();
            }
            catch (Exception ex)
            {
                string errorMessage = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errorMessage);
            }
        }

        private void seep_selseacod2_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if (tb.Text.Trim() == "席位代码") tb.Text = "";
            }
            catch (Exception ex)
            {
                string errorMessage = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errorMessage);
            }
        }

        private void seep_selseacod2_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            try
            {
                // Unlike the other MouseLeave handlers, this one sends focus to the deal grid
                // seep_sdelst.
                seep_sdelst.Focus();
            }
            catch (Exception ex)
            {
                string errorMessage = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errorMessage);
            }
        }

        private void seep_selcuscod2_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if (tb.Text.Trim() == "客户代码") tb.Text = "";
                // After clearing the placeholder, this handler also gives the box keyboard focus
                // explicitly, which the other click handlers do not.
                tb.Focus();
            }
            catch (Exception ex)
            {
                string errorMessage = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errorMessage);
            }
        }

        private void seep_selcuscod2_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            try
            {
                // Focus goes to the order grid seep_seelst here as well, even though this box is
                // the second customer-code box.
                seep_seelst.Focus();
            }
            catch (Exception ex)
            {
                string errorMessage = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errorMessage);
            }
        }

        private void seep_selseacod_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            try
            {
                seep_seelst.Focus();
            }
            catch (Exception ex)
            {
                string errorMessage = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errorMessage);
            }
        }

        /// <summary>
        /// Clears the seat-code placeholder when the box gains focus by any route, keyboard
        /// included, not only by a mouse click.
        /// </summary>
        private void seep_selseacod_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if (tb.Text.Trim() == "席位代码") tb.Text = "";
            }
            catch (Exception ex)
            {
                string errorMessage = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errorMessage);
            }
        }

        private void seep_selcuscod_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if (tb.Text.Trim() == "客户代码") tb.Text = "";
            }
            catch (Exception ex)
            {
                string errorMessage = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errorMessage);
            }
        }

        private void seep_selseacod2_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if (tb.Text.Trim() == "席位代码") tb.Text = "";
            }
            catch (Exception ex)
            {
                string errorMessage = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errorMessage);
            }
        }

        private void seep_selcuscod2_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if (tb.Text.Trim() == "客户代码") tb.Text = "";
            }
            catch (Exception ex)
            {
                string errorMessage = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errorMessage);
            }
        }
        /// <summary>
        /// Dispatches on type. "BG36" redraws the order grid and "BG37" redraws the deal grid from
        /// their current sources. Any other type is treated as a cancel result: any x39 other than
        /// "00000000" produces a failure message.
        /// </summary>
        public void Refresh(string x39, string type)
        {
            try
            {
                if (type == "BG36")
                {
                    // Items.Refresh rebuilds the view from the bound collection, so rows changed
                    // in the DataTable are redrawn without rebinding.
                    seep_seelst.Items.Refresh();
                }
                else if (type == "BG37")
                {
                    seep_sdelst.Items.Refresh();
                }
                else
                {
                    if (x39 != "00000000")
                    {
                        string value = "";
                        // The message text comes from CommonData.errorInfoDic. An unknown code
                        // leaves value empty, so the message shows only its fixed prefix.
                        if (CommonData.errorInfoDic.ContainsKey(x39))
                        {
                            value = CommonData.errorInfoDic[x39];
                        }
                        System.Windows.MessageBox.Show("交割申报撤销失败: "+value, "提示");
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errorMessage);
            }
        }

        private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                // Copies Height, not ActualHeight. If gridBGtj has no explicit height, the Auto
                // value (NaN) is what BGtjCom receives.
                BGtjCom.Height = gridBGtj.Height;
            }
            catch (Exception ex)
            {
                string errorMessage = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errorMessage);
            }
        }

        /// <summary>
        /// Marking the Sorting event handled stops the DataGrid's built-in sort, so clicking a
        /// column header leaves the order grid's row order unchanged.
        /// </summary>
        private void seep_seelst_Sorting(object sender, DataGridSortingEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Marking the Sorting event handled stops the built-in sort in the same way for the deal
        /// grid.
        /// </summary>
        private void seep_sdelst_Sorting(object sender, DataGridSortingEventArgs e)
        {
            e.Handled = true;
        }
    }
}
