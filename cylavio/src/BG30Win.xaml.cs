/*
 * Shows two grids bound to the default views of two shared DataTables. From a right-click menu on
 * the first grid, the user can cancel an order. Several search text boxes are limited to permitted
 * keys and show placeholder text when empty. The constructor registers this one instance in three
 * CommonData fields and hides first-grid rows whose orderStatus is in a fixed list. A right-click
 * stores the pointer position in p and decides whether the menu is attached. The menu click
 * hit-tests that same stored position, rechecks the status, asks for confirmation and sends a G302
 * request built from localOrderNo. Refresh is called from outside to redraw either grid or to
 * report a cancel reply code.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Data;

namespace cylavio
{
    /// <summary>
    /// BG30Win.xaml 的交互逻辑
    /// </summary>
    public partial class BG30Win : UserControl
    {
        /// <summary>
        /// Assigns this instance to BG30WinObj, BG33WinObj and G302WinObj, so code reading any of
        /// the three reaches the same control; constructing another instance overwrites all three.
        /// </summary>
        public BG30Win()
        {
            try
            {
                // Must run first: reportList and dealList are only created when the XAML loads, so
                // the bindings below would throw before it.
                InitializeComponent();
                
                CommonData.BG30WinObj = this;
                CommonData.BG33WinObj = this;
                CommonData.G302WinObj = this;

                // Binds to the table's DefaultView rather than the table, so the row filter below
                // hides rows without removing them from BG30Data.
                reportList.ItemsSource = CommonData.BG30Data.DefaultView;
                // The filter sits on the shared DefaultView, so any other consumer of that same
                // view sees the same reduced rows; a row added later with orderStatus 'c' stays in
                // the table but never appears in the grid.
                CommonData.BG30Data.DefaultView.RowFilter = "orderStatus not in ('04', '07', '12', 'c', 'd', 's', 'u', 'a','e')";

                dealList.ItemsSource = CommonData.BG33Data.DefaultView;
            }
            catch (Exception expt)
            {
                // Any failure during setup is only written to the debug log, so the control can be
                // left with one or both grids unbound and no visible error.
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);                
            }            
        }

        private void UserControl_SizeChanged_1(object sender, SizeChangedEventArgs e)
        {
        }

        /// <summary>
        /// Position of the last right-click, relative to reportList. MenuItem_Click hit-tests this
        /// saved point instead of the current pointer, so the cancel acts on the row that was
        /// right-clicked even after the pointer has moved onto the menu.
        /// </summary>
        private Point p;
        /// <summary>
        /// Handles the cancel menu item by repeating the row lookup done on right-click, checking
        /// the status again, asking for confirmation and sending the cancel request.
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Threading.Thread.Sleep(200);
                // VisualHit is the deepest visual under p. Only a TextBlock, such as cell text,
                // continues; a hit on a cell border or an empty cell leaves dgr null and exits at
                // the null check below. If nothing is hit, HitTest returns null and reading
                // VisualHit throws, which ends in the catch.
                HitTestResult hitTestResult = VisualTreeHelper.HitTest(this.reportList, p); 
                TextBlock hittextBlock = (hitTestResult.VisualHit) as TextBlock;

                DataGridRow dgr = null;
                if (hittextBlock != null)
                {
                    // Climbs from the text to its enclosing DataGridRow; GetParentObject returns
                    // null when no row is above it, for example a header TextBlock.
                    dgr = GetParentObject<DataGridRow>(hittextBlock) as DataGridRow;
                    if (dgr == null)
                    {
                        return;
                    }

                    // The row must be arranged, enabled, hit-testable, visible, loaded and
                    // measured; if any of these is false, the click is ignored silently.
                    if ((!dgr.IsArrangeValid) || !dgr.IsEnabled || !dgr.IsHitTestVisible || !dgr.IsVisible || !dgr.IsLoaded || !dgr.IsMeasureValid)
                    {
                        return;
                    }

                    // Selecting the row highlights which order the confirmation below refers to.
                    dgr.IsSelected = true;
 
                }

                if (dgr == null)
                {
                    return;
                }
                // The status is read again at click time because the row's data can change between
                // the right-click and the menu click. The list must match the one in
                // reportList_PreviewMouseRightButtonDown. The match is exact and case-sensitive:
                // "o" gives index 0 and passes, while "O" or "01" gives -1 and shows the refusal
                // message.
                string orderStatus = (dgr.Item as DataRowView)["orderStatus"].ToString();
                string[] checkList = new string[] { "o", "p", "05", "06"};
                if (Array.IndexOf(checkList, orderStatus) < 0)
                {
                    MessageBox.Show("当前报单状态不允许撤单！", "提示");
                    return;
                }
                string instID = (dgr.Item as DataRowView)["instID"].ToString();
                string clientID = (dgr.Item as DataRowView)["clientID"].ToString();
                string orderNo = (dgr.Item as DataRowView)["orderNo"].ToString();

                // Uses a Windows Forms OK/Cancel box showing instrument, client and order number;
                // any result other than OK ends the handler without sending anything.
                if (System.Windows.Forms.MessageBox.Show("合约代码：" + instID  + "\n客户号：" + clientID  + "\n报单编号：" + orderNo  + "\n    是否撤单？", "是否撤单", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.OK)
                {
                    // A DBNull value also converts to an empty string here, so a missing
                    // localOrderNo is refused with a message in the same way as a blank one.
                    string entrNo = (dgr.Item as DataRowView)["localOrderNo"].ToString();
                    if (entrNo == "")
                    {
                        MessageBox.Show("委托流水号为空！", "提示");
                        return;
                    }
                    // For localOrderNo "123", the payload is "entrNo=123" before getBusinessHead
                    // wraps it.
                    string businessParam = "entrNo=" + entrNo;

                    // The string returned by getBusinessHead replaces the payload and is what Send
                    // receives. This handler waits for no reply; it returns as soon as Send
                    // returns.
                    businessParam = DataParse.getBusinessHead("G302", businessParam, true, "");
                    CommonData.asyncs.Send(businessParam);
                }

            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }
        private void callThrift(object obj)
        {
        }

        private void ToggleSwitchButton_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void reportList_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int cnt = this.reportList.Items.Count;
            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }

        private void reportList_SourceUpdated(object sender, DataTransferEventArgs e)
        {
            
        }

        /// <summary>
        /// Starts the ComboBox on its first entry when it loads. The direct cast throws for any
        /// sender that is not a ComboBox, and that error is only logged; the four Loaded handlers
        /// below do the same for their own boxes.
        /// </summary>
        private void rdsp_seacod_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                ComboBox o = (ComboBox)sender;
                o.SelectedIndex = 0;
            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }

        private void rdsp_cuscod_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                ComboBox o = (ComboBox)sender;
                o.SelectedIndex = 0;
            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }

        private void rdsp_concod_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                ComboBox o = (ComboBox)sender;
                o.SelectedIndex = 0;
            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }

        private void rdsp_ordsta_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                ComboBox o = (ComboBox)sender;
                o.SelectedIndex = 0;
            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }

        private void rdsp_ordtyp_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                ComboBox o = (ComboBox)sender;
                o.SelectedIndex = 0;
            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }

        
 

        /// <summary>
        /// Decides, on each right-button press, whether reportList will offer the cancel menu for
        /// the row under the pointer.
        /// </summary>
        private void reportList_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {

            try
            {
                
                // Clearing the menu first means that every early return or exception below leaves
                // no menu, so a menu attached for a previous row is never shown for this one.
                this.reportList.ContextMenu = null;
                // Saved in the field so MenuItem_Click can hit-test the same point later.
                p = e.GetPosition(this.reportList);   //点击鼠标右键时的坐标

                System.Threading.Thread.Sleep(200);
                // Same hit test and row checks as in MenuItem_Click; a hit that is not on a
                // TextBlock leaves dgr null and the menu detached.
                HitTestResult hitTestResult = VisualTreeHelper.HitTest(this.reportList, p); 
                TextBlock hittextBlock = (hitTestResult.VisualHit) as TextBlock;

                DataGridRow dgr = null;
                if (hittextBlock != null)
                {
                    dgr = GetParentObject<DataGridRow>(hittextBlock) as DataGridRow;
                    if (dgr == null)
                    {
                        return;
                    }

                    if ((!dgr.IsArrangeValid) || !dgr.IsEnabled || !dgr.IsHitTestVisible || !dgr.IsVisible || !dgr.IsLoaded || !dgr.IsMeasureValid)
                    {
                        return;
                    }
                    

                     // Focuses and selects the row before the menu opens, so the highlighted row
                     // is the one the menu will act on.
                     dgr.Focus();
                    dgr.IsSelected = true;
                }

                if (dgr == null)
                {
                    return;
                }

                string orderStatus = (dgr.Item as DataRowView)["orderStatus"].ToString();
                // Must stay equal to the list in MenuItem_Click. If an entry is added only here,
                // the menu appears for rows the click then refuses; if it is added only there, the
                // menu never appears for rows the click would accept.
                string[] checkList = new string[] { "o","p","05","06"};
                if (Array.IndexOf(checkList, orderStatus) < 0)
                {
                    this.reportList.ContextMenu = null;
                    return;
                }
                // Only a row that passed every check gets the menu attached.
                this.reportList.ContextMenu = contextMenu;
            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }



        /// <summary>
        /// Walks up the visual tree from obj's parent and returns the first ancestor of type T, or
        /// null at the root. Because the walk starts at the parent, obj itself is never returned
        /// even when it is a T. Example: a TextBlock inside a DataGridCell goes cell, then the
        /// cell's ancestors, until the enclosing DataGridRow matches. GetParent throws for an
        /// element that is not a Visual, which is logged and returns null.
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
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
                return null;
            }
        }

        private void reportList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {

        }

        private void callthrift(object obj)
        {
        }

        /// <summary>
        /// Key filter for a numeric box: setting Handled to true stops the key from reaching the
        /// text. Numpad digits and Tab pass. Top-row digits and OemPeriod pass unless the modifiers
        /// are exactly Shift, which blocks symbols such as Shift+D4. A period is refused if the
        /// text already contains one, so typing '.' into "1.5" has no effect. Every other key
        /// reaching this handler is blocked.
        /// </summary>
        private void rdsp_cuscod_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if ((e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || e.Key.ToString() == "Tab")
                {
                    if (tb.Text.Contains(".") && e.Key == Key.Decimal)
                    {
                        e.Handled = true;
                    }
                    else
                    {
                        e.Handled = false;
                    }
                }
                else if ((e.Key >= Key.D0 && e.Key <= Key.D9) || e.Key == Key.OemPeriod)
                {
                    if (tb.Text.Contains(".") && e.Key == Key.OemPeriod)
                    {
                        e.Handled = true;
                        return;
                    }
                    if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift)
                    {
                        e.Handled = true;
                    }
                    else
                    {
                        e.Handled = false;
                    }
                }
                else
                {
                    e.Handled = true;
                }
            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }

        /// <summary>
        /// Runs after text has changed and undoes the inserted span when seachk rejects the new
        /// text. The placeholder text is skipped so that restoring it is not validated. Only the
        /// first change in the event is examined.
        /// </summary>
        private void rdsp_seacod_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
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
                    // TextChangeCollection is copied into an array so its first change can be read
                    // by index.
                    TextChange[] tcs = new TextChange[e.Changes.Count];
                    e.Changes.CopyTo(tcs, 0);
                    int offset = tcs[0].Offset;
                    // Only insertions are checked. Setting Text below raises this handler again
                    // for the removal, where AddedLength is 0, so it does not recurse. Example:
                    // "AB" plus "#" typed at offset 2 gives "AB#"; if seachk rejects it, Remove(2,
                    // 1) restores "AB" and the caret goes back to offset 2.
                    if (tcs[0].AddedLength > 0)
                    {
                        // If the text is empty after an insertion, it becomes "0" and is not
                        // passed to seachk.
                        if (tb.Text == "")
                        {
                            tb.Text = "0";
                            return;
                        }

                        if ( !ValidationRule.seachk(tb.Text))
                        {
                            tb.Text = tb.Text.Remove(offset, tcs[0].AddedLength);
                            tb.Select(offset, 0);
                        }


 
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception expt)
            {
                // tb is declared outside the try so the catch can reach it: any failure clears the
                // box. If tb itself is null, this line throws from inside the catch.
                tb.Text = "";
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }

        /// <summary>
        /// Same insert-and-undo logic as rdsp_seacod_TextChanged, but checks with cuschk and skips
        /// the client-code placeholder. A failure is only logged; the text is not cleared.
        /// </summary>
        private void rdsp_cuscod_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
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
                    TextChange[] tcs = new TextChange[e.Changes.Count];
                    e.Changes.CopyTo(tcs, 0);
                    int offset = tcs[0].Offset;
                    if (tcs[0].AddedLength > 0)
                    {
                        if (tb.Text == "")
                        {
                            tb.Text = "0";
                            return;
                        }

                        if (!ValidationRule.cuschk(tb.Text))
                        {
                            tb.Text = tb.Text.Remove(offset, tcs[0].AddedLength);
                            tb.Select(offset, 0);
                        }



                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }

        /// <summary>
        /// Identical to rdsp_cuscod_TextChanged, for a second client-code box.
        /// </summary>
        private void rdsp_cuscod_TextChanged_1(object sender, TextChangedEventArgs e)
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
                    TextChange[] tcs = new TextChange[e.Changes.Count];
                    e.Changes.CopyTo(tcs, 0);
                    int offset = tcs[0].Offset;
                    if (tcs[0].AddedLength > 0)
                    {
                        if (tb.Text == "")
                        {
                            tb.Text = "0";
                            return;
                        }

                        if (!ValidationRule.cuschk(tb.Text))
                        {
                            tb.Text = tb.Text.Remove(offset, tcs[0].AddedLength);
                            tb.Select(offset, 0);
                        }



                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }

        /// <summary>
        /// Same key rules as rdsp_cuscod_KeyDown, for a second box.
        /// </summary>
        private void rdsp_cuscod_KeyDown_1(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if ((e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || e.Key.ToString() == "Tab")
                {
                    if (tb.Text.Contains(".") && e.Key == Key.Decimal)
                    {
                        e.Handled = true;
                    }
                    else
                    {
                        e.Handled = false;
                    }
                }
                else if ((e.Key >= Key.D0 && e.Key <= Key.D9) || e.Key == Key.OemPeriod)
                {
                    if (tb.Text.Contains(".") && e.Key == Key.OemPeriod)
                    {
                        e.Handled = true;
                        return;
                    }
                    if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift)
                    {
                        e.Handled = true;
                    }
                    else
                    {
                        e.Handled = false;
                    }

                }
                else
                {
                    e.Handled = true;
                }
            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }

        /// <summary>
        /// Allows top-row and numpad digits, Tab and letters A to Z, and blocks everything else.
        /// Modifiers are not checked, so Shift with a letter or a digit key also passes; what
        /// actually ends up in the text is then limited by seachk in TextChanged.
        /// </summary>
        private void rdsp_seacod_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if ((e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || e.Key.ToString() == "Tab" || (e.Key >= Key.A && e.Key <= Key.Z))
                {
                    e.Handled = false;                    
                }
                else
                {
                    e.Handled = true;
                }

            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }

        private void rdsp_seacod_TextChanged_1(object sender, TextChangedEventArgs e)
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
                    TextChange[] tcs = new TextChange[e.Changes.Count];
                    e.Changes.CopyTo(tcs, 0);
                    int offset = tcs[0].Offset;
                    if (tcs[0].AddedLength > 0)
                    {
                        if (tb.Text == "")
                        {
                            tb.Text = "0";
                            return;
                        }

                        if (!ValidationRule.seachk(tb.Text))
                        {
                            tb.Text = tb.Text.Remove(offset, tcs[0].AddedLength);
                            tb.Select(offset, 0);
                        }



                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception expt)
            {
                tb.Text = "";
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }

        /// <summary>
        /// Same key rules as rdsp_seacod_KeyDown, for a second seat-code box.
        /// </summary>
        private void rdsp_seacod_KeyDown_1(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if ((e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || e.Key.ToString() == "Tab" || (e.Key >= Key.A && e.Key <= Key.Z))
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }

            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }

        /// <summary>
        /// Puts the placeholder back when the box is left empty. The comparison is exact, so text
        /// that is only spaces is kept as it is.
        /// </summary>
        private void rdsp_seacod_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if (tb.Text == "")
                    tb.Text = "席位代码";

            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }

        private void rdsp_selcuscod_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if (tb.Text == "")
                    tb.Text = "客户代码";
            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }

        private void rdsp_selcuscod2_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if (tb.Text == "")
                    tb.Text = "客户代码";
            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }

        private void rdsp_selseacod2_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if (tb.Text == "")
                    tb.Text = "席位代码";
            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }

        /// <summary>
        /// Clears the placeholder on click. Trim means the placeholder with surrounding spaces is
        /// also cleared, while any real input is kept.
        /// </summary>
        private void rdsp_selseacod_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if (tb.Text.Trim() == "席位代码")
                    tb.Text = "";
            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }

        /// <summary>
        /// On mouse leave, an empty or blank box gets its placeholder back and focus moves to
        /// reportList, so moving the mouse away ends editing in this box.
        /// </summary>
        private void rdsp_selseacod_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if (tb.Text.Trim() == "")
                    tb.Text = "席位代码";
                this.reportList.Focus();
            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }

        private void rdsp_selcuscod_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if (tb.Text.Trim() == "")
                    tb.Text = "客户代码";
                this.reportList.Focus();
            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }

        private void rdsp_selcuscod_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if (tb.Text.Trim() == "客户代码")
                    tb.Text = "";
            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }

        private void rdsp_selseacod2_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if (tb.Text.Trim() == "席位代码")
                    tb.Text = "";
            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }

        private void rdsp_selseacod2_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if (tb.Text.Trim() == "")
                    tb.Text = "席位代码";
                this.reportList.Focus();
            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }

        private void rdsp_selcuscod2_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if (tb.Text.Trim() == "客户代码")
                    tb.Text = "";
            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }

        /// <summary>
        /// Clears the placeholder on button release as well as on press, so the box is emptied even
        /// if the press was handled elsewhere.
        /// </summary>
        private void rdsp_selcuscod2_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if (tb.Text.Trim() == "客户代码")
                    tb.Text = "";
            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }

        /// <summary>
        /// Clears the placeholder when the box gains focus from the keyboard as well as from the
        /// mouse.
        /// </summary>
        private void rdsp_selseacod_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if (tb.Text.Trim() == "席位代码")
                    tb.Text = "";
            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }

        private void rdsp_selcuscod_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if (tb.Text.Trim() == "客户代码")
                    tb.Text = "";
            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }

        private void rdsp_selseacod2_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if (tb.Text.Trim() == "席位代码")
                    tb.Text = "";
            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }

        private void rdsp_selcuscod2_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if (tb.Text.Trim() == "客户代码")
                    tb.Text = "";
            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }

        /// <summary>
        /// Same as the other MouseLeave handlers, except that focus goes to dealList rather than
        /// reportList.
        /// </summary>
        private void rdsp_selcuscod2_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if (tb.Text.Trim() == "")
                    tb.Text = "客户代码";
                this.dealList.Focus();
            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
        }


        /// <summary>
        /// Called from outside this control. type "BG30" or "BG33" regenerates the rows of
        /// reportList or dealList from their views and ignores x39. Any other type treats x39 as a
        /// cancel reply code: when it differs from "00000000", a failure box shows the text that
        /// errorInfoDic holds for that code. For example, type "G302" with a code missing from the
        /// dictionary shows the prefix with no detail. It touches WPF elements, so it must run on
        /// the UI thread; a call from another thread throws, and that is only logged.
        /// </summary>
        public void Refresh(string x39, string type)
        {
            try
            {
                if(type == "BG30")
                {
                    reportList.Items.Refresh();
                    return;
                }
                if (type == "BG33")
                {
                    dealList.Items.Refresh();
                    return;
                }

                if (x39 != "00000000")
                {
                    string msg = "";
                    if (CommonData.errorInfoDic.ContainsKey(x39))
                    {
                        msg = CommonData.errorInfoDic[x39];
                    }

                    MessageBox.Show("委托撤单失败: " + msg, "提示");
                }
                

            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }

        }

        private void reportList_MouseWheel(object sender, MouseWheelEventArgs e)
        {

        }

        private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {

            try
            {
                // Copies the declared Height, not ActualHeight. When gridBGtj has no explicit
                // Height, NaN is copied and BGtjCom stays automatically sized.
                BGtjCom.Height = gridBGtj.Height;
            }
            catch (Exception expt)
            {
                string msg = "Message:" + expt.Message + "\nSource:" + expt.Source + "\nStackTrace:" + expt.StackTrace;
                CommonData.logInstance.Debug(msg);
            }
             

        }

        /// <summary>
        /// Marking the event handled cancels the DataGrid's built-in sort, so clicking a column
        /// header leaves rows in the order the view supplies.
        /// </summary>
        private void reportList_Sorting(object sender, System.Windows.Controls.DataGridSortingEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Same sort suppression for dealList.
        /// </summary>
        private void dealList_Sorting(object sender, System.Windows.Controls.DataGridSortingEventArgs e)
        {
            e.Handled = true;
        }

 
    }
}
