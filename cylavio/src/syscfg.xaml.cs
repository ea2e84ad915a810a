/*
 * Backs a settings panel that reads three files under cfg, lets the user edit two ordered lists
 * and a price-depth choice, and writes everything back on save. On load, UserControl_Loaded fills
 * listBox with contract codes from concoddis.ini, sets sysp_syspan from the price= line of
 * versionConfig.ini, fills listBox2 with display entries from condis.ini, and fills
 * syscfgCombobox1 with the keys of CommonData.Contract_Map_Market. The add, delete, up and down
 * handlers change only the in-memory lists; nothing reaches disk until ccmp_sel_Click writes all
 * three files. Choosing a depth in sysp_syspan rebuilds listBox1 with matching sell and buy level
 * labels. Each handler catches its own exceptions and logs them through CommonData.logInstance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using cylavio;

namespace cylavio
{
    /// <summary>
    /// syscfg.xaml 的交互逻辑
    /// </summary>
    public partial class syscfg : UserControl
    {
        public syscfg()
        {
            // Builds the controls declared in the XAML; the lists stay empty until
            // UserControl_Loaded runs the init methods below.
            InitializeComponent();
        }
        //初始化显示合约信息
        private void initConcod()
        {
            // Contract codes are kept as one comma-separated line in cfg/concoddis.ini, the same
            // format ccmp_sel_Click writes back.
            try
            {
                // Clearing first means a second load replaces the list instead of appending a copy
                // of every code.
                listBox.Items.Clear();
                // The relative path is resolved against the process's current directory, so the
                // file is found only when that directory contains cfg.
                System.IO.StreamReader srt = new System.IO.StreamReader("cfg/concoddis.ini");

                // Only the first line is read. An empty file makes ReadLine return null, so Split
                // throws and control moves to the catch block.
                string temp = srt.ReadLine();
                // Splitting "a,b,,c" gives four parts; the empty third part is dropped by the
                // check in the loop.
                string[] strsplit = temp.Split(new Char[] { ',' });
                srt.Close();
                foreach (string cod in strsplit)
                {
                    // Empty parts come from doubled or trailing commas and are never shown as list
                    // entries.
                    if (!cod.Equals(""))
                    {
                        ListBoxItem strcod = new ListBoxItem();
                        strcod.Content = cod;
                        listBox.Items.Add(strcod);
                    }
                }              
            }
            catch (Exception)
            {
                // The catch repeats the same read once more; it does not clear listBox again, so
                // any items added before the first failure stay in place.
                try
                {
                    System.IO.StreamReader srt = new System.IO.StreamReader("cfg/concoddis.ini");

                    string temp = srt.ReadLine();
                    string[] strsplit = temp.Split(new Char[] { ',' });
                    srt.Close();
                    foreach (string cod in strsplit)
                    {
                        if (!cod.Equals(""))
                        {
                            ListBoxItem strcod = new ListBoxItem();
                            strcod.Content = cod;
                            listBox.Items.Add(strcod);
                        }
                    }
                }
                catch (Exception ex)//写日志
                {
                    // The log entry puts the exception message, source and stack trace on separate
                    // lines; every catch in this class builds the entry the same way.
                    string sErrMsg = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                    CommonData.logInstance.Debug(sErrMsg);
                }
            }
        }

        //初始化行情档位配置
        private void initPriceAndLayout()
        {
            // Restores the price-depth combobox from the first line of cfg/versionConfig.ini,
            // which ccmp_sel_Click writes as "price=" followed by a number.
            try
            {
                System.IO.StreamReader srt = new System.IO.StreamReader("cfg/versionConfig.ini");
                // Substring(6) drops the six characters of "price=", so "price=5" yields "5". A
                // first line shorter than six characters throws ArgumentOutOfRangeException, and a
                // missing file or empty first line also throws; each case is logged.
                string tempversion = srt.ReadLine().Substring(6);
                srt.Close();
                // Text that is not a whole number throws FormatException, which is logged and
                // leaves the combobox selection as it was.
                int tempversion1 = Convert.ToInt32(tempversion);
                // The file stores depth from 1 while the combobox counts from 0: "price=3" selects
                // index 2. A stored 0 gives -1, which clears the selection; lower values make the
                // setter throw.
                sysp_syspan.SelectedIndex = tempversion1 - 1; //在combobox中index从0开始
                
            }         
            catch (Exception ex)//写日志
            {
                string sErrMsg = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sErrMsg);
            }
        }

        //初始化显示的配置
        private void InitConDisplay()
        {
            // Declared outside the try so both branches below can assign it before the shared loop
            // uses it.
            String[] strsplit;
            try
            {
                // Clearing first keeps a reload from duplicating the display entries.
                listBox2.Items.Clear();

                String str = "cfg/condis.ini";
                // Both branches read the same path with the same encoding. If the file is missing,
                // the reader in the else branch throws FileNotFoundException and control goes to
                // the catch block.
                if (System.IO.File.Exists(str))
                {
                    // This file is decoded as gb2312, while concoddis.ini is read with the
                    // reader's default encoding.
                    System.IO.StreamReader srt = new System.IO.StreamReader(str, System.Text.Encoding.GetEncoding("gb2312"));

                    // As with the contract file, only the first line counts; an empty file gives a
                    // null line and Split throws.
                    string temp = srt.ReadLine();
                    strsplit = temp.Split(new Char[] { ',' });
                    srt.Close();
                }
                else
                {
                    System.IO.StreamReader srt = new System.IO.StreamReader("cfg/condis.ini", System.Text.Encoding.GetEncoding("gb2312"));
                    string temp = srt.ReadLine();
                    strsplit = temp.Split(new Char[] { ',' });
                    srt.Close();
                }
        
                // Empty parts from doubled or trailing commas are skipped, so a saved empty line
                // loads as an empty list.
                foreach (string dis in strsplit)
                {
                    if (!dis.Equals(""))
                    {
                        ListBoxItem strdis = new ListBoxItem();
                        strdis.Content = dis;
                        listBox2.Items.Add(strdis);
                    }
                }
            }
            catch (Exception)
            {
                // The catch runs the whole read a second time without clearing listBox2; a second
                // failure is only logged.
                try
                {
                    String str = "cfg/condis.ini";
                    if (System.IO.File.Exists(str))
                    {
                        System.IO.StreamReader srt = new System.IO.StreamReader(str, System.Text.Encoding.GetEncoding("gb2312"));

                        string temp = srt.ReadLine();
                        strsplit = temp.Split(new Char[] { ',' });
                        srt.Close();
                    }
                    else
                    {
                        System.IO.StreamReader srt = new System.IO.StreamReader("cfg/condis.ini", System.Text.Encoding.GetEncoding("gb2312"));
                        string temp = srt.ReadLine();
                        strsplit = temp.Split(new Char[] { ',' });
                        srt.Close();
                    }

                    foreach (string dis in strsplit)
                    {
                        if (!dis.Equals(""))
                        {
                            ListBoxItem strdis = new ListBoxItem();
                            strdis.Content = dis;
                            listBox2.Items.Add(strdis);
                        }
                    }
                }
                catch (Exception ex)//写日志
                {
                    string sErrMsg = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                    CommonData.logInstance.Debug(sErrMsg);
                }
            }
        }

        //选中后点击加入按钮
        private void button_Copy2_Click(object sender, RoutedEventArgs e)
        {
            // Inserts the combobox text just after the selected contract, or at the end when
            // nothing is selected.
            try
            {
                //当用户未选中时，设置为最后一位
                if (listBox.SelectedItem == null)
                    listBox.SelectedIndex = listBox.Items.Count - 1;

                //获取当前添加项
                string curValue = syscfgCombobox1.Text;
                //判断添加项是否重复
                foreach (ListBoxItem item in (IEnumerable)listBox.Items)
                {
                    // Each entry's text is compared with the trimmed combobox text; any match
                    // shows a message and stops without inserting. The loop casts every entry to
                    // ListBoxItem, as every insert in this class adds one.
                    if (item.Content.ToString() == curValue.Trim())
                    {
                        MessageBox.Show("该合约已存在！");
                        return;
                    }
                }

                // With nothing selected, the earlier line set SelectedIndex to Count - 1. For four
                // items that is 3, so the new item goes to index 4, the end. For an empty list it
                // is -1, so the item goes to index 0.
                int curIndex = listBox.SelectedIndex;
                ListBoxItem curitem = new ListBoxItem();
                curitem.Content = curValue;
                // Example: with the entry at index 2 selected, the new entry lands at index 3 and
                // later entries move down by one. The new entry is not selected.
                listBox.Items.Insert(curIndex + 1, curitem);
            }
            catch (Exception ex)//写日志
            {
                string sErrMsg = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sErrMsg);
            }
        }

        //选中后点击删除按钮
        private void button_Click(object sender, RoutedEventArgs e)
        {
            // Removes the selected contract from listBox only; the file changes when the user
            // saves.
            try
            {
                // With no selection this does nothing and shows no message.
                if (listBox.SelectedItem != null)
                {
                    listBox.Items.Remove(listBox.SelectedItem);
                    // Clearing the selection means the next add falls back to appending at the
                    // end.
                    listBox.SelectedItem = null;
                }
            }
            catch (Exception ex)//写日志
            {
                string sErrMsg = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sErrMsg);
            }
        }

        //选中后点击上移按钮
        private void button_Copy_Click(object sender, RoutedEventArgs e)
        {
            // Moves the selected contract one place up and keeps it selected.
            try
            {
                // Index 0 cannot move up, and -1 means nothing is selected; both show the same
                // message.
                if (listBox.SelectedIndex != 0 && listBox.SelectedIndex != -1)
                {
                    ListBoxItem tempItemTag = new ListBoxItem();
                    // The selected entry is taken before removal, because removing it clears the
                    // selection.
                    tempItemTag = (ListBoxItem)listBox.SelectedItem;
                    int tempLastIndex = listBox.SelectedIndex - 1;
                    // Removing first and inserting at the old index minus one swaps the entry with
                    // its upper neighbour. Example: B at 1 in A,B,C becomes A,C, then B goes in at
                    // 0, giving B,A,C.
                    listBox.Items.Remove(tempItemTag);
                    listBox.Items.Insert(tempLastIndex, tempItemTag);
                    // Reselecting lets the user press the button again to keep moving the same
                    // entry.
                    listBox.SelectedIndex = tempLastIndex;
                }
                else
                {
                    MessageBox.Show("无法上移");
                }

            }
            catch (Exception ex)//写日志
            {
                string sErrMsg = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sErrMsg);
            }
        }

        //选中后点击下移按钮
        private void button_Copy1_Click(object sender, RoutedEventArgs e)
        {
            // Moves the selected contract one place down and keeps it selected.
            try
            {

                // The last index cannot move down and -1 means no selection. On an empty list
                // Count - 1 is also -1, so the message is shown.
                if (listBox.SelectedIndex != listBox.Items.Count - 1 && listBox.SelectedIndex != -1)
                {
                    ListBoxItem tempItemTag = new ListBoxItem();
                    tempItemTag = (ListBoxItem)listBox.SelectedItem;
                    int tempLastIndex = listBox.SelectedIndex + 1;
                    // After removal the following entries shift up by one, so inserting at the old
                    // index plus one places the entry after its former lower neighbour. Example: B
                    // at 1 in A,B,C becomes A,C, then B goes in at 2, giving A,C,B.
                    listBox.Items.Remove(tempItemTag);
                    listBox.Items.Insert(tempLastIndex, tempItemTag);
                    listBox.SelectedIndex = tempLastIndex;
                }
                else
                {
                    MessageBox.Show("无法下移");
                }
            }
            catch (Exception ex)//写日志
            {
                string sErrMsg = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sErrMsg);
            }
        }

        //根据选择的行情档位显示买卖价列表
        private void combobox2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Rebuilds listBox1 from the selected depth index; listBox1 is only for display and is
            // not saved by this class.
            try
            {
                // Clearing first means each selection shows only the labels for the new depth.
                listBox1.Items.Clear();

                // Index N from 0 to 9 yields 2(N+1) labels: sell levels counting down from N+1 to
                // one, then buy levels counting up from one to N+1. Index 0 gives the two
                // first-level labels.
                if (sysp_syspan.SelectedIndex == 0)
                {
                    ListBoxItem listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖一价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买一价";
                    listBox1.Items.Add(listBoxItem7);
                }
                else if (sysp_syspan.SelectedIndex == 1)
                {
                    // Index 1 gives four labels, two on each side, with the first-level prices in
                    // the middle.
                    ListBoxItem listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖二价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖一价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买一价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买二价";
                    listBox1.Items.Add(listBoxItem7);
                }
                else if (sysp_syspan.SelectedIndex == 2)
                {
                    // Index 2 gives six labels; a stored "price=3" in versionConfig.ini selects
                    // this case.
                    ListBoxItem listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖三价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖二价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖一价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买一价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买二价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买三价";
                    listBox1.Items.Add(listBoxItem7);
                }
                else if (sysp_syspan.SelectedIndex == 3)
                {
                    ListBoxItem listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖四价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖三价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖二价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖一价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买一价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买二价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买三价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买四价";
                    listBox1.Items.Add(listBoxItem7);
                }
                else if (sysp_syspan.SelectedIndex == 4)
                {
                    // Index 4 gives ten labels, five per side.
                    ListBoxItem listBoxItem5 = new ListBoxItem();
                    listBoxItem5.Content = "卖五价";
                    listBox1.Items.Add(listBoxItem5);
                    listBoxItem5 = new ListBoxItem();
                    listBoxItem5.Content = "卖四价";
                    listBox1.Items.Add(listBoxItem5);
                    listBoxItem5 = new ListBoxItem();
                    listBoxItem5.Content = "卖三价";
                    listBox1.Items.Add(listBoxItem5);
                    listBoxItem5 = new ListBoxItem();
                    listBoxItem5.Content = "卖二价";
                    listBox1.Items.Add(listBoxItem5);
                    listBoxItem5 = new ListBoxItem();
                    listBoxItem5.Content = "卖一价";
                    listBox1.Items.Add(listBoxItem5);
                    listBoxItem5 = new ListBoxItem();
                    listBoxItem5.Content = "买一价";
                    listBox1.Items.Add(listBoxItem5);
                    listBoxItem5 = new ListBoxItem();
                    listBoxItem5.Content = "买二价";
                    listBox1.Items.Add(listBoxItem5);
                    listBoxItem5 = new ListBoxItem();
                    listBoxItem5.Content = "买三价";
                    listBox1.Items.Add(listBoxItem5);
                    listBoxItem5 = new ListBoxItem();
                    listBoxItem5.Content = "买四价";
                    listBox1.Items.Add(listBoxItem5);
                    listBoxItem5 = new ListBoxItem();
                    listBoxItem5.Content = "买五价";
                    listBox1.Items.Add(listBoxItem5);
                }
                else if (sysp_syspan.SelectedIndex == 5)
                {
                    // Index 5 gives twelve labels, six per side.
                    ListBoxItem listBoxItem6 = new ListBoxItem();
                    listBoxItem6.Content = "卖六价";
                    listBox1.Items.Add(listBoxItem6);
                    listBoxItem6 = new ListBoxItem();
                    listBoxItem6.Content = "卖五价";
                    listBox1.Items.Add(listBoxItem6);
                    listBoxItem6 = new ListBoxItem();
                    listBoxItem6.Content = "卖四价";
                    listBox1.Items.Add(listBoxItem6);
                    listBoxItem6 = new ListBoxItem();
                    listBoxItem6.Content = "卖三价";
                    listBox1.Items.Add(listBoxItem6);
                    listBoxItem6 = new ListBoxItem();
                    listBoxItem6.Content = "卖二价";
                    listBox1.Items.Add(listBoxItem6);
                    listBoxItem6 = new ListBoxItem();
                    listBoxItem6.Content = "卖一价";
                    listBox1.Items.Add(listBoxItem6);
                    listBoxItem6 = new ListBoxItem();
                    listBoxItem6.Content = "买一价";
                    listBox1.Items.Add(listBoxItem6);
                    listBoxItem6 = new ListBoxItem();
                    listBoxItem6.Content = "买二价";
                    listBox1.Items.Add(listBoxItem6);
                    listBoxItem6 = new ListBoxItem();
                    listBoxItem6.Content = "买三价";
                    listBox1.Items.Add(listBoxItem6);
                    listBoxItem6 = new ListBoxItem();
                    listBoxItem6.Content = "买四价";
                    listBox1.Items.Add(listBoxItem6);
                    listBoxItem6 = new ListBoxItem();
                    listBoxItem6.Content = "买五价";
                    listBox1.Items.Add(listBoxItem6);
                    listBoxItem6 = new ListBoxItem();
                    listBoxItem6.Content = "买六价";
                    listBox1.Items.Add(listBoxItem6);
                }
                else if (sysp_syspan.SelectedIndex == 6)
                {
                    ListBoxItem listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖七价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖六价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖五价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖四价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖三价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖二价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖一价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买一价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买二价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买三价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买四价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买五价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买六价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买七价";
                    listBox1.Items.Add(listBoxItem7);
                }
                else if (sysp_syspan.SelectedIndex == 7)
                {
                    // Index 7 gives sixteen labels, eight per side.
                    ListBoxItem listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖八价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖七价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖六价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖五价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖四价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖三价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖二价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖一价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买一价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买二价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买三价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买四价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买五价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买六价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买七价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买八价";
                    listBox1.Items.Add(listBoxItem7);
                }
                else if (sysp_syspan.SelectedIndex == 8)
                {
                    ListBoxItem listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖九价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖八价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖七价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖六价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖五价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖四价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖三价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖二价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖一价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买一价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买二价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买三价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买四价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买五价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买六价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买七价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买八价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买九价";
                    listBox1.Items.Add(listBoxItem7);
                }
                else if (sysp_syspan.SelectedIndex == 9)
                {
                    // Index 9 is the deepest case, with twenty labels. Any other index, including
                    // -1 when nothing is selected, matches no branch and leaves listBox1 empty
                    // after the clear.
                    ListBoxItem listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖十价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖九价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖八价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖七价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖六价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖五价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖四价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖三价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖二价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "卖一价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买一价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买二价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买三价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买四价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买五价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买六价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买七价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买八价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买九价";
                    listBox1.Items.Add(listBoxItem7);
                    listBoxItem7 = new ListBoxItem();
                    listBoxItem7.Content = "买十价";
                    listBox1.Items.Add(listBoxItem7);
                }                
            }
            catch (Exception ex)//写日志
            {
                string sErrMsg = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sErrMsg);
            }
        }

        //点击保存按钮，保存配置
        private void ccmp_sel_Click(object sender, RoutedEventArgs e)
        {
            // Writes concoddis.ini, then condis.ini, then versionConfig.ini, one after another. An
            // early return or exception leaves the files already written in their new state.
            try
            {
                // Starts as null; if listBox2 has no entries it stays null and the WriteLine below
                // writes just a line break.
                string tempDis = null;
                string str = "cfg/concoddis.ini";
                // Creating and closing an empty file at once makes sure the file exists before its
                // attributes are read.
                if (!System.IO.File.Exists(str))
                {
                    System.IO.File.Create(str).Close();
                }
                System.IO.FileInfo tf = new System.IO.FileInfo(str);
                // This equality test matches only when ReadOnly is the sole attribute set.
                if (tf.Attributes == System.IO.FileAttributes.ReadOnly)
                {
                    MessageBox.Show("保存失败，文件“" + str + "”是只读文件，请修改文件权限！");
                    return;
                }
                // The bitwise test catches ReadOnly combined with other attributes such as
                // Archive, which the equality test above misses.
                if ((tf.Attributes & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
                {
                    MessageBox.Show("保存失败，文件“" + str + "”是只读文件，请修改文件权限！");
                    return;
                }
                // FileMode.Create truncates the existing file, so the whole list is written anew
                // each time.
                System.IO.FileStream tmpcfg = new System.IO.FileStream(str, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
                // No encoding is given here, so the writer uses its default; InitConDisplay reads
                // the other file as gb2312, but initConcod reads this one with the reader's
                // default.
                System.IO.StreamWriter scfg = new System.IO.StreamWriter(tmpcfg);
                foreach (ListBoxItem item in (IEnumerable)listBox.Items)
                {
                    // Entries are written without a line break, forming the single line that
                    // initConcod reads with ReadLine.
                    if (item.Content != "")
                    {
                        scfg.Write(item.Content);
                        // A comma follows every entry except the one at the last index. Example:
                        // A,B,C is written as "A,B,C" with no trailing comma.
                        int index = listBox.Items.IndexOf(item);
                        if (index != listBox.Items.Count - 1)
                            scfg.Write(",");
                    }
                }
                // Flushing and closing before the next file is opened makes sure the contracts are
                // on disk even if a later step fails.
                scfg.Flush();
                scfg.Close();

                // The display entries are joined in memory first and written in one WriteLine call
                // below.
                foreach (ListBoxItem item in (IEnumerable)listBox2.Items)
                {
                    if (item.Content != "")
                    {
                        // Adding to a null string treats it as empty, so the first entry becomes
                        // the start of the text.
                        tempDis += item.Content;
                        int index = listBox2.Items.IndexOf(item);
                        if (index != listBox2.Items.Count - 1)
                            tempDis += ",";
                    }
                }

                // The second file gets the same existence and read-only checks; returning here
                // leaves concoddis.ini already rewritten and versionConfig.ini unchanged.
                str = "cfg/condis.ini";
                if (!System.IO.File.Exists(str))
                {
                    System.IO.File.Create(str).Close();
                }
                tf = new System.IO.FileInfo(str);
                if (tf.Attributes == System.IO.FileAttributes.ReadOnly)
                {
                    MessageBox.Show("保存失败，文件“" + str + "”是只读文件，请修改文件权限！");
                    return;
                }
                if ((tf.Attributes & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
                {
                    MessageBox.Show("保存失败，文件“" + str + "”是只读文件，请修改文件权限！");
                    return;
                }
                tmpcfg = new System.IO.FileStream(str, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
                // Encoding.Default is the system's active code page, the encoding used to write
                // this file.
                scfg = new System.IO.StreamWriter(tmpcfg, Encoding.Default);
                // WriteLine adds a line break after the joined text; ReadLine in InitConDisplay
                // stops before it.
                scfg.WriteLine(tempDis);
                scfg.Flush();
                scfg.Close();


                // This file has no read-only check; if it cannot be opened, the exception reaches
                // the catch block and shows the failure message.
                str = "cfg/versionConfig.ini";
                if (!System.IO.File.Exists(str))
                {
                    System.IO.File.Create(str).Close();
                }
                // Truncating and rewriting all four lines means any other lines the file held
                // before are dropped.
                tmpcfg = new System.IO.FileStream(str, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
                scfg = new System.IO.StreamWriter(tmpcfg, Encoding.Default);                              

                // Converts the 0-based combobox index back to the 1-based value initPriceAndLayout
                // expects: index 4 is saved as "price=5". With nothing selected this gives
                // "price=0".
                int tempsel = sysp_syspan.SelectedIndex + 1;
                string temp1 = "price=" + tempsel.ToString();
                // Layout, font size and tjUpdate are not edited on this panel; their current
                // values in CommonData are written back so the rewrite keeps them.
                string temp2 = "layout=" + CommonData.layout;
                string temp3 = "font=" + CommonData.fontsize;
                string temp4 = "tjUpdate=" + CommonData.tjUpdate;

                // The price line must stay first, because initPriceAndLayout reads only the first
                // line and strips six characters from it.
                scfg.WriteLine(temp1);
                scfg.WriteLine(temp2);
                scfg.WriteLine(temp3);
                scfg.WriteLine(temp4);

                scfg.Flush();
                scfg.Close();               
                // The success message appears only after all three files are written and closed.
                MessageBox.Show("配置保存成功！");
            }           
            catch(Exception ex)//写日志
            {
                // Any failure shows a generic message and logs the details; files written before
                // the failure keep their new content.
                MessageBox.Show("配置保存失败！");
                string sErrMsg = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sErrMsg);
            }          
        }

        //选中后点击删除按钮
        private void button_Copy3_Click(object sender, RoutedEventArgs e)
        {
            // Removes the selected display entry from listBox2; the change reaches condis.ini only
            // on save.
            try
            {
                // With no selection this does nothing and shows no message.
                if (listBox2.SelectedItem != null)
                {
                    listBox2.Items.Remove(listBox2.SelectedItem);
                    // Clearing the selection makes the next add to listBox2 append at the end.
                    listBox2.SelectedItem = null;
                }
            }        
            catch (Exception ex)//写日志
            {
                string sErrMsg = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sErrMsg);
            }
        }

        //选中后点击上移按钮
        private void button_Copy4_Click(object sender, RoutedEventArgs e)
        {
            // Moves the selected display entry one place up in listBox2, using the same
            // remove-and-insert steps as the contract list.
            try
            {

                // Index 0 and -1 (no selection) both show the message instead of moving anything.
                if (listBox2.SelectedIndex != 0 && listBox2.SelectedIndex != -1)
                {
                    ListBoxItem tempItemTag = new ListBoxItem();
                    tempItemTag = (ListBoxItem)listBox2.SelectedItem;
                    int tempLastIndex = listBox2.SelectedIndex - 1;
                    // Example: C at 2 in A,B,C becomes A,B, then C goes in at 1, giving A,C,B;
                    // reselecting keeps C active for repeated presses.
                    listBox2.Items.Remove(tempItemTag);
                    listBox2.Items.Insert(tempLastIndex, tempItemTag);
                    listBox2.SelectedIndex = tempLastIndex;
                }
                else
                {
                    MessageBox.Show("无法上移");
                }

            }
            catch (Exception ex)//写日志
            {
                string sErrMsg = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sErrMsg);
            }
        }

        //选中后点击下移按钮
        private void button_Copy5_Click(object sender, RoutedEventArgs e)
        {
            // Moves the selected display entry one place down in listBox2.
            try
            {

                // The last entry, no selection, or an empty list (where Count - 1 is also -1) all
                // show the message.
                if (listBox2.SelectedIndex != listBox2.Items.Count - 1 && listBox2.SelectedIndex != -1)
                {
                    ListBoxItem tempItemTag = new ListBoxItem();
                    tempItemTag = (ListBoxItem)listBox2.SelectedItem;
                    int tempLastIndex = listBox2.SelectedIndex + 1;
                    // After removal later entries shift up, so inserting at the old index plus one
                    // puts the entry after its former lower neighbour.
                    listBox2.Items.Remove(tempItemTag);
                    listBox2.Items.Insert(tempLastIndex, tempItemTag);
                    listBox2.SelectedIndex = tempLastIndex;
                }
                else
                {
                    MessageBox.Show("无法下移");
                }
            }
            catch (Exception ex)//写日志
            {
                string sErrMsg = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sErrMsg);
            }
        }

        //选中后点击加入按钮
        private void button_Copy6_Click(object sender, RoutedEventArgs e)
        {
            // Adds the text of syscfgCombobox2 to listBox2 right after the selected entry, or at
            // the end when nothing is selected.
            try
            {
                //当用户未选中时，设置为最后一位
                if (listBox2.SelectedItem == null)
                    listBox2.SelectedIndex = listBox2.Items.Count - 1;

                //获取当前添加项
                string curValue = syscfgCombobox2.Text;
                //判断添加项是否重复
                foreach (ListBoxItem item in (IEnumerable)listBox2.Items)
                {
                    // The trimmed combobox text is compared with each existing entry; a match
                    // shows a message and stops without inserting.
                    if (item.Content.ToString() == curValue.Trim())
                    {
                        MessageBox.Show("该显示条目已存在！");
                        return;
                    }
                }

                // With nothing selected, SelectedIndex was set to Count - 1 above, so the insert
                // lands at Count, the end; an empty list gives -1 and the insert lands at 0.
                int curIndex = listBox2.SelectedIndex;
                ListBoxItem curitem = new ListBoxItem();
                curitem.Content = curValue;
                listBox2.Items.Insert(curIndex + 1, curitem);
            }
            catch (Exception ex)//写日志
            {
                string sErrMsg = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sErrMsg);
            }
        }

        //加载面板时，初始化配置
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Each init method catches and logs its own errors, so the message box in this catch
            // appears only for failures while filling syscfgCombobox1.
            try
            {
                //加载上次配置信息
                initConcod();
                // Setting the combobox index here is what produces the depth labels, since
                // listBox1 is filled only by combobox2_SelectionChanged.
                initPriceAndLayout();
                InitConDisplay();

                //初始化系统设置页面上的下拉列表
                syscfgCombobox1.Items.Clear();
                // This first item is replaced on the first pass of the loop and is never added.
                ComboBoxItem item = new ComboBoxItem();

                // One combobox item is added per key of CommonData.Contract_Map_Market, in that
                // collection's enumeration order; only keys are shown.
                foreach (KeyValuePair<string, string> kvp in CommonData.Contract_Map_Market)
                {
                    item = new ComboBoxItem();
                    item.Content = kvp.Key;
                    // FindResource throws if no resource named ComboBoxItemStyle is found, which
                    // ends the loop and shows the read-failure message.
                    item.Style = (Style)this.FindResource("ComboBoxItemStyle");
                    syscfgCombobox1.Items.Add(item);
                }
            }
            catch(Exception ex)//写日志
            {
                MessageBox.Show("配置文件读取失败！");
                string sErrMsg = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sErrMsg);
            }     
        }

        //关闭系统设置页面
        private void sysp_cnlbtn_Click(object sender, RoutedEventArgs e)
        {
            // Closes the panel without saving; edits made since the last save are lost.
            try
            {
                // The panel is closed through DataParse under the key "sysc".
                DataParse.CloseComponent("sysc");
            }
            catch(Exception ex)
            {
                string sErrMsg = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sErrMsg);
            }
        }      
    }
}
