/*
 * Collects a pickup application from the form, checks the quantities, holder, ID number, phone and
 * password, and sends them as one comma-separated key=value string under the G501 code through
 * CommonData.asyncs. The constructor binds the warehouse list, UserControl_Loaded fills the trader
 * and product lists, and the two SelectionChanged handlers enable or clear the amount, self-draw
 * and sheet-number boxes to match the chosen draw type and pickup kind. query_Click disables the
 * query button after sending, and Refresh reports the response code and enables it again. Every
 * handler catches its exceptions and writes them to CommonData.logInstance, so a failing step ends
 * the handler quietly instead of surfacing to the user.
 */
using cylavio;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace cylavio
{
    /// <summary>
    /// G501Win.xaml 的交互逻辑
    /// </summary>
    public partial class G501Win : System.Windows.Controls.UserControl
    {
        public AutoResetEvent mEvent;

        public G501Win()
        {
            try
            {
                // InitializeComponent has to run first so that the named controls used below
                // exist.
                InitializeComponent();
                // The warehouse box shows WARENAME but yields WAREHOUSEID as SelectedValue, and
                // query_Click sends that id as getStor.
                getStor_.ItemsSource = CommonData.G102Data.DefaultView;
                getStor_.SelectedValuePath = "WAREHOUSEID";
                getStor_.DisplayMemberPath = "WARENAME";

                // The amount and sheet-number boxes start disabled; drawType__SelectionChanged_1
                // and pickUpKind__SelectionChanged_1 enable them when a draw type or pickup kind
                // needs them.
                amount_.IsEnabled = false;//默认是自提
                sheetNo_.IsEnabled = false;
            }
            catch (Exception ex)
            {
                // A setup failure is only logged, so the control is still created, possibly with
                // an unbound warehouse list.
                string strErr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(strErr);
            }

        }
        //查询程序
        private void query_Click(object sender, RoutedEventArgs e)
        {
            // Validation follows drawType_.SelectedIndex: 0 needs a self-draw quantity, 1 needs an
            // amount, and any other index needs both. Any failed check shows a message and returns
            // before anything is sent.
            try
            {
                //--提货数量和自提数量的合法性验证过程
                if (drawType_.SelectedIndex == 0)  //自提
                {
                    // For index 0 only an empty box or the literal text "0" is rejected; the text
                    // is not parsed in this branch.
                    if (selfDrawWeight_.Text == "" || selfDrawWeight_.Text == "0")
                    {
                        MessageBox.Show("自提数量必须大于0！", "提示");
                        return;
                    }
                }
                else if (drawType_.SelectedIndex == 1)   //交提
                {
                    if (amount_.Text == "" || amount_.Text == "0")
                    {
                        MessageBox.Show("交提数量必须大于0！", "提示");
                        return;
                    }
                    else
                    {
                        try
                        {
                            // Parsing catches what the text check misses: "0.0" passes the text
                            // check but parses to 0 and is rejected, and "abc" throws and gets the
                            // same message.
                            double amount = double.Parse(amount_.Text);
                            if (amount <= 0)
                            {
                                MessageBox.Show("交提数量必须大于0！", "提示");
                                return;
                            }
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("交提数量必须大于0！", "提示");
                            return;
                        }
                    }
                }
                else //部分自提提交提
                {
                    // The self-draw quantity is checked before the amount, so when both are bad
                    // only the self-draw message appears.
                    if (selfDrawWeight_.Text == "" || selfDrawWeight_.Text == "0")
                    {
                        MessageBox.Show("自提数量必须大于0！", "提示");
                        return;
                    }
                    else
                    {
                        try
                        {
                            double selfDrawWeight = double.Parse(selfDrawWeight_.Text);
                            if (selfDrawWeight <= 0)
                            {
                                MessageBox.Show("自提数量必须大于0！", "提示");
                                return;
                            }
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("自提数量必须大于0！", "提示");
                            return;
                        }
                    }

                    if (amount_.Text == "" || amount_.Text == "0")
                    {
                        MessageBox.Show("交提数量必须大于0！", "提示");
                        return;
                    }
                    else
                    {
                        try
                        {
                            double amount = double.Parse(amount_.Text);
                            if (amount <= 0)
                            {
                                MessageBox.Show("交提数量必须大于0！", "提示");
                                return;
                            }
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("交提数量必须大于0！", "提示");
                            return;
                        }
                    }
                }

                /////更新 提货密码判断 20170123
                if (passWord_.Password != passWordRepeat.Password)
                {
                    MessageBox.Show("两次输入的提货密码不一致！", "提示");
                    return;
                }

                // Each piece is either empty or "key=value,", so optional fields that are left out
                // add nothing to the joined string.
                string strProdId = "";
                string strAmount = "";
                string strselfDrawWeight = "";
                string strTakeMan = "";
                string strIdType = "";
                string strIdNum = "";
                string strGetStor = "";
                string strPickUpKind = "";
                string strDrawType = "";
                string strSheetNo = "";
                string strTUserCode = "";
                string strPhone = "";
                string strPassWord = "";

                // prodId is always included, even when the product box text is empty.
                strProdId = "prodId=" + prodId_.Text.ToString() + ",";

                //以上执行成功后继续执行
                if (amount_.Text != "")
                {
                    // Amount and self-draw quantity are sent whenever their text is non-empty; the
                    // draw-type handler clears amount_ for self-draw and selfDrawWeight_ for the
                    // other single type, so the unused box is normally empty.
                    strAmount = "amount=" + amount_.Text + ",";
                }
                if (selfDrawWeight_.Text != "")
                {
                    strselfDrawWeight = "selfDrawWeight=" + selfDrawWeight_.Text + ",";
                }
                // The holder is checked only after the quantity and password checks, so the user
                // meets these messages in that order.
                if (takeMan_.Text == "")//提货人不能为空
                {
                    MessageBox.Show("未设置提货人！", "提示");
                    return;
                }
                strTakeMan = "takeMan=" + takeMan_.Text + ",";
                // The ID type is chosen from the item's label, mapped to codes 1 to 6; an
                // unmatched label leaves idType out. With no item selected, SelectedItem is null,
                // the exception is logged and nothing is sent.
                string strdata = (idType_.SelectedItem as ComboBoxItem).Content.ToString();
                if (strdata == "身份证")
                    strIdType = "idType=1,";
                else if (strdata == "护照")
                    strIdType = "idType=2,";
                else if (strdata == "军官证")
                    strIdType = "idType=3,";
                else if (strdata == "警官证")
                    strIdType = "idType=4,";
                else if (strdata == "回乡证")
                    strIdType = "idType=5,";
                else if (strdata == "台胞证")
                    strIdType = "idType=6,";

                if (idNum_.Text != "")
                {
                    strIdNum = "idNum=" + idNum_.Text + ",";
                }
                else
                {
                    MessageBox.Show("请输入证件号！", "提示");
                    return;
                }


                // SelectedValue is the WAREHOUSEID bound in the constructor; with no warehouse
                // selected it is null, and the resulting exception ends the handler without
                // sending.
                strGetStor = "getStor=" + getStor_.SelectedValue.ToString() + ",";

                // Pickup kinds map from label to codes 1 to 3 in the same way; an unmatched label
                // leaves pickUpKind out.
                string strpick = (pickUpKind_.SelectedItem as ComboBoxItem).Content.ToString();
                if (strpick == "普通提货申请")
                    strPickUpKind = "pickUpKind=1,";
                else if (strpick == "租借提货申请")
                    strPickUpKind = "pickUpKind=2,";
                else if (strpick == "拆借提货申请")
                    strPickUpKind = "pickUpKind=3,";
                if (phone_.Text != "")
                {
                    // phone carries no trailing comma because it is placed last in the joined
                    // string below.
                    strPhone = "phone=" + phone_.Text;
                }
                else
                {
                    MessageBox.Show("请输入电话号码！", "提示");
                    return;
                }
                // Two empty password boxes pass the match check above but are stopped here.
                if (passWord_.Password != "")
                {
                    strPassWord = "passWord=" + passWord_.Password + ",";
                }
                else
                {
                    MessageBox.Show("请输入提货密码！", "提示");
                    return;
                }

                // The draw-type code comes from the item label, while validation used
                // SelectedIndex, so the combo box items must stay in the order self-draw,
                // delivery, partial for both to agree.
                string drawdata = (drawType_.SelectedItem as ComboBoxItem).Content.ToString();
                if (drawdata == "自提")
                    strDrawType = "drawType=1,";
                else if (drawdata == "交提")
                    strDrawType = "drawType=2,";
                else if (drawdata == "部分自提交提")
                    strDrawType = "drawType=3,";

                if (sheetNo_.Text != "")
                {
                    strSheetNo = "sheetNo=" + sheetNo_.Text + ",";
                }

                // With branchType "01" the chosen trader's USERCODE is sent only when the box has
                // text; with "02" the logged-in CommonData.UserCode is sent; any other branch type
                // leaves tradeUserCode out.
                strTUserCode = "";
                if (CommonData.branchType == "01")
                {
                    if (tradeUserCode.Text != "")
                        strTUserCode = "tradeUserCode=" + tradeUserCode.SelectedValue.ToString() + ",";
                }
                else if (CommonData.branchType == "02")//承兑端自动填当前登录客户代码
                {
                    strTUserCode = "tradeUserCode=" + CommonData.UserCode + ",";
                }

                // The fields are joined in a fixed order, with the password before the draw type.
                // For example, with only a self-draw quantity of 5 this gives
                // "prodId=P,selfDrawWeight=5,takeMan=T,idType=1,idNum=N,getStor=W,pickUpKind=1,passWord=X,drawType=1,tradeUserCode=U,phone=M".
                string strConstruct = strProdId + strAmount + strselfDrawWeight + strTakeMan + strIdType + strIdNum + strGetStor + strPickUpKind + strPassWord + strDrawType + strSheetNo + strTUserCode + strPhone;
                strConstruct = DataParse.getBusinessHead("G501", strConstruct, true, "");
            
                // The query button is disabled after sending and enabled again only in Refresh or
                // on a reload, which keeps a second application from being sent before a reply
                // arrives.
                CommonData.asyncs.Send(strConstruct);
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    query.IsEnabled = false;
                }
                 ));
            }
            catch (Exception ex)
            {
                string strErr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(strErr);
            }
        }
        /// <summary>
        /// Closing goes through DataParse.CloseComponent with this control's code.
        /// </summary>
        private void cancle_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataParse.CloseComponent("G501");
            }
            catch (Exception ex)
            {
                string strErr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(strErr);
            }
        }
        /// <summary>
        /// 响应服务的返回方法
        /// </summary>
        public void Refresh(string x39, string type)
        {
            try
            {
                // Any code other than "00000000" counts as a failure. The text comes from
                // errorInfoDic, and an unknown code leaves it empty after the colon.
                if (x39 != "00000000")
                {
                    //失败
                    string temp = "";
                    if (CommonData.errorInfoDic.ContainsKey(x39))
                    {
                        temp = CommonData.errorInfoDic[x39];
                    }
                    MessageBox.Show("提货申请失败: " + temp, "提示");
                }
                else
                {//成功
                    MessageBox.Show("提货申请成功","提示");
                }
                // The button is enabled again on success and on failure alike, so the user can
                // resubmit.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    query.IsEnabled = true;
                }
                ));
            }
            catch (Exception ex)
            {
                string strErr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(strErr);
            }
        }

        private void drawType__SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // SelectionChanged can fire while the XAML is still loading, before amount_ is
                // created, which is what the null check guards against.
                string strKind = (drawType_.SelectedItem as ComboBoxItem).Content.ToString();
                if (amount_ != null)
                {
                    // Self-draw disables and clears the amount, delivery disables and clears the
                    // self-draw quantity, and the partial type enables both without clearing
                    // either.
                    if (strKind == "自提")
                    {
                        amount_.IsEnabled = false;
                        selfDrawWeight_.IsEnabled = true;
                        amount_.Text = "";
                    }
                    else if (strKind == "交提")
                    {
                        amount_.IsEnabled = true;
                        selfDrawWeight_.IsEnabled = false;
                        selfDrawWeight_.Text = "";
                    }
                    else if (strKind == "部分自提交提")
                    {
                        amount_.IsEnabled = true;
                        selfDrawWeight_.IsEnabled = true;   
                    }
                }
            }
            catch (Exception ex)
            {
                string strErr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(strErr);
            }
        }

        private void pickUpKind__SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Only the ordinary kind disables and clears the sheet number; every other kind
                // enables it, so a sheet number can be sent only for those kinds.
                string strKind = (pickUpKind_.SelectedItem as ComboBoxItem).Content.ToString();
                if (sheetNo_ != null)
                {
                    if (strKind == "普通提货申请")
                    {
                        sheetNo_.IsEnabled = false;
                        sheetNo_.Text = "";
                    }
                    else
                    {
                        sheetNo_.IsEnabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                string strErr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(strErr);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The trader list depends on branchType: "01" binds the CommonData.G418Data rows,
                // showing CLIENTABBR and yielding USERCODE, while "02" shows a single fixed item.
                if (CommonData.branchType == "01")
                {
                    tradeUserCode.ItemsSource = CommonData.G418Data.DefaultView;
                    tradeUserCode.DisplayMemberPath = "CLIENTABBR";
                    tradeUserCode.SelectedValuePath = "USERCODE";
                }
                else if (CommonData.branchType == "02")
                {
                    // For "02" the single item only shows tradeCusName; query_Click ignores it and
                    // sends CommonData.UserCode instead.
                    tradeUserCode.Items.Clear();
                    ComboBoxItem cbi = new ComboBoxItem();
                    cbi.Content = CommonData.tradeCusName;
                    cbi.Style = (Style)this.FindResource("ComboBoxItemStyle");
                    tradeUserCode.Items.Add(cbi);
                    tradeUserCode.SelectedIndex = 0;
                }

                // The product list is rebuilt on every load from the Contract_Map_Market keys
                // whose value is "0"; clearing it first stops a reload from adding duplicates.
                prodId_.Items.Clear();
                ComboBoxItem oneitem = new ComboBoxItem();
                foreach (KeyValuePair<string, string> item in CommonData.Contract_Map_Market)
                {
                    if (item.Value.ToString() == "0")
                    {
                        oneitem = new ComboBoxItem();
                        oneitem.Content = item.Key;
                        oneitem.Style = (Style)this.FindResource("ComboBoxItemStyle");
                        prodId_.Items.Add(oneitem);
                    }
                }

                // The first product is preselected so that prodId is normally filled.
                prodId_.SelectedIndex = 0;

                // Loading enables the query button, which also undoes a disable left from an
                // earlier request.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    query.IsEnabled = true;
                }
                ));
            }
            catch (Exception ex)
            {
                string strErr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(strErr);
            }
        }

        private void passWord__KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                // Once the box already holds 8 or more characters, each further key press is
                // marked handled; for example, with 8 characters typed the ninth KeyDown is
                // handled here.
                PasswordBox temp = sender as PasswordBox;
                if (!(temp.Password.Length < 8))
                {
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                string strErr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(strErr);
            }
        }

    }
}
