/*
 * Drives a pager bar. A one-row DataTable holds record counts and page numbers as strings, is
 * bound to the grid, and is read by the button handlers to pick the target page. Every button
 * handler ends in GotoPage, which stores the page, sets the arrow buttons and asks the host
 * control to load that page by calling its constructReqMsg method through reflection. setStatus
 * takes the counts and the total page count and sets which buttons are enabled, while
 * setStatusFirstPage and resetGotoPage prepare the bar for a new query. Each method logs
 * exceptions from its body instead of throwing them.
 */
using log4net;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.Reflection;

namespace cylavio
{
    public partial class PageDivisionControl : UserControl
    {
        /// <summary>
        /// Holds exactly one row, created in the constructor, that every method reads as Rows[0].
        /// All four columns are strings, and an empty string means no value yet.
        /// </summary>
        public DataTable PageData = new DataTable();
        /// <summary>
        /// Must be set before any navigation. It must expose a public method named constructReqMsg
        /// that takes one string, or GotoPage's reflective call fails and is only logged.
        /// </summary>
        public UserControl container;

        public PageDivisionControl()
        {
            try
            {
                InitializeComponent();
                // The column names must match the binding paths in the XAML, because the grid
                // binds to this row by name.
                PageData.Columns.Add(new DataColumn("currentRecordsCount", typeof(string)));
                PageData.Columns.Add(new DataColumn("totalRecordsCount", typeof(string)));
                PageData.Columns.Add(new DataColumn("currentPageNo", typeof(string)));
                PageData.Columns.Add(new DataColumn("totalPageNo", typeof(string)));
                DataRow row = PageData.NewRow();
                row["currentRecordsCount"] = "";
                row["totalRecordsCount"] = "";
                row["currentPageNo"] = "";
                row["totalPageNo"] = "";
                PageData.Rows.Add(row);
                // Binding to the row's DataRowView, not to a copy of its values, lets later writes
                // to Rows[0] show up in the bound text without any extra refresh code.
                grid.DataContext = PageData.DefaultView[0];
            }
            catch (Exception ex)
            {
                string _errorString = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(_errorString);
            }
        }

        /// <summary>
        /// Stores the page, updates the arrow buttons, then asks the container to load that page.
        /// Only the lower bound is clamped here: 0 or -3 become 1, but a number above the total is
        /// passed through as given.
        /// </summary>
        public void GotoPage(Int32 pageNo)
        {
            try
            {
                if (pageNo <= 0)
                {
                    pageNo = 1;
                }
                PageData.Rows[0]["currentPageNo"] = pageNo.ToString();
                string totalPageNoStr = PageData.Rows[0]["totalPageNo"].ToString();
                // An empty total means no result has arrived through setStatus yet, so the button
                // states are left unchanged.
                if (totalPageNoStr != "")
                {
                    Int32 totalPageNo = Convert.ToInt32(totalPageNoStr);
                    try
                    {
                        // With a total of 5, page 1 disables first and previous, page 5 disables
                        // next and last, and page 3 enables all four.
                        firstPageBtn.IsEnabled = pageNo > 1 ? true : false;
                        prePageBtn.IsEnabled = pageNo > 1 ? true : false;
                        nextPageBtn.IsEnabled = pageNo < totalPageNo ? true : false;
                        lastPageBtn.IsEnabled = pageNo < totalPageNo ? true : false;
                    }
                    catch (Exception)
                    {
                        pageNoTbk.Text = "";
                        pageCountTbk.Text = "";
                    }
                }
                // GetMethod finds only a public method by this exact name. If the name is missing
                // it returns null, and Invoke then throws; if the name is overloaded GetMethod
                // throws. In both cases the outer catch logs the error and no request is sent.
                Type t = container.GetType();
                MethodInfo methodinfo = t.GetMethod("constructReqMsg");
                // The page goes out as a string made by ToString, which is the same form stored in
                // currentPageNo and compared in setStatus.
                methodinfo.Invoke(container, new object[] { pageNo.ToString() });
            }
            catch (Exception ex)
            {
                string _errorString = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(_errorString);
            }
        }

        private void firstPageBtn_Click(object sender, RoutedEventArgs e)
        {
            GotoPage(1);
        }

        /// <summary>
        /// From page 3 this requests page 2. On page 1, or before any page is set, nothing happens.
        /// </summary>
        private void prePageBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string currentPageNoStr = PageData.Rows[0]["currentPageNo"].ToString();
                if (currentPageNoStr != "" )
                {
                    Int32 currentPageNo = Convert.ToInt32(currentPageNoStr);
                    if (currentPageNo > 1)
                    {
                        currentPageNo--;
                        GotoPage(currentPageNo);
                    }
                }
            }
            catch (Exception ex)
            {
                string _errorString = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(_errorString);
            }
        }

        private void nextPageBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string currentPageNoStr = PageData.Rows[0]["currentPageNo"].ToString();
                string totalPageNoStr = PageData.Rows[0]["totalPageNo"].ToString();
                // Both values must be present, because the comparison below needs numbers and
                // Convert.ToInt32 throws on an empty string.
                if (currentPageNoStr != "" && totalPageNoStr != "")
                {
                    Int32 currentPageNo = Convert.ToInt32(currentPageNoStr);
                    Int32 totalPageNo = Convert.ToInt32(totalPageNoStr);
                    if (currentPageNo == 1 || currentPageNo < totalPageNo)
                    {
                        currentPageNo++;
                        GotoPage(currentPageNo);
                    }
                }
            }
            catch (Exception ex)
            {
                string _errorString = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(_errorString);
            }
        }

        private void lastPageBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string totalPageNoStr = PageData.Rows[0]["totalPageNo"].ToString();
                if (totalPageNoStr != "")
                {
                    Int32 totalPageNo = Convert.ToInt32(totalPageNoStr);
                    // With a total of "4", this requests page 4 even when page 4 is already
                    // showing, so the page is fetched again.
                    GotoPage(totalPageNo);
                }
            }
            catch (Exception ex)
            {
                string _errorString = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(_errorString);
            }
        }

        private void gotoBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string totalPageNoStr = PageData.Rows[0]["totalPageNo"].ToString();
                if (totalPageNoStr != "")
                {
                    Int32 totalPageNo = Convert.ToInt32(totalPageNoStr);
                    // Text that is not a number, including an empty box, makes Convert.ToInt32
                    // throw. The catch below then shows the invalid-input message.
                    Int32 pageNo = Convert.ToInt32(gotoPageNoTb.Text);
                    // With a total of 5, entering 7 or 0 shows the range message "1 ~ 5" instead
                    // of navigating.
                    if (pageNo >= 1 && pageNo <= totalPageNo)
                    {
                        GotoPage(pageNo);
                    }
                    else
                    {
                        MessageBox.Show("请输入正确的页码范围：1 ~ " + totalPageNo);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("输入值不合法");
                string _errorString = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(_errorString);
            }
        }

        /// <summary>
        /// Requests the current page again through GotoPage so the container reloads it without a
        /// page change.
        /// </summary>
        private void refreshBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string currentPageNoStr = PageData.Rows[0]["currentPageNo"].ToString();
                if (currentPageNoStr != "")
                {
                    Int32 currentPageNo = Convert.ToInt32(currentPageNoStr);
                    GotoPage(currentPageNo);
                }
            }
            catch (Exception ex)
            {
                string _errorString = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(_errorString);
            }
        }

        /// <summary>
        /// An empty currentRecordsCount clears the whole row and disables every button. Otherwise
        /// the counts are stored and the buttons are set from the stored currentPageNo, which this
        /// method never changes. GotoPage or setStatusFirstPage must set that page for the branches
        /// below to match.
        /// </summary>
        public void setStatus(string currentRecordsCount, string totalRecordsCount, string totalPageNo)
        {
            try
            {
                if (currentRecordsCount == "")
                {
                    PageData.Rows[0]["currentRecordsCount"] = "";
                    PageData.Rows[0]["totalRecordsCount"] = "";
                    PageData.Rows[0]["currentPageNo"] = "";
                    PageData.Rows[0]["totalPageNo"] = "";
                    firstPageBtn.IsEnabled = false;
                    prePageBtn.IsEnabled = false;
                    nextPageBtn.IsEnabled = false;
                    lastPageBtn.IsEnabled = false;
                    gotoBtn.IsEnabled = false;
                    refreshBtn.IsEnabled = false;
                    currentCountTbk.Visibility = Visibility.Visible;
                    pageNoTbk.Visibility = Visibility.Visible;
                    totalCountTbk.Visibility = Visibility.Visible;
                    pageCountTbk.Visibility = Visibility.Visible;
                }
                else
                {
                    PageData.Rows[0]["currentRecordsCount"] = currentRecordsCount;
                    PageData.Rows[0]["totalRecordsCount"] = totalRecordsCount;
                    PageData.Rows[0]["totalPageNo"] = totalPageNo;
                    // These checks compare strings, so totalPageNo must be written the same way
                    // Int32.ToString writes the page. For example, "05" would never equal a stored
                    // "5".
                    if (totalPageNo == "1")
                    {
                        firstPageBtn.IsEnabled = false;
                        prePageBtn.IsEnabled = false;
                        nextPageBtn.IsEnabled = false;
                        lastPageBtn.IsEnabled = false;
                        gotoBtn.IsEnabled = false;
                        refreshBtn.IsEnabled = true;
                    }
                    else if (totalPageNo != "1" && PageData.Rows[0]["currentPageNo"].ToString() == "1")
                    {
                        firstPageBtn.IsEnabled = false;
                        prePageBtn.IsEnabled = false;
                        nextPageBtn.IsEnabled = true;
                        lastPageBtn.IsEnabled = true;
                        gotoBtn.IsEnabled = true;
                        refreshBtn.IsEnabled = true;
                    }
                    else if (totalPageNo != "1" && PageData.Rows[0]["currentPageNo"].ToString() == totalPageNo)
                    {
                        firstPageBtn.IsEnabled = true;
                        prePageBtn.IsEnabled = true;
                        nextPageBtn.IsEnabled = false;
                        lastPageBtn.IsEnabled = false;
                        gotoBtn.IsEnabled = true;
                        refreshBtn.IsEnabled = true;
                    }
                    else
                    {
                        firstPageBtn.IsEnabled = true;
                        prePageBtn.IsEnabled = true;
                        nextPageBtn.IsEnabled = true;
                        lastPageBtn.IsEnabled = true;
                        gotoBtn.IsEnabled = true;
                        refreshBtn.IsEnabled = true;
                    }

                    // These text blocks are shown again here after setStatusFirstPage hid them, so
                    // the counts appear once a result is set.
                    currentCountTbk.Visibility = Visibility.Visible;
                    pageNoTbk.Visibility = Visibility.Visible;
                    totalCountTbk.Visibility = Visibility.Visible;
                    pageCountTbk.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                string _errorString = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(_errorString);
            }
        }

        /// <summary>
        /// Resets the stored page to "1", which is the value setStatus's second branch looks for.
        /// It hides the four count text blocks until setStatus makes them visible again.
        /// </summary>
        public void setStatusFirstPage()
        {
            try
            {
                PageData.Rows[0]["currentPageNo"] = "1";
                currentCountTbk.Visibility = Visibility.Hidden;
                pageNoTbk.Visibility = Visibility.Hidden;
                totalCountTbk.Visibility = Visibility.Hidden;
                pageCountTbk.Visibility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                string _errorString = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(_errorString);
            }
        }

        /// <summary>
        /// Clears the go-to box so an old page number is not reused by gotoBtn_Click after a new
        /// query.
        /// </summary>
        public void resetGotoPage()
        {
            try
            {
                gotoPageNoTb.Text = "";
            }
            catch (Exception ex)
            {
                string _errorString = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(_errorString);
            }
        }

    }
}
