/*
 * Turns each JSON message from the trading server into client-side state and screen updates.
 * ChooseMsgType reads the first four characters of X03 and passes the message to one handler:
 * C-types cover heartbeat, login and logout; G-types are replies that fill shared DataTables in
 * CommonData or refresh a window; BG-types carry quotes, status notices, orders and trades.
 * Handlers run on the caller's thread and move every control change and most table changes onto
 * the WPF UI thread with Dispatcher.Invoke or BeginInvoke. A successful C001 login clears the
 * session caches, starts a short list-refresh task and a quote-timeout thread, and sends the
 * follow-up queries, whose replies come back through the same dispatcher. Replies whose X17 flag
 * is registered in CommonData.MsgUniqueMap go to the client panel instead of their own screen, and
 * trades feed per-client statistics through ProcessStatistics and UpdateStatisticsData.
 */
using log4net;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace cylavio
{
    /// <summary>
    /// One instance holds the state that spans messages: the machine-to-slot map for the status
    /// bar, the tick counter that decides who refreshes the order and trade lists, the status
    /// precedence table and the quote-timeout thread. All other shared data lives in static members
    /// of CommonData, so every handler reads and writes the same tables, maps and windows.
    /// </summary>
    public class MessageParse
    {
        /// <summary>
        /// Maps a MACHINEID from G421 replies to the status-bar slot it was first given. Nothing in
        /// this class clears the map, so a machine keeps its slot for the life of this instance,
        /// including across reconnects and later logins.
        /// </summary>
        private Dictionary<string, int> MachineMap = new Dictionary<string, int>();
        /// <summary>
        /// Ticks of the post-login refresh task. It is reset on each login so the task can run
        /// again.
        /// </summary>
        private int BG30RefreshCount = 0;
        /// <summary>
        /// Status codes in precedence order. An order's status may only move to the same or a later
        /// position, except "z" and "r".
        /// </summary>
        private string[] statusAry = new string[] { "z", "1", "o", "p", "r", "e", "d", "s", "u", "a", "3", "c", "2" };
        /// <summary>
        /// Runs JusticeDTType. ProcessC001 creates it only when it is null or has ended, so
        /// repeated successful logins share one timeout loop instead of each starting another.
        /// </summary>
        public Thread datetimeThread;

        /// <summary>
        /// Entry point for every decoded message. Handlers that do not catch their own errors throw
        /// back to here, and the single catch logs only the exception message, so a malformed
        /// message is dropped while later ones are still handled. X03 must be present and at least
        /// four characters long, or the Substring call throws before any handler runs.
        /// </summary>
        public void ChooseMsgType(JObject dic)
        {
            try
            {
                // CurHbInterval is the heartbeat counter. Resetting it under HbObj keeps the reset
                // from interleaving with any other code that locks the same object to read or
                // advance the counter.
                lock (CommonData.HbObj)
                {
                    CommonData.CurHbInterval = 0;
                    // Any inbound message resets the heartbeat counter under the shared lock, so
                    // ordinary traffic also counts as liveness.
                    if (dic["X03"].ToString().Substring(0, 4) == "C000")
                    {
                        CommonData.logInstance.Debug("收到心跳回报，心跳计时清零！");
                    }
                }

                // The message type is the first four characters of X03. A missing X03 throws and
                // is only logged.
                string interID = dic["X03"].ToString().Substring(0, 4);

                // Types not listed here match no case and are ignored without a log entry, so a
                // new message type does nothing until it gets a case and a handler.
                switch (interID)
                {
                    // A heartbeat reply resets the counter a second time in ProcessC000 and logs
                    // again, after the reset above has already happened.
                    case "C000":
                        ProcessC000();
                        break;
                    case "C001":
                        ProcessC001(dic);
                        break;
                    // C002 is the logout reply; a successful one ends the process, with or without
                    // a notice first.
                    case "C002":
                        ProcessC002(dic);
                        break;
                    case "C003":
                        ProcessC003(dic);
                        break;
                    // G101, G102, G416, G417, G418, G421 and G422 are also among the queries sent
                    // right after a successful login; their replies arrive here like any other.
                    case "G101":
                        ProcessG101(dic);
                        break;
                    case "G102":
                        ProcessG102(dic);
                        break;
                    // G201 to G204, G501 and G503 only hand the result code, and for some the
                    // server's error text, to their windows.
                    case "G201":
                        ProcessG201(dic);
                        break;
                    case "G202":
                        ProcessG202(dic);
                        break;
                    case "G203":
                        ProcessG203(dic);
                        break;
                    case "G204":
                        ProcessG204(dic);
                        break;
                    case "G205":
                        ProcessG205(dic);
                        break;
                     // G301, G303 and G305 report to the client panel, while G302, G304 and G306
                     // show a popup on failure and may also update the order-flow window.
                     case "G301":
                        ProcessG301(dic);
                        break;
                    case "G302":
                        ProcessG302(dic);
                        break;
                    case "G303":
                        ProcessG303(dic);
                        break;
                    case "G304":
                        ProcessG304(dic);
                        break;
                     case "G305":
                        ProcessG305(dic);
                        break;
                    case "G306":
                        ProcessG306(dic);
                        break;
                    // Most types from G401 to G415 rebuild a table from listData; the paged ones
                    // also set the page labels of their window from totVol and totPages.
                    case "G401":
                        ProcessG401(dic);
                        break;
                    case "G402":
                        ProcessG402(dic);
                        break;
                    case "G403":
                        ProcessG403(dic);
                        break;
                    case "G404":
                        ProcessG404(dic);
                        break;
                    case "G405":
                        ProcessG405(dic);
                        break;
                    case "G406":
                        ProcessG406(dic);
                        break;
                    case "G407":
                        ProcessG407(dic);
                        break;
                    case "G408":
                        ProcessG408(dic);
                        break;
                    case "G409":
                        ProcessG409(dic);
                        break;
                    case "G412":
                        ProcessG412(dic);
                        break;
                    case "G413":
                        ProcessG413(dic);
                        break;
                    case "G414":
                        ProcessG414(dic);
                        break;
                     case "G415":
                        ProcessG415(dic);
                        break;
                    case "G416":
                        ProcessG416(dic);
                        break;
                    case "G417":
                        ProcessG417(dic);
                        break;
                    case "G418":
                        ProcessG418(dic);
                        break;
                    // G420 fills the client panel and G413Data; G421 fills the machine status bar;
                    // G422 fills the seat table.
                    case "G420":
                        ProcessG420(dic);
                        break;
                    case "G421":
                        ProcessG421(dic);
                        break;
                    case "G422":
                        ProcessG422(dic);
                        break;
                    case "G501":
                        ProcessG501(dic);
                        break;
                    case "G503":
                        ProcessG503(dic);
                        break;
                    case "G505":
                        ProcessG505(dic);
                        break;
                    case "G506":
                        ProcessG506(dic);
                        break;
                    case "G507":
                        ProcessG507(dic);
                        break;
                    // G521 to G527 are request results that only show a message box and change no
                    // tables.
                    case "G521":
                        ProcessG521(dic);
                        break;
                    case "G522":
                        ProcessG522(dic);
                        break;
                    case "G523":
                        ProcessG523(dic);
                        break;
                    case "G524":
                        ProcessG524(dic);
                        break;
                    case "G525":
                        ProcessG525(dic);
                        break;
                    case "G526":
                        ProcessG526(dic);
                        break;
                    case "G527":
                        ProcessG527(dic);
                        break;
                    // G532 to G535 are paged lease queries; G541 to G544 pass the result code and
                    // their own type name to their windows.
                    case "G532":
                        ProcessG532(dic);
                        break;
                    case "G533":
                        ProcessG533(dic);
                        break;
                    case "G534":
                        ProcessG534(dic);
                        break;
                    case "G535":
                        ProcessG535(dic);
                        break;
                    case "G541":
                        ProcessG541(dic);
                        break;
                    case "G542":
                        ProcessG542(dic);
                        break;
                    case "G543":
                        ProcessG543(dic);
                        break;
                    case "G544":
                        ProcessG544(dic);
                        break;
                    // G546 and G547 are paged queries whose tables are cleared before the totals
                    // are checked.
                    case "G546":
                        ProcessG546(dic);
                        break;
                    case "G547":
                        ProcessG547(dic);
                        break;

                    // From here on the types carry quotes, contract and exchange status notices,
                    // order and trade updates and the disconnect notice; of their handlers, only
                    // the BG90 one sends anything back, a new login.
                    case "BG00":
                        ProcessBG00(dic);
                        break;
                    // BG01 is a contract quote; it stores the quote, the first-seen price limits,
                    // the BG01Data row and the contract's price ladder, and moves the latest-quote
                    // time.
                    case "BG01":
                        ProcessBG01(dic);
                        break;
                    // BG02 and BG05 upsert their tables by instID; BG03 adds contract messages
                    // once per seqNo; BG04, BG06 and BG07 keep the exchange, contract and market
                    // rows of the shared status table.
                    case "BG02":
                        ProcessBG02(dic);
                        break;
                    case "BG03":
                        ProcessBG03(dic);
                        break;
                    case "BG04":
                        ProcessBG04(dic);
                        break;
                    case "BG05":
                        ProcessBG05(dic);
                        break;
                    case "BG06":
                        ProcessBG06(dic);
                        break;
                    case "BG07":
                        ProcessBG07(dic);
                        break;
                    // BG30 and BG31 both go to ProcessBG30, which keys the pending-order list by
                    // localOrderNo and uses the X03 prefix to choose which fields of a known order
                    // to overwrite.
                    case "BG30":
                       ProcessBG30(dic);
                        break;
                    case "BG31":
                       ProcessBG30(dic);
                        break;
                    case "BG32":
                        // BG32, BG36 and BG40 also update the order-flow window before the shared
                        // handler runs. BG31/BG34/BG35/BG38/BG39 skip that step.
                        CommonData.G402WinObj.UpdateData(dic);
                        ProcessBG30(dic);
                        break;
                    // BG33 is a trade: it feeds the statistics first and is then placed on top of
                    // the trade list.
                    case "BG33":
                        ProcessBG33(dic);
                        break;
                    case "BG34":
                        ProcessBG36(dic);
                        break;
                    case "BG35":
                        ProcessBG36(dic);
                        break;
                    case "BG36":
                        CommonData.G402WinObj.UpdateData(dic);
                        ProcessBG36(dic);
                        break;
                    case "BG37":
                        // middleFlag must be present on every BG37; a missing field makes ToString
                        // throw and the message is only logged.
                        var middleFlag = dic["middleFlag"].ToString();
                        if (middleFlag == "1")
                        {
                            // X03 is rewritten so that UpdateDataTable and UpdateStatisticsData
                            // treat a neutral-position record as BGmd, not BG37.
                            dic["X03"] = "BGmd";
                            ProcessBGMd(dic);
                            break;
                        }
                        ProcessBG37(dic);
                        break;
                    // BG38 and BG39 share ProcessBG40, which upserts BG40Data by localOrderNo
                    // under the status precedence rule and then refreshes the client panel.
                    case "BG38":
                        ProcessBG40(dic);
                        break;
                    case "BG39":
                        ProcessBG40(dic);
                        break;
                    case "BG40":
                        CommonData.G402WinObj.UpdateData(dic);
                        ProcessBG40(dic);
                        break;
                    // BG90 reports a dropped connection; the handler marks the user logged out,
                    // turns the status red and sends the login again.
                    case "BG90":
                        ProcessBG90();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Only the message text is logged, not the stack trace, unlike the handlers that
                // catch their own errors and log source and stack as well.
                CommonData.logInstance.Debug(ex.Message);
            }
        }

        /// <summary>
        /// Separate heartbeat handler; it takes HbObj again, so the reset and its log line never
        /// interleave with another holder of that lock.
        /// </summary>
        private void ProcessC000()
        {
            lock (CommonData.HbObj)
            {
                CommonData.CurHbInterval = 0;
                CommonData.logInstance.Debug("收到心跳回报，心跳计时清零！");
            }
        }

        /// <summary>
        /// Handles the login reply. Session caches are emptied first whatever the result, then user
        /// details from the reply are stored. On success the main window opens, a short refresh
        /// task and the quote-timeout thread start, and the follow-up queries are sent; on failure
        /// either a dialog is shown for a first login or the login is sent again for a reconnect.
        /// </summary>
        private void ProcessC001(JObject dic)
        {
            // 清空缓存的挂单数据
            BG30RefreshCount = 0;
            // Invoke waits for the UI thread, so the trade list and statistics are already empty
            // before any reply to the queries sent below can refill them.
            Application.Current.Dispatcher.Invoke(
            new Action(
                 () =>
                 {
                    CommonData.Bg33oc.Clear();

                    // 清空统计报表数据
                    CommonData.BGtjData.Clear();
                    // The cache of trades held back from statistics and the per-client running
                    // sums are cleared along with the table, so averages from an earlier session
                    // are not mixed into the new one.
                    CommonData.StatisticsCacheDic.Clear();
                    CommonData.TJDataDic.Clear();
                 })
            );

            // 限价客户号
            CommonData.UserCode = dic["X18"].ToString();
            // These optional fields fall back to empty strings when absent, unlike X18 just above,
            // which must be present or the whole login reply is abandoned in ChooseMsgType's
            // catch.
            CommonData.branchType = (dic["branchType"] != null)?dic["branchType"].ToString():"";
            CommonData.version = (dic["version"] != null) ? dic["version"].ToString() : "";
            CommonData.SHGtradeDate = (dic["tradeDate"] != null) ? dic["tradeDate"].ToString() : "";
            CommonData.UserSeatId = (dic["seatID"] != null) ? dic["seatID"].ToString() : "";
            // For branch type "02" the trade code falls back to the user name padded to 10 digits.
            // For example, "123" becomes "0000000123".
            if (CommonData.branchType == "02")
            {
                // tradeUserCode is set only for branch type "02"; for other branch types it keeps
                // whatever value it had, and below it is read only in the "02" branch.
                if (CommonData.UserCode == "")
                {
                    CommonData.tradeUserCode = CommonData.userName.PadLeft(10,'0');
                }
                else
                {
                    CommonData.tradeUserCode = CommonData.UserCode;
                }
            }

            // X39 is the result code; "00000000" is the only value treated as success here and in
            // every other handler of this class.
            var loginResult = dic["X39"].ToString();
            // Everything after the result check is guarded here, and failures are logged with
            // source and stack trace rather than reaching ChooseMsgType.
            try
            {
                // 登录成功
                if (loginResult == "00000000")
                {
                    // Invoke runs synchronously, so the login window is closed and the main window
                    // shown before the refresh task below starts touching the lists.
                    Application.Current.Dispatcher.Invoke(
                    new Action(
                         () =>
                         {
                             
                             CommonData.loginWin.loginLabel.Content = "当前状态：登录成功";
                             CommonData.loginWin.Close();
                             Application.Current.MainWindow.Show();
                         })
                     );

                    // 异步刷新挂单数据
                    System.Threading.Tasks.Task.Factory.StartNew(new Action(() =>
                    {
                        // Refreshes the lists every 500 ms for about 10.5 seconds after login, 21
                        // ticks, while the initial burst of orders and trades arrives.
                        while (true)
                        {
                            // BG30RefreshCount is shared: ProcessC001 resets it to zero before
                            // this task starts, and the BG30 and BG33 handlers check it to decide
                            // whether they must refresh the lists themselves.
                            if (BG30RefreshCount > 20)
                            {
                                break;
                            }
                            Thread.Sleep(500);
                            // Once the count reaches 20 the BG30 and BG33 handlers take over
                            // refreshing on every message, and after one more tick this loop ends.
                            BG30RefreshCount++;
                            Application.Current.Dispatcher.Invoke(new Action(()=>{
                            // 委托成交
                            if (CommonData.BG33WinObj.dealList.Items.Count < CommonData.Bg33oc.Count)
                            {
                                // Fewer items in the view than in Bg33oc means trades were
                                // inserted since the last refresh, so the list is refreshed only
                                // then and not on every tick.
                                CommonData.BG33WinObj.dealList.Items.Refresh();
                            }
                            // 交易员报盘
                            if (CommonData.TempLocalNoA != CommonData.TempLocalNoB)
                            {
                                // TempLocalNoA is raised by ProcessBG30 for each pending-order
                                // message; a difference from TempLocalNoB means new messages
                                // arrived since the last refresh, and copying it marks them as
                                // shown.
                                CommonData.TempLocalNoB = CommonData.TempLocalNoA;
                                CommonData.BG30WinObj.reportList.Items.Refresh();
                            }
                            }));
                        }
                    }));

                    // prostep marks that a login has succeeded once. Later failures are then
                    // treated as reconnects, not first-time failures.
                    CommonData.connectInfo.prostep = true;

                    // 初始化通知数据
                    CommonData.G416ItemsCount = 0;

                    // 用户代码
                    CommonData.loginUserInfo.userCode = CommonData.UserCode;

                    // 用户昵称
                    CommonData.loginUserInfo.userName = CommonData.userName;

                    // loginStatus is set false again by ProcessBG90 and by a failed login, so it
                    // reflects the latest login reply or disconnect notice.
                    CommonData.connectInfo.loginStatus = true;

                    //显示当前用户登录状态为已登陆                 
                    Application.Current.Dispatcher.Invoke(
                            new Action(
                                 () =>
                                 {
                                     // 刷新登录页面的状态
                                     CommonData.C002WinObj.loginstatus.Content = "当前登录状态：已登录";

                                     // 刷新登录状态信息
                                     BitmapImage bm = new BitmapImage(new Uri("Resources/Skins/images/greendot.png", UriKind.Relative));
                                     // The status-bar dot turns green and the labels show the
                                     // success text and the login user name.
                                     CommonData.BGStatusWinWinObj.sgn1.Source = bm;
                                     CommonData.BGStatusWinWinObj.sysmod_usr_lgnstalbl.Text = "登录成功";
                                     CommonData.BGStatusWinWinObj.sysmod_usr_traderid.Text = CommonData.userName;
                                 })
                             );

                    // Starts the loop that clears the quote flag after 20 seconds without quotes.
                    if (datetimeThread == null || !datetimeThread.IsAlive)
                    {
                        // JusticeDTType loops for as long as the process runs; as a background
                        // thread it does not keep the process alive once the foreground threads
                        // end.
                        datetimeThread = new Thread(new ThreadStart(JusticeDTType));
                        datetimeThread.IsBackground = true;
                        datetimeThread.Start();
                    }

                    // The alert query goes first with msgStatus=0. G416QryCount is zeroed before
                    // sending, so the reply, whenever it arrives, is treated by ProcessG416 as the
                    // login-time alert check and adds to the unread count that was just reset to
                    // zero.
                    string sendStr = "msgStatus=0";
                    // Each follow-up request is wrapped by DataParse.getBusinessHead with its type
                    // code and an empty unique flag, then sent on CommonData.asyncs; the replies
                    // come back through ChooseMsgType in whatever order they arrive.
                    sendStr = DataParse.getBusinessHead("G416", sendStr, true, "");
                    CommonData.G416QryCount = 0;
                    CommonData.asyncs.Send(sendStr, "");

                    // The G421 reply fills the machine status labels, G101 fills G101Data and the
                    // contract-to-market map, G102 fills G102Data and G417 updates quote rows in
                    // BG01Data.
                    string sendStr2 = "";
                    sendStr2 = DataParse.getBusinessHead("G421", sendStr2, true, "");
                    CommonData.asyncs.Send(sendStr2, "");

                    string sendStr3 = "";
                    sendStr3 = DataParse.getBusinessHead("G101", sendStr3, true, "");
                    CommonData.asyncs.Send(sendStr3, "");

                    string sendStr4 = "";
                    sendStr4 = DataParse.getBusinessHead("G102", sendStr4, true, "");
                    CommonData.asyncs.Send(sendStr4, "");

                    string sendStr5 = "";
                    sendStr5 = DataParse.getBusinessHead("G417", sendStr5, true, "");
                    CommonData.asyncs.Send(sendStr5, "");

                    string sendStr6 = "";
                    // The seat ID is sent only when the login reply carried one; otherwise G422
                    // goes out with an empty body.
                    if (CommonData.UserSeatId != "")
                    {
                        sendStr6 = "seatId="+CommonData.UserSeatId;
                    }
                    sendStr6 = DataParse.getBusinessHead("G422", sendStr6, true, "");
                    CommonData.asyncs.Send(sendStr6, "");

                    // Branch type "01" asks for the seat-client list, "02" asks for the trader's
                    // client details and funds; any other branch type sends neither.
                    if (CommonData.branchType == "01")
                    {
                        // 账户卡
                        string g418str = "";
                        string g418sendstr = DataParse.getBusinessHead("G418", g418str, true, "");
                        CommonData.asyncs.Send(g418sendstr, "");
                    }
                    else if (CommonData.branchType == "02")
                    {
                        // 交易员
                        // 客户（交易号对应客户名称）查询接口
                        string custTradeIdSendStr = "tradeUserCode=" + CommonData.tradeUserCode;
                        // getUUID gives this request its own flag, which goes in the header; the
                        // reply's X17 is then looked up in MsgUniqueMap to route it to the client
                        // panel.
                        string uniqueFlag = DataParse.getUUID();
                        custTradeIdSendStr = DataParse.getBusinessHead("G413", custTradeIdSendStr, true, uniqueFlag);
                        // The unique flag routes the reply to the client panel rather than the
                        // G413 screen. The reply handler removes it again.
                        CommonData.MsgUniqueMap.Add(uniqueFlag, "G333WinObj");
                        CommonData.asyncs.Send(custTradeIdSendStr, "");

                        // 资金查询
                        String G420SendStr = "tradeUserCode=" + CommonData.tradeUserCode;
                        // A fresh flag is made for the funds query, so ProcessG404 can tell its
                        // reply apart from other registered replies for the panel.
                        uniqueFlag = DataParse.getUUID();
                        // Only the reply carrying this flag updates the balance labels. Other G404
                        // replies for the panel update only the name.
                        CommonData.G404X17 = uniqueFlag;
                        G420SendStr = DataParse.getBusinessHead("G404", G420SendStr, true, uniqueFlag);
                        // Both flags point to the same panel name; ProcessG413 and ProcessG404
                        // remove their flag once the reply is used.
                        CommonData.MsgUniqueMap.Add(uniqueFlag, "G333WinObj");
                        CommonData.asyncs.Send(G420SendStr, "");
                    }
                }
                else
                {
                    // Failure path: the status is marked logged-out and the result code is looked
                    // up for a readable reason.
                    CommonData.connectInfo.loginStatus = false;
                    var failInformation = "";
                    // An unknown code leaves the reason empty, so the failure dialog can show a
                    // blank message.
                    if (CommonData.errorInfoDic.ContainsKey(loginResult))
                    {
                        failInformation = CommonData.errorInfoDic[loginResult];
                    }

                    //当程序首次登录失败且非程序断线重连登录时弹出窗口提示
                    if (!CommonData.IsLoginCbWinShow && !CommonData.connectInfo.prostep)
                    {
                        // The flag stops a second failure dialog while one is open.
                        // MessageBox.Show blocks the calling thread until the user closes the box,
                        // and only then is the flag cleared.
                        CommonData.IsLoginCbWinShow = true;
                        if(MessageBox.Show(failInformation,"登录失败",MessageBoxButton.OK) == MessageBoxResult.OK )
                        {
                            CommonData.IsLoginCbWinShow = false;
                        }
                        Application.Current.Dispatcher.Invoke(
                        new Action(
                             () =>
                             {
                                 // 刷新登录页面的状态
                                 CommonData.loginWin.loginLabel.Content = "当前状态：登录失败";
                             })
                         );
                    }
                    

                    // prostep is true only after an earlier successful login, so this is a failed
                    // reconnect; it is logged and another login is sent at once, with no delay
                    // between attempts.
                    if (CommonData.connectInfo.prostep)
                    {
                        CommonData.logInstance.Debug("客户端重新登录失败：" + failInformation);
                        // A failed reconnect immediately sends the login again.
                        CommonData.loginWin.sendLoginMsg();
                    }
                }
            }
            catch (Exception fun)
            {
                // The full exception, with source and stack trace, goes to the debug log; the
                // login state set before the failure stays as it is.
                string strReturn = "Message:" + fun.Message +
                           "\nSource:" + fun.Source +
                           "\nStackTrace:" + fun.StackTrace;

                CommonData.logInstance.Debug(strReturn);
            }
        }

        // 心跳线程判断今日是否有挂单
        public void JusticeDTType()
        {
            // The try wraps the whole loop, so any exception ends the quote-timeout check for
            // good; ProcessC001 starts a new thread on the next successful login because IsAlive
            // is then false.
            try
            {
                while (true)
                {
                    // Every 20 seconds, if no quote has arrived for over 20 seconds, the quote
                    // flag and time are cleared.
                    Thread.Sleep(20000);

                    // 当前时间与最近一次的挂单时间相差一段时间后，则认为今日市场行为结束
                    TimeSpan tSpan = DateTime.Now.Subtract(CommonData.DT_A).Duration();

                    // Duration makes the gap absolute. For example, with DT_A set 25 seconds ago
                    // the gap is 25 seconds, over the limit, so the flag and time are cleared;
                    // with DT_A 5 seconds ago nothing changes. ProcessBG01 moves DT_A forward on
                    // each quote.
                    if (tSpan.TotalSeconds > 20)
                    {
                        // Both values are set again by ProcessBG01 as soon as the next quote
                        // arrives.
                        CommonData.hasBG01 = false;
                        CommonData.BG01Datetime = "";
                    }
                }
            }
            catch (Exception fun)
            {
                string strReturn = "Message:" + fun.Message;
                CommonData.logInstance.Debug(strReturn);
            }
        }

        /// <summary>
        /// Handles the logout reply. Only a successful result acts, and then the process always
        /// ends; a failed logout changes nothing.
        /// </summary>
        private void ProcessC002(JObject dic)
        {
            var result = dic["X39"].ToString();

            if (result == "00000000")
            {
                //被迫登出
                string Initiative = dic["initiative"].ToString().ToLower();
                // initiative "false" means the server forced the logout because the same user
                // logged in elsewhere. Either way the process ends.
                if (Initiative == "false")
                {
                    // MessageBox.Show returns only after the user closes the box, so the
                    // forced-logout notice is seen before the process ends.
                    MessageBox.Show("该用户已在其他地方登录，本地登录被迫强制登出", "提示", MessageBoxButton.OK, MessageBoxImage.Question);
                }
                // Kill ends the process at once, without closing windows or running any shutdown
                // code.
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }

        }

        /// <summary>
        /// The change result code is passed straight to the C003 window, which decides what to
        /// show.
        /// </summary>
        private void ProcessC003(JObject dic)
        {
            var X39 = dic["X39"].ToString();
            CommonData.C003WinObj.Refresh(X39);
        }

        /// <summary>
        /// Replaces the contract quote list. The table is cleared before the result is checked, so
        /// a failed reply leaves it empty and no message is shown.
        /// </summary>
        private void ProcessG101(JObject dic)
        {
            Application.Current.Dispatcher.Invoke(
            new Action(
                 () =>
                 {
                    // Invoke waits until the table is empty before any new rows are built.
                    CommonData.G101Data.Clear();
                 })
            );

            if (dic["X39"].ToString() == "00000000")
            {
                // 存储行情
                List<DataRow> drlist = new List<DataRow>();

                // On success listData must be present; a missing list makes Count throw and the
                // reply is only logged.
                int listSize = dic["listData"].Count();

                if (listSize > 0)
                {
                    for (int i = 0; i < listSize; i++)
                    {
                        // Rows are created off the UI thread with NewRow but not attached to the
                        // table until the dispatcher call below.
                        DataRow instance = CommonData.G101Data.NewRow();

                        // Top-level fields are copied first and list entries second, so a list
                        // field overrides a top-level field with the same column name.
                        foreach (JProperty item in dic.Properties())
                        {
                            if (CommonData.G101Data.Columns.Contains(item.Name))
                                instance[item.Name] = item.Value;
                        }
                        var arrayJb = dic["listData"][i] as JObject;
                        foreach (JProperty item in arrayJb.Properties())
                        {
                            if (CommonData.G101Data.Columns.Contains(item.Name))
                                instance[item.Name] = item.Value;

                            // PRODID and MARKETID must be present in every entry, and MARKETID
                            // needs at least two characters. The check runs once per property of
                            // the entry; after the first pass the key exists, so later passes add
                            // nothing.
                            var prodid = arrayJb["PRODID"].ToString();
                            var marketid = arrayJb["MARKETID"].ToString();
                            if (!CommonData.Contract_Map_Market.ContainsKey(prodid))
                            {
                                // The market code stored is the second character of MARKETID, for
                                // example "1" for "01". The first mapping for a contract wins.
                                CommonData.Contract_Map_Market.Add(prodid, marketid.Substring(1, 1));
                            }
                        }

                        drlist.Add(instance);
                    }
                }


                // All rows are added in one UI-thread call after being built off the UI thread.
                Application.Current.Dispatcher.Invoke(
                    new Action(
                         () =>
                         {
                             for (int i = 0; i < drlist.Count; i++)
                             {
                                 CommonData.G101Data.Rows.Add(drlist[i]);
                             }
                             // The window refresh runs after all rows are in, inside the same
                             // UI-thread call, so it never sees a half-filled table.
                             CommonData.G101WinObj.Refresh("");
                         })
                     );
            }
        }

        /// <summary>
        /// Same row building as ProcessG101, but without the contract-to-market map, with no window
        /// refresh, and with one dispatcher call per row rather than one for the whole list.
        /// </summary>
        private void ProcessG102(JObject dic)
        {
            // Cleared before the result check, so a failed reply leaves the table empty.
            Application.Current.Dispatcher.Invoke(
                new Action(
                     () =>
                     {
                         CommonData.G102Data.Clear();
                     })
                 );
            if (dic["X39"].ToString() == "00000000")
            {
                int listSize = dic["listData"].Count();

                if (listSize > 0)
                {
                    for (int i = 0; i < listSize; i++)
                    {

                        DataRow instance = CommonData.G102Data.NewRow();

                        foreach (JProperty item in dic.Properties())
                        {
                            if (CommonData.G102Data.Columns.Contains(item.Name))
                                instance[item.Name] = item.Value;
                        }
                        var arrayJb = dic["listData"][i] as JObject;

                        foreach (JProperty item in arrayJb.Properties())
                        {
                            if (CommonData.G102Data.Columns.Contains(item.Name))
                                instance[item.Name] = item.Value;
                        }

                        Application.Current.Dispatcher.Invoke(
                             new Action(
                                  () =>
                                  {
                                      CommonData.G102Data.Rows.Add(instance);
                                  })
                              );
                    }
                }
            }
        }

        /// <summary>
        /// Passes the result code to the G201 window and nothing else; the window interprets it.
        /// </summary>
        private void ProcessG201(JObject dic)
        {
            var X39 = dic["X39"].ToString();
            CommonData.G201WinObj.Refresh(X39);
        }

        /// <summary>
        /// X40, when present, is the server's error text and is passed along with the result code;
        /// a missing X40 becomes an empty string.
        /// </summary>
        private void ProcessG202(JObject dic)
        {
            var X39 = dic["X39"].ToString();
            var X40 = dic["X40"] != null ? dic["X40"].ToString() : "";

            CommonData.G202WinObj.Refresh(X39, X40);
        }
        private void ProcessG203(JObject dic)
        {
            var X39 = dic["X39"].ToString();
            var X40 = dic["X40"] != null ? dic["X40"].ToString() : "";

            CommonData.G203WinObj.Refresh(X39, X40);
        }
        private void ProcessG204(JObject dic)
        {
            var X39 = dic["X39"].ToString();
            var X40 = dic["X40"] != null ? dic["X40"].ToString() : "";
            CommonData.G204WinObj.Refresh(X39, X40);
        }
        /// <summary>
        /// Fills the single-row funds summary. Each field falls back to an empty string when
        /// missing, and the table is cleared and filled on the calling thread, not through the
        /// dispatcher, before the window gets the result.
        /// </summary>
        private void ProcessG205(JObject dic)
        {
            CommonData.G205Data.Clear();

            var X39 = dic["X39"].ToString();
            var X40 = dic["X40"] != null ? dic["X40"].ToString() : "";

            DataRow instance = CommonData.G205Data.NewRow();
            instance["todayAvailable"] = dic["todayAvailable"] != null ? dic["todayAvailable"].ToString() : "";
            instance["todayCashBalance"] = dic["todayCashBalance"] != null ? dic["todayCashBalance"].ToString() : "";
            instance["cashTradeMargin"] = dic["cashTradeMargin"] != null ? dic["cashTradeMargin"].ToString() : "";
            instance["quotaTradeMargin"] = dic["quotaTradeMargin"] != null ? dic["quotaTradeMargin"].ToString() : "";
            instance["todayQuotaBalance"] = dic["todayQuotaBalance"] != null ? dic["todayQuotaBalance"].ToString() : "";
            instance["basefund"] = dic["basefund"] != null ? dic["basefund"].ToString() : "";

            CommonData.G205Data.Rows.Add(instance);
            CommonData.G205WinObj.Refresh(X39, X40);
        }

        /// <summary>
        /// Result of a client-panel request; the panel gets the code and an empty detail text.
        /// </summary>
        private void ProcessG301(JObject dic)
        {
            var X39 = dic["X39"].ToString();

            CommonData.G333WinObj.Refresh(X39,"");
        }
        /// <summary>
        /// Handles the cancel-order reply. A failure opens a non-modal popup owned by the main
        /// window with the mapped reason, which stays empty for unknown codes.
        /// </summary>
        private void ProcessG302(JObject dic)
        {
            var X39 = dic["X39"].ToString();

            string info = "";
            if (CommonData.errorInfoDic.ContainsKey(X39))
            {
                info = CommonData.errorInfoDic[X39];

            }
            if (X39 != "00000000")
            {

                // BeginInvoke queues the popup and returns at once, so the X17 check below runs
                // without waiting for the window.
                Application.Current.Dispatcher.BeginInvoke(
                         new Action(
                              () =>
                              {
                                  PopupWindow popup1 = new PopupWindow("委托撤单请求失败: " + info);
                                  popup1.Owner = Application.Current.MainWindow;
                                  popup1.Show();

                              })
                          );

            }


            // X17 must be present even on failure, or ToString throws here.
            var X17 = dic["X17"].ToString();

            // Only replies to requests registered in MsgUniqueMap update the order-flow window;
            // the flag is left in the map, so later replies with it do the same.
            if (CommonData.MsgUniqueMap.ContainsKey(X17))
            {
                CommonData.G402WinObj.UpdateData(dic);
            }
        }
        private void ProcessG303(JObject dic)
        {
            var X39 = dic["X39"].ToString();

            CommonData.G333WinObj.Refresh(X39, "");
        }
        /// <summary>
        /// Delivery-declaration cancel reply, shaped like ProcessG302: a popup on failure and an
        /// order-flow update when the flag is registered.
        /// </summary>
        private void ProcessG304(JObject dic)
        {
            var X39 = dic["X39"].ToString();
            string info = "";
            if (CommonData.errorInfoDic.ContainsKey(X39))
            {
                info = CommonData.errorInfoDic[X39];
            }
            if (X39 != "00000000")
            {
                Application.Current.Dispatcher.BeginInvoke(
                         new Action(
                              () =>
                              {
                                  PopupWindow popup1 = new PopupWindow("交割申报撤销请求失败: " + info);
                                  popup1.Owner = Application.Current.MainWindow;
                                  popup1.Show();
                              })
                          );

            }


            var X17 = dic["X17"].ToString();

            if (CommonData.MsgUniqueMap.ContainsKey(X17))
            {
                CommonData.G402WinObj.UpdateData(dic);
            }
        }
        private void ProcessG305(JObject dic)
        {
            var X39 = dic["X39"].ToString();

            CommonData.G333WinObj.Refresh(X39, "");
        }
        /// <summary>
        /// Neutral-position declaration cancel reply, handled like ProcessG302 and ProcessG304.
        /// </summary>
        private void ProcessG306(JObject dic)
        {
            var X39 = dic["X39"].ToString();
            string info = "";
            if (CommonData.errorInfoDic.ContainsKey(X39))
            {
                info = CommonData.errorInfoDic[X39];

            }

            if (X39 != "00000000")
            {

                Application.Current.Dispatcher.BeginInvoke(
                         new Action(
                              () =>
                              {

                                  PopupWindow popup1 = new PopupWindow("中立仓申报撤销请求失败: " + info);
                                  popup1.Owner = Application.Current.MainWindow;
                                  popup1.Show();

                              })
                          );

            }


            var X17 = dic["X17"].ToString();

            if (CommonData.MsgUniqueMap.ContainsKey(X17))
            {
                CommonData.G402WinObj.UpdateData(dic);
            }
        }

        /// <summary>
        /// Paged query for fund transfer records. On failure a box shows the mapped reason, or X40
        /// for unknown codes, and nothing else changes. On success an empty page clears the table
        /// and shows an empty-result box; otherwise the page labels and the table are rebuilt in
        /// one UI-thread call.
        /// </summary>
        private void ProcessG401(JObject dic)
        {
            var X39 = dic["X39"].ToString();

            if (X39 != "00000000")
            {
                if (CommonData.errorInfoDic.ContainsKey(X39))
                {
                    // The mapped reason wins over X40 whenever the code is known; the box is
                    // queued with BeginInvoke so this handler does not wait for it.
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("资金划转流水查询失败: " + CommonData.errorInfoDic[X39], "提示");
                        }));
                }
                else
                {
                    string X40 = dic["X40"] != null ? dic["X40"].ToString() : "";
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("资金划转流水查询失败: " + X40, "提示");
                        }));
                }
                return;
            }

            // A reply without listData counts as zero rows rather than throwing.
            int rowsInPage = dic["listData"] == null ? 0 : dic["listData"].Count();

            //无查询结果
            if (rowsInPage == 0)
            {
                // Everything runs in one UI-thread call: the table is emptied, the page labels are
                // blanked, the box is queued to show after this call ends, and the main window is
                // brought to the front.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    CommonData.G401Data.Clear();
                    CommonData.G401WinObj.RefreshPage("", "", "");
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        MessageBox.Show("查询结果为空", "提示");
                    }));
                    Application.Current.MainWindow.Activate();
                }));
                return;
            }

            // The current count is the number of rows in this page; totVol and totPages are the
            // server's totals and must be present on a non-empty page.
            string currentRecordsCount = Convert.ToString(rowsInPage);

            string totalRecordsCount = dic["totVol"].ToString();

            string totalPageNo = dic["totPages"].ToString();

            // When the total count or page count is "0" the table is left as it was and no message
            // is shown.
            if (totalRecordsCount != "0" && totalPageNo != "0")
            {
                // Example: a page of 20 rows out of 45 over 3 pages sets the labels to 20, 45 and
                // 3, then replaces the table with these 20 rows. Building and adding both happen
                // inside this UI-thread call.
                Application.Current.Dispatcher.Invoke(
                    new Action(
                        () =>
                        {
                            CommonData.G401WinObj.RefreshPage(currentRecordsCount, totalRecordsCount, totalPageNo);
                            
                            CommonData.G401Data.Clear();
                            List<DataRow> list = new List<DataRow>();
                            for (var j = 0; j < rowsInPage; j++)
                            {
                                DataRow instance = CommonData.G401Data.NewRow();
                                foreach (JProperty item in dic.Properties())
                                {
                                    if (CommonData.G401Data.Columns.Contains(item.Name))
                                        instance[item.Name] = item.Value;
                                }
                                var arrayJb = dic["listData"][j] as JObject;
                                foreach (JProperty item in arrayJb.Properties())
                                {
                                    if (CommonData.G401Data.Columns.Contains(item.Name))
                                        instance[item.Name] = item.Value;
                                }
                                list.Add(instance);
                            }

                            int listSize = list.Count();
                            for (int k = 0; k < listSize; k++)
                            {
                                CommonData.G401Data.Rows.Add(list[k]);
                            }

                        })
                 );

            }
        }


        /// <summary>
        /// Paged query for order records, same flow as ProcessG401 with G402Data and the order-flow
        /// window. ProcessG302, ProcessG304 and ProcessG306 and the BG32, BG36 and BG40 cases also
        /// push single messages into that window.
        /// </summary>
        private void ProcessG402(JObject dic)
        {
            var X39 = dic["X39"].ToString();

            if (X39 != "00000000")
            {
                if (CommonData.errorInfoDic.ContainsKey(X39))
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("委托流水明细查询失败: " + CommonData.errorInfoDic[X39], "提示");
                        }));
                }
                else
                {
                    string X40 = dic["X40"] != null ? dic["X40"].ToString() : "";
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("委托流水明细查询失败: " + X40, "提示");
                        }));
                }
                return;
            }

            int rowsInPage = dic["listData"] == null ? 0 : dic["listData"].Count();

            //无查询结果
            if (rowsInPage == 0)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    CommonData.G402Data.Clear();
                    CommonData.G402WinObj.RefreshPage("", "", "");
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        MessageBox.Show("查询结果为空", "提示");
                    }));
                    Application.Current.MainWindow.Activate();
                }));
                return;
            }

            string currentRecordsCount = Convert.ToString(rowsInPage);

            // Both totals are kept as strings and compared with "0" as text, so a value such as
            // "00" does not count as zero.
            string totalRecordsCount = dic["totVol"].ToString();

            string totalPageNo = dic["totPages"].ToString();

            if (totalRecordsCount != "0" && totalPageNo != "0")
            {
                Application.Current.Dispatcher.Invoke(
                    new Action(
                        () =>
                        {
                            CommonData.G402WinObj.RefreshPage(currentRecordsCount, totalRecordsCount, totalPageNo);

                            CommonData.G402Data.Clear();
                            List<DataRow> list = new List<DataRow>();
                            for (var j = 0; j < rowsInPage; j++)
                            {
                                DataRow instance = CommonData.G402Data.NewRow();
                                foreach (JProperty item in dic.Properties())
                                {
                                    if (CommonData.G402Data.Columns.Contains(item.Name))
                                        instance[item.Name] = item.Value;
                                }
                                var arrayJb = dic["listData"][j] as JObject;
                                foreach (JProperty item in arrayJb.Properties())
                                {
                                    if (CommonData.G402Data.Columns.Contains(item.Name))
                                        instance[item.Name] = item.Value;
                                }
                                list.Add(instance);
                            }

                            int listSize = list.Count();
                            for (int k = 0; k < listSize; k++)
                            {
                                CommonData.G402Data.Rows.Add(list[k]);
                            }

                        })
                 );
            }
        }


        /// <summary>
        /// Paged query for trade records, same flow as ProcessG401 over G403Data and its window.
        /// </summary>
        private void ProcessG403(JObject dic)
        {
            var X39 = dic["X39"].ToString();

            if (X39 != "00000000")
            {
                if (CommonData.errorInfoDic.ContainsKey(X39))
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("成交单流水明细查询失败: " + CommonData.errorInfoDic[X39], "提示");
                        }));
                }
                else
                {
                    string X40 = dic["X40"] != null ? dic["X40"].ToString() : "";
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("成交单流水明细查询失败: " + X40, "提示");
                        }));
                }
                return;
            }

            int rowsInPage = dic["listData"] == null ? 0 : dic["listData"].Count();

            //无查询结果
            if (rowsInPage == 0)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    CommonData.G403Data.Clear();
                    CommonData.G403WinObj.RefreshPage("", "", "");
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        MessageBox.Show("查询结果为空", "提示");
                    }));
                    Application.Current.MainWindow.Activate();
                }));
                return;
            }

            string currentRecordsCount = Convert.ToString(rowsInPage);

            string totalRecordsCount = dic["totVol"].ToString();

            string totalPageNo = dic["totPages"].ToString();

            if (totalRecordsCount != "0" && totalPageNo != "0")
            {
                Application.Current.Dispatcher.Invoke(
                    new Action(
                        () =>
                        {
                            CommonData.G403WinObj.RefreshPage(currentRecordsCount, totalRecordsCount, totalPageNo);

                            CommonData.G403Data.Clear();
                            List<DataRow> list = new List<DataRow>();
                            for (var j = 0; j < rowsInPage; j++)
                            {
                                DataRow instance = CommonData.G403Data.NewRow();
                                foreach (JProperty item in dic.Properties())
                                {
                                    if (CommonData.G403Data.Columns.Contains(item.Name))
                                        instance[item.Name] = item.Value;
                                }
                                var arrayJb = dic["listData"][j] as JObject;
                                foreach (JProperty item in arrayJb.Properties())
                                {
                                    if (CommonData.G403Data.Columns.Contains(item.Name))
                                        instance[item.Name] = item.Value;
                                }
                                list.Add(instance);
                            }

                            int listSize = list.Count();
                            for (int k = 0; k < listSize; k++)
                            {
                                CommonData.G403Data.Rows.Add(list[k]);
                            }

                        })
                 );
            }
        }

        /// <summary>
        /// Funds reply with three outcomes: a failure is reported only when the request was not
        /// registered; a registered reply updates the client panel and removes its flag; any other
        /// reply replaces the single row of G404Data and refreshes the G404 window.
        /// </summary>
        private void ProcessG404(JObject dic)
        {
            var uniqueFlag = dic["X17"].ToString();
            var X39 = dic["X39"].ToString();

            // On failure a registered flag stays in MsgUniqueMap, since the return comes before
            // any removal.
            if (X39 != "00000000")
            {
                // A failure on a request the client panel registered is not shown as a dialog
                // here.
                if (!CommonData.MsgUniqueMap.ContainsKey(uniqueFlag))
                {
                    if (CommonData.errorInfoDic.ContainsKey(X39))
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(
                            () =>
                            {
                                MessageBox.Show("资金查询失败: " + CommonData.errorInfoDic[X39], "提示");
                            }));
                    }
                    else
                    {
                        string X40 = dic["X40"] != null ? dic["X40"].ToString() : "";
                        Application.Current.Dispatcher.BeginInvoke(new Action(
                            () =>
                            {
                                MessageBox.Show("资金查询失败: " + X40, "提示");
                            }));
                    }
                }
                return;
            }

            // A registered reply updates the client panel and is consumed. It does not reach the
            // G404 screen.
            if (CommonData.MsgUniqueMap.ContainsKey(uniqueFlag))
            {
                CommonData.tradeCusName = dic["custname"].ToString();

                // custname, balAval, balDraw, formFroz and custTradeId must be present on a
                // registered reply, or the first missing one throws and the flag stays in the map.
                Application.Current.Dispatcher.Invoke(
                    new Action(
                        () =>
                        {
                            CommonData.G333WinObj.custname_.Content = dic["custname"].ToString();
                            if (CommonData.G404X17 == uniqueFlag)
                            {
                                CommonData.G333WinObj.balAval_.Content = dic["balAval"].ToString();
                                CommonData.G333WinObj.balDraw_.Content = dic["balDraw"].ToString();
                                CommonData.G333WinObj.formFroz_.Content = dic["formFroz"].ToString();
                            }
                        }));

                // The same values are copied into the panel's G404Data and tradeCusName, then
                // UpdateFunInfo is called so the panel can use them.
                var tempG404Data = (CommonData.G333WinObj).G404Data;

                tempG404Data.custTradeId = dic["custTradeId"].ToString();
                tempG404Data.custname = dic["custname"].ToString();
                tempG404Data.balAval = dic["balAval"].ToString();
                tempG404Data.balDraw = dic["balDraw"].ToString();
                tempG404Data.formFroz = dic["formFroz"].ToString();

                CommonData.tradeCusName = tempG404Data.custname;
                (CommonData.G333WinObj).UpdateFunInfo();
                // Once removed, a second reply with the same X17 would be treated as an
                // unregistered one and go to the G404 screen.
                CommonData.MsgUniqueMap.Remove(uniqueFlag);

                return;
            }


            // Only the clear goes through the dispatcher; the new row is added and the window
            // refreshed on the calling thread.
            Application.Current.Dispatcher.Invoke(
                 new Action(
                      () =>
                      {
                          CommonData.G404Data.Clear();
                      })
             );
            DataRow instance = CommonData.G404Data.NewRow();
            foreach (JProperty item in dic.Properties())
            {
                if (CommonData.G404Data.Columns.Contains(item.Name))
                    instance[item.Name] = item.Value;
            }

            CommonData.G404Data.Rows.Add(instance);

            CommonData.G404WinObj.Refresh();
        }

        /// <summary>
        /// Position reply routed like ProcessG404: unregistered failures are reported, a registered
        /// success feeds the client panel, and everything else fills G405Data.
        /// </summary>
        private void ProcessG405(JObject dic)
        {
            var X17 = dic["X17"].ToString();

            var X39 = dic["X39"].ToString();

            if (X39 != "00000000")
            {
                if (!CommonData.MsgUniqueMap.ContainsKey(X17))
                {
                    if (CommonData.errorInfoDic.ContainsKey(X39))
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(
                            () =>
                            {
                                MessageBox.Show("持仓查询失败: " + CommonData.errorInfoDic[X39], "提示");
                            }));
                    }
                    else
                    {
                        string X40 = dic["X40"] != null ? dic["X40"].ToString() : "";
                        Application.Current.Dispatcher.BeginInvoke(new Action(
                            () =>
                            {
                                MessageBox.Show("持仓查询失败: " + X40, "提示");
                            }));

                    }
                }
                return;
            }


            // A registered reply with an empty list takes the table branch: G405Data is cleared
            // and the flag stays in MsgUniqueMap.
            int listSize = dic["listData"] == null ? 0 : dic["listData"].Count();
            // With a registered flag only the first list entry feeds the client panel. Every other
            // case fills the G405 table.
            if (listSize > 0 && CommonData.MsgUniqueMap.ContainsKey(X17))
            {
                // PRODID, LONGAMT and SHORTAMT must be present in the first entry; later entries
                // are not read.
                var arrayJb = dic["listData"][0] as JObject;

                CommonData.G333WinObj.G405Data.PRODID = arrayJb["PRODID"].ToString();
                CommonData.G333WinObj.G405Data.LONGAMT = arrayJb["LONGAMT"].ToString();
                CommonData.G333WinObj.G405Data.SHORTAMT = arrayJb["SHORTAMT"].ToString();
                CommonData.G333WinObj.UpdatePositionInfo();
                CommonData.MsgUniqueMap.Remove(X17);
            }
            else
            {
                // The clear runs on the calling thread, and the new rows are added in one
                // UI-thread call once all are built.
                CommonData.G405Data.Clear();
                List<DataRow> list = new List<DataRow>();
                for (var j = 0; j < listSize; j++)
                {
                    DataRow instance = CommonData.G405Data.NewRow();
                    foreach (JProperty item in dic.Properties())
                    {
                        if (CommonData.G405Data.Columns.Contains(item.Name))
                            instance[item.Name] = item.Value;
                    }
                    var arrayJb = dic["listData"][j] as JObject;
                    foreach (JProperty item in arrayJb.Properties())
                    {
                        if (CommonData.G405Data.Columns.Contains(item.Name))
                            instance[item.Name] = item.Value;
                    }
                    list.Add(instance);
                }
                int listSize2 = list.Count();
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    for (int k = 0; k < listSize2; k++)
                    {
                        CommonData.G405Data.Rows.Add(list[k]);
                    }
                }));
            }
        }

        /// <summary>
        /// Storage reply, with the same routing as ProcessG405; PRODID, CURRSTOR and USESTOR from
        /// the first entry feed the panel.
        /// </summary>
        private void ProcessG406(JObject dic)
        {
            var X17 = dic["X17"].ToString();

            var X39 = dic["X39"].ToString();

            if (X39 != "00000000")
            {
                if (!CommonData.MsgUniqueMap.ContainsKey(X17))
                {
                    if (CommonData.errorInfoDic.ContainsKey(X39))
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(
                            () =>
                            {
                                MessageBox.Show("库存查询失败: " + CommonData.errorInfoDic[X39], "提示");
                            }));
                    }
                    else
                    {
                        string X40 = dic["X40"] != null ? dic["X40"].ToString() : "";
                        Application.Current.Dispatcher.BeginInvoke(new Action(
                            () =>
                            {
                                MessageBox.Show("库存查询失败: " + X40, "提示");
                            }));
                    }
                }
                return;
            }


            int listSize = dic["listData"] == null ? 0 : dic["listData"].Count();
            // Same routing as positions: a registered reply takes only the first entry for the
            // panel.
            if (listSize > 0 && CommonData.MsgUniqueMap.ContainsKey(X17))
            {
                var arrayJb = dic["listData"][0] as JObject;
                CommonData.G333WinObj.G406Data.PRODID = arrayJb["PRODID"].ToString();
                CommonData.G333WinObj.G406Data.CURRSTOR = arrayJb["CURRSTOR"].ToString();
                CommonData.G333WinObj.G406Data.USESTOR = arrayJb["USESTOR"].ToString();
                CommonData.G333WinObj.UpdateStorageInfo();
                CommonData.MsgUniqueMap.Remove(X17);
            }
            else
            {
                CommonData.G406Data.Clear();
                List<DataRow> list = new List<DataRow>();
                for (var j = 0; j < listSize; j++)
                {
                    DataRow instance = CommonData.G406Data.NewRow();
                    foreach (JProperty item in dic.Properties())
                    {
                        if (CommonData.G406Data.Columns.Contains(item.Name))
                            instance[item.Name] = item.Value;
                    }
                    var arrayJb = dic["listData"][j] as JObject;
                    foreach (JProperty item in arrayJb.Properties())
                    {
                        if (CommonData.G406Data.Columns.Contains(item.Name))
                            instance[item.Name] = item.Value;
                    }
                    list.Add(instance);
                }
                int listSize2 = list.Count();
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    for (int k = 0; k < listSize2; k++)
                    {
                        CommonData.G406Data.Rows.Add(list[k]);
                    }
                }));
            }
        }

        /// <summary>
        /// Paged query for open position details, same flow as ProcessG401 over G407Data.
        /// </summary>
        private void ProcessG407(JObject dic)
        {
            var X39 = dic["X39"].ToString();

            if (X39 != "00000000")
            {
                if (CommonData.errorInfoDic.ContainsKey(X39))
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("持仓明细（未全平）查询失败: " + CommonData.errorInfoDic[X39], "提示");
                        }));
                }
                else
                {
                    string X40 = dic["X40"] != null ? dic["X40"].ToString() : "";
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("持仓明细（未全平）查询失败: " + X40, "提示");
                        }));
                }
                return;
            }

            int rowsInPage = dic["listData"] == null ? 0 : dic["listData"].Count();

            //无查询结果
            if (rowsInPage == 0)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    CommonData.G407Data.Clear();
                    CommonData.G407WinObj.RefreshPage("", "", "");
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        MessageBox.Show("查询结果为空", "提示");
                    }));
                    Application.Current.MainWindow.Activate();
                }));
                return;
            }

            string currentRecordsCount = Convert.ToString(rowsInPage);

            string totalRecordsCount = dic["totVol"].ToString();

            string totalPageNo = dic["totPages"].ToString();

            if (totalRecordsCount != "0" && totalPageNo != "0")
            {
                Application.Current.Dispatcher.Invoke(
                    new Action(
                        () =>
                        {
                            CommonData.G407WinObj.RefreshPage(currentRecordsCount, totalRecordsCount, totalPageNo);

                            CommonData.G407Data.Clear();
                            List<DataRow> list = new List<DataRow>();
                            for (var j = 0; j < rowsInPage; j++)
                            {
                                DataRow instance = CommonData.G407Data.NewRow();
                                foreach (JProperty item in dic.Properties())
                                {
                                    if (CommonData.G407Data.Columns.Contains(item.Name))
                                        instance[item.Name] = item.Value;
                                }
                                var arrayJb = dic["listData"][j] as JObject;
                                foreach (JProperty item in arrayJb.Properties())
                                {
                                    if (CommonData.G407Data.Columns.Contains(item.Name))
                                        instance[item.Name] = item.Value;
                                }
                                list.Add(instance);
                            }

                            int listSize = list.Count();
                            for (int k = 0; k < listSize; k++)
                            {
                                CommonData.G407Data.Rows.Add(list[k]);
                            }

                        })
                 );
            }
        }

        /// <summary>
        /// Paged query for deferral fee rates, same flow as ProcessG401 over G408Data.
        /// </summary>
        private void ProcessG408(JObject dic)
        {
            var X39 = dic["X39"].ToString();

            if (X39 != "00000000")
            {
                if (CommonData.errorInfoDic.ContainsKey(X39))
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("递延费率查询失败: " + CommonData.errorInfoDic[X39], "提示");
                        }));
                }
                else
                {
                    string X40 = dic["X40"] != null ? dic["X40"].ToString() : "";
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("递延费率查询失败: " + X40, "提示");
                        }));
                }
                return;
            }

            int rowsInPage = dic["listData"] == null ? 0 : dic["listData"].Count();

            //无查询结果
            if (rowsInPage == 0)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    CommonData.G408Data.Clear();
                    CommonData.G408WinObj.RefreshPage("", "", "");
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        MessageBox.Show("查询结果为空", "提示");
                    }));
                    Application.Current.MainWindow.Activate();
                }));
                return;
            }

            string currentRecordsCount = Convert.ToString(rowsInPage);

            string totalRecordsCount = dic["totVol"].ToString();

            string totalPageNo = dic["totPages"].ToString();

            if (totalRecordsCount != "0" && totalPageNo != "0")
            {
                Application.Current.Dispatcher.Invoke(
                    new Action(
                        () =>
                        {
                            CommonData.G408WinObj.RefreshPage(currentRecordsCount, totalRecordsCount, totalPageNo);

                            CommonData.G408Data.Clear();
                            List<DataRow> list = new List<DataRow>();
                            for (var j = 0; j < rowsInPage; j++)
                            {
                                DataRow instance = CommonData.G408Data.NewRow();
                                foreach (JProperty item in dic.Properties())
                                {
                                    if (CommonData.G408Data.Columns.Contains(item.Name))
                                        instance[item.Name] = item.Value;
                                }
                                var arrayJb = dic["listData"][j] as JObject;
                                foreach (JProperty item in arrayJb.Properties())
                                {
                                    if (CommonData.G408Data.Columns.Contains(item.Name))
                                        instance[item.Name] = item.Value;
                                }
                                list.Add(instance);
                            }

                            int listSize = list.Count();
                            for (int k = 0; k < listSize; k++)
                            {
                                CommonData.G408Data.Rows.Add(list[k]);
                            }

                        })
                 );
            }
        }

        /// <summary>
        /// Paged query for historical settlement prices. Besides the usual flow, the window's query
        /// button is re-enabled on failure, on an empty page and when a page is shown, so the user
        /// can query again.
        /// </summary>
        private void ProcessG409(JObject dic)
        {
            var X39 = dic["X39"].ToString();

            if (X39 != "00000000")
            {
                if (CommonData.errorInfoDic.ContainsKey(X39))
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            CommonData.G409WinObj.query.IsEnabled = true;
                            MessageBox.Show("历史结算价查询失败: " + CommonData.errorInfoDic[X39], "提示");
                        }));
                }
                else
                {
                    string X40 = dic["X40"] != null ? dic["X40"].ToString() : "";
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            CommonData.G409WinObj.query.IsEnabled = true;
                            MessageBox.Show("历史结算价查询失败: " + X40, "提示");
                        }));
                }
                return;
            }

            int rowsInPage = dic["listData"] == null ? 0 : dic["listData"].Count();

            //无查询结果
            if (rowsInPage == 0)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    CommonData.G409WinObj.query.IsEnabled = true;
                    CommonData.G409Data.Clear();
                    CommonData.G409WinObj.RefreshPage("", "", "");
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        MessageBox.Show("查询结果为空", "提示");
                    }));
                    Application.Current.MainWindow.Activate();
                }));
                return;
            }

            string currentRecordsCount = Convert.ToString(rowsInPage);

            string totalRecordsCount = dic["totVol"].ToString();

            string totalPageNo = dic["totPages"].ToString();

            if (totalRecordsCount != "0" && totalPageNo != "0")
            {
                Application.Current.Dispatcher.Invoke(
                    new Action(
                        () =>
                        {
                            CommonData.G409WinObj.query.IsEnabled = true;
                            CommonData.G409WinObj.RefreshPage(currentRecordsCount, totalRecordsCount, totalPageNo);

                            CommonData.G409Data.Clear();
                            List<DataRow> list = new List<DataRow>();
                            for (var j = 0; j < rowsInPage; j++)
                            {
                                DataRow instance = CommonData.G409Data.NewRow();
                                foreach (JProperty item in dic.Properties())
                                {
                                    if (CommonData.G409Data.Columns.Contains(item.Name))
                                        instance[item.Name] = item.Value;
                                }
                                var arrayJb = dic["listData"][j] as JObject;
                                foreach (JProperty item in arrayJb.Properties())
                                {
                                    if (CommonData.G409Data.Columns.Contains(item.Name))
                                        instance[item.Name] = item.Value;
                                }
                                list.Add(instance);
                            }

                            int listSize = list.Count();
                            for (int k = 0; k < listSize; k++)
                            {
                                CommonData.G409Data.Rows.Add(list[k]);
                            }

                        })
                 );
            }
        }

        /// <summary>
        /// Daily statement reply: one row built from the top-level fields replaces G412Data, then
        /// the window refreshes. Only the clear goes through the dispatcher.
        /// </summary>
        private void ProcessG412(JObject dic)
        {
            var X39 = dic["X39"].ToString();

            if (X39 != "00000000")
            {
                if (CommonData.errorInfoDic.ContainsKey(X39))
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("日结单查询失败: " + CommonData.errorInfoDic[X39], "提示");
                        }));
                }
                else
                {
                    string X40 = dic["X40"] != null ? dic["X40"].ToString() : "";
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("日结单查询失败: " + X40, "提示");
                        }));
                }
                return;
            }


            Application.Current.Dispatcher.Invoke(
                 new Action(
                      () =>
                      {
                          CommonData.G412Data.Clear();
                      })
             );

            DataRow instance = CommonData.G412Data.NewRow();
            foreach (JProperty item in dic.Properties())
            {
                if (CommonData.G412Data.Columns.Contains(item.Name))
                    instance[item.Name] = item.Value;
            }

            CommonData.G412Data.Rows.Add(instance);

            CommonData.G412WinObj.Refresh();
        }

        /// <summary>
        /// Client information reply. Failures of unregistered requests are reported; a registered
        /// reply, even a failed one, fills the panel's card number and trade ID and removes its
        /// flag; any other reply replaces G413Data.
        /// </summary>
        private void ProcessG413(JObject dic)
        {
            var uniqueFlag = dic["X17"].ToString();
            var X39 = dic["X39"].ToString();

            // A failed reply that the panel registered is not reported and falls through to the
            // panel branch below.
            if (X39 != "00000000" && !CommonData.MsgUniqueMap.ContainsKey(uniqueFlag))
            {
                if (CommonData.errorInfoDic.ContainsKey(X39))
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("客户信息查询失败: " + CommonData.errorInfoDic[X39], "提示");
                        }));
                }
                else
                {
                    string X40 = dic["X40"] != null ? dic["X40"].ToString() : "";
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("客户信息查询失败: " + X40, "提示");
                        }));
                }
                return;
            }

            if (CommonData.MsgUniqueMap.ContainsKey(uniqueFlag))
            {
                Application.Current.Dispatcher.Invoke(
                    new Action(
                        () =>
                        {
                            // The trade ID label joins seatID and traderID with no separator; for
                            // example seat "A1" and trader "07" give "A107". Both must be present,
                            // while X10 may be missing and then shows empty.
                            CommonData.G333WinObj.tradeCardNum.Content = dic["X10"] != null ? dic["X10"].ToString() : "";
                            CommonData.G333WinObj.custTradeId_.Content = dic["seatID"].ToString() + dic["traderID"].ToString();
                        }));
                CommonData.MsgUniqueMap.Remove(uniqueFlag);
                return;
            }

            Application.Current.Dispatcher.Invoke(
                 new Action(
                      () =>
                      {
                          CommonData.G413Data.Clear();
                      })
             );

            DataRow instance = CommonData.G413Data.NewRow();
            foreach (JProperty item in dic.Properties())
            {
                if (CommonData.G413Data.Columns.Contains(item.Name))
                    instance[item.Name] = item.Value;
            }

            CommonData.G413Data.Rows.Add(instance);

            CommonData.G413WinObj.Refresh();
        }

        /// <summary>
        /// Paged query for member and client notices, same flow as ProcessG401 over G414Data.
        /// </summary>
        private void ProcessG414(JObject dic)
        {
            var X39 = dic["X39"].ToString();

            if (X39 != "00000000")
            {
                if (CommonData.errorInfoDic.ContainsKey(X39))
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("客户及会员公告查询失败: " + CommonData.errorInfoDic[X39], "提示");
                        }));
                }
                else
                {
                    string X40 = dic["X40"] != null ? dic["X40"].ToString() : "";
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("客户及会员公告查询失败: " + X40, "提示");
                        }));

                }
                return;
            }

            int rowsInPage = dic["listData"] == null ? 0 : dic["listData"].Count();

            //无查询结果
            if (rowsInPage == 0)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    CommonData.G414Data.Clear();
                    CommonData.G414WinObj.RefreshPage("", "", "");
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        MessageBox.Show("查询结果为空", "提示");
                    }));
                    Application.Current.MainWindow.Activate();
                }));
                return;
            }

            string currentRecordsCount = Convert.ToString(rowsInPage);

            string totalRecordsCount = dic["totVol"].ToString();

            string totalPageNo = dic["totPages"].ToString();

            if (totalRecordsCount != "0" && totalPageNo != "0")
            {
                Application.Current.Dispatcher.Invoke(
                    new Action(
                        () =>
                        {
                            CommonData.G414WinObj.RefreshPage(currentRecordsCount, totalRecordsCount, totalPageNo);
                            CommonData.G414Data.Clear();
                            List<DataRow> list = new List<DataRow>();
                            for (var j = 0; j < rowsInPage; j++)
                            {
                                DataRow instance = CommonData.G414Data.NewRow();
                                foreach (JProperty item in dic.Properties())
                                {
                                    if (CommonData.G414Data.Columns.Contains(item.Name))
                                        instance[item.Name] = item.Value;
                                }
                                var arrayJb = dic["listData"][j] as JObject;
                                foreach (JProperty item in arrayJb.Properties())
                                {
                                    if (CommonData.G414Data.Columns.Contains(item.Name))
                                        instance[item.Name] = item.Value;
                                }
                                list.Add(instance);
                            }

                            int listSize = list.Count();
                            for (int k = 0; k < listSize; k++)
                            {
                                CommonData.G414Data.Rows.Add(list[k]);
                            }

                        })
                 );
            }
        }


        /// <summary>
        /// Paged query for account messages, same flow as ProcessG401 except that the empty-result
        /// box has its own text.
        /// </summary>
        private void ProcessG415(JObject dic)
        {
            var X39 = dic["X39"].ToString();

            if (X39 != "00000000")
            {
                if (CommonData.errorInfoDic.ContainsKey(X39))
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("往来账消息查询失败: " + CommonData.errorInfoDic[X39], "提示");
                        }));
                }
                else
                {
                    string X40 = dic["X40"] != null ? dic["X40"].ToString() : "";
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("往来账消息查询失败: " + X40, "提示");
                        }));
                }
                return;
            }

            int rowsInPage = dic["listData"] == null ? 0 : dic["listData"].Count();

            //无查询结果
            if (rowsInPage == 0)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    CommonData.G415Data.Clear();
                    CommonData.G415WinObj.RefreshPage("", "", "");
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        MessageBox.Show("往来账消息查询结果为空", "提示");
                    }));
                    Application.Current.MainWindow.Activate();
                }));
                return;
            }

            string currentRecordsCount = Convert.ToString(rowsInPage);

            string totalRecordsCount = dic["totVol"].ToString();

            string totalPageNo = dic["totPages"].ToString();

            if (totalRecordsCount != "0" && totalPageNo != "0")
            {
                Application.Current.Dispatcher.Invoke(
                    new Action(
                        () =>
                        {
                            CommonData.G415WinObj.RefreshPage(currentRecordsCount, totalRecordsCount, totalPageNo);
                            CommonData.G415Data.Clear();
                            List<DataRow> list = new List<DataRow>();
                            for (var j = 0; j < rowsInPage; j++)
                            {
                                DataRow instance = CommonData.G415Data.NewRow();
                                foreach (JProperty item in dic.Properties())
                                {
                                    if (CommonData.G415Data.Columns.Contains(item.Name))
                                        instance[item.Name] = item.Value;
                                }
                                var arrayJb = dic["listData"][j] as JObject;
                                foreach (JProperty item in arrayJb.Properties())
                                {
                                    if (CommonData.G415Data.Columns.Contains(item.Name))
                                        instance[item.Name] = item.Value;
                                }
                                list.Add(instance);
                            }

                            int listSize = list.Count();
                            for (int k = 0; k < listSize; k++)
                            {
                                CommonData.G415Data.Rows.Add(list[k]);
                            }

                        })
                 );

            }
        }

        /// <summary>
        /// Handles in-site alert messages in two roles. A reply of type "W", or the first type "C"
        /// reply after login, only raises the unread count; later replies fill G416Data.
        /// G416QryCount is 0 after the login query and -1 once the first reply has been handled.
        /// </summary>
        private void ProcessG416(JObject dic)
        {
            var X39 = dic["X39"].ToString();

            if (X39 != "00000000")
            {
                if (CommonData.errorInfoDic.ContainsKey(X39))
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("站内消息查询失败: " + CommonData.errorInfoDic[X39], "提示");
                        }));
                }
                else
                {
                    string X40 = dic["X40"] != null ? dic["X40"].ToString() : "";
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("站内消息查询失败: " + X40, "提示");
                        }));
                }
                return;
            }

            // rowsInPage is computed before the type test because both the alert count and the
            // table path use it.
            int rowsInPage = dic["listData"] == null ? 0 : dic["listData"].Count();

            // 进行信箱提示
            var type = dic["X19"].ToString();
            // Type "W" and the first "C" reply after login add their rows to the unread-alert
            // count. After that, "C" replies fill the message table instead.
            if (type == "W" || (type == "C" && CommonData.G416QryCount == 0))
            {
                // Setting -1 here makes later "C" replies go to the table path instead of the
                // count.
                if (type == "C" && CommonData.G416QryCount == 0)
                    CommonData.G416QryCount = -1;
                Application.Current.Dispatcher.Invoke(
                    new Action(
                        () =>
                        {
                            lock (CommonData.G416LockObj)
                            {
                                // Counts add up across replies: 3 unread from the login reply plus
                                // a "W" reply with 2 rows gives 5. The box appears only when the
                                // total is above zero.
                                CommonData.G416ItemsCount = CommonData.G416ItemsCount + rowsInPage;
                                CommonData.BGStatusWinWinObj.G416Info.Text = "您有" + CommonData.G416ItemsCount.ToString() + "条未读预警信息！";

                                // 如果公示信息有更新，弹出提醒对话框
                                if (int.Parse(CommonData.G416ItemsCount.ToString()) > 0)
                                {
                                    Application.Current.Dispatcher.BeginInvoke(new Action(
                                    () =>
                                    {
                                        MessageBox.Show("您有" + CommonData.G416ItemsCount.ToString() + "条未读预警信息！");

                                    }));
                                }


                            }
                        }));


                return;
            }


            //无查询结果
            if (rowsInPage == 0)
            {
                // 如果是特意查询时，显示该提示信息，否则忽略
                if (CommonData.G416QryCount != 0)
                {
                    // Reaching this point with G416QryCount 0 means a reply of another type
                    // arrived before the first "C" reply; that empty result stays silent.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {

                        CommonData.G416Data.Clear();

                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            MessageBox.Show("查询结果为空", "提示");
                        }));
                        Application.Current.MainWindow.Activate();
                    }));
                }
                // After any empty result the counter is left at -1, so later empty replies always
                // show the box.
                CommonData.G416QryCount = -1;


                return;
            }



            // The clear runs on the calling thread; the rows are added in one UI-thread call once
            // all are built.
            CommonData.G416Data.Clear();
            List<DataRow> list = new List<DataRow>();
            for (var j = 0; j < rowsInPage; j++)
            {
                DataRow instance = CommonData.G416Data.NewRow();
                foreach (JProperty item in dic.Properties())
                {
                    if (CommonData.G416Data.Columns.Contains(item.Name))
                        instance[item.Name] = item.Value;
                }
                var arrayJb = dic["listData"][j] as JObject;
                foreach (JProperty item in arrayJb.Properties())
                {
                    if (CommonData.G416Data.Columns.Contains(item.Name))
                        instance[item.Name] = item.Value;
                }
                list.Add(instance);
            }
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                int listSize2 = list.Count();
                for (int k = 0; k < listSize2; k++)
                {
                    CommonData.G416Data.Rows.Add(list[k]);
                }
            }));
        }


        /// <summary>
        /// Applies a quote update to the contract's row in BG01Data and, when the contract has a
        /// ladder table, to its price ladder. Every value is stored as a string, and none of the
        /// writes go through the dispatcher.
        /// </summary>
        public void ProcessG417(JObject dic)
        {
            try
            {
                // PROD_ID must be present; without it the update is logged with its stack trace
                // and dropped.
                var prodid = dic["PROD_ID"].ToString();
                lock (CommonData.BG01LockObj)
                {
                    // Only contracts that have a row in BG01Data are updated. The lock is shared
                    // with ProcessBG01 so the two never write the same row at once.
                    if (!CommonData.contractType.ContainsKey(prodid))
                        return;

                    // contractType maps a contract ID to its row index in BG01Data.
                    var rowIndex = CommonData.contractType[prodid];

                    var existDataRow = CommonData.BG01Data.Rows[rowIndex];

                    // 合约对象BG01 存储未匹配的合约名
                    // 从报价里面取最新值
                    foreach (JProperty item in dic.Properties())
                    {
                        var key = item.Name;
                        var value = item.Value.ToString();

                        // Fields that are not BG01Data columns are skipped for the row but can
                        // still reach the ladder below.
                        if (CommonData.BG01Data.Columns.Contains(key))
                        {
                            CommonData.BG01Data.Rows[rowIndex][key] = value;
                        }

                        // 如果该合约已更新过B01,则更新该合约页面
                        if (CommonData.contractDealInfo.ContainsKey(prodid))
                        {
                            try
                            {
                                // A ladder field with no entry in contractDealIndex throws
                                // KeyNotFoundException, which the inner catch logs before the loop
                                // moves on to the next field. For example, "BID3" writes the price
                                // column of the row that contractDealIndex gives for "BID3".
                                if (key.Contains("ASK_LOT") || key.Contains("BID_LOT"))
                                {
                                    // contractDealIndex maps a field name such as ASK_LOT1 to its
                                    // ladder row. The lot test must come first, because "ASK_LOT"
                                    // also contains "ASK".
                                    CommonData.contractDealInfo[prodid].Rows[CommonData.contractDealIndex[key]]["lot"] = value;
                                }
                                else if ((key.Contains("ASK") || key.Contains("BID")))
                                {
                                    CommonData.contractDealInfo[prodid].Rows[CommonData.contractDealIndex[key]]["price"] = value;
                                }

                            }
                            catch (Exception fun)
                            {
                                CommonData.logInstance.Debug(fun.Message);
                            }
                        }

                    }

                }
            }
            catch (Exception fun)
            {
                string strReturn = "Message:" + fun.Message +
                                   "\nSource:" + fun.Source +
                                   "\nStackTrace:" + fun.StackTrace;

                CommonData.logInstance.Debug(strReturn);
            }
        }

        /// <summary>
        /// 合约席位信息
        /// </summary>
        /// <param name="dic"></param>
        private void ProcessG418(JObject dic)
        {
            // Seat client list for branch type "01". Failures are reported as elsewhere; an empty
            // list warns that the operator's group has no member clients configured and leaves
            // G418Data as it was.
            var X39 = dic["X39"].ToString();
            if (X39 != "00000000")
            {
                if (CommonData.errorInfoDic.ContainsKey(X39))
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("席位客户查询失败: " + CommonData.errorInfoDic[X39], "提示");
                        }));
                }
                else
                {
                    string X40 = dic["X40"] != null ? dic["X40"].ToString() : "";
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("席位客户查询失败: " + X40, "提示");
                        }));
                }
                return;
            }

            int listSize = dic["listData"] == null ? 0 : dic["listData"].Count();

            if (listSize == 0)
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("操作员所在组未配置会员客户！", "提示", MessageBoxButton.OK);
                        }));
                return;
            }
            // Unlike most tables, values here are stored as strings; the clear runs on the calling
            // thread and the rows are added in one UI-thread call.
            CommonData.G418Data.Clear();
            List<DataRow> list = new List<DataRow>();
            for (var j = 0; j < listSize; j++)
            {
                DataRow instance = CommonData.G418Data.NewRow();
                foreach (JProperty item in dic.Properties())
                {
                    if (CommonData.G418Data.Columns.Contains(item.Name))
                        instance[item.Name] = item.Value.ToString();
                }
                var arrayJb = dic["listData"][j] as JObject;
                foreach (JProperty item in arrayJb.Properties())
                {
                    if (CommonData.G418Data.Columns.Contains(item.Name))
                        instance[item.Name] = item.Value.ToString();
                }
                list.Add(instance);
            }
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                int listSize2 = list.Count();
                for (int k = 0; k < listSize2; k++)
                {
                    CommonData.G418Data.Rows.Add(list[k]);
                }
            }));
        }



        /// <summary>
        /// Updates the client panel's client ID and order count when the flag is registered, then
        /// in every case replaces the single row of G413Data and refreshes the G413 window. No
        /// result code is checked.
        /// </summary>
        private void ProcessG420(JObject dic)
        {
            var uniqueFlag = dic["X17"].ToString();

            // After updating the client panel the reply still goes on to fill the G413 table.
            if (CommonData.MsgUniqueMap.ContainsKey(uniqueFlag))
            {
                // innerClientId and entrNum must be present on a registered reply; a missing one
                // throws before the flag is removed.
                CommonData.G333WinObj.G420Data.innerClientId = dic["innerClientId"].ToString();
                CommonData.G333WinObj.G420Data.entrNum = dic["entrNum"].ToString();
                CommonData.G333WinObj.UpdateEntrNum();
                CommonData.MsgUniqueMap.Remove(uniqueFlag);
            }

            // Only the clear goes through the dispatcher; the row is added and the window
            // refreshed on the calling thread.
            Application.Current.Dispatcher.Invoke(
                 new Action(
                      () =>
                      {
                          CommonData.G413Data.Clear();
                      })
             );

            DataRow instance = CommonData.G413Data.NewRow();
            foreach (JProperty item in dic.Properties())
            {
                if (CommonData.G413Data.Columns.Contains(item.Name))
                    instance[item.Name] = item.Value;
            }

            CommonData.G413Data.Rows.Add(instance);

            CommonData.G413WinObj.Refresh();
        }

        /// <summary>
        /// Shows up to six trading machines in the status bar, one label and one dot per slot.
        /// Nothing happens on a failed result, and labels of machines missing from a later reply
        /// stay as they were.
        /// </summary>
        private void ProcessG421(JObject dic)
        {
            var returnResult = dic["X39"].ToString();

            if (returnResult == "00000000")
            {
                int listSize;
                // The list may be missing, which counts as zero machines.
                if (dic["ts_TRADER_INFOs"] == null)
                {
                    listSize = 0;
                }
                else
                {
                    listSize = dic["ts_TRADER_INFOs"].Count();
                }
                try
                {
                    if (listSize != 0)
                    {
                        for (int i = 0; i < listSize; i++)
                        {
                            
                            JObject items = dic["ts_TRADER_INFOs"][i] as JObject;

                            // 核心终端号
                            var tempSeatId = items["SEATID"].ToString();
                            // SEATID, MACHINE_TYPE, LOGIN_STAT and MACHINEID must be present in
                            // each entry.
                            var tempType = items["MACHINE_TYPE"].ToString();

                            var LOGIN_STAT = items["LOGIN_STAT"].ToString();

                            var machineID = items["MACHINEID"].ToString();

                            int mapIndex;
                            // A machine keeps the slot of the position where it was first seen.
                            // Only slots 0–5 have status labels, and any later machine is not
                            // shown.
                            if (!MachineMap.ContainsKey(machineID))
                            {
                                // For example, a first reply listing A then B gives A slot 0 and B
                                // slot 1; a later reply listing B then A still shows B in slot 1
                                // and A in slot 0, so labels do not swap.
                                MachineMap.Add(machineID, i);
                                mapIndex = i;
                            }
                            else
                            {
                                mapIndex = MachineMap[machineID];
                            }

                            // The label is the seat ID with a suffix for machine types "01", "02"
                            // and "03"; seat "S1" with type "02" becomes "S1交易", and an unknown
                            // type leaves the seat ID alone.
                            string tempNM = tempSeatId;
                            if (tempType == "01")
                            {
                                tempNM += "账户卡";
                            }
                            else if (tempType == "02")
                            {
                                tempNM += "交易";
                            }
                            else if (tempType == "03")
                            {
                                tempNM += "仓储";
                            }
                            // Each case is the same update for a different pair of controls; a
                            // slot of 6 or more matches no case.
                            switch (mapIndex)
                            {
                                case 0:
                                    Application.Current.Dispatcher.Invoke(
                                        new Action(
                                            () =>
                                            {
                                                // Both images are loaded on the UI thread inside
                                                // each call, and one of them is chosen by the login
                                                // state.
                                                BitmapImage bm = new BitmapImage(new Uri("Resources/Skins/images/greendot.png", UriKind.Relative));
                                                BitmapImage bm2 = new BitmapImage(new Uri("Resources/Skins/images/reddot.png", UriKind.Relative));

                                                CommonData.BGStatusWinWinObj.tbA.Text = tempNM;
                                                CommonData.BGStatusWinWinObj.tbA.Visibility = Visibility.Visible;
                                                CommonData.BGStatusWinWinObj.StatusImgA.Visibility = Visibility.Visible;
                                                // Login state "03" shows green and anything else
                                                // shows red.
                                                if (LOGIN_STAT == "03")
                                                {
                                                    CommonData.BGStatusWinWinObj.StatusImgA.Source = bm;
                                                }
                                                else
                                                {
                                                    CommonData.BGStatusWinWinObj.StatusImgA.Source = bm2;
                                                }
                                            })
                                        );
                                    break;
                                case 1:
                                    Application.Current.Dispatcher.Invoke(
                                        new Action(
                                            () =>
                                            {
                                                BitmapImage bm = new BitmapImage(new Uri("Resources/Skins/images/greendot.png", UriKind.Relative));
                                                BitmapImage bm2 = new BitmapImage(new Uri("Resources/Skins/images/reddot.png", UriKind.Relative));

                                                CommonData.BGStatusWinWinObj.tbB.Text = tempNM;
                                                CommonData.BGStatusWinWinObj.tbB.Visibility = Visibility.Visible;
                                                CommonData.BGStatusWinWinObj.StatusImgB.Visibility = Visibility.Visible;
                                                if (LOGIN_STAT == "03")
                                                {
                                                    CommonData.BGStatusWinWinObj.StatusImgB.Source = bm;
                                                }
                                                else
                                                {
                                                    CommonData.BGStatusWinWinObj.StatusImgB.Source = bm2;
                                                }
                                            })
                                        );
                                    break;
                                case 2:
                                    Application.Current.Dispatcher.Invoke(
                                        new Action(
                                            () =>
                                            {
                                                BitmapImage bm = new BitmapImage(new Uri("Resources/Skins/images/greendot.png", UriKind.Relative));
                                                BitmapImage bm2 = new BitmapImage(new Uri("Resources/Skins/images/reddot.png", UriKind.Relative));

                                                CommonData.BGStatusWinWinObj.tbC.Text = tempNM;
                                                CommonData.BGStatusWinWinObj.tbC.Visibility = Visibility.Visible;
                                                CommonData.BGStatusWinWinObj.StatusImgC.Visibility = Visibility.Visible;
                                                if (LOGIN_STAT == "03")
                                                {
                                                    CommonData.BGStatusWinWinObj.StatusImgC.Source = bm;
                                                }
                                                else
                                                {
                                                    CommonData.BGStatusWinWinObj.StatusImgC.Source = bm2;
                                                }
                                            })
                                        );
                                    break;
                                case 3:
                                    Application.Current.Dispatcher.Invoke(
                                        new Action(
                                            () =>
                                            {
                                                BitmapImage bm = new BitmapImage(new Uri("Resources/Skins/images/greendot.png", UriKind.Relative));
                                                BitmapImage bm2 = new BitmapImage(new Uri("Resources/Skins/images/reddot.png", UriKind.Relative));

                                                CommonData.BGStatusWinWinObj.tbD.Text = tempNM;
                                                CommonData.BGStatusWinWinObj.tbD.Visibility = Visibility.Visible;
                                                CommonData.BGStatusWinWinObj.StatusImgD.Visibility = Visibility.Visible;
                                                if (LOGIN_STAT == "03")
                                                {
                                                    CommonData.BGStatusWinWinObj.StatusImgD.Source = bm;
                                                }
                                                else
                                                {
                                                    CommonData.BGStatusWinWinObj.StatusImgD.Source = bm2;
                                                }
                                            })
                                        );
                                    break;
                                case 4:
                                    Application.Current.Dispatcher.Invoke(
                                        new Action(
                                            () =>
                                            {
                                                BitmapImage bm = new BitmapImage(new Uri("Resources/Skins/images/greendot.png", UriKind.Relative));
                                                BitmapImage bm2 = new BitmapImage(new Uri("Resources/Skins/images/reddot.png", UriKind.Relative));

                                                CommonData.BGStatusWinWinObj.tbE.Text = tempNM;
                                                CommonData.BGStatusWinWinObj.tbE.Visibility = Visibility.Visible;
                                                CommonData.BGStatusWinWinObj.StatusImgE.Visibility = Visibility.Visible;
                                                if (LOGIN_STAT == "03")
                                                {
                                                    CommonData.BGStatusWinWinObj.StatusImgE.Source = bm;
                                                }
                                                else
                                                {
                                                    CommonData.BGStatusWinWinObj.StatusImgE.Source = bm2;
                                                }
                                            })
                                        );
                                    break;
                                case 5:
                                    Application.Current.Dispatcher.Invoke(
                                        new Action(
                                            () =>
                                            {
                                                BitmapImage bm = new BitmapImage(new Uri("Resources/Skins/images/greendot.png", UriKind.Relative));
                                                BitmapImage bm2 = new BitmapImage(new Uri("Resources/Skins/images/reddot.png", UriKind.Relative));

                                                CommonData.BGStatusWinWinObj.tbF.Text = tempNM;
                                                CommonData.BGStatusWinWinObj.tbF.Visibility = Visibility.Visible;
                                                CommonData.BGStatusWinWinObj.StatusImgF.Visibility = Visibility.Visible;
                                                if (LOGIN_STAT == "03")
                                                {
                                                    CommonData.BGStatusWinWinObj.StatusImgF.Source = bm;
                                                }
                                                else
                                                {
                                                    CommonData.BGStatusWinWinObj.StatusImgF.Source = bm2;
                                                }
                                            })
                                        );
                                    break;
                            }

                        }
                    }
                }
                catch (Exception fun)
                {
                    // An exception in one entry ends the loop, so later machines in the same reply
                    // are not shown.
                    string strReturn = "Message:" + fun.Message +
                               "\nSource:" + fun.Source +
                               "\nStackTrace:" + fun.StackTrace;
                    CommonData.logInstance.Debug(strReturn);
                }
            }
        }

        /// <summary>
        /// Seat list reply. On failure the window refreshes and the table keeps its rows. On
        /// success the table is cleared and refilled one row per dispatcher call.
        /// </summary>
        private void ProcessG422(JObject dic)
        {
            var X39 = dic["X39"].ToString();

            if (X39 != "00000000")
            {
                CommonData.G422WinObj.Refresh();
                return;
            }

            int listSize;
            // A missing list gives zero rows, which leaves the table empty after the clear.
            if (dic["listData"] == null)
            {
                listSize = 0;
            }
            else
            {
                listSize = dic["listData"].Count();
            }
            Application.Current.Dispatcher.Invoke(
            new Action(
                 () =>
                 {
                     CommonData.G422Data.Clear();
                 })
            );

            for (var j = 0; j < listSize; j++)
            {
                DataRow instance = CommonData.G422Data.NewRow();
                foreach (JProperty item in dic.Properties())
                {
                    if (CommonData.G422Data.Columns.Contains(item.Name))
                        instance[item.Name] = item.Value;
                }
                var arrayJb = dic["listData"][j] as JObject;
                foreach (JProperty item in arrayJb.Properties())
                {
                    if (CommonData.G422Data.Columns.Contains(item.Name))
                        instance[item.Name] = item.Value;
                }
                Application.Current.Dispatcher.Invoke(
                    new Action(
                         () =>
                         {
                             CommonData.G422Data.Rows.Add(instance);
                         })
                );
            }
        }

        /// <summary>
        /// Passes the result code to the G501 window.
        /// </summary>
        private void ProcessG501(JObject dic)
        {
            var X39 = dic["X39"].ToString();

            CommonData.G501WinObj.Refresh(X39);
        }

        /// <summary>
        /// The G503 result is shown by the G505 window, which receives the code without detail
        /// text.
        /// </summary>
        private void ProcessG503(JObject dic)
        {
            var X39 = dic["X39"].ToString();

            CommonData.G505WinObj.Refresh(X39);
        }

        /// <summary>
        /// Paged position query for the G505 screen, same flow as ProcessG401 over G505Data.
        /// </summary>
        private void ProcessG505(JObject dic)
        {
            var X39 = dic["X39"].ToString();

            if (X39 != "00000000")
            {
                if (CommonData.errorInfoDic.ContainsKey(X39))
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("持仓查询失败: " + CommonData.errorInfoDic[X39], "提示");
                        }));
                }
                else
                {
                    string X40 = dic["X40"] != null ? dic["X40"].ToString() : "";
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("持仓查询失败: " + X40, "提示");
                        }));
                }
                return;
            }

            int rowsInPage = dic["listData"] == null ? 0 : dic["listData"].Count();

            //无查询结果
            if (rowsInPage == 0)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    CommonData.G505Data.Clear();
                    CommonData.G505WinObj.RefreshPage("", "", "");
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        MessageBox.Show("查询结果为空", "提示");
                    }));
                    Application.Current.MainWindow.Activate();
                }));
                return;
            }

            string currentRecordsCount = Convert.ToString(rowsInPage);

            string totalRecordsCount = dic["totVol"].ToString();

            string totalPageNo = dic["totPages"].ToString();

            if (totalRecordsCount != "0" && totalPageNo != "0")
            {
                Application.Current.Dispatcher.Invoke(
                    new Action(
                        () =>
                        {
                            CommonData.G505WinObj.RefreshPage(currentRecordsCount, totalRecordsCount, totalPageNo);

                            CommonData.G505Data.Clear();
                            List<DataRow> list = new List<DataRow>();
                            for (var j = 0; j < rowsInPage; j++)
                            {
                                DataRow instance = CommonData.G505Data.NewRow();
                                foreach (JProperty item in dic.Properties())
                                {
                                    if (CommonData.G505Data.Columns.Contains(item.Name))
                                        instance[item.Name] = item.Value;
                                }
                                var arrayJb = dic["listData"][j] as JObject;
                                foreach (JProperty item in arrayJb.Properties())
                                {
                                    if (CommonData.G505Data.Columns.Contains(item.Name))
                                        instance[item.Name] = item.Value;
                                }
                                list.Add(instance);
                            }

                            int listSize = list.Count();
                            for (int k = 0; k < listSize; k++)
                            {
                                CommonData.G505Data.Rows.Add(list[k]);
                            }

                        })
                 );
            }
        }

        /// <summary>
        /// Delivery password reset result. Both outcomes show a box, with the mapped reason or X40
        /// on failure; errors are logged instead of reaching ChooseMsgType.
        /// </summary>
        private void ProcessG506(JObject dic)
        {
            try
            {
                var X39 = dic["X39"].ToString();
                var X40 = dic["X40"] == null ? "" : dic["X40"].ToString();

                if (X39 != "00000000")
                {
                    string info = "";
                    if (CommonData.errorInfoDic.ContainsKey(X39))
                    {
                        info = CommonData.errorInfoDic[X39];
                    }
                    else
                    {
                        info = X40.ToString();
                    }
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("提货密码重置失败: " + info, "提示");
                        }));
                }
                else
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("提货密码重置成功", "提示");
                        }));
                }
            }
            catch (Exception fun)
            {
                string strReturn = "Message:" + fun.Message +
                                   "\nSource:" + fun.Source +
                                   "\nStackTrace:" + fun.StackTrace;
                CommonData.logInstance.Debug(strReturn);
            }
        }

        /// <summary>
        /// Exchange client stock query. It follows the paged pattern, except that no page labels
        /// are set: a success always replaces G507Data, with an empty-result box when there are no
        /// rows.
        /// </summary>
        private void ProcessG507(JObject dic)
        {
            var X39 = dic["X39"].ToString();

            if (X39 != "00000000")
            {
                if (CommonData.errorInfoDic.ContainsKey(X39))
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("交易所客户库存查询失败: " + CommonData.errorInfoDic[X39], "提示");
                        }));
                }
                else
                {
                    string X40 = dic["X40"] != null ? dic["X40"].ToString() : "";
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("交易所客户库存查询失败: " + X40, "提示");
                        }));
                }
                return;
            }

            int rowsInPage = dic["listData"] == null ? 0 : dic["listData"].Count();

            //无查询结果
            if (rowsInPage == 0)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    CommonData.G507Data.Clear();
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        MessageBox.Show("查询结果为空", "提示");
                    }));
                    Application.Current.MainWindow.Activate();
                }));
                return;
            }

            CommonData.G507Data.Clear();
            List<DataRow> list = new List<DataRow>();
            for (var j = 0; j < rowsInPage; j++)
            {
                DataRow instance = CommonData.G507Data.NewRow();
                foreach (JProperty item in dic.Properties())
                {
                    if (CommonData.G507Data.Columns.Contains(item.Name))
                        instance[item.Name] = item.Value;
                }
                var arrayJb = dic["listData"][j] as JObject;
                foreach (JProperty item in arrayJb.Properties())
                {
                    if (CommonData.G507Data.Columns.Contains(item.Name))
                        instance[item.Name] = item.Value;
                }
                list.Add(instance);
            }


            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                int listSize2 = list.Count();
                for (int k = 0; k < listSize2; k++)
                {
                    CommonData.G507Data.Rows.Add(list[k]);
                }
            }));
        }
        /// <summary>
        /// Lease application result. Only failures are shown; success is silent here.
        /// </summary>
        private void ProcessG521(JObject dic)
        {
            try
            {
                var X39 = dic["X39"].ToString();

                if (X39 != "00000000")
                {
                    if (CommonData.errorInfoDic.ContainsKey(X39))
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(
                            () =>
                            {
                                MessageBox.Show("租借申请失败: " + CommonData.errorInfoDic[X39], "提示");
                            }));
                    }
                    else
                    {
                        string X40 = dic["X40"] != null ? dic["X40"].ToString() : "";
                        Application.Current.Dispatcher.BeginInvoke(new Action(
                            () =>
                            {
                                MessageBox.Show("租借申请失败: " + X40, "提示");
                            }));
                    }
                }
            }
            catch (Exception fun)
            {
                string strReturn = "Message:" + fun.Message +
                                   "\nSource:" + fun.Source +
                                   "\nStackTrace:" + fun.StackTrace;
                CommonData.logInstance.Debug(strReturn);
            }
        }

        /// <summary>
        /// Lease cancel result; failures show the reason and success shows a confirmation box.
        /// </summary>
        private void ProcessG522(JObject dic)
        {
            try
            {
                var X39 = dic["X39"].ToString();

                if (X39 != "00000000")
                {
                    if (CommonData.errorInfoDic.ContainsKey(X39))
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(
                            () =>
                            {
                                MessageBox.Show("租借撤销申请失败: " + CommonData.errorInfoDic[X39], "提示");
                            }));
                    }
                    else
                    {
                        string X40 = dic["X40"] != null ? dic["X40"].ToString() : "";
                        Application.Current.Dispatcher.BeginInvoke(new Action(
                            () =>
                            {
                                MessageBox.Show("租借撤销申请失败: " + X40, "提示");
                            }));
                    }
                }
                else
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                            () =>
                            {
                                MessageBox.Show("租借撤销申请成功", "提示");
                            }));
                }
            }
            catch (Exception fun)
            {
                string strReturn = "Message:" + fun.Message +
                                   "\nSource:" + fun.Source +
                                   "\nStackTrace:" + fun.StackTrace;
                CommonData.logInstance.Debug(strReturn);
            }
        }
        /// <summary>
        /// Lease return request result; same boxes as ProcessG522.
        /// </summary>
        private void ProcessG523(JObject dic)
        {
            try
            {
                var X39 = dic["X39"].ToString();

                if (X39 != "00000000")
                {
                    if (CommonData.errorInfoDic.ContainsKey(X39))
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(
                            () =>
                            {
                                MessageBox.Show("租借还金申请失败: " + CommonData.errorInfoDic[X39], "提示");
                            }));
                    }
                    else
                    {
                        string X40 = dic["X40"] != null ? dic["X40"].ToString() : "";
                        Application.Current.Dispatcher.BeginInvoke(new Action(
                            () =>
                            {
                                MessageBox.Show("租借还金申请失败: " + X40, "提示");
                            }));
                    }
                }
                else
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                            () =>
                            {
                                MessageBox.Show("租借还金申请成功", "提示");
                            }));
                }
            }
            catch (Exception fun)
            {
                string strReturn = "Message:" + fun.Message +
                                   "\nSource:" + fun.Source +
                                   "\nStackTrace:" + fun.StackTrace;
                CommonData.logInstance.Debug(strReturn);
            }
        }

        /// <summary>
        /// Lease return cancel result; same boxes as ProcessG522.
        /// </summary>
        private void ProcessG524(JObject dic)
        {
            try
            {
                var X39 = dic["X39"].ToString();

                if (X39 != "00000000")
                {
                    if (CommonData.errorInfoDic.ContainsKey(X39))
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(
                            () =>
                            {
                                MessageBox.Show("租借还金撤销申请失败: " + CommonData.errorInfoDic[X39], "提示");
                            }));
                    }
                    else
                    {
                        string X40 = dic["X40"] != null ? dic["X40"].ToString() : "";
                        Application.Current.Dispatcher.BeginInvoke(new Action(
                            () =>
                            {
                                MessageBox.Show("租借还金撤销申请失败: " + X40, "提示");
                            }));
                    }
                }
                else
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                            () =>
                            {
                                MessageBox.Show("租借还金撤销申请成功", "提示");
                            }));
                }
            }
            catch (Exception fun)
            {
                string strReturn = "Message:" + fun.Message +
                                   "\nSource:" + fun.Source +
                                   "\nStackTrace:" + fun.StackTrace;
                CommonData.logInstance.Debug(strReturn);
            }
        }

        /// <summary>
        /// Lease renewal request result; same boxes as ProcessG522.
        /// </summary>
        private void ProcessG525(JObject dic)
        {
            try
            {
                var X39 = dic["X39"].ToString();

                if (X39 != "00000000")
                {
                    if (CommonData.errorInfoDic.ContainsKey(X39))
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(
                            () =>
                            {
                                MessageBox.Show("租借续租申请失败: " + CommonData.errorInfoDic[X39], "提示");
                            }));
                    }
                    else
                    {
                        string X40 = dic["X40"] != null ? dic["X40"].ToString() : "";
                        Application.Current.Dispatcher.BeginInvoke(new Action(
                            () =>
                            {
                                MessageBox.Show("租借续租申请失败: " + X40, "提示");
                            }));
                    }
                }
                else
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                            () =>
                            {
                                MessageBox.Show("租借续租申请成功", "提示");
                            }));
                }
            }
            catch (Exception fun)
            {
                string strReturn = "Message:" + fun.Message +
                                   "\nSource:" + fun.Source +
                                   "\nStackTrace:" + fun.StackTrace;
                CommonData.logInstance.Debug(strReturn);
            }
        }
        /// <summary>
        /// Lease renewal cancel result; same boxes as ProcessG522.
        /// </summary>
        private void ProcessG526(JObject dic)
        {
            try
            {
                var X39 = dic["X39"].ToString();

                if (X39 != "00000000")
                {
                    if (CommonData.errorInfoDic.ContainsKey(X39))
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(
                            () =>
                            {
                                MessageBox.Show("租借续租撤销申请失败: " + CommonData.errorInfoDic[X39], "提示");
                            }));
                    }
                    else
                    {
                        string X40 = dic["X40"] != null ? dic["X40"].ToString() : "";
                        Application.Current.Dispatcher.BeginInvoke(new Action(
                           () =>
                           {
                               MessageBox.Show("租借续租撤销申请失败: " + X40, "提示");
                           }));
                    }
                }
                else
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                            () =>
                            {
                                MessageBox.Show("租借续租撤销申请成功", "提示");
                            }));
                }
            }
            catch (Exception fun)
            {
                string strReturn = "Message:" + fun.Message +
                                   "\nSource:" + fun.Source +
                                   "\nStackTrace:" + fun.StackTrace;
                CommonData.logInstance.Debug(strReturn);
            }
        }

        /// <summary>
        /// Lease change request result; same boxes as ProcessG522.
        /// </summary>
        private void ProcessG527(JObject dic)
        {
            try
            {
                var X39 = dic["X39"].ToString();

                if (X39 != "00000000")
                {
                    if (CommonData.errorInfoDic.ContainsKey(X39))
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(
                            () =>
                            {
                                MessageBox.Show("租借变更申请失败: " + CommonData.errorInfoDic[X39], "提示");
                            }));
                    }
                    else
                    {
                        string X40 = dic["X40"] != null ? dic["X40"].ToString() : "";
                        Application.Current.Dispatcher.BeginInvoke(new Action(
                           () =>
                           {
                               MessageBox.Show("租借变更申请失败: " + X40, "提示");
                           }));
                    }
                }
                else
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                            () =>
                            {
                                MessageBox.Show("租借变更申请成功", "提示");
                            }));
                }
            }
            catch (Exception fun)
            {
                string strReturn = "Message:" + fun.Message +
                                   "\nSource:" + fun.Source +
                                   "\nStackTrace:" + fun.StackTrace;
                CommonData.logInstance.Debug(strReturn);
            }
        }

        /// <summary>
        /// Paged query for lease applications, same flow as ProcessG401 over G532Data.
        /// </summary>
        private void ProcessG532(JObject dic)
        {
            var X39 = dic["X39"].ToString();

            if (X39 != "00000000")
            {
                if (CommonData.errorInfoDic.ContainsKey(X39))
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("租借申请查询失败: " + CommonData.errorInfoDic[X39], "提示");
                        }));
                }
                else
                {
                    string X40 = dic["X40"] != null ? dic["X40"].ToString() : "";
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("租借申请查询失败: " + X40, "提示");
                        }));
                }
                return;
            }

            int rowsInPage = dic["listData"] == null ? 0 : dic["listData"].Count();

            //无查询结果
            if (rowsInPage == 0)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    CommonData.G532Data.Clear();
                    CommonData.G532WinObj.RefreshPage("", "", "");
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        MessageBox.Show("查询结果为空", "提示");
                    }));
                    Application.Current.MainWindow.Activate();
                }));
                return;
            }

            string currentRecordsCount = Convert.ToString(rowsInPage);

            string totalRecordsCount = dic["totVol"].ToString();

            string totalPageNo = dic["totPages"].ToString();

            if (totalRecordsCount != "0" && totalPageNo != "0")
            {
                Application.Current.Dispatcher.Invoke(
                    new Action(
                        () =>
                        {
                            CommonData.G532WinObj.RefreshPage(currentRecordsCount, totalRecordsCount, totalPageNo);

                            CommonData.G532Data.Clear();
                            List<DataRow> list = new List<DataRow>();
                            for (var j = 0; j < rowsInPage; j++)
                            {
                                DataRow instance = CommonData.G532Data.NewRow();
                                foreach (JProperty item in dic.Properties())
                                {
                                    if (CommonData.G532Data.Columns.Contains(item.Name))
                                        instance[item.Name] = item.Value;
                                }
                                var arrayJb = dic["listData"][j] as JObject;
                                foreach (JProperty item in arrayJb.Properties())
                                {
                                    if (CommonData.G532Data.Columns.Contains(item.Name))
                                        instance[item.Name] = item.Value;
                                }
                                list.Add(instance);
                            }

                            int listSize = list.Count();
                            for (int k = 0; k < listSize; k++)
                            {
                                CommonData.G532Data.Rows.Add(list[k]);
                            }

                        })
                 );
            }
        }

        /// <summary>
        /// Paged query for lease returns, same flow as ProcessG401 over G533Data.
        /// </summary>
        private void ProcessG533(JObject dic)
        {
            var X39 = dic["X39"].ToString();

            if (X39 != "00000000")
            {
                if (CommonData.errorInfoDic.ContainsKey(X39))
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("租借还金查询失败: " + CommonData.errorInfoDic[X39], "提示");
                        }));
                }
                else
                {
                    string X40 = dic["X40"] != null ? dic["X40"].ToString() : "";
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("租借还金查询失败: " + X40, "提示");
                        }));
                }
                return;
            }

            int rowsInPage = dic["listData"] == null ? 0 : dic["listData"].Count();

            //无查询结果
            if (rowsInPage == 0)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    CommonData.G533Data.Clear();
                    CommonData.G533WinObj.RefreshPage("", "", "");
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        MessageBox.Show("查询结果为空", "提示");
                    }));
                    Application.Current.MainWindow.Activate();
                }));
                return;
            }

            string currentRecordsCount = Convert.ToString(rowsInPage);

            string totalRecordsCount = dic["totVol"].ToString();

            string totalPageNo = dic["totPages"].ToString();

            if (totalRecordsCount != "0" && totalPageNo != "0")
            {
                Application.Current.Dispatcher.Invoke(
                    new Action(
                        () =>
                        {
                            CommonData.G533WinObj.RefreshPage(currentRecordsCount, totalRecordsCount, totalPageNo);

                            CommonData.G533Data.Clear();
                            List<DataRow> list = new List<DataRow>();
                            for (var j = 0; j < rowsInPage; j++)
                            {
                                DataRow instance = CommonData.G533Data.NewRow();
                                foreach (JProperty item in dic.Properties())
                                {
                                    if (CommonData.G533Data.Columns.Contains(item.Name))
                                        instance[item.Name] = item.Value;
                                }
                                var arrayJb = dic["listData"][j] as JObject;
                                foreach (JProperty item in arrayJb.Properties())
                                {
                                    if (CommonData.G533Data.Columns.Contains(item.Name))
                                        instance[item.Name] = item.Value;
                                }
                                list.Add(instance);
                            }

                            int listSize = list.Count();
                            for (int k = 0; k < listSize; k++)
                            {
                                CommonData.G533Data.Rows.Add(list[k]);
                            }

                        })
                 );
            }
        }

        /// <summary>
        /// Paged query for lease renewals, same flow as ProcessG401 over G534Data.
        /// </summary>
        private void ProcessG534(JObject dic)
        {
            var X39 = dic["X39"].ToString();

            if (X39 != "00000000")
            {
                if (CommonData.errorInfoDic.ContainsKey(X39))
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("租借续租查询失败: " + CommonData.errorInfoDic[X39], "提示");
                        }));
                }
                else
                {
                    string X40 = dic["X40"] != null ? dic["X40"].ToString() : "";
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("租借续租查询失败: " + X40, "提示");
                        }));
                }
                return;
            }

            int rowsInPage = dic["listData"] == null ? 0 : dic["listData"].Count();

            //无查询结果
            if (rowsInPage == 0)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    CommonData.G534Data.Clear();
                    CommonData.G534WinObj.RefreshPage("", "", "");
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        MessageBox.Show("查询结果为空", "提示");
                    }));
                    Application.Current.MainWindow.Activate();
                }));
                return;
            }

            string currentRecordsCount = Convert.ToString(rowsInPage);

            string totalRecordsCount = dic["totVol"].ToString();

            string totalPageNo = dic["totPages"].ToString();

            if (totalRecordsCount != "0" && totalPageNo != "0")
            {
                Application.Current.Dispatcher.Invoke(
                    new Action(
                        () =>
                        {
                            CommonData.G534WinObj.RefreshPage(currentRecordsCount, totalRecordsCount, totalPageNo);

                            CommonData.G534Data.Clear();
                            List<DataRow> list = new List<DataRow>();
                            for (var j = 0; j < rowsInPage; j++)
                            {
                                DataRow instance = CommonData.G534Data.NewRow();
                                foreach (JProperty item in dic.Properties())
                                {
                                    if (CommonData.G534Data.Columns.Contains(item.Name))
                                        instance[item.Name] = item.Value;
                                }
                                var arrayJb = dic["listData"][j] as JObject;
                                foreach (JProperty item in arrayJb.Properties())
                                {
                                    if (CommonData.G534Data.Columns.Contains(item.Name))
                                        instance[item.Name] = item.Value;
                                }
                                list.Add(instance);
                            }

                            int listSize = list.Count();
                            for (int k = 0; k < listSize; k++)
                            {
                                CommonData.G534Data.Rows.Add(list[k]);
                            }

                        })
                 );
            }
        }

        /// <summary>
        /// Paged query for lease changes, same flow as ProcessG401 over G535Data.
        /// </summary>
        private void ProcessG535(JObject dic)
        {
            var X39 = dic["X39"].ToString();

            if (X39 != "00000000")
            {
                if (CommonData.errorInfoDic.ContainsKey(X39))
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("租借变更查询失败: " + CommonData.errorInfoDic[X39], "提示");
                        }));
                }
                else
                {
                    string X40 = dic["X40"] != null ? dic["X40"].ToString() : "";
                    Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            MessageBox.Show("租借变更查询失败: " + X40, "提示");
                        }));
                }
                return;
            }

            int rowsInPage = dic["listData"] == null ? 0 : dic["listData"].Count();

            //无查询结果
            if (rowsInPage == 0)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    CommonData.G535Data.Clear();
                    CommonData.G535WinObj.RefreshPage("", "", "");
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        MessageBox.Show("查询结果为空", "提示");
                    }));
                    Application.Current.MainWindow.Activate();
                }));
                return;
            }

            string currentRecordsCount = Convert.ToString(rowsInPage);

            string totalRecordsCount = dic["totVol"].ToString();

            string totalPageNo = dic["totPages"].ToString();

            if (totalRecordsCount != "0" && totalPageNo != "0")
            {
                Application.Current.Dispatcher.Invoke(
                    new Action(
                        () =>
                        {
                            CommonData.G535WinObj.RefreshPage(currentRecordsCount, totalRecordsCount, totalPageNo);

                            CommonData.G535Data.Clear();
                            List<DataRow> list = new List<DataRow>();
                            for (var j = 0; j < rowsInPage; j++)
                            {
                                DataRow instance = CommonData.G535Data.NewRow();
                                foreach (JProperty item in dic.Properties())
                                {
                                    if (CommonData.G535Data.Columns.Contains(item.Name))
                                        instance[item.Name] = item.Value;
                                }
                                var arrayJb = dic["listData"][j] as JObject;
                                foreach (JProperty item in arrayJb.Properties())
                                {
                                    if (CommonData.G535Data.Columns.Contains(item.Name))
                                        instance[item.Name] = item.Value;
                                }
                                list.Add(instance);
                            }

                            int listSize = list.Count();
                            for (int k = 0; k < listSize; k++)
                            {
                                CommonData.G535Data.Rows.Add(list[k]);
                            }

                        })
                 );
            }
        }
        /// <summary>
        /// Passes the result code and this message's type to the G541 window; G542 to G544 do the
        /// same for their own windows.
        /// </summary>
        private void ProcessG541(JObject dic)
        {
            var X39 = dic["X39"].ToString();

            CommonData.G541WinObj.Refresh(X39, "G541");
        }

        private void ProcessG542(JObject dic)
        {
            var X39 = dic["X39"].ToString();

            CommonData.G542WinObj.Refresh(X39, "G542");
        }
        private void ProcessG543(JObject dic)
        {
            var X39 = dic["X39"].ToString();

            CommonData.G543WinObj.Refresh(X39, "G543");
        }
        private void ProcessG544(JObject dic)
        {
            var X39 = dic["X39"].ToString();

            CommonData.G544WinObj.Refresh(X39, "G544");
        }

        /// <summary>
        /// Paged query where the table is cleared before the empty and totals checks, so an empty
        /// page or zero totals both leave G546Data empty. Rows are built off the UI thread and
        /// added one per dispatcher call. On failure only the window is told, with the result code.
        /// </summary>
        private void ProcessG546(JObject dic)
        {
            var X39 = dic["X39"].ToString();

            if (X39 != "00000000")
            {
                CommonData.G546WinObj.Refresh(X39, "G408");
                return;
            }
            int listSize;
            if (dic["listData"] == null)
            {
                listSize = 0;
            }
            else
            {
                listSize = dic["listData"].Count();
            }
            Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    CommonData.G546Data.Clear();
                })
            );
            if (listSize == 0)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    CommonData.G546WinObj.RefreshPage("", "", "");
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        MessageBox.Show("查询结果为空", "提示");
                    }));
                    Application.Current.MainWindow.Activate();
                }));
                return;
            }


            string currentRecordsCount = Convert.ToString(listSize);

            string totalRecordsCount = dic["totVol"].ToString();

            string totalPageNo = dic["totPages"].ToString();

            if (totalRecordsCount != "0" && totalPageNo != "0")
            {

                Application.Current.Dispatcher.Invoke(
                    new Action(
                        () =>
                        {
                            CommonData.G546WinObj.RefreshPage(currentRecordsCount, totalRecordsCount, totalPageNo);
                        })
                );
            }
            else
            {
                return;
            }



            for (var j = 0; j < listSize; j++)
            {
                DataRow instance = CommonData.G546Data.NewRow();
                foreach (JProperty item in dic.Properties())
                {
                    if (CommonData.G546Data.Columns.Contains(item.Name))
                        instance[item.Name] = item.Value;
                }
                var arrayJb = dic["listData"][j] as JObject;
                foreach (JProperty item in arrayJb.Properties())
                {
                    if (CommonData.G546Data.Columns.Contains(item.Name))
                        instance[item.Name] = item.Value;
                }
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    CommonData.G546Data.Rows.Add(instance);
                })
                );

            }
        }
        /// <summary>
        /// Same flow as ProcessG546 for G547Data and its window.
        /// </summary>
        private void ProcessG547(JObject dic)
        {
            var X39 = dic["X39"].ToString();

            if (X39 != "00000000")
            {
                CommonData.G547WinObj.Refresh(X39, "G408");
                return;
            }
            int listSize;
            if (dic["listData"] == null)
            {
                listSize = 0;
            }
            else
            {
                listSize = dic["listData"].Count();
            }
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                CommonData.G547Data.Clear();
            })
        );
            if (listSize == 0)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    CommonData.G547WinObj.RefreshPage("", "", "");
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        MessageBox.Show("查询结果为空", "提示");
                    }));
                    Application.Current.MainWindow.Activate();
                }));
                return;
            }


            string currentRecordsCount = Convert.ToString(listSize);

            string totalRecordsCount = dic["totVol"].ToString();

            string totalPageNo = dic["totPages"].ToString();

            if (totalRecordsCount != "0" && totalPageNo != "0")
            {

                Application.Current.Dispatcher.Invoke(
                    new Action(
                        () =>
                        {
                            CommonData.G547WinObj.RefreshPage(currentRecordsCount, totalRecordsCount, totalPageNo);
                        })
                );
            }
            else
            {
                return;
            }



            for (var j = 0; j < listSize; j++)
            {
                DataRow instance = CommonData.G547Data.NewRow();
                foreach (JProperty item in dic.Properties())
                {
                    if (CommonData.G547Data.Columns.Contains(item.Name))
                        instance[item.Name] = item.Value;
                }
                var arrayJb = dic["listData"][j] as JObject;
                foreach (JProperty item in arrayJb.Properties())
                {
                    if (CommonData.G547Data.Columns.Contains(item.Name))
                        instance[item.Name] = item.Value;
                }
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    CommonData.G547Data.Rows.Add(instance);
                })
                );

            }
        }

        /// <summary>
        /// Appends a full quote snapshot to the contract's list in BG00Data. Every field read below
        /// must be present; the first missing one throws, is logged with its stack trace, and that
        /// quote is not stored.
        /// </summary>
        private void ProcessBG00(JObject dic)
        {
            try
            {
                var prodid = dic["PROD_ID"].ToString();

                // Quotes are kept only for contracts with a list prepared in BG00Data. Each quote
                // is appended, not replaced.
                if (!CommonData.BG00Data.ContainsKey(prodid))
                    return;

                // Each field is copied as a string, with no parsing, covering ten bid and ten ask
                // levels.
                BG00 data = new BG00();
                data.PROD_ID = dic["PROD_ID"].ToString();
                data.PROD_DESC = dic["PROD_DESC"].ToString();
                data.LAST_SETTLE = dic["LAST_SETTLE"].ToString();
                data.LAST_CLOSE = dic["LAST_CLOSE"].ToString();
                data.OPEN_PRICE = dic["OPEN_PRICE"].ToString();
                data.HIGH_PRICE = dic["HIGH_PRICE"].ToString();
                data.LOW_PRICE = dic["LOW_PRICE"].ToString();
                data.NEW_PRICE = dic["NEW_PRICE"].ToString();
                data.CLOSE_PRICE = dic["CLOSE_PRICE"].ToString();
                data.SETTLE_PRICE = dic["SETTLE_PRICE"].ToString();
                data.BID1 = dic["BID1"].ToString();
                data.BID_LOT1 = dic["BID_LOT1"].ToString();
                data.BID2 = dic["BID2"].ToString();
                data.BID_LOT2 = dic["BID_LOT2"].ToString();
                data.BID3 = dic["BID3"].ToString();
                data.BID_LOT3 = dic["BID_LOT3"].ToString();
                data.BID4 = dic["BID4"].ToString();
                data.BID_LOT4 = dic["BID_LOT4"].ToString();
                data.BID5 = dic["BID5"].ToString();
                data.BID_LOT5 = dic["BID_LOT5"].ToString();
                data.BID6 = dic["BID6"].ToString();
                data.BID_LOT6 = dic["BID_LOT6"].ToString();
                data.BID7 = dic["BID7"].ToString();
                data.BID_LOT7 = dic["BID_LOT7"].ToString();
                data.BID8 = dic["BID8"].ToString();
                data.BID_LOT8 = dic["BID_LOT8"].ToString();
                data.BID9 = dic["BID9"].ToString();
                data.BID_LOT9 = dic["BID_LOT9"].ToString();
                data.BID10 = dic["BID10"].ToString();
                data.BID_LOT10 = dic["BID_LOT10"].ToString();
                data.ASK1 = dic["ASK1"].ToString();
                data.ASK_LOT1 = dic["ASK_LOT1"].ToString();
                data.ASK2 = dic["ASK2"].ToString();
                data.ASK_LOT2 = dic["ASK_LOT2"].ToString();
                data.ASK3 = dic["ASK3"].ToString();
                data.ASK_LOT3 = dic["ASK_LOT3"].ToString();
                data.ASK4 = dic["ASK4"].ToString();
                data.ASK_LOT4 = dic["ASK_LOT4"].ToString();
                data.ASK5 = dic["ASK5"].ToString();
                data.ASK_LOT5 = dic["ASK_LOT5"].ToString();
                data.ASK6 = dic["ASK6"].ToString();
                data.ASK_LOT6 = dic["ASK_LOT6"].ToString();
                data.ASK7 = dic["ASK7"].ToString();
                data.ASK_LOT7 = dic["ASK_LOT7"].ToString();
                data.ASK8 = dic["ASK8"].ToString();
                data.ASK_LOT8 = dic["ASK_LOT8"].ToString();
                data.ASK9 = dic["ASK9"].ToString();
                data.ASK_LOT9 = dic["ASK_LOT9"].ToString();
                data.ASK10 = dic["ASK10"].ToString();
                data.ASK_LOT10 = dic["ASK_LOT10"].ToString();
                data.MATCH_HAND = dic["MATCH_HAND"].ToString();
                data.MATCH_WEIGHT = dic["MATCH_WEIGHT"].ToString();
                data.UP_LIMIT = dic["UP_LIMIT"].ToString();
                data.DOWN_LIMIT = dic["DOWN_LIMIT"].ToString();
                data.HOLD_POSI = dic["HOLD_POSI"].ToString();
                data.UP_DOWN = dic["UP_DOWN"].ToString();
                data.UP_DOWN_RATE = dic["UP_DOWN_RATE"].ToString();
                data.MATCH_BAL = dic["MATCH_BAL"].ToString();
                data.AVER_PRICE = dic["AVER_PRICE"].ToString();
                data.QUOTE_DATE = dic["QUOTE_DATE"].ToString();
                data.QUOTE_TIME = dic["QUOTE_TIME"].ToString();
                data.SEQ_NO = dic["SEQ_NO"].ToString();
                data.FLOW_NO = dic["FLOW_NO"].ToString();
                data.UPDATE_TIME = dic["UPDATE_TIME"].ToString();


                CommonData.BG00Data[prodid].Add(data);
            }
            catch (Exception fun)
            {
                string strReturn = "Message:" + fun.Message +
                                   "\nSource:" + fun.Source +
                                   "\nStackTrace:" + fun.StackTrace;

                CommonData.logInstance.Debug(strReturn);
            }
        }
        /// <summary>
        /// Takes a contract quote and updates the stored quote in ContractInfos, the first-seen
        /// price limits, the contract's row in BG01Data, its price ladder and the time of the
        /// latest quote. Errors are logged with an extra marker and skip whatever follows the
        /// failing step.
        /// </summary>
        private void ProcessBG01(JObject dic)
        {
            try
            {
                var prodid = dic["PROD_ID"].ToString();

                if (CommonData.ContractInfos.ContainsKey(prodid))
                {
                    // Only contracts already registered in ContractInfos get their latest quote
                    // stored. Unknown contracts are not added here.
                    CommonData.ContractInfos[prodid] = dic;
                }

                // 涨跌幅取限制价
                if (!CommonData.highDownLimit.ContainsKey(prodid))
                {
                    // Limits are stored once per contract, down limit first and up limit second;
                    // limits in later quotes for the same contract are not applied here.
                    List<string> downUpLimit = new List<string>();

                    var tempA = dic["DOWN_LIMIT"].ToString();
                    var tempB = dic["UP_LIMIT"].ToString();
                    downUpLimit.Add(tempA);
                    downUpLimit.Add(tempB);
                    try
                    {
                        CommonData.highDownLimit.Add(prodid, downUpLimit);
                    }
                    catch (Exception fun)
                    {
                        string strReturn = "Message:" + fun.Message +
                                       "\nSource:" + fun.Source +
                                       "\nStackTrace:" + fun.StackTrace;
                        CommonData.logInstance.Debug(strReturn);
                    }
                }
                // hasBG01 is set for every quote, known contract or not, before the contractType
                // check.
                CommonData.hasBG01 = true;
                lock (CommonData.BG01LockObj)
                {
                    // Contracts without a row in contractType stop here, after ContractInfos and
                    // the limits were updated.
                    if (!CommonData.contractType.ContainsKey(prodid))
                        return;

                    var rowIndex = CommonData.contractType[prodid];

                    var existDataRow = CommonData.BG01Data.Rows[rowIndex];

                    // 合约对象BG01 存储未匹配的合约名

                    foreach (JProperty item in dic.Properties())
                    {
                        if (CommonData.BG01Data.Columns.Contains(item.Name))
                            CommonData.BG01Data.Rows[rowIndex][item.Name] = item.Value.ToString();
                    }

                    // 更新该合约页面的买卖档位
                    DataTable dt = CommonData.contractDealInfo[prodid];
                    // The ladder table holds 2 × depth rows, where depth comes from
                    // defaultInfoDic["price"]. With depth 5, rows 0–4 hold ASK5 down to ASK1 and
                    // rows 5–9 hold BID1 up to BID5, so the best prices meet in the middle.
                    var rows = Convert.ToInt32(CommonData.defaultInfoDic["price"]);
                    // A contract in contractType must also have a ladder table; if
                    // contractDealInfo has none, the lookup above throws and the timestamps below
                    // are not updated.
                    for (int i = 0; i < rows; i++)
                    {
                        // For each step i, ask level (rows − i) and bid level (i + 1) are read; a
                        // level missing from the quote reads as null from the JObject.
                        dt.Rows[i]["lot"] = dic["ASK_LOT" + (rows - i).ToString()];
                        dt.Rows[i]["price"] = dic["ASK" + (rows - i).ToString()];

                        dt.Rows[rows + i]["lot"] = dic["BID_LOT" + (i + 1).ToString()];
                        dt.Rows[rows + i]["price"] = dic["BID" + (i + 1).ToString()];
                    }
                    // The display time joins QUOTE_DATE and QUOTE_TIME with a single space.
                    CommonData.BG01Datetime = dic["QUOTE_DATE"] + " " + dic["QUOTE_TIME"];

                    // 行情开始报价时间设置
                    if (!CommonData.hasBG01)
                    {
                        CommonData.DT_A = DateTime.Now;
                        CommonData.hasBG01 = true;
                    }

                    // DT_A marks the time of the latest quote. JusticeDTType uses it to decide
                    // that quoting has stopped.
                    CommonData.DT_A = DateTime.Now;
                }
            }
            catch (Exception fun)
            {

                string strReturn = "Message:" + fun.Message +
                                               "\nSource:" + fun.Source +
                                               "\nStackTrace:" + fun.StackTrace;
                CommonData.logInstance.Debug(strReturn + "!!!!!!!!!");
            }
        }

        /// <summary>
        /// Upserts the contract notice by instID. seqNo2 is compared as a number, so a notice with
        /// a lower seqNo2 than the stored one is dropped: stored 15 and incoming 12 is ignored,
        /// incoming 16 overwrites. New notices are appended at the bottom.
        /// </summary>
        private void ProcessBG02(JObject dic)
        {
            UpdateDataTable(dic, CommonData.BG02Data, "instID", dic["instID"].ToString(), "seqNo2", true);
        }
        /// <summary>
        /// Adds a contract message once per seqNo, storing every matching field as a string.
        /// </summary>
        private void ProcessBG03(JObject dic)
        {
            try
            {
                // seqNo must be present; the lookup runs against the whole table.
                var seqNo = dic["seqNo"].ToString();
                // Messages already present by seqNo are ignored, so resent contract notices are
                // not added twice.
                DataRow[] rows = CommonData.BG03Data.Select("seqNo='" + seqNo + "'");

                if (rows.Length > 0)
                    return;
                //如果已有该消息则不再处理，“合约消息”只更新已有值

                //添加消息到合约消息信息表
                DataRow instance = CommonData.BG03Data.NewRow();

                foreach (JProperty item in dic.Properties())
                {
                    if (CommonData.BG03Data.Columns.Contains(item.Name))
                    {
                        // Only fields that are BG03Data columns are copied; others are ignored.
                        instance[item.Name] = item.Value.ToString();
                    }
                }

                if (CommonData.BG03LockObj != null)
                {
                    lock (CommonData.BG03LockObj)
                    {
                        CommonData.BG03Data.Rows.Add(instance);
                    }
                }
            }
            catch (Exception fun)
            {
                string strReturn = "Message:" + fun.Message +
                                               "\nSource:" + fun.Source +
                                               "\nStackTrace:" + fun.StackTrace;
                CommonData.logInstance.Debug(strReturn);
            }
        }
        /// <summary>
        /// Turns an exchange state code into a message and stores it in the shared status table
        /// under the id "exchange".
        /// </summary>
        private void ProcessBG04(JObject dic)
        {
            //处理状态变化
            var status = dic["exchangeState"].ToString();

            string strState = status;

            // Codes 0 to 7 each get a fixed message: initialising, initialised, open, closed,
            // settling, settled, T+0 finance done and day-end posting done.
            switch (status)
            {
                case "0":
                    strState = "交易所状态改变为：初始化";
                    break;
                case "1":
                    strState = "交易所状态改变为：初始化完成";
                    break;
                case "2":
                    strState = "交易所状态改变为：开市";
                    break;
                case "3":
                    strState = "交易所状态改变为：收市";
                    break;
                case "4":
                    strState = "交易所状态改变为：正在结算";
                    break;
                case "5":
                    strState = "交易所状态改变为：结算完成";
                    break;
                case "6":
                    strState = "交易所状态改变为：T+0财务处理完成";
                    break;
                case "7":
                    strState = "交易所状态改变为：日终登帐完成";
                    break;
                // Unknown state codes are ignored and the status table is left unchanged.
                default:
                    return;
            }
            // Only one exchange row is kept; a later state change overwrites its text in place.
            DataRow[] drs = CommonData.BG0607Data.Select("id='exchange'");
            if (drs.Length > 0)
            {
                drs[0]["id"] = "exchange";
                drs[0]["state"] = strState;
            }
            else
            {
                // For example, starting from an empty table with both indexes at 0, an exchange
                // row goes in at 0 and both indexes become 1; a market row then goes in at 1 and
                // the contract index becomes 2; contract rows are appended after that.
                DataRow instance = CommonData.BG0607Data.NewRow();
                instance["id"] = "exchange";
                instance["state"] = strState;

                Application.Current.Dispatcher.Invoke(
                  new Action(
                       () =>
                       {
                           // Exchange rows are inserted ahead of market rows, which come ahead of
                           // contract rows. Both market and contract start indexes move down by
                           // one.
                           CommonData.BG0607Data.Rows.InsertAt(instance, CommonData.X04Index);
                           CommonData.X04Index++; // 市场行情下标加1
                           CommonData.X07Index++; // 合约行情下标加1
                       })
               );

            }

        }

        /// <summary>
        /// Upserts by instID with no secondary key, so every message overwrites the stored row; new
        /// rows are appended at the bottom.
        /// </summary>
        private void ProcessBG05(JObject dic)
        {
            UpdateDataTable(dic, CommonData.BG05Data, "instID", dic["instID"].ToString(), "", false);
        }
        /// <summary>
        /// Turns a contract state code into a message and keeps one row per contract ID in the
        /// shared status table; unknown codes are ignored.
        /// </summary>
        private void ProcessBG06(JObject dic)
        {
            var instID = dic["instID"].ToString();

            var status = dic["instState"].ToString();

            string strState = status;

            // Codes 0 to 9, A and B map to contract phases such as open, auction, continuous
            // trading, pause, delivery and neutral-position declaration, and close; the contract
            // ID prefixes the message.
            switch (status)
            {
                case "0":
                    strState = instID + "合约状态改变为：初始化";
                    break;
                case "1":
                    strState = instID + "合约状态改变为：初始化完成";
                    break;
                case "2":
                    strState = instID + "合约状态改变为：开盘";
                    break;
                case "3":
                    strState = instID + "合约状态改变为：竞价报单";
                    break;
                case "4":
                    strState = instID + "合约状态改变为：竞价撮合";
                    break;
                case "5":
                    strState = instID + "合约状态改变为：连续交易";
                    break;
                case "6":
                    strState = instID + "合约状态改变为：暂停";
                    break;
                case "7":
                    strState = instID + "合约状态改变为：交割申报";
                    break;
                case "8":
                    strState = instID + "合约状态改变为：交割申报结束";
                    break;
                case "9":
                    strState = instID + "合约状态改变为：中立仓申报";
                    break;
                case "A":
                    strState = instID + "合约状态改变为：交割申报撮合";
                    break;
                case "B":
                    strState = instID + "合约状态改变为：收盘";
                    break;
                default:
                    return;
            }

            // Each contract has at most one row, found by its ID and updated in place.
            DataRow[] drs = CommonData.BG0607Data.Select("id='" + instID + "'");
            if (drs.Length > 0)
            {
                drs[0]["id"] = instID;
                drs[0]["state"] = strState;
            }
            else
            {
                DataRow instance = CommonData.BG0607Data.NewRow();
                instance["id"] = instID;
                instance["state"] = strState;
                // Contract status rows are appended at the end of the shared status table.
                CommonData.BG0607Data.Rows.Add(instance);
            }
        }
        /// <summary>
        /// Turns a market state code into a message. Market codes "00" to "04" are replaced by
        /// their names, and any other code is used as is, both as the row ID and in the message.
        /// </summary>
        private void ProcessBG07(JObject dic)
        {
            var instID = dic["marketID"].ToString();
            // The five known codes become spot, immediate, deferred, inquiry and fixed-price.
            if (instID == "00")
            {
                instID = "现货";
            }
            else if (instID == "01")
            {
                instID = "即期";
            }
            else if (instID == "02")
            {
                instID = "递延";
            }
            else if (instID == "03")
            {
                instID = "询价";
            }
            else if (instID == "04")
            {
                instID = "定价";
            }

            var status = dic["marketState"].ToString();

            string strState = status;

            // Codes 0 to 5 map to market phases from initialising to closed, prefixed by the
            // market name; any other code is ignored.
            switch (status)
            {
                case "0":
                    strState = instID + "市场状态改变：初始化中";
                    break;
                case "1":
                    strState = instID + "市场状态改变：初始化完成";
                    break;
                case "2":
                    strState = instID + "市场状态改变：开市";
                    break;
                case "3":
                    strState = instID + "市场状态改变：交易";
                    break;
                case "4":
                    strState = instID + "市场状态改变：暂停";
                    break;
                case "5":
                    strState = instID + "市场状态改变：收市";
                    break;
                default:
                    return;
            }

            // The row ID is the market name, so messages for the same market update one row.
            DataRow[] drs = CommonData.BG0607Data.Select("id='" + instID + "'");
            if (drs.Length > 0)
            {
                drs[0]["id"] = instID;
                drs[0]["state"] = strState;
            }
            else
            {                
                DataRow instance = CommonData.BG0607Data.NewRow();
                instance["id"] = instID;
                instance["state"] = strState;
                Application.Current.Dispatcher.Invoke(
                  new Action(
                       () =>
                       {
                           // Market rows go just before the contract rows. Only the contract start
                           // index moves.
                           CommonData.BG0607Data.Rows.InsertAt(instance, CommonData.X07Index);
                           CommonData.X07Index++;
                       })
               );
            }
        }

        /// <summary>
        /// Maintains the pending-order list Bg30oc and its index BG30Index. Everything runs in one
        /// UI-thread call: an ended order is removed or ignored, a known order has fields
        /// overwritten by message type, and a new live order is inserted at the top.
        /// </summary>
        private void ProcessBG30(JObject dic)
        {
            // BG30, BG31 and BG32 all arrive here. The first four characters of X03 decide which
            // fields of an existing pending order get overwritten.
            var X03 = dic["X03"].ToString().Substring(0, 4);
            // The counter moves on every pending-order message. The refresh task after login
            // compares it with TempLocalNoB to see whether the list changed.
            CommonData.TempLocalNoA++;

            Application.Current.Dispatcher.Invoke(
                    new Action(
                        () =>
                        {
                            // localOrderNo and orderStatus must be present; otherwise the
                            // exception passes back through Invoke to ChooseMsgType.
                            string localOrderNo = dic["localOrderNo"].ToString();
                            string orderStatus = dic["orderStatus"].ToString();
                            // 清除挂单数据
                            if (CommonData.BG30Index.ContainsKey(localOrderNo))
                            {
                                BG30 index = CommonData.BG30Index[localOrderNo];
                                // These statuses end an order. An order already in the list with
                                // one of them is taken out of both Bg30oc and BG30Index, so the
                                // two stay in step.
                                if (orderStatus == "04"
                                    || orderStatus == "07"
                                    || orderStatus == "12"
                                    || orderStatus == "c" //已撤
                                    || orderStatus == "d" //订单拒绝
                                    || orderStatus == "s" //挂单拒绝
                                    || orderStatus == "u" //已拒绝
                                    || orderStatus == "a" //审核拒绝
                                    || orderStatus == "e" //审核拒绝
                                    )
                                {
                                    CommonData.Bg30oc.Remove(index);
                                    CommonData.BG30Index.Remove(index.localOrderNo);

                                    // 在挂单页面记录数据少于20条，否则交给线程20条刷新一次
                                    if (BG30RefreshCount >= 20)
                                    {
                                        // Before the post-login task has counted to 20 it does the
                                        // refresh; after that each message refreshes here. Invoke
                                        // from inside this UI-thread delegate runs the refresh
                                        // immediately.
                                        Application.Current.Dispatcher.Invoke(
                                            new Action(
                                                () =>
                                                {
                                                    CommonData.BG30WinObj.reportList.Items.Refresh();
                                                })
                                        );
                                    }
                                    return;
                                }
                                // BG31 changes only the status; a BG30 for an order already listed
                                // changes nothing but still leads to the refresh below.
                                if (X03 == "BG31")
                                {
                                    index.orderStatus = dic["orderStatus"].ToString();
                                }
                                else if (X03 == "BG32")
                                {
                                    index.applyDate = dic["applyDate"].ToString();
                                    index.applyTime = dic["applyTime"].ToString();
                                    index.remainQuantity = dic["remainQuantity"].ToString();
                                    index.orderStatus = dic["orderStatus"].ToString();
                                    index.matchType = dic["matchType"].ToString();
                                    index.orderType = dic["orderType"].ToString();
                                    index.cancelTime = dic["cancelTime"] != null ? dic["cancelTime"].ToString() : "";
                                    index.cancelID = dic["cancelID"] != null ? dic["cancelID"].ToString() : "";
                                }

                                // 在挂单页面记录数据少于20条，否则交给线程20条刷新一次
                                if (BG30RefreshCount >= 20)
                                {
                                    Application.Current.Dispatcher.Invoke(
                                        new Action(
                                             () =>
                                             {
                                                 CommonData.BG30WinObj.reportList.Items.Refresh();
                                             })
                                     );
                                }
                                return;
                            }
                            else
                            {
                                // An ended order not yet in the list is dropped, so closed orders
                                // never show up as pending.
                                if (orderStatus == "04"
                                    || orderStatus == "07"
                                    || orderStatus == "12"
                                    || orderStatus == "c" //已撤
                                    || orderStatus == "d" //订单拒绝
                                    || orderStatus == "s" //挂单拒绝
                                    || orderStatus == "u" //已拒绝
                                    || orderStatus == "a" //审核拒绝
                                    || orderStatus == "e" //审核拒绝
                                )
                                {
                                    return;
                                }


                                // The message is converted to a BG30 by matching JSON property
                                // names to BG30 members; fields without a member are dropped.
                                BG30 data = (Newtonsoft.Json.Linq.JToken.FromObject(dic)).ToObject<BG30>();
                                // The newest order goes on top. The index by localOrderNo lets
                                // later BG31/BG32 messages find it without a search.
                                CommonData.Bg30oc.Insert(0, data);
                                // Add cannot meet a duplicate key here, because the ContainsKey
                                // check above already failed for this number.
                                CommonData.BG30Index.Add(data.localOrderNo, data);
                                
                                // 在挂单页面记录数据少于20条，否则交给线程20条刷新一次
                                if (BG30RefreshCount >= 20)
                                {
                                    Application.Current.Dispatcher.Invoke(
                                        new Action(
                                             () =>
                                             {
                                                 CommonData.BG30WinObj.reportList.Items.Refresh();
                                             })
                                     );
                                }
                            }

                        })
                );
        }
        /// <summary>
        /// Records a trade: the statistics come first, then the trade goes on top of Bg33oc on the
        /// UI thread. If the statistics step throws, the trade is not added to the list either.
        /// </summary>
        private void ProcessBG33(JObject dic)
        {
            // The last trade's X17 is kept before statistics are updated.
            CommonData.BG33X17 = dic["X17"].ToString();

            // 更新BGtj数据
            this.ProcessStatistics(dic);

            Application.Current.Dispatcher.Invoke(
                new Action(
                     () =>
                     {
                         BG33 data = (Newtonsoft.Json.Linq.JToken.FromObject(dic)).ToObject<BG33>();
                         // Newest trade first; Bg33oc is the collection the post-login task
                         // compares with dealList's item count, and trades are never removed or
                         // deduplicated here.
                         CommonData.Bg33oc.Insert(0, data);
                         // 在该页面记录数据少于20条，否则交给线程20条刷新一次
                         if (BG30RefreshCount >= 20)
                         {
                             Application.Current.Dispatcher.Invoke(
                                 new Action(
                                      () =>
                                      {
                                          CommonData.BG33WinObj.dealList.Items.Refresh();
                                      })
                              );
                         }
                     })
            );
        }
        /// <summary>
        /// Upserts BG36Data by localOrderNo with the status precedence rule, then passes the result
        /// code and X40 to the client panel.
        /// </summary>
        private void ProcessBG36(JObject dic)
        {
            var localOrderNo = dic["localOrderNo"].ToString();
            UpdateDataTable(dic, CommonData.BG36Data, "localOrderNo", localOrderNo, "orderStatus", false);

            var X40 = dic["X40"] != null ? dic["X40"].ToString() : "";
            var X39 = dic["X39"].ToString();

            CommonData.G333WinObj.RefreshBG(X39, X40);

        }
        /// <summary>
        /// Counts the transfer in the statistics, then upserts BG37Data by matchNo; a new row is
        /// placed by CLIENTLOCALORDER.
        /// </summary>
        private void ProcessBG37(JObject dic)
        {
            ProcessStatistics(dic);
            UpdateDataTable(dic, CommonData.BG37Data, "matchNo", dic["matchNo"].ToString(), "", false);
        }
        /// <summary>
        /// Same as ProcessBG36 for BG40Data: upsert by localOrderNo with status precedence, then
        /// the client panel gets the result code and X40.
        /// </summary>
        private void ProcessBG40(JObject dic)
        {
            var localOrderNo = dic["localOrderNo"].ToString();

            UpdateDataTable(dic, CommonData.BG40Data, "localOrderNo", localOrderNo, "orderStatus", false);

            var X40 = dic["X40"] != null ? dic["X40"].ToString() : "";
            var X39 = dic["X39"].ToString();

            CommonData.G333WinObj.RefreshBG(X39, X40);

        }
        //掉线消息处理
        private void ProcessBG90()
        {
            // Marks the session as dropped, turns the status dot red and the labels to logged-out,
            // then sends the login again; its reply comes back as C001, where prostep makes a
            // failure retry rather than show a dialog.
            CommonData.logInstance.Debug("--用户掉线！--");
            CommonData.connectInfo.loginStatus = false;
            CommonData.logInstance.Debug("CommonData.loginStatus = false111");

            Application.Current.Dispatcher.Invoke(
               new Action(
                    () =>
                    {
                        //显示当前用户登录状态为未登陆
                        BitmapImage bm = new BitmapImage(new Uri("Resources/Skins/images/reddot.png", UriKind.Relative));
                        // On a drop the status turns red and a login is sent again straight away.
                        CommonData.BGStatusWinWinObj.sgn1.Source = bm;
                        CommonData.BGStatusWinWinObj.sysmod_usr_lgnstalbl.Text = "未登录";

                        // 刷新登录页面的状态
                        CommonData.C002WinObj.loginstatus.Content = "当前登录状态：未登录";
                    })
            );

            // The login is sent after the UI update finishes, from the thread that handled BG90.
            CommonData.loginWin.sendLoginMsg();
        }


        /// <summary>
        /// 免费订单的处理
        /// </summary>
        /// <param name="dic"></param>
        private void ProcessBGMd(JObject dic)
        {
            // 更新BGtj数据
            this.ProcessStatistics(dic);
            // Neutral-position records count toward the statistics and are stored by matchNo like
            // BG37.
            UpdateDataTable(dic, CommonData.BGmdData, "matchNo", dic["matchNo"].ToString(), "", false);
        }


        /// <summary>
        /// 通用数据更新
        /// </summary>
        /// <param name="jobj">B01里面的JOBJECT行情信息</param>
        /// <param name="datatable">要插入的目标DataTable</param>
        /// <param name="primeKey">唯一主键，为空时结果为新插入一行数据</param>
        /// <param name="primeValue">唯一主键的主键值</param>
        /// <param name="secondaryKey">次要主键，配合主键使用，eg:报单中有cl_order_id和order_status，该值为order_status</param>
        /// <param name="trans2Num">是否将次要主键转换成数字形式比较，true或False，order_status传false</param>
        public void UpdateDataTable(JObject jobj, DataTable datatable, string primeKey, string primeValue, string secondaryKey, bool trans2Num)
        {

            // Finds the row matching primeKey, decides whether to skip, update or insert, copies
            // the fields through UpdateDataRow and, on a failed result, writes X40 into
            // operationInfo. New rows of order and trade types are inserted by CLIENTLOCALORDER;
            // other types are appended. Errors are logged with the message type.
            try
            {
                DataRow instance = null;
                DataRow[] rows;
                int rowIndex = 0;

                // The message type picks the matching rule and the insert order; X03 must have at
                // least four characters.
                var X03 = jobj["X03"].ToString().Substring(0, 4);

                //暂时给页面处理
                if (X03 == "BG33")
                {
                    // BG33 rows are matched on the key plus buyOrSell, and an existing match is
                    // never updated: the message is dropped.
                    var buyOrSell = jobj["buyOrSell"].ToString();
                    rows = datatable.Select(primeKey + "='" + primeValue + "' and buyOrSell='" + buyOrSell + "'");
                    rowIndex = rows.Length;
                    
                    if (rowIndex == 0)
                    {
                        instance = datatable.NewRow();
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    //筛选主键相等的数据
                    if (primeKey != "")
                    {
                        // When several rows match, only the first one is updated.
                        rows = datatable.Select(primeKey + "='" + primeValue + "'");
                        rowIndex = rows.Length;
                       
                        //生成新行或者在原有行上更新数据
                        if (rowIndex == 0)
                        {
                            instance = datatable.NewRow();
                        }

                        if (rowIndex > 0)
                        {
                            instance = rows[0];
                          
                            if (secondaryKey != "")
                            {
                                // Among the calls in this class, only ProcessBG02 passes true,
                                // with seqNo2 as the secondary key.
                                if (trans2Num)
                                {
                                    // With trans2Num the secondary key is compared as an integer,
                                    // and an older sequence number than the stored one is
                                    // discarded. A value that is not numeric throws and lands in
                                    // the catch below.
                                    var newstr = Convert.ToInt32(jobj[secondaryKey].ToString());
                                    // An empty stored value means there is nothing to compare
                                    // with, so the new one is accepted. Example: stored "" and
                                    // incoming 7 is applied; stored 7 and incoming 7 is applied
                                    // again; stored 7 and incoming 6 is dropped.
                                    var oldStr = instance[secondaryKey].ToString();
                                    if (oldStr != "")
                                    {
                                        var instanceStr = Convert.ToInt32((string)instance[secondaryKey]);
                                        if (newstr < instanceStr)
                                        {
                                            return;
                                        }
                                    }
                                }
                                else
                                {
                                    // Without trans2Num the secondary key is a status code from
                                    // statusAry, as passed by ProcessBG36 and ProcessBG40.
                                    var newStr = jobj[secondaryKey].ToString();
                                    var oldStr = "";
                                    // The old status is read only when the column exists;
                                    // otherwise it stays empty and any new status passes.
                                    if (datatable.Columns.Contains(secondaryKey) && instance[secondaryKey] != null)
                                    {
                                        oldStr = instance[secondaryKey].ToString();
                                    }
                                    // Status index order in statusAry sets precedence. A new
                                    // status replaces the old one only when it sits at the same or
                                    // a later index, so a late message can't roll an order back.
                                    // "z" and "r" are always accepted, and an empty old status has
                                    // index -1, so any new status passes.
                                    if (!(newStr == "z" || newStr == "r" || Array.IndexOf(statusAry, newStr) >= Array.IndexOf(statusAry, oldStr)))
                                    {
                                        return;
                                    }
                                }
                            }
                        } 
                    }
                }

                // A matched row is changed in place on the calling thread; a new row is filled
                // before it is attached below.
                UpdateDataRow(instance, jobj);

                var X39 = jobj["X39"].ToString();
                // On a failed result the server's text goes into operationInfo when the table has
                // that column; a missing X40 writes an empty string.
                if (X39 != "00000000" && datatable.Columns.Contains("operationInfo"))
                {
                    instance["operationInfo"] = jobj["X40"] != null ? jobj["X40"].ToString() : "";
                }
                // Only a row that was not found is inserted. A matched row was already changed in
                // place by UpdateDataRow.
                if (rowIndex == 0)
                {
                    // These types are placed by CLIENTLOCALORDER; BG02 and BG05 rows, for example,
                    // take the else branch below.
                    if (
                        X03 == "BG33"
                        || X03 == "BG37"
                        || X03 == "BGmd"
                        || X03 == "BG30"
                        || X03 == "BG31"
                        || X03 == "BG32"
                        || X03 == "BG34"
                        || X03 == "BG35"
                        || X03 == "BG36"
                        || X03 == "BG38"
                        || X03 == "BG39"
                        || X03 == "BG40"
                        )
                    {
                        // rownum is read before any insert, so the scan works over a fixed length.
                        int rownum = datatable.Rows.Count;
                        if (rownum == 0)
                        {
                            Application.Current.Dispatcher.Invoke(
                                  new Action(
                                       () =>
                                       {
                                           //新数据被插入到头部
                                           datatable.Rows.InsertAt(instance, 0);
                                       }
                                     )
                                );
                        }
                        else
                        {
                            int insertIndex = 0;

                            // Both the new and the existing CLIENTLOCALORDER values must be
                            // numeric, or Convert.ToInt32 throws and the row is not inserted.
                            var localNumStr = instance["CLIENTLOCALORDER"].ToString();

                            for (int i = 0; i < rownum; i++)
                            {
                                var curlocalOrderNo = datatable.Rows[i]["CLIENTLOCALORDER"].ToString();
                                // Rows are kept in descending CLIENTLOCALORDER order. For example,
                                // 7 placed into 9, 5, 3 goes in at index 1, giving 9, 7, 5, 3.
                                // When no row is smaller, the loop counts insertIndex up to rownum
                                // and the row is appended.
                                if (Convert.ToInt32(localNumStr) > Convert.ToInt32(curlocalOrderNo))
                                {
                                    // i is copied into a local so the delegate inserts at the
                                    // position found.
                                    int position = i;
                                    Application.Current.Dispatcher.Invoke(
                                          new Action(
                                               () =>
                                               {
                                                   //插入到第i行
                                                   datatable.Rows.InsertAt(instance, position);
                                               }
                                             )
                                        );
                                    break;
                                }

                                insertIndex++;

                            }
                            // 挂单插入到最后
                            if (insertIndex == rownum)
                            {
                                // The loop never broke, so every existing number was at least as
                                // large as the new one and the row goes at the end.
                                Application.Current.Dispatcher.Invoke(
                                      new Action(
                                           () =>
                                           {
                                               datatable.Rows.InsertAt(instance, rownum);
                                           }
                                         )
                                    );
                            }
                        }
                    }
                    else
                    {
                        // Appended in arrival order, on the UI thread.
                        Application.Current.Dispatcher.Invoke(
                                    new Action(
                                        () =>
                                        {
                                            //新数据被插入到底部
                                            datatable.Rows.Add(instance);
                                        }
                                    )
                                );

                    }

                }

            }
            catch (Exception fun)
            {
                // The first log line names the message type; the full exception follows in the
                // second.
                CommonData.logInstance.Debug(fun.Source + fun.Message + "-----" + jobj["X03"].ToString());
                string strReturn = "Message:" + fun.Message +
                                               "\nSource:" + fun.Source +
                                               "\nStackTrace:" + fun.StackTrace;
                CommonData.logInstance.Debug(strReturn);
            }

        }

        /// <summary>
        /// 更新单行数据，B01除外
        /// </summary>
        /// <param name="instance">单行数据</param>
        /// <param name="jobj">json对象</param>
        private void UpdateDataRow(DataRow instance, JObject jobj)
        {
            // Copies only the fields that tradeFields lists for this message type; types without
            // an entry leave the row as it is and trigger no window refresh.
            try
            {
                // The same four-character prefix picks the field list and the window to refresh.
                var X03 = jobj["X03"].ToString().Substring(0, 4);
                if (CommonData.tradeFields.ContainsKey(X03))
                {
                    var lst = CommonData.tradeFields[X03];

                    int count = lst.Count;

                    for (int k = 0; k < count; k++)
                    {
                        var key = lst[k];
                        // Property returns null when the field is absent from the message, which
                        // differs from a field present with an empty value.
                        if (jobj.Property(key) != null)
                        {
                            // Example: stored "p" (index 3) and incoming "1" (index 1) is skipped;
                            // incoming "d" (index 6) is applied; "z" or "r" is applied over any
                            // stored status.
                            if (key == "orderStatus")
                            {
                                // 修改挂单状态
                                var oldStatus = instance[key].ToString();
                                var newStatus = jobj[key].ToString();
                                // Same precedence rule as in UpdateDataTable. A new status that is
                                // unknown (index -1) is skipped whenever the stored one is known.
                                if (oldStatus != "" && newStatus != "z" && newStatus != "r" && Array.IndexOf(statusAry, oldStatus) > Array.IndexOf(statusAry, newStatus))
                                {
                                    continue;
                                }
                                instance[key] = jobj[key].ToString();
                            }
                            else
                            {
                                instance[key] = jobj[key].ToString();
                            }

                        }
                        else
                        {
                            // Order messages keep their earlier values for fields that are absent.
                            // Other messages blank those fields so stale data is not shown.
                            if (X03 != "BG30"
                                && X03 != "BG31"
                                && X03 != "BG32"
                                && X03 != "BG34"
                                && X03 != "BG35"
                                && X03 != "BG36"
                                && X03 != "BG38"
                                && X03 != "BG39"
                                && X03 != "BG40")
                            {
                                // Blanked with an empty string, not DBNull.
                                instance[key] = "";
                            }
                        }
                    }
                    // 报单特殊处理,服务器一定时间间隔才推送BG30，在此期间页面上看不到最新挂单提交数据
                    if (X03 == "BG30" || X03 == "BG31" || X03 == "BG32")
                    {

                        // The order window is refreshed for every BG30 to BG32 row update, with a
                        // success code and the message type.
                        CommonData.BG30WinObj.Refresh("00000000", X03);

                    }
                    // 通知页面更改状态
                    else if (X03 == "BG34"
                                || X03 == "BG35"
                                || X03 == "BG36")
                    {

                        // BG34 to BG36 refresh the BG36 window, and BG38 to BG40 refresh the BG40
                        // window below, each with a success code and the type.
                        CommonData.BG36WinObj.Refresh("00000000", X03);

                    }
                    else if (X03 == "BG38"
                                || X03 == "BG39"
                                || X03 == "BG40")
                    {

                        CommonData.BG40WinObj.Refresh("00000000", X03);

                    }

                }
            }
            catch (Exception fun)
            {
                CommonData.logInstance.Debug(fun.Source + fun.Message + "-----" + jobj["X03"].ToString());
                string strReturn = "Message:" + fun.Message +
                                               "\nSource:" + fun.Source +
                                               "\nStackTrace:" + fun.StackTrace;
                CommonData.logInstance.Debug(strReturn);
            }
        }

        /// <summary>
        /// 更新报表数据(报表处理含交易所报表)
        /// </summary>
        /// <param name="jobject"></param>
        private void ProcessStatistics(JObject jobject)
        {
            // buyOrSell and matchNo must be present; a missing one throws to the caller before
            // anything is cached.
            string buyOrSell = jobject["buyOrSell"].ToString();
            string matchNo = jobject["matchNo"].ToString();
            // The type prefix becomes the first part of the cache key and the type used when the
            // trade is replayed.
            string X03 = jobject["X03"].ToString().Substring(0, 4);

            // isRealRefresh is not changed in this class; while it is false, trades pile up in
            // StatisticsCacheDic.
            if (!CommonData.isRealRefresh)
            {
                // The add is made under BGtjLockObj; the replay branch below runs without that
                // lock.
                lock (CommonData.BGtjLockObj)
                {
                    // Until real-time refresh is on, trades are only cached. The key is
                    // X03_matchNo_buyOrSell. A repeated key makes Dictionary.Add throw, which ends
                    // this message in the caller's catch.
                    CommonData.StatisticsCacheDic.Add(X03 + "_" + matchNo + "_" + buyOrSell, jobject);
                }
            }
            else
            {
                // The first segment of each cached key is the message type, so cached trades are
                // replayed with the handler branch they came in with, before the current one.
                foreach (string tempX03 in CommonData.StatisticsCacheDic.Keys)
                {
                    // Example: cached keys "BG33_M1_b" and "BGmd_M2_s" replay as types BG33 and
                    // BGmd. Only the first segment is used, so underscores in matchNo do not
                    // matter.
                    string[] arrX03 = tempX03.Split('_');
                    UpdateStatisticsData(arrX03[0], CommonData.StatisticsCacheDic[tempX03]);
                }

                // Clearing after the replay means each cached trade is counted once.
                CommonData.StatisticsCacheDic.Clear();
                this.UpdateStatisticsData(X03, jobject);
            }
        }

        /// <summary>
        /// 获取表的数据
        /// </summary>
        /// <param name="type"></param>
        /// <param name="jobject"></param>
        public void UpdateStatisticsData(string type, JObject jobject)
        {

            // Updates the per-client, per-contract statistics row. Running values live in
            // TJDataDic; BGtjData holds one row per pair whose sixteen value columns are rewritten
            // from those values after every trade, and the statistics window then refreshes.
            // Errors are logged and stop the update at the failing step.
            try
            {
                //初始化一行数据
                DataRow instance = null;
                int matchLength = 0;

                string clientID = jobject["clientID"].ToString();
                string instID = jobject["instID"].ToString();

                // clientID and instID must be present; the filter finds the pair's existing row,
                // if any.
                DataRow[] rows = CommonData.BGtjData.Select("clientID='" + clientID + "' and instID='" + instID + "'");

                matchLength = rows.Length;

                //生成新行或者在原有行上更新数据
                if (matchLength == 0)
                {
                    instance = CommonData.BGtjData.NewRow();
                }
                else
                {
                    instance = rows[0];
                }


                //对每一个客户每一个合约维护一个集合存储开仓，平仓买卖数据
                string clientInstIDKey = clientID + "_" + instID;

                // Sixteen running values per client and contract. Slots 0–11 are six (average
                // price, volume) pairs: spot buy/sell, open buy/sell, offset buy/sell. Slots 12–15
                // are transfer-out, transfer-in, neutral-out and neutral-in totals.
                if (!CommonData.TJDataDic.ContainsKey(clientInstIDKey))
                {
                    //初始化的时候包含十六个数据
                    List<Double> cacheData = new List<double>();

                    // Sixteen zeros start the pair's running values.
                    for (int i = 0; i < 16; i++)
                    {
                        cacheData.Add(0);
                    }

                    CommonData.TJDataDic.Add(clientInstIDKey, cacheData);
                }
                // BG33 trades update an average price and total volume pair; BG37 and BGmd
                // transfers only add volume to one of four totals.
                if (type == "BG33")
                {
                    // 市场类型
                    string marketID = jobject["marketID"].ToString();
                    // 买卖方向
                    string buyOrSell = jobject["buyOrSell"].ToString();
                    // 交易类型
                    string offsetFlag = jobject["offsetFlag"] == null ? "" : jobject["offsetFlag"].ToString();

                    //计算BGtj是存储的数据下标
                    int cacheIndex = 0;


                    // cacheIndex starts at 0, so any combination not matched below, such as an
                    // unknown market or a missing offsetFlag on market "01" or "02", lands in the
                    // spot-buy pair.
                    if (marketID == "00")
                    {
                        if (buyOrSell == "b")
                        {
                            cacheIndex = 0;
                        }
                        else if (buyOrSell == "s")
                        {
                            cacheIndex = 2;
                        }
                    }
                    else if (marketID == "01")
                    {
                        // Market "01" has only the open slots; market "02" also has the offset
                        // slots 8 and 10 for offsetFlag "1".
                        if (offsetFlag == "0" && buyOrSell == "b")
                        {
                            cacheIndex = 4;
                        }
                        else if (offsetFlag == "0" && buyOrSell == "s")
                        {
                            cacheIndex = 6;
                        }
                    }
                    else if (marketID == "02")
                    {
                        if (offsetFlag == "0" && buyOrSell == "b")
                        {
                            cacheIndex = 4;
                        }
                        else if (offsetFlag == "0" && buyOrSell == "s")
                        {
                            cacheIndex = 6;
                        }
                        else if (offsetFlag == "1" && buyOrSell == "b")
                        {
                            cacheIndex = 8;
                        }
                        else if (offsetFlag == "1" && buyOrSell == "s")
                        {
                            cacheIndex = 10;
                        }
                    }

                    // The average is volume-weighted. Example: stored price 10 on volume 2, new
                    // trade 13 on volume 1 gives (13×1 + 10×2) / 3 = 11 on volume 3. matchPrice
                    // and tradeVolume must parse as numbers.
                    var newPrice = Double.Parse(jobject["matchPrice"].ToString());
                    var newVolu = Double.Parse(jobject["tradeVolume"].ToString());
                    var dealPrice = CommonData.TJDataDic[clientInstIDKey][cacheIndex];
                    var dealVolu = CommonData.TJDataDic[clientInstIDKey][cacheIndex + 1];

                    //处理买卖均价和买卖均量
                    //1、买卖均价
                    CommonData.TJDataDic[clientInstIDKey][cacheIndex] = (newPrice * newVolu + dealPrice * dealVolu) / (newVolu + dealVolu);
                    //2、买卖均量
                    CommonData.TJDataDic[clientInstIDKey][cacheIndex + 1] = dealVolu + newVolu;

                }
                    // 走中间流水
                else if (type == "BG37" || type == "BGmd")
                {
                    // middleFlag and tradeVolume must be present; volumes only add up here, and
                    // prices are not tracked.
                    var buyOrSell = jobject["buyOrSell"].ToString();
                    var middleFlag = jobject["middleFlag"].ToString();
                    // 变更为浮点型
                    var tempTradevolume = Double.Parse(jobject["tradeVolume"].ToString());

                    // middleFlag "0" counts ordinary transfers and "1" counts neutral-position
                    // transfers. Sells go to the out slot and buys to the in slot.
                    if (middleFlag == "0" && buyOrSell == "s")
                    {
                        //累计转出
                        CommonData.TJDataDic[clientInstIDKey][12] = CommonData.TJDataDic[clientInstIDKey][12] + tempTradevolume;
                    }
                    else if (middleFlag == "0" && buyOrSell == "b")
                    {
                        //累计转入
                        CommonData.TJDataDic[clientInstIDKey][13] = CommonData.TJDataDic[clientInstIDKey][13] + tempTradevolume;
                    }
                    //--中立仓数量
                    if (middleFlag == "1" && buyOrSell == "s")
                    {
                        //累计转出中立仓
                        CommonData.TJDataDic[clientInstIDKey][14] = CommonData.TJDataDic[clientInstIDKey][14] + tempTradevolume;
                    }
                    else if (middleFlag == "1" && buyOrSell == "b")
                    {
                        //累计转入中立仓
                        CommonData.TJDataDic[clientInstIDKey][15] = CommonData.TJDataDic[clientInstIDKey][15] + tempTradevolume;
                    }
                }

                // An existing row is rewritten here off the UI thread; a new row is only filled
                // now and attached below.
                instance["clientID"] = clientID;
                instance["instID"] = instID;
                // Slots 0 to 11 go out as six price and volume pairs and 12 to 15 as transfer
                // totals, each written as text.
                instance["buyavg"] = CommonData.TJDataDic[clientInstIDKey][0].ToString();
                instance["buynum"] = CommonData.TJDataDic[clientInstIDKey][1].ToString();
                instance["selavg"] = CommonData.TJDataDic[clientInstIDKey][2].ToString();
                instance["selnum"] = CommonData.TJDataDic[clientInstIDKey][3].ToString();
                instance["openBuyPrice"] = CommonData.TJDataDic[clientInstIDKey][4].ToString();
                instance["openBuyAmount"] = CommonData.TJDataDic[clientInstIDKey][5].ToString();
                instance["openSelPrice"] = CommonData.TJDataDic[clientInstIDKey][6].ToString();
                instance["openSelAmount"] = CommonData.TJDataDic[clientInstIDKey][7].ToString();
                instance["pingBuyPrice"] = CommonData.TJDataDic[clientInstIDKey][8].ToString();
                instance["pingBuyAmount"] = CommonData.TJDataDic[clientInstIDKey][9].ToString();
                instance["pingSelPrice"] = CommonData.TJDataDic[clientInstIDKey][10].ToString();
                instance["pingSelAmount"] = CommonData.TJDataDic[clientInstIDKey][11].ToString();
                instance["outAmount"] = CommonData.TJDataDic[clientInstIDKey][12].ToString();
                instance["inAmount"] = CommonData.TJDataDic[clientInstIDKey][13].ToString();
                instance["outAmountMid"] = CommonData.TJDataDic[clientInstIDKey][14].ToString();
                instance["inAmountMid"] = CommonData.TJDataDic[clientInstIDKey][15].ToString();

                // The statistics window refreshes after each trade, whether or not a row was
                // added.
                Application.Current.Dispatcher.Invoke(
                  new Action(
                       () =>
                       {
                           // matchLength comes from the lookup made before the values were
                           // computed.
                           if (matchLength == 0)
                           {
                               // The check is repeated under the lock on the UI thread, so two
                               // messages for a new client and contract pair can't both add a row.
                               lock (CommonData.BGtjAddLockObj)
                               {
                                   DataRow[] rows1 = CommonData.BGtjData.Select("clientID='" + clientID + "' and instID='" + instID + "'");

                                   if (rows1.Length == 0)
                                   {
                                       CommonData.BGtjData.Rows.Add(instance);
                                   }
                               }
                           }
                           CommonData.BGtjWinObj.Refresh("00000000", "BGtj");
                       })
               );
            }
            catch (Exception fun)
            {
                var strReturn = "Message:" + fun.Message +
                                               "\nSource:" + fun.Source +
                                               "\nStackTrace:" + fun.StackTrace;
                CommonData.logInstance.Debug(strReturn);
            }
        }
    }
}
