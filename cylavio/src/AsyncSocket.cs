/*
 * Runs a TCP client that sends GBK text requests and reads frames made of an 8-digit ASCII length
 * followed by that many bytes of comma-separated key=value pairs. ConnectCallback starts the
 * receive loop, sends the login and starts a heartbeat thread. A successful C001 reply reaches
 * loginCallback, which starts the date and reconnect threads and sends the startup queries. Each
 * frame is dispatched by the first four characters of X03: to inline session handling, to the
 * quote and status handlers, or to choiseMethod. Handlers update static DataTables and
 * dictionaries in CommonData, often found by name through reflection, under shared lock objects,
 * and refresh windows on the UI dispatcher.
 */
using System;
using System.Net.Sockets;
using log4net;
using System.Threading;
using System.Collections.Generic;
using System.Windows;
using System.Net;
using System.Timers;
using System.Data;
using System.Threading.Tasks;
using System.Text;
using System.Reflection;
using System.Windows.Controls;
using System.Linq;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;
using Newtonsoft.Json.Linq;
using System.Diagnostics;

namespace cylavio
{
    /// <summary>
    /// One instance holds one socket at a time: Connect replaces it and Close disposes it. The
    /// thread fields and receive buffers belong to the instance. Connection and login state live in
    /// CommonData, so the heartbeat, reconnect and receive paths all read the same flags.
    /// </summary>
    public class AsyncSocket
    {
        /// <summary>
        /// Assigned anew by every Connect. Close disposes it but does not set the field to null.
        /// </summary>
        public Socket clientSocket;
        /// <summary>
        /// Started by ConnectCallback after each successful connect and aborted on logout or
        /// disconnect. It is null until the first connect succeeds.
        /// </summary>
        public Thread heartThread;
        /// <summary>
        /// Runs JusticeDTType. It is created on each successful login in loginCallback and aborted
        /// together with heartThread.
        /// </summary>
        public Thread datetimeThread;
        /// <summary>
        /// Set true by Close and back to false by Connect. ReceiveCallback ignores any completion
        /// while it is true.
        /// </summary>
        public Boolean clientSocketDisposeFlg = false;
        /// <summary>
        /// Index order ranks order statuses for the stale-report checks. Array.IndexOf gives -1 for
        /// a status not in the array, so such a status ranks below every listed one. For example
        /// "o" is 2 and "p" is 3, so an "o" arriving after a stored "p" counts as going backwards.
        /// </summary>
        private static string[] statusAry = { "z", "1", "o", "p", "r", "e", "d", "s", "u", "a", "3", "c", "2" };

        /// <summary>
        /// One buffer is shared by every receive. Only one BeginReceive is outstanding at a time,
        /// because the next one is issued only after the previous callback has copied out its
        /// bytes.
        /// </summary>
        private byte[] recBytes = new byte[100000];

        /// <summary>
        /// Bytes from earlier receives that do not yet form a whole frame. They are placed before
        /// the next read, so a frame split across reads is rebuilt.
        /// </summary>
        private List<byte> incompleteList = new List<byte>();

        private string lastX03 = "";

        /// <summary>
        /// Lets PushDate_BG00_Process pass a BG00 object to Func through Dispatcher.Invoke, which
        /// needs a delegate type.
        /// </summary>
        public delegate void DeleFunc(BG00 bg00);
       
        //推送报文类型
        private string[] pushTypes = { "BG30", "BG31", "BG32", "BG34", "BG35", "BG36", "BG38", "BG39", "BG40" };

        private string[] pushTypes_A = { "BG02", "BG05" };

        /// <summary>
        /// Trade report types. choiseMethod keys their rows by matchNo, and updateDataTable keeps
        /// one BG33 row per matchNo and buyOrSell.
        /// </summary>
        private string[] pushTypes_B = { "BG33", "BG37" };
        /// <summary>
        /// Stays 0 until Timer_TimesUp has parsed a quote time, then becomes 1. Nothing in this
        /// class sets it back, so only the first quote time is parsed.
        /// </summary>
        private int flagC = 0;

        /// <summary>
        /// Reply types that SplitNestMeg sends to fillListData as lists. Any other reply type goes
        /// to fillBindingData as a single record.
        /// </summary>
        private string[] ansListTypes = { "G101","G102","G401", "G402", "G403","G405","G406","G407","G408","G409","G414","G415","G416","G505","G532","G533","G534","G535","G546","G547","G418","G421","G507"};

        //定義用于Reconnect的线程
        public Thread reconnectThread = null;

        /// <summary>
        /// Does nothing. clientSocket stays null until Connect, so Connect must come before
        /// ReceiveData, Send or Close.
        /// </summary>
        public AsyncSocket()
        {

        }

        /// <summary>
        /// Starts a non-blocking connect and returns at once; the result arrives later in
        /// ConnectCallback on a pool thread. IP may be a dotted address or a host name.
        /// </summary>
        public void Connect(string IP, int port)
        {
            // Any exception here is only logged, including a failed DNS lookup thrown from the
            // inner catch. isConnected stays false, so a running reconnect thread tries again on
            // its next pass.
            try
            {
                IPAddress ip = null;
                try
                {
                    // A non-numeric host falls back to DNS and the first address returned. The
                    // socket is IPv4 only, so an IPv6 first result would fail to connect.
                    ip = IPAddress.Parse(IP);
                }
                catch (Exception ex)
                {
                    // If DNS returns no addresses, indexing [0] throws, and the outer catch logs
                    // it without connecting.
                    ip = Dns.GetHostAddresses(IP)[0];
                }
                
                if (ip != null)
                {
                    IPEndPoint remoteEP = new IPEndPoint(ip, port);
                    // A new socket is made on every call and the previous one is not closed here.
                    // The reconnect loop calls Close before it calls Connect.
                    clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    // The socket itself is passed as state, so ConnectCallback finishes the
                    // connect on the socket that began it even if clientSocket is replaced
                    // meanwhile.
                    clientSocket.BeginConnect(ip, port, new AsyncCallback(ConnectCallback), clientSocket);
                    // The flag is cleared right after the connect begins, so a receive callback
                    // for the new socket is not ignored.
                    clientSocketDisposeFlg = false;
                }
                else
                {
                    System.Windows.MessageBox.Show("IP地址错误！", "提示");
                    Environment.Exit(0);
                }
            }
            catch (Exception e)
            {
                // Builds one log entry from the message, source and stack trace. Most handlers in
                // this class log errors in this format.
                string str = "Message:" + e.Message + "\nSource:" + e.Source + "\nStackTrace:" + e.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }

        /// <summary>
        /// On success it marks the link up, restarts the retry budget, starts receiving, sends the
        /// login request and starts the heartbeat thread, in that order.
        /// </summary>
        private void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                // The state is the socket handed to BeginConnect, not whatever the clientSocket
                // field holds now.
                Socket client = (Socket)ar.AsyncState;
                // Throws if the connect failed, for example when the server refused it. The
                // catches below only log it, so isConnected stays false.
                client.EndConnect(ar);
                CommonData.logInstance.Debug("连接成功");
                // isConnected tells the heartbeat and reconnect threads that the socket is up.
                // Login is still pending until loginCallback sets loginStatus.
                CommonData.connectInfo.isConnected = true;
                // Resetting the count gives the reconnect thread its full budget again after each
                // successful connect.
                CommonData.reconnectCount = 0;

                //开启接收线程
                ReceiveData();

                //发送用户验证信息
                CommonData.loginWin.sendLoginMsg();

                // The heartbeat thread starts after the login request has been sent, so the first
                // heartbeat follows it on the wire.
                heartThread = new Thread(new ThreadStart(SendHeartMsg));

                heartThread.Start();

            }
            catch (SocketException ex)
            {
                CommonData.logInstance.Debug("ConnectCallback" + ex.Message);
            }
            catch (Exception ex)
            {
                CommonData.logInstance.Debug("ConnectCallback" + ex.Message);
            }
        }

        //发送心跳
        public void SendHeartMsg()
        {
            // Loops until a timeout forces a reconnect. The empty catch at the end also catches
            // the ThreadAbortException raised when the thread is aborted.
            try
            {
                while (true)
                {
                    // CurHbInterval grows by 10 seconds per tick and is reset to 0 when a
                    // successful C000 reply arrives. With HeartbeatInterval 30, the values seen
                    // are 0, 10, 20, 30, then 40 exceeds 30, so the fifth unanswered tick (about
                    // 50 s) forces a reconnect.
                    var hbInterval = 10000;
                    // The sleep comes first, so the first heartbeat goes out about 10 seconds
                    // after the thread starts.
                    Thread.Sleep(hbInterval);
                    // Heartbeats are sent only while connected and logged in, so the timeout count
                    // does not run during login.
                    if (CommonData.connectInfo.isConnected && CommonData.loginStatus)
                    {
                        // The request is built before the lock is taken. It is sent only when the
                        // timeout branch below was not taken.
                        string msg = "message=req_heartbeat";
                        msg = DataParse.getBusinessHead("C000", msg, true, "");

                        // HbObj is shared with the C000 reply handler, so check-and-increment and
                        // reset cannot interleave.
                        lock (CommonData.HbObj)
                        {
                            // The test is strictly greater, so a counter equal to
                            // HeartbeatInterval still allows one more heartbeat.
                            if (CommonData.CurHbInterval > CommonData.HeartbeatInterval)
                            {
                                CommonData.logInstance.Debug("心跳超时，socket即将进行重连！");
                                CommonData.logInstance.Debug("CommonData.CurHbInterval :" + CommonData.CurHbInterval + "   CommonData.HeartbeatInterval:" + CommonData.HeartbeatInterval);
                                // Close marks the socket disposed, so its pending receive callback
                                // does nothing. Clearing incompleteList keeps old partial frames
                                // from being joined to the next connection's bytes.
                                Close();
                                incompleteList.Clear();
                                CommonData.connectInfo.isConnected = false;
                                CommonData.loginStatus = false;
                                // Resetting reconnectCount gives the reconnect thread its full
                                // budget. Zeroing the counter lets the next session's heartbeat
                                // start fresh.
                                CommonData.reconnectCount = 0;
                                CommonData.CurHbInterval = 0;

                                // Dispatcher.Invoke waits for the UI thread, so the status icons
                                // are red before the labels below are set.
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    BitmapImage bi = new BitmapImage(new Uri("Resources/images/reddot.png", UriKind.Relative));
                                    CommonData.BGStatusWinWinObj.sgn1.Source = bi;
                                    CommonData.BGStatusWinWinObj.sgn2.Source = bi;
                                    CommonData.BGStatusWinWinObj.sgn3.Source = bi;
                                });

                                // isConnected was just set false above, so this branch is the one
                                // taken.
                                if (!CommonData.connectInfo.isConnected)
                                {
                                    Application.Current.Dispatcher.Invoke(() =>
                                    {
                                        CommonData.BGStatusWinWinObj.sysmod_usr_lgnstalbl.Text = "连接断开";
                                        CommonData.C002WinObj.loginstatus.Content = "当前登录状态：断开连接，失去登录";
                                    });
                                }
                                else if (!CommonData.loginStatus)
                                {
                                    Application.Current.Dispatcher.Invoke(() =>
                                    {
                                        CommonData.BGStatusWinWinObj.sysmod_usr_lgnstalbl.Text = "未登录";
                                        CommonData.C002WinObj.loginstatus.Content = "当前登录状态：未登录";

                                    });
                                }
                                // The heartbeat thread ends here; ConnectCallback starts a new one
                                // after the next successful connect.
                                break;
                            }
                            else
                            {
                                // Logs the counter before it grows. With HeartbeatInterval 30, a
                                // logged 30 means this tick ends at 40 and the next tick
                                // reconnects.
                                CommonData.logInstance.Debug("心跳正常，CommonData.CurHbInterval :" + CommonData.CurHbInterval);
                                // Each tick adds hbInterval in seconds, here 10, so the counter
                                // holds roughly the seconds since the last C000 reply.
                                CommonData.CurHbInterval = CommonData.CurHbInterval + (hbInterval/1000);
                            }
                        }

                        // Send lets C000 through even when loginStatus is false, but heartbeats
                        // only reach this line while logged in.
                        Send(msg);
                    }
                }
            }
            catch (Exception ex)
            { }
        }

        //发送客户端的内容
        public void Send(string msg)
        {
            //单点登录，未登录不允许做其它操作
            var x03 = DataParse.getField("X03", msg).Substring(0, 4);
            // X03 must hold at least four characters. Substring throws otherwise, and because this
            // runs before the try, the exception reaches the caller.
            CommonData.logInstance.Debug(msg);
            // C001 and C000 are the only types allowed before login. While loginStatus is false,
            // any other type shows a message and is not sent.
            if (x03 != "C001" && x03 != "C000")
            {
                if (!CommonData.loginStatus)
                {
                    // MessageBox.Show blocks the calling thread until the user closes it,
                    // whichever thread called Send.
                    MessageBox.Show("用户已掉线，系统正在自动重登！", "提示");
                    return;
                }
            }
            // Outgoing text is GBK, the same encoding used to decode incoming frames.
            byte[] data = Encoding.GetEncoding("GBK").GetBytes(msg);
            try
            {
                // Before any Connect, clientSocket is null and the NullReferenceException is
                // caught by the general handler and logged. The socket is passed as state so that
                // SendCallback ends the send on the socket that began it.
                clientSocket.BeginSend(data, 0, data.Length, SocketFlags.None, new AsyncCallback(SendCallback), clientSocket);
            }
            catch (SocketException ex)
            {
                CommonData.logInstance.Debug("Send:" + ex.Message);
            }
            catch (Exception ex)
            {
                CommonData.logInstance.Debug("SendA:" + ex.Message);
            }
        }

        //发送回调函数
        private void SendCallback(IAsyncResult ar)
        {
            try
            {
                Socket client = (Socket)ar.AsyncState;
                // EndSend raises any send error. The byte count is not used further.
                int bytesSent = client.EndSend(ar);
            }
            catch (SocketException ex)
            {
                CommonData.logInstance.Debug("SendCallback" + ex.Message);
            }
            catch (Exception ex)
            {
                CommonData.logInstance.Debug("SendCallbackA" + ex.Message);
            }
        }

        #region 数据接收方法
        //开启接收数据线程
        public void ReceiveData()
        {
            // Arms the first receive after a connect. Later receives are armed from
            // ReceiveCallback, and the general-error path there calls this method again.
            try{
                // The state argument is null. ReceiveCallback works on whatever socket the
                // clientSocket field holds and checks the dispose flag first.
                clientSocket.BeginReceive(recBytes, 0, recBytes.Length, SocketFlags.None, new AsyncCallback(ReceiveCallback), null);
            }
            catch (SocketException ex)
            {
                CommonData.logInstance.Debug("ReceiveData" + ex.Message);
            }
            catch (Exception ex)
            {
                CommonData.logInstance.Debug("ReceiveDataA" + ex.Message);
            }
            
        }

        //接收回调函数
        private void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                // Guards against a call with no async result; nothing is read or rearmed then.
                if (ar == null)
                {
                    return;
                }
                // Close() sets clientSocketDisposeFlg, so a callback that completes after the
                // socket was closed does nothing.
                if (clientSocket != null && clientSocketDisposeFlg == false)
                {
                    
                    SocketError errorCode;

                    // This overload reports socket errors through errorCode instead of throwing.
                    // An error therefore returns 0 and takes the disconnect branch below, as an
                    // orderly close by the server does.
                    int read = clientSocket.EndReceive(ar, out errorCode);

                    // A positive count means the new bytes sit at the start of recBytes.
                    if (read > 0)
                    {

                        //从接收的数据中找出真正的数据（即8为长度后面的数据）
                        Int32 incompleteLength = incompleteList.Count();
                        // Held bytes go first and new bytes after them. For example, 5 held bytes
                        // plus a 20-byte read make a 25-byte totalBytes whose first 5 bytes are
                        // the held ones.
                        byte[] totalBytes = new byte[incompleteLength + read];
                        incompleteList.CopyTo(totalBytes);
                        Array.Copy(recBytes, 0, totalBytes, incompleteLength, read);
                        // The receive buffer is reused for every BeginReceive, so its bytes are
                        // cleared once they have been copied into totalBytes.
                        Array.Clear(recBytes, 0, 100000);
                        //开始，如果totalBytes字节没超过8
                        if (totalBytes.Length <= 8)
                        {
                            // Eight bytes or fewer cannot be split yet, so all of them replace the
                            // held bytes and wait for more data.
                            incompleteList.Clear();
                            // Example: a 6-byte read with nothing held is kept whole, and the next
                            // read is appended after it.
                            incompleteList.AddRange(totalBytes);
                        }
                        else
                        {
                            // Offset of the next unprocessed frame inside totalBytes.
                            Int32 realDataStart = 0;

                            //从totalBytes中获取数据长度
                            string dataLengthStr = Encoding.GetEncoding("GBK").GetString(totalBytes, realDataStart, 8);

                            // A frame is the 8-byte header plus dataLenth body bytes, so a header
                            // of "00000020" means 28 bytes in all. A header that is not digits
                            // makes Convert.ToInt32 throw; the general catch then drops the held
                            // bytes and rearms the receive.
                            Int32 dataLenth = Convert.ToInt32(dataLengthStr);
                            //只要剩余字节中包含完整的报文（8+dataLength）就继续处理
                            while (8 + dataLenth <= (totalBytes.Length - realDataStart))
                            {
                                // Decodes only the body, skipping the header. For example, with 50
                                // bytes and a first length of 20, bytes 8 to 27 form the message,
                                // realDataStart moves to 28 and 22 bytes remain.
                                string singleMsg = Encoding.GetEncoding("GBK").GetString(totalBytes, realDataStart + 8, dataLenth);
                                CommonData.logInstance.Debug(singleMsg);
                                CommonData.CLIENTLOCALORDER++;
                                // A running arrival number is appended to every message.
                                // updateDataTable uses it to keep report tables sorted newest
                                // first, so it must stay an increasing integer.
                                singleMsg = singleMsg + ",CLIENTLOCALORDER" + "=" + CommonData.CLIENTLOCALORDER;

                                //把获得单条的Msg委托到choiseMethod方法处理
                                string X03 = DataParse.getField("X03", singleMsg);
                                // The message type is the first four characters of X03. A shorter
                                // X03 throws, and the general catch drops the whole buffer.
                                X03 = X03.Substring(0, 4);

                                string X39 = DataParse.getField("X39", singleMsg);

                                // Session-control messages (BG90, C002, C000) are handled inline
                                // on the receive path so that state changes take effect before
                                // later frames are read.
                                if (X03 == "BG90")    //单点登录，用户掉线
                                {
                                    // Only the login is lost, not the socket. isConnected stays
                                    // true, so the reconnect thread resends the login instead of
                                    // reconnecting, and it starts with a fresh retry count.
                                    CommonData.logInstance.Debug("--用户掉线！--");
                                    // With loginStatus false, Send refuses every type except C000
                                    // and C001 until a login is accepted again.
                                    CommonData.loginStatus = false;
                                    CommonData.reconnectCount = 0;
                                    Application.Current.Dispatcher.Invoke(() =>
                                    {
                                        BitmapImage reddot = new BitmapImage(new Uri("Resources/images/reddot.png", UriKind.Relative));
                                        CommonData.BGStatusWinWinObj.sgn1.Source = reddot;
                                        CommonData.BGStatusWinWinObj.sgn2.Source = reddot;
                                        CommonData.BGStatusWinWinObj.sgn3.Source = reddot;
                                        CommonData.BGStatusWinWinObj.sysmod_usr_lgnstalbl.Text = "未登录";
                                        CommonData.C002WinObj.loginstatus.Content = "当前登录状态：未登录";
                                    });
                                    
                                }
                                else if (X03 == "C002")    //退出回报做销毁Socket动作
                                {
                                    //判断退出成功标识
                                    X39 = DataParse.getField("X39", singleMsg);
                                    // X39 equal to eight zeros is the success code in every reply
                                    // check of this class. A failed logout reply is ignored.
                                    if (X39 == "00000000")
                                    {
                                        string initiative = DataParse.getField("initiative", singleMsg);

                                        // initiative "false" means the logout was forced because
                                        // the account logged in elsewhere.
                                        if (initiative == "false")
                                        {
                                            // The box is modal and blocks the receive thread until
                                            // it is closed, so no further frames are handled
                                            // meanwhile.
                                            System.Windows.MessageBox.Show("该用户已在其他地方登录，本地登录被迫强制登出", "提示", MessageBoxButton.OK, MessageBoxImage.Question);
                                        }
                                        try
                                        {
                                            // A confirmed logout stops the background threads and
                                            // closes the socket before the application exits.
                                            heartThread.Abort();
                                            // Both aborts share one try. If heartThread is null or
                                            // the first abort throws, the exception is logged and
                                            // shutdown continues with Close.
                                            datetimeThread.Abort();
                                        }
                                        catch (Exception e)
                                        {
                                            string str = "Message:" + e.Message + "\nSource:" + e.Source + "\nStackTrace:" + e.StackTrace;
                                            CommonData.logInstance.Debug(str);
                                        }
                                        // Close runs before MainWindow.mainExit so that the
                                        // disposed flag is set and later callbacks for this socket
                                        // do nothing.
                                        Close();

                                        MainWindow.mainExit();
                                    }
                                }
                                else if (X03 == "C000")
                                {
                                    //判断心跳成功标识
                                    X39 = DataParse.getField("X39", singleMsg);
                                    if (X39 == "00000000")
                                    {
                                        lock (CommonData.HbObj)
                                        {
                                            CommonData.CurHbInterval = 0;
                                            CommonData.logInstance.Debug("收到心跳回报，心跳计时清零！");
                                        }
                                    }
                                }
                                else if (X03 == "BG01")
                                {
                                    CommonData.logInstance.Debug("报文解析-----收到BG01行情推送！");
                                    // BG01 runs off the receive thread because
                                    // PushDate_BG01_Process may sleep until the contract's market
                                    // is known; running it inline would stall all reception.
                                    Task.Run(() =>
                                    {
                                        // singleMsg is declared inside the loop, so each task
                                        // captures its own message and not the last one of the
                                        // buffer.
                                        PushDate_BG01_Process(singleMsg);
                                    });
                                }
                                else if (X03 == "BG04" || X03 == "BG06" || X03 == "BG07")
                                {
                                    // Status pushes are queued to the UI dispatcher in arrival
                                    // order, rather than on pool tasks that could reorder them.
                                    this.PushDate_BG0607_Process(X03, singleMsg);
                                }

                                else if (X03 != "C002")
                                {
                                    // Everything else goes to pool tasks, including C001 login
                                    // replies and BG00, BG02 and BG03 pushes. The order of these
                                    // messages relative to each other is not kept.
                                    CommonData.logInstance.Debug("报文解析-----收到其他报文！");
                                    Task.Run(() =>
                                    {
                                        choiseMethod(singleMsg);
                                    });
                                }


                                //处理完一条单条报文后，起始指针向后偏移
                                realDataStart = realDataStart + dataLenth + 8;

                                //如果剩余长度不够1条报文的最小长度，则跳出循环
                                if (totalBytes.Length - realDataStart <= 8)
                                {
                                    // At most eight bytes are left, too few for a header plus
                                    // body; the code below keeps them. Example: 30 bytes with a
                                    // first length of 20 leave 2 bytes, which wait for the next
                                    // read.
                                    break;
                                }
                                else
                                {
                                    try
                                    {
                                        // Reads the next header in place, so the while test can
                                        // decide whether that whole frame is already present.
                                        dataLengthStr = Encoding.GetEncoding("GBK").GetString(totalBytes, realDataStart, 8);
                                        dataLenth = Convert.ToInt32(dataLengthStr);
                                    }
                                    catch (Exception ex)
                                    { }
                                }

                            }

                            // The held bytes are cleared here and refilled only with the
                            // unprocessed tail.
                            incompleteList.Clear();

                            //结束，如果（totalBytes.Length-realDataStart)起始位置即没超过整个字节数组的长度，
                            // 则说明存在不完整的数据，即没满足报文长度的一块数据，应该把这块数据存储起来，在下次接收这个数据包的剩下部分，以组成完整数据包
                            if (totalBytes.Length > realDataStart)
                            {
                                // Copies the tail from realDataStart to the end. For example, with
                                // 50 bytes, one 20-byte frame and a second header saying 30, the
                                // tail is the 22 bytes from offset 28, since 8 + 30 exceeds 22.
                                for (Int32 i = realDataStart; i < totalBytes.Length; i++)
                                {
                                    incompleteList.Add(totalBytes[i]);
                                
                                }

                            }

                        }
                        //结束
                        clientSocket.BeginReceive(recBytes, 0, recBytes.Length, SocketFlags.None, new AsyncCallback(ReceiveCallback), null);

                         
                    }
                    else
                    {
                        // A zero-byte read means the peer closed the connection or a socket error
                        // was reported through errorCode.
                        CommonData.logInstance.Debug("--SOCKET连接断开！--");

                        // Close sets the dispose flag, and no new receive is armed on this path.
                        Close();

                        // Clearing both flags stops heartbeats and makes the reconnect thread
                        // reopen the socket on its next pass.
                        CommonData.connectInfo.isConnected = false;
                        CommonData.loginStatus = false;
                        // Zeroing reconnectCount gives the reconnect thread its full retry budget
                        // for this outage.
                        CommonData.reconnectCount = 0;

                        try
                        {
                            // The heartbeat and date threads are stopped, but reconnectThread is
                            // left running so that it can reopen the connection.
                            heartThread.Abort();
                            datetimeThread.Abort();
                        }
                        catch (Exception e)
                        {
                            string str = "Message:" + e.Message + "\nSource:" + e.Source + "\nStackTrace:" + e.StackTrace;
                            CommonData.logInstance.Debug(str);
                        }

                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            BitmapImage reddot = new BitmapImage(new Uri("Resources/images/reddot.png", UriKind.Relative));
                            CommonData.BGStatusWinWinObj.sgn1.Source = reddot;
                            CommonData.BGStatusWinWinObj.sgn2.Source = reddot;
                            CommonData.BGStatusWinWinObj.sgn3.Source = reddot;
                            CommonData.BGStatusWinWinObj.sysmod_usr_lgnstalbl.Text = "连接断开";
                            CommonData.C002WinObj.loginstatus.Content = "当前登录状态：断开连接，失去登录";
                        });
                    }
                }

            }
            catch (SocketException ex)
            {
                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                // The same teardown as a zero-byte read, except that reconnectCount keeps its
                // value.
                Close();

                CommonData.connectInfo.isConnected = false;
                CommonData.loginStatus = false;
                try
                {
                    heartThread.Abort();
                    datetimeThread.Abort();
                }
                catch (Exception)
                {
                    CommonData.logInstance.Debug(ex.Message + ex.Source + ex.StackTrace);
                }
                
                Application.Current.Dispatcher.Invoke(() =>
                {
                    BitmapImage reddot = new BitmapImage(new Uri("Resources/images/reddot.png", UriKind.Relative));
                    CommonData.BGStatusWinWinObj.sgn1.Source = reddot;
                    CommonData.BGStatusWinWinObj.sgn2.Source = reddot;
                    CommonData.BGStatusWinWinObj.sgn3.Source = reddot;
                    CommonData.BGStatusWinWinObj.sysmod_usr_lgnstalbl.Text = "连接断开";
                    CommonData.C002WinObj.loginstatus.Content = "当前登录状态：断开连接，失去登录";
                });
            }

            catch (Exception ex)
            {
                CommonData.logInstance.Debug(ex.Message + ex.Source + ex.StackTrace);
                // A frame that cannot be read is dropped with the bytes held for it, and
                // reception goes on.
                incompleteList.Clear();
                ReceiveData();
            }

        }

        //选择函数，选择相应的处理方法
        public void choiseMethod(object message)
        {
            try
            {
                // choiseMethod is started through Task.Run with a string; the parameter is typed
                // object and is cast back.
                string msg = (string)message;
                CommonData.logInstance.Debug("报文解析-----choiseMethod方法开始解析！");
                //返回信息类型
                string type = DataParse.getField("X03", msg);
                // Only the first four characters of X03 choose the handler.
                type = type.Substring(0, 4);

                //判断是否是做市界面
                if (type == "G301" || type == "G303" || type == "G305")
                {
                    // In layout "c", G301/G303/G305 replies are handled as G333.
                    if (CommonData.layout == "c")
                    {
                        type = "G333";
                    }
                }

                // G417 updates the BG01Data rows in place, like a BG01 quote but without waiting
                // for the contract's market.
                if (type == "G417")
                {
                    PushDate_G417_Process(msg);
                }
                else if (type == "BG00")
                {
                    // BG00 adds an entry to that product's list in BG00Data and may redraw the
                    // chart.
                    PushDate_BG00_Process(msg);
                }
                else if (type == "BG03")
                {
                    this.PushDate_BG03_Process(type, msg);
                }
                else if (type == "BG04" || type == "BG06" || type == "BG07")
                {
                    this.PushDate_BG0607_Process(type, msg);
                }
                else if (type == "BG02")
                {
                    // BG02 rows are keyed by instID and ordered by seqNo2 read as a number. A
                    // seqNo2 not greater than the stored one is dropped as stale.
                    this.PushData_Process(type, msg, "instID", "seqNo2", true);
                }
                else if (type == "BG05")
                {
                    // BG05 rows are keyed by instID with no stale check, so each report overwrites
                    // the row.
                    this.PushData_Process(type, msg, "instID", "");
                }
                else if (pushTypes_B.Contains(type))
                {
                    // BG33 and BG37 are keyed by matchNo with no status check. updateDataTable
                    // also splits BG33 by buyOrSell.
                    this.PushData_Process(type, msg, "matchNo", "");
                }
                else if (pushTypes.Contains(type))
                {
                    // Order pushes are keyed by localOrderNo, and their orderStatus is ranked
                    // through statusAry.
                    this.PushData_Process(type, msg, "localOrderNo", "orderStatus");
                }
                else
                {
                    // Every other type is treated as a reply to a request, which may carry a
                    // bracketed list.
                    SplitNestMeg(type, msg);
                }
            }
            catch (Exception ex)
            {
                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }

        //BG00行情推送处理函数
        public void PushDate_BG00_Process(string msg)
        {
            // The lock serializes BG00 handling across the pool tasks started by the receive loop,
            // so list appends and chart updates happen one BG00 at a time.
            lock (CommonData.BG00LockObj)
            {
                try
                {
                    FrameworkElement fe = null;
                    //获取判断条件的值
                    string key = DataParse.getField("PROD_ID", msg);  //符合的key
                    // Only products already present as keys in BG00Data are stored; other products
                    // are dropped without logging.
                    if (CommonData.BG00Data.ContainsKey(key))
                    {
                        //按属性名给BG00对象赋值
                        Type t = typeof(BG00);
                        // A fresh object is made per message, so stored entries are not changed by
                        // later pushes.
                        BG00 bg00 = new BG00();


                        // Splitting on both '=' and ',' gives alternating names and values:
                        // "PROD_ID=A1,HIGH_PRICE=5" gives PROD_ID, A1, HIGH_PRICE, 5. A value
                        // holding '=' or ',' shifts the pairs. An odd count makes msgAry[i + 1]
                        // throw; the catch logs it and the object is not stored.
                        string[] msgAry = msg.Split(new char[] { '=', ',' });
                        Int32 msgAryLen = msgAry.Length;
                        for (Int32 i = 0; i < msgAryLen; i = i + 2)
                        {

                            // GetProperty matches the exact, case-sensitive property name.
                            // SetValue passes a string, so every matched property must be of type
                            // string.
                            PropertyInfo info = t.GetProperty(msgAry[i]);
                            if (!(info == null))
                            {
                                // BG00 fields are set by property name; keys without a matching
                                // property are skipped.
                                info.SetValue(bg00, msgAry[i + 1]);
                            }

                        }

                        // Every BG00 is appended, so a product's list grows with each push.
                        CommonData.BG00Data[key].Add(bg00);

                        // The chart is updated only when every field it plots is present and
                        // non-empty.
                        if (bg00.PROD_ID != "" && bg00.HIGH_PRICE != "" && bg00.OPEN_PRICE != "" && bg00.LOW_PRICE != "" && bg00.MATCH_HAND != "" && bg00.QUOTE_DATE != "" && bg00.QUOTE_TIME != "")
                        {
                            // Invoke blocks while BG00LockObj is held, so the next BG00 waits
                            // until Func has drawn this one.
                            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new DeleFunc(Func), bg00);
                        }

                    }
                }
                catch (Exception ex)
                {
                    string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                    CommonData.logInstance.Debug(str);
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread through the dispatcher. It creates the chart window on first use
        /// and hands it one point, passing empty strings for the two middle arguments.
        /// </summary>
        public void Func(BG00 bg00)
        {
            try
            {
                if (CommonData.kmiWinObj == null)
                {
                    CommonData.kmiWinObj = new kmipsh();
                }
                CommonData.kmiWinObj.fenshitu(bg00.PROD_ID, bg00.HIGH_PRICE, bg00.OPEN_PRICE, "", "", bg00.LOW_PRICE, bg00.MATCH_HAND, bg00.QUOTE_DATE, bg00.QUOTE_TIME);
            }
            catch (Exception ex)
            {
                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }  

        //BG01行情推送处理函数
        public void PushDate_BG01_Process(object msg)
        {
            // Runs on its own pool task for each BG01 message, so several may wait at once. The
            // market wait happens before BG01LockObj is taken, so a waiting contract does not
            // block other contracts.
            try
            {
                string message = (string)msg;
                string pord_id = DataParse.getField("PROD_ID", message);
                // Polls every 2 s until the contract's market is known from the G101 reply, and
                // never gives up.
                while (!CommonData.Contract_Map_Market.ContainsKey(pord_id))
                {
                    // The contract must appear in Contract_Map_Market, which fillListData fills
                    // from G101 replies. A contract that is never listed keeps this task waiting.
                    Thread.Sleep(2000);
                }
                // Price limits are stored from the first BG01 of each contract only.
                if (!CommonData.highDownLimit.ContainsKey(pord_id))
                {
                    // The list holds the lower limit first and the upper limit second.
                    List<string> v = new List<string>();
                    string DOWN_LIMI = DataParse.getField("DOWN_LIMI", message);
                    string UP_LIMIT = DataParse.getField("UP_LIMIT", message);
                    v.Add(DOWN_LIMI);
                    v.Add(UP_LIMIT);
                    try
                    {
                        // Another BG01 task for the same contract can add the key between the
                        // check and this Add. The duplicate-key exception is caught and logged,
                        // and the earlier limits stay.
                        CommonData.highDownLimit.Add(pord_id, v);
                    }
                    catch (Exception ex)
                    {
                        string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                        CommonData.logInstance.Debug(str);
                    }
                }
                // Set before the row update. Timer_TimesUp switches to quote time once
                // BG01Datetime is also filled.
                CommonData.hasBG01 = true;
                lock (CommonData.BG01LockObj)
                {
                    // Contracts with no row index in contractType are ignored here, though their
                    // limits were still stored above.
                    if (CommonData.contractType.ContainsKey(pord_id))
                    {
                        // contractType maps a contract to its fixed row index in BG01Data.
                        int rowNum = CommonData.contractType[pord_id];
                        // The row is read by index, so contractType must map each contract to a
                        // row that exists.
                        DataRow row = CommonData.BG01Data.Rows[rowNum];
                        Type t = row.GetType();

                        // Split the same way as BG00: alternating names and values, one pair per
                        // field.
                        string[] msgAry = message.Split(new char[] { '=', ',' });

                        Int32 msgAryLen = msgAry.Length;

                        for (Int32 i = 0; i < msgAryLen; i = i + 2)
                        {
                            //如果是已有的列
                            if (CommonData.BG01Data.Columns.Contains(msgAry[i]))
                            {
                                // Only names that are already columns of BG01Data are written;
                                // unknown fields are skipped.
                                CommonData.BG01Data.Rows[rowNum][msgAry[i]] = msgAry[i + 1];
                            }

                            // The depth table is updated only for contracts that have one in
                            // contractDealInfo.
                            if (CommonData.contractDealInfo.ContainsKey(pord_id))
                            {
                                try
                                {
                                    // The lot check must come before the ASK/BID check, because
                                    // "ASK_LOT" also contains "ASK".
                                    if (msgAry[i].Contains("ASK_LOT") || msgAry[i].Contains("BID_LOT"))
                                    {
                                        if (CommonData.contractDealInfo.ContainsKey(pord_id))
                                        {
                                            try
                                            {
                                                // contractDealIndex maps a field name to a row in
                                                // the contract's depth table. Lot names write that
                                                // row's lot column, and other ASK or BID names write
                                                // its price column. Names without an entry are
                                                // skipped.
                                                if (CommonData.contractDealIndex.ContainsKey(msgAry[i]))
                                                {
                                                    // The index is stored as an object and converted
                                                    // through its string form.
                                                    int index = Convert.ToInt32(CommonData.contractDealIndex[msgAry[i]].ToString());
                                                    CommonData.contractDealInfo[pord_id].Rows[index]["lot"] = msgAry[i + 1];
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                                                CommonData.logInstance.Debug(str);
                                            }
                                        }
                                    }
                                    else if (msgAry[i].Contains("ASK") || msgAry[i].Contains("BID"))
                                    {
                                        if (CommonData.contractDealInfo.ContainsKey(pord_id))
                                        {
                                            try
                                            {
                                                if (CommonData.contractDealIndex.ContainsKey(msgAry[i]))
                                                {
                                                    int index = Convert.ToInt32(CommonData.contractDealIndex[msgAry[i]].ToString());
                                                    CommonData.contractDealInfo[pord_id].Rows[index]["price"] = msgAry[i + 1];
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                                                CommonData.logInstance.Debug(str);
                                            }
                                        }
                                    }

                                }
                                catch (Exception ex)
                                {
                                    string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                                    CommonData.logInstance.Debug(str + "########");
                                }

                            }
                        }

                        // Timer_TimesUp parses this value with the pattern "yyyyMMdd HH:mm:ss", so
                        // QUOTE_DATE and QUOTE_TIME must match those two halves.
                        CommonData.BG01Datetime = CommonData.BG01Data.Rows[rowNum]["QUOTE_DATE"] + " "
                        + CommonData.BG01Data.Rows[rowNum]["QUOTE_TIME"];

                        if (!CommonData.hasBG01)
                        {
                            CommonData.DT_A = DateTime.Now;
                            CommonData.hasBG01 = true;
                        }

                        // The time of the latest quote lets JusticeDTType tell whether quotes are
                        // still arriving.
                        CommonData.DT_A = DateTime.Now;
                    }

                }
            }
            catch (Exception ex)
            {
                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str + "!!!!!!!!!");
            }
        }  
        //G417行情推送处理函数
        public void PushDate_G417_Process(object msg)
        {
            try
            {
                // Called from choiseMethod on a pool task for G417 replies.
                string message = (string)msg;

                //获取属性名
                string pord_id = DataParse.getField("PROD_ID", message);

                // Uses the same lock as BG01, because both write BG01Data rows and the depth
                // tables.
                lock (CommonData.BG01LockObj)
                {
                    //如果key在字典里
                    if (CommonData.contractType.ContainsKey(pord_id))
                    {
                        int rowNum = CommonData.contractType[pord_id];
                        DataRow row = CommonData.BG01Data.Rows[rowNum];
                        Type t = row.GetType();

                        string[] msgAry = message.Split(new char[] { '=', ',' });
                        Int32 msgAryLen = msgAry.Length;

                        for (Int32 i = 0; i < msgAryLen; i = i + 2)
                        {

                            if (CommonData.BG01Data.Columns.Contains(msgAry[i]))
                            {
                                //更新BG01Data中的值
                                CommonData.BG01Data.Rows[rowNum][msgAry[i]] = msgAry[i + 1];
                            }

                            if (CommonData.contractDealInfo.ContainsKey(pord_id))
                            {
                                try{
                                    if (msgAry[i].Contains("ASK_LOT") || msgAry[i].Contains("BID_LOT"))
                                    {
                                        if (CommonData.contractDealInfo.ContainsKey(pord_id))
                                        {
                                            // Here contractDealIndex is indexed directly. A name
                                            // with no entry throws KeyNotFoundException; the
                                            // per-field catch logs it and the loop moves on.
                                            CommonData.contractDealInfo[pord_id].Rows[CommonData.contractDealIndex[msgAry[i]]]["lot"] = msgAry[i + 1];
                                        }

                                    }
                                    else if (msgAry[i].Contains("ASK") || msgAry[i].Contains("BID"))
                                    {
                                        if (CommonData.contractDealInfo.ContainsKey(pord_id))
                                        {
                                            CommonData.contractDealInfo[pord_id].Rows[CommonData.contractDealIndex[msgAry[i]]]["price"] = msgAry[i + 1];
                                        }
                                    }

                                }
                               catch (Exception ex)
                                {
                                    CommonData.logInstance.Debug(ex.Message);
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        public void PushDate_BG03_Process(string type, string message)
        {
            try
            {
                // A seqNo already present in BG03Data means the push was seen before, and it is
                // ignored.
                string seqNo = DataParse.getField("seqNo", message);
                DataRow[] rows = CommonData.BG03Data.Select("seqNo='" + seqNo + "'");
                if (rows.Length != 0)
                {
                    return;
                }

                Type t = typeof(CommonData);
                // Looks up the static table named type plus "Data" on CommonData. With type "BG03"
                // this is BG03Data, the table checked above.
                FieldInfo fi = t.GetField(type + "Data");
                DataTable datatable = (DataTable)fi.GetValue(null);
                // NewRow only creates a detached row; it joins the table at the Add below.
                DataRow instance = datatable.NewRow();

                string[] msgAry = message.Split(new char[] { '=', ',' });
                Int32 msgAryLen = msgAry.Length;

                for (Int32 i = 0; i < msgAryLen; i = i + 2)
                {
                    if (datatable.Columns.Contains(msgAry[i]))
                    {
                        // Only fields that match a column are copied; the others are skipped.
                        instance[msgAry[i]] = msgAry[i + 1];
                    }
                }

                // With no lock object, the row is built but never added.
                if (CommonData.BG03LockObj != null)
                {
                    lock (CommonData.BG03LockObj)
                    {
                        // Rows are appended in arrival order.
                        datatable.Rows.Add(instance);
                    }
                }


            }
            catch (Exception ex)
            {
                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        /// <summary>
        /// Queues the update on the UI dispatcher at Background priority and returns at once, so
        /// the receive loop is not held up. Queued items run in the order they were queued.
        /// </summary>
        public void PushDate_BG0607_Process(string type, string message)
        {
            List<string> parms = new List<string>();
            // The dispatcher call takes one object, so type and message travel together in a list,
            // which UpdateStatusItem reads back by index.
            parms.Add(type);
            parms.Add(message);
            // ParameterizedThreadStart serves only as a delegate type that takes one object; no
            // thread is created.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new ParameterizedThreadStart(UpdateStatusItem), parms);
        }
        /// <summary>
        /// Runs on the UI thread. It turns the state code into a display text, then updates the row
        /// with the same id or inserts a new row in its section.
        /// </summary>
        private void UpdateStatusItem(object item)
        {
            try
            {
                List<string> pl = (List<string>)item;
                string type = pl[0];
                string message = pl[1];
                // The lock keeps BG0607Data and its section indexes in step with any other code
                // that takes BG0607LockObj.
                lock (CommonData.BG0607LockObj)
                {
                    string id = "";
                    string state = "";
                    if (type == "BG04")
                    {
                        // exchangeState codes 0 to 7 each map to one text; id stays empty for this
                        // type.
                        state = DataParse.getField("exchangeState", message);
                        switch (state)
                        {
                            case "0":
                                state = "交易所状态改变为：初始化";
                                break;
                            case "1":
                                state = "交易所状态改变为：初始化完成";
                                break;
                            case "2":
                                state = "交易所状态改变为：开市";
                                break;
                            case "3":
                                state = "交易所状态改变为：收市";
                                break;
                            case "4":
                                state = "交易所状态改变为：正在结算";
                                break;
                            case "5":
                                state = "交易所状态改变为：结算完成";
                                break;
                            case "6":
                                state = "交易所状态改变为：T+0财务处理完成";
                                break;
                            case "7":
                                state = "交易所状态改变为：日终登帐完成";
                                break;
                            // Unknown state codes are ignored without touching the table.
                            default:
                                return;
                        }

                    }

                    else if (type == "BG06")
                    {
                        // The instrument id becomes the row id and is prefixed to the state text,
                        // giving one row per instrument.
                        id = DataParse.getField("instID", message);
                        state = DataParse.getField("instState", message);
                        switch (state)
                        {
                            case "0":
                                state = id + "合约状态改变为：初始化";
                                break;
                            case "1":
                                state = id + "合约状态改变为：初始化完成";
                                break;
                            case "2":
                                state = id + "合约状态改变为：开盘";
                                break;
                            case "3":
                                state = id + "合约状态改变为：竞价报单";
                                break;
                            case "4":
                                state = id + "合约状态改变为：竞价撮合";
                                break;
                            case "5":
                                state = id + "合约状态改变为：连续交易";
                                break;
                            case "6":
                                state = id + "合约状态改变为：暂停";
                                break;
                            case "7":
                                state = id + "合约状态改变为：交割申报";
                                break;
                            case "8":
                                state = id + "合约状态改变为：交割申报结束";
                                break;
                            case "9":
                                state = id + "合约状态改变为：中立仓申报";
                                break;
                            case "A":
                                state = id + "合约状态改变为：交割申报撮合";
                                break;
                            case "B":
                                state = id + "合约状态改变为：收盘";
                                break;
                            default:
                                return;
                        }
                    }
                    else if (type == "BG07")
                    {
                        // marketID codes 00 to 04 are turned into names before being used as the
                        // row id and text prefix.
                        id = DataParse.getField("marketID", message);
                        // Market codes are shown as names; any other code is shown as it is.
                        if (id == "00") { id = "现货"; }
                        else if (id == "01") { id = "即期"; }
                        else if (id == "02") { id = "递延"; }
                        else if (id == "03") { id = "询价"; }
                        else if (id == "04") { id = "定价"; }
                        state = DataParse.getField("marketState", message);
                        switch (state)
                        {
                            case "0":
                                state = id + "市场状态改变：初始化中";
                                break;
                            case "1":
                                state = id + "市场状态改变：初始化完成";
                                break;
                            case "2":
                                state = id + "市场状态改变：开市";
                                break;
                            case "3":
                                state = id + "市场状态改变：交易";
                                break;
                            case "4":
                                state = id + "市场状态改变：暂停";
                                break;
                            case "5":
                                state = id + "市场状态改变：收市";
                                break;
                            default:
                                return;
                        }
                    }

                    // Rows are updated in place by id. BG04 uses an empty id, so it keeps a single
                    // row.
                    DataRow[] rows = CommonData.BG0607Data.Select("id='" + id + "'");
                    // A match updates the state in place without moving the row. Because BG04 uses
                    // an empty id, every exchange update reuses one row.
                    if (rows.Length != 0)
                    {
                        rows[0]["id"] = id;
                        rows[0]["state"] = state;
                    }
                    else
                    {
                        DataRow instance = CommonData.BG0607Data.NewRow();
                        instance["id"] = id;
                        instance["state"] = state;
                        // BG0607Data is kept in sections: BG04 rows come before X04Index, BG07
                        // rows come before X07Index, and BG06 rows are appended. Inserting a BG04
                        // row shifts both boundaries.
                        if (type == "BG04")
                        {
                            // UpdateStatusItem already runs on the UI thread, and
                            // Dispatcher.Invoke called from its own thread runs the action at
                            // once. The index changes therefore finish before the lock is
                            // released.
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                // Example: with X04Index 1 and X07Index 3, a new BG04 row goes to
                                // index 1 and the indexes become 2 and 4. A new BG07 row then goes
                                // to index 4, and X07Index becomes 5.
                                CommonData.BG0607Data.Rows.InsertAt(instance, CommonData.X04Index);
                                CommonData.X04Index++;
                                CommonData.X07Index++;
                            });
                        }
                        if (type == "BG07")
                        {
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                CommonData.BG0607Data.Rows.InsertAt(instance, CommonData.X07Index);
                                CommonData.X07Index++;
                            });
                        }
                        else if (type == "BG06")
                        {
                            // BG06 rows go to the end, after both sections, so they need no index.
                            CommonData.BG0607Data.Rows.Add(instance);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }

        /// <summary>
        /// Takes a list of row, id and state and writes the two columns of that row.
        /// </summary>
        private void UpdateItem(object item)
        {
            try
            {
                List<object> itemA = (List<object>)item;
                DataRow row = (DataRow)itemA[0];
                string id = (string)itemA[1];
                string state = (string)itemA[2];
                row["id"] = id;
                row["state"] = state;
            }
            catch (Exception ex)
            {
                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }

        /// <summary>
        /// Takes a list of type and row and places the row in its section of BG0607Data, moving the
        /// section indexes the same way UpdateStatusItem does.
        /// </summary>
        private void AddItem(object item)
        {
            try
            {
                List<object> itemA = (List<object>)item;
                string type = (string)itemA[0];
                DataRow row = (DataRow)itemA[1];
                if (type == "BG04")
                {
                    CommonData.BG0607Data.Rows.InsertAt(row, CommonData.X04Index);
                    CommonData.X04Index++;
                    CommonData.X07Index++;

                }
                if (type == "BG07")
                {
                    CommonData.BG0607Data.Rows.InsertAt(row, CommonData.X07Index);
                    CommonData.X07Index++;

                }
                else if (type == "BG06")
                {
                    CommonData.BG0607Data.Rows.Add(row);
                }
            }
            catch (Exception ex)
            {
                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        //解析推送
        public void PushData_Process(string type, string message, string keyA, string keyB, bool trans2Num = false)
        {
            try
            {
                // middleFlag is read from every push but changes routing only for BG37.
                string middleFlag = DataParse.getField("middleFlag", message);

                // A BG37 with middleFlag "1" is routed to its own BGmd table and statistics
                // bucket.
                if (type == "BG37" && middleFlag == "1")
                {
                    // Example: a BG37 with middleFlag 1 uses BGmdData and BGmdLockObj, and its
                    // statistics are counted under BGmd.
                    type = "BGmd";
                }

                if (type == "BG32" || type == "BG36" || type == "BG40")
                {
                    // The G402 window receives the raw push on this thread, before the type is
                    // folded below.
                    CommonData.G402WinObj.UpdateData(message);
                }

                // Related order pushes share one table: BG30/31/32 go to BG30, BG34/35/36 to BG36
                // and BG38/39/40 to BG40. BG32, BG36 and BG40 are also forwarded to the G402
                // window before being folded.
                if (type == "BG31" || type == "BG32" || type == "BG30")
                {
                    type = "BG30";
                }
                else if (type == "BG34" || type == "BG35" || type == "BG36")
                {
                    type = "BG36";
                }
                else if(type == "BG38" || type == "BG39" || type == "BG40")
                {
                    type = "BG40";
                }
                // valueA comes from the message, using the key the caller chose, such as
                // localOrderNo for order pushes.
                string valueA = DataParse.getField(keyA, message);

                //判断message的类型，处理到相应的CommonData.BGxxx数据中
                Type t = typeof(CommonData);
                // CommonData must expose static fields named type+"Data" and type+"LockObj" for
                // every routed type. If the lock object is null, the table update is skipped.
                FieldInfo fi = t.GetField(type + "Data");
                // A missing field gives null, and the call then throws into the catch below, which
                // logs the type and the message.
                DataTable datatable = (DataTable)fi.GetValue(null);

                FieldInfo fiObj = t.GetField(type + "LockObj");
                // A null lock object means the table update is skipped, but the statistics task
                // and the window refresh still run.
                object lockObj = fiObj.GetValue(null);

                //成交推送给统计界面使用
                if (type == "BG33" || type == "BG37" || type == "BGmd")
                {
                    // The task captures the variable type. Only BG30, BG36 and BG40 are renamed
                    // later in this method, so type still holds BG33, BG37 or BGmd when the task
                    // runs.
                    Task.Run(() =>
                    {
                        lock (CommonData.BGtjLockObj)
                        {
                            // Statistics are computed on a separate task, so the table lock below
                            // is not held while they run.
                            this.ProcessTJ(type, message);
                        }
                    });
                }
                if (lockObj != null)
                {
                    lock (lockObj)
                    {
                        //判断推送的状态是否是倒退的
                        if (type == "BG30")
                        {
                            // These pushes are keyed by localOrderNo, so valueA below holds the
                            // same order number.
                            string localOrderNo = DataParse.getField("localOrderNo", message);
                            string orderStatus = DataParse.getField("orderStatus", message);
                            if (CommonData.OrderStatusDic.ContainsKey(localOrderNo))
                            {
                                string oldSatus = CommonData.OrderStatusDic[localOrderNo];

                                // Position in statusAry ranks order statuses. A report whose
                                // status ranks lower than the stored one is out of date: it only
                                // refreshes "source" and does not overwrite the row.
                                if (Array.IndexOf(statusAry, orderStatus) < Array.IndexOf(statusAry, oldSatus))
                                {
                                    DataRow[] rows = datatable.Select("localOrderNo='" + valueA + "'");
                                    if (rows.Length != 0)
                                    {
                                        //更新source字段
                                        rows[0]["source"] = DataParse.getField("source", message);
                                    }

                                    return;
                                }
                                else
                                {
                                    // A status that ranks equal or higher is recorded as the
                                    // latest one for the order.
                                    CommonData.OrderStatusDic[localOrderNo] = orderStatus;
                                }
                            }
                            else
                            {
                                // The first status seen for an order is stored as it is.
                                CommonData.OrderStatusDic.Add(localOrderNo, orderStatus);
                            }
                        }
                        // Called inside the table's lock, so row lookups and inserts for this type
                        // do not interleave.
                        updateDataTable(datatable, keyA, valueA, keyB, message, type, trans2Num);
                    }
                }


                // This refresh runs for every order push that was not returned as stale above,
                // including when no lock object exists.
                if (type == "BG30" || type == "BG36" || type == "BG40")
                {
                    string strX40 = DataParse.getField("X40", message);
                    string strX39 = DataParse.getField("X39", message);
                    
                    // The order window that refreshes depends on layout: "c" uses G333, "s" uses
                    // G301/G303/G305, and any other layout refreshes none.
                    if (type == "BG30")
                    {
                        // Example: in layout s a folded BG36 refreshes G303WinObj; in layout c it
                        // refreshes G333WinObj.
                        if (CommonData.layout == "c")
                        {
                            type = "G333";
                        }
                        else if (CommonData.layout == "s")
                        {
                            type = "G301";
                        }
                        else
                        {
                            return;
                        }
                    }
                    else if (type == "BG36")
                    {
                        if (CommonData.layout == "c")
                        {
                            type = "G333";
                        }
                        else if (CommonData.layout == "s")
                        {
                            type = "G303";
                        }
                        else
                        {
                            return;
                        }
                    }
                    else if (type == "BG40")
                    {
                        if (CommonData.layout == "c")
                        {
                            type = "G333";
                        }
                        else if (CommonData.layout == "s")
                        {
                            type = "G305";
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

                    Type t2 = typeof(CommonData);
                    // The order window is found by field name, such as G333WinObj. A missing field
                    // or a null window skips the refresh.
                    FieldInfo fi2 = t2.GetField(type + "WinObj");
                    if (fi2 != null)
                    {
                        object objA = fi2.GetValue(null);
                        if (objA != null)
                        {
                            Type t3 = objA.GetType();
                            // RefreshBG receives X39 and then X40, and is called on the UI thread.
                            MethodInfo mi3 = t3.GetMethod("RefreshBG");
                            object[] p3 = { strX39, strX40 };
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                mi3.Invoke(objA, p3);
                            });
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                CommonData.logInstance.Debug(ex.Source + "-----" + message);
                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        //成交回报的统计处理
        public void ProcessTJ(string type, string message)
        {
            // Runs inside BGtjLockObj from the task in PushData_Process, so the cache and flags
            // below are touched one report at a time.
            string buyOrSell = DataParse.getField("buyOrSell", message);
            string matchNo = DataParse.getField("matchNo", message);
            // Until the trade feed is online, trade reports are only cached, keyed by
            // type_matchNo_side. The first report after going online replays the cache and then
            // clears it. TJMsgFlag keeps each key from being counted twice.
            if (!CommonData.CjOnlineFlg)//成交未上线成功
            {
                //没收到过这条回报记录，先缓存
                if (!CommonData.TJMsgFlag.Contains(type + "_" + matchNo + "_" + buyOrSell))
                {
                    // Example key: BG33 with matchNo 12 and side b gives "BG33_12_b". A second
                    // report with the same key is dropped.
                    CommonData.TJMsgFlag.Add(type + "_" + matchNo + "_" + buyOrSell);
                    CommonData.TJMsgDic.Add(type + "_" + matchNo + "_" + buyOrSell, message);
                }
            }
            else
            {
                //处理上线前缓存的回报
                foreach (string str in CommonData.TJMsgDic.Keys)
                {
                    // The type is recovered as the text before the first '_', so a matchNo that
                    // holds '_' still yields the right type.
                    this.UpdateTjDatatable(str.Split('_')[0], CommonData.TJMsgDic[str]);
                }

                //清理掉联机前的缓存数据
                CommonData.TJMsgDic.Clear();
                //将这条回报记录捞起来计算统计
                if (!CommonData.TJMsgFlag.Contains(type + "_" + matchNo + "_" + buyOrSell))
                {
                    // Reports cached while offline were flagged when cached, so a repeat of one
                    // after going online is not counted again.
                    this.UpdateTjDatatable(type, message);
                    CommonData.TJMsgFlag.Add(type + "_" + matchNo + "_" + buyOrSell);
                }
            }
        }
        //统计模块更新处理
        public void UpdateTjDatatable(string type, string message)
        {
            try
            {
                DataRow instance = null;
                //判断客户没有这个合约的记录
                DataRow[] rows = CommonData.BGtjData.Select("clientID='" + DataParse.getField("clientID", message) + "' and instID='" + DataParse.getField("instID", message) + "'");
                // There is one statistics row per client and contract. Zero matches means a new
                // row is made and later added at the end.
                int rownum = rows.Length;
                Boolean rowNewFlg = false;
                //如果没有客户这个合约的记录则为NewRow
                if (rownum == 0)
                {
                    instance = CommonData.BGtjData.NewRow();
                    rowNewFlg = true;
                }
                else
                {
                    instance = rows[0];
                }
                // The same client_contract pair keys the running sums in TJDataDic. They are kept
                // as numbers, so averages are not rebuilt from display text.
                string key = DataParse.getField("clientID", message) + "_" + DataParse.getField("instID", message);
                if (!CommonData.TJDataDic.ContainsKey(key))
                {
                    List<double> avglst = new List<double>();
                    // Sixteen slots per client and contract: pairs of average price and volume at
                    // 0/1 buy, 2/3 sell, 4/5 open buy, 6/7 open sell, 8/9 close buy and 10/11
                    // close sell; plain volumes at 12–15.
                    for (Int32 i = 0; i < 16; i++)
                    {
                        avglst.Add(0);
                    }
                    CommonData.TJDataDic.Add(key, avglst);
                }

                if (type == "BG33")
                {
                    string marketId = DataParse.getField("marketID", message);
                    string buyOrSell = DataParse.getField("buyOrSell", message);
                    string offsetFlag = DataParse.getField("offsetFlag", message);
                    Int32 listIndex = 0;
                    // Combinations not matched below leave listIndex 0, so they are counted into
                    // the spot buy slots.
                    if (marketId == "00")
                    {
                        if (buyOrSell == "b") { listIndex = 0; }
                        else if (buyOrSell == "s") { listIndex = 2; }

                    }
                    else if (marketId == "01")
                    {
                        if (offsetFlag == "0" && buyOrSell == "b") { listIndex = 4; }
                        else if (offsetFlag == "0" && buyOrSell == "s") { listIndex = 6; }

                    }
                    else if (marketId == "02")
                    {
                        if (offsetFlag == "0" && buyOrSell == "b") { listIndex = 4; }
                        else if (offsetFlag == "0" && buyOrSell == "s") { listIndex = 6; }
                        else
                        {
                            if (offsetFlag == "1" && buyOrSell == "b")
                            { listIndex = 8; }
                            else if (offsetFlag == "1" && buyOrSell == "s") { listIndex = 10; }
                        }


                    }
                    // Both numbers are parsed before any slot is written. A missing or bad value
                    // throws into the catch and leaves the sums unchanged.
                    double matchPrice = double.Parse(DataParse.getField("matchPrice", message));
                    double tradeVolume = double.Parse(DataParse.getField("tradeVolume", message)); ;
                    double avg = CommonData.TJDataDic[key][listIndex];
                    double num = CommonData.TJDataDic[key][listIndex + 1];
                    // This is a volume-weighted running average. For example, avg 400 over 2, plus
                    // 3 at 410, gives (1230 + 800) / 5 = 406, with a count of 5.
                    CommonData.TJDataDic[key][listIndex] = ((matchPrice * tradeVolume) + (avg * num)) / (tradeVolume + num);
                    CommonData.TJDataDic[key][listIndex + 1] = num + tradeVolume;
                }
                else if (type == "BG37" || type == "BGmd")
                {
                    string buyOrSell = DataParse.getField("buyOrSell", message);
                    string middleFlag = DataParse.getField("middleFlag", message);
                    double tradeVolume = double.Parse(DataParse.getField("tradeVolume", message));
                    // BG37 and BGmd only add volume. middleFlag 0 feeds slots 12 and 13,
                    // middleFlag 1 feeds 14 and 15, split by side; any other flag adds nothing.
                    if (middleFlag == "0" && buyOrSell == "s")
                    {
                        CommonData.TJDataDic[key][12] += tradeVolume;
                    }
                    else if (middleFlag == "0" && buyOrSell == "b")
                    {
                        CommonData.TJDataDic[key][13] += tradeVolume;
                    }

                    if (middleFlag == "1" && buyOrSell == "s")
                    {
                        CommonData.TJDataDic[key][14] += tradeVolume;
                    }
                    else if (middleFlag == "1" && buyOrSell == "b")
                    {
                        CommonData.TJDataDic[key][15] += tradeVolume;
                    }

                }

                // The whole row is rewritten from the sixteen slots on every report, with each
                // double formatted as text.
                instance["clientID"] = DataParse.getField("clientID", message);
                instance["instID"] = DataParse.getField("instID", message);
                instance["buyavg"] = CommonData.TJDataDic[key][0].ToString();
                instance["buynum"] = CommonData.TJDataDic[key][1].ToString();
                instance["selavg"] = CommonData.TJDataDic[key][2].ToString();
                instance["selnum"] = CommonData.TJDataDic[key][3].ToString();

                instance["openBuyPrice"] = CommonData.TJDataDic[key][4].ToString();
                instance["openBuyAmount"] = CommonData.TJDataDic[key][5].ToString();
                instance["openSelPrice"] = CommonData.TJDataDic[key][6].ToString();
                instance["openSelAmount"] = CommonData.TJDataDic[key][7].ToString();
                instance["pingBuyPrice"] = CommonData.TJDataDic[key][8].ToString();
                instance["pingBuyAmount"] = CommonData.TJDataDic[key][9].ToString();
                instance["pingSelPrice"] = CommonData.TJDataDic[key][10].ToString();
                instance["pingSelAmount"] = CommonData.TJDataDic[key][11].ToString();

                instance["outAmount"] = CommonData.TJDataDic[key][12].ToString();
                instance["inAmount"] = CommonData.TJDataDic[key][13].ToString();
                instance["outAmountMid"] = CommonData.TJDataDic[key][14].ToString();
                instance["inAmountMid"] = CommonData.TJDataDic[key][15].ToString();
                if (rownum == 0)
                {
                    // A new row joins the table on the UI thread; an existing row was already
                    // updated in place.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        CommonData.BGtjData.Rows.Add(instance);

                    });
                }

                Application.Current.Dispatcher.Invoke(() =>
                {
                    // The statistics window is refreshed after every report.
                    CommonData.BGtjWinObj.Refresh("00000000", "BGtj");
                });

            }
            catch (Exception ex)
            {
                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
            }
            
        }

        /// <summary>
        /// Takes a trade report and, if the given table has no row with its matchNo and side, adds
        /// it to BGtjData through updateBGtjDataTable. Before the trade feed is online, messages
        /// pile up in BGtjList; the first one after that replays the list and clears it. Any
        /// exception is caught without logging.
        /// </summary>
        public void tongJiUpdate(string type, string message, DataTable datatable)
        {
            try
            {
                if (type == "BG33" || type == "BG37" || type == "BGmd")
                {
                    string buyOrSell = DataParse.getField("buyOrSell", message);
                    string matchNo = DataParse.getField("matchNo", message);
                    DataRow[] rows = datatable.Select("matchNo='" + matchNo + "' and buyOrSell='" + buyOrSell + "'");
                    int rownum = rows.Length;
                    if (rownum == 0)
                    {
                        Type t = typeof(CommonData);
                        // The table and its lock are looked up by name. With no lock object,
                        // nothing is recorded.
                        FieldInfo fi = t.GetField("BGtjData");
                        DataTable datatableA = (DataTable)fi.GetValue(null);

                        FieldInfo fiObj = t.GetField("BGtjLockObj");
                        object lockObj = fiObj.GetValue(null);
                        if (lockObj != null)
                        {
                            lock (lockObj)
                            {
                                if (!CommonData.CjOnlineFlg)
                                {
                                    CommonData.BGtjList.Add(message);
                                }
                                else
                                {
                                    foreach (string str in CommonData.BGtjList)
                                    {
                                        updateBGtjDataTable(datatableA, str, "BGtj");
                                    }
                                    CommonData.BGtjList.Clear();
                                    updateBGtjDataTable(datatableA, message, "BGtj");
                                }

                            }
                        }

                    }
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Finds the client-and-contract row or makes a new one, and fills it through
        /// updateDataRowBGtj. Only after that is a new row added to the table, on the UI thread.
        /// </summary>
        public static void updateBGtjDataTable(DataTable datatable, string message, string type)
        {
            try
            {
                DataRow instance = null;
                DataRow[] rows = datatable.Select("clientID='" + DataParse.getField("clientID", message) + "' and instID='" + DataParse.getField("instID", message) + "'");
                int rownum = rows.Length;
                Boolean rowNewFlg = false;
                if (rownum == 0)
                {
                    instance = datatable.NewRow();
                    rowNewFlg = true;
                }
                else
                {
                    instance = rows[0];
                }
                updateDataRowBGtj(type, instance, message, rowNewFlg);
                if (rownum == 0)
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        datatable.Rows.Add(instance);
                    });
                }

            }
            catch (Exception ex)
            {
                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }

        /// <summary>
        /// With middleFlag present, only the four volume columns change. Without it, the price and
        /// volume columns change according to offsetFlag, buyOrSell and marketID. When newflg is
        /// true every column is set from this one report; otherwise the report is folded into the
        /// stored text values.
        /// </summary>
        private static void updateDataRowBGtj(string type, DataRow instance, string message, Boolean newflg)
        {
            try
            {

                string middleFlag = "";
                string clientID = "";
                string instID = "";
                string buyOrSell = "";
                string offsetFlag = "";
                string matchPrice = "";
                string tradeVolume = "";
                string marketId = "";
                Dictionary<string, string> dicMsg = new Dictionary<string, string>();
                // Messages are flat key=value pairs split on '=' and ','. Values must not contain
                // either character. A repeated key makes Add throw, and the whole row update is
                // abandoned.
                string[] msgAry = message.Split(new char[] { '=', ',' });
                Int32 msgAryLen = msgAry.Length;
                for (Int32 i = 0; i < msgAryLen; i = i + 2)
                {
                    dicMsg.Add(msgAry[i], msgAry[i + 1]);
                }

                // Absent fields come out as null. In the running-total branches, a null price or
                // volume makes double.Parse throw into the catch.
                dicMsg.TryGetValue("clientID", out clientID);
                dicMsg.TryGetValue("instID", out instID);
                dicMsg.TryGetValue("buyOrSell", out buyOrSell);
                dicMsg.TryGetValue("offsetFlag", out offsetFlag);
                dicMsg.TryGetValue("matchPrice", out matchPrice);
                dicMsg.TryGetValue("tradeVolume", out tradeVolume);
                dicMsg.TryGetValue("marketID", out marketId);


                if (dicMsg.TryGetValue("middleFlag", out middleFlag))
                {
                    if (newflg)
                    {
                        instance["clientID"] = clientID;
                        instance["instID"] = instID;

                        instance["buyavg"] = "0";
                        instance["buynum"] = "0";
                        instance["selavg"] = "0";
                        instance["selnum"] = "0";

                        instance["openBuyPrice"] = "0";
                        instance["openBuyAmount"] = "0";
                        instance["openSelPrice"] = 0;
                        instance["openSelAmount"] = 0;
                        instance["pingBuyPrice"] = "0";
                        instance["pingBuyAmount"] = "0";
                        instance["pingSelPrice"] = "0";
                        instance["pingSelAmount"] = "0";

                        // middleFlag "0" fills the plain in and out columns, and any other value
                        // fills the Mid columns. buyOrSell "b" counts as in, and anything else as
                        // out.
                        if (middleFlag == "0")
                        {
                            if (buyOrSell == "b")
                            {
                                instance["outAmount"] = "0";
                                instance["inAmount"] = tradeVolume;
                            }
                            else
                            {
                                instance["outAmount"] = tradeVolume;
                                instance["inAmount"] = "0";
                            }
                            instance["outAmountMid"] = "0";
                            instance["inAmountMid"] = "0";
                        }
                        else
                        {
                            if (buyOrSell == "b")
                            {
                                instance["outAmountMid"] = "0";
                                instance["inAmountMid"] = tradeVolume;
                            }
                            else
                            {
                                instance["outAmountMid"] = tradeVolume;
                                instance["inAmountMid"] = "0";
                            }
                            instance["outAmount"] = "0";
                            instance["inAmount"] = "0";
                        }
                    }
                    else
                    {
                        // Stored values are text and are parsed back each time. They must hold
                        // numbers, which new rows give them by setting "0" or a volume.
                        string outAmount = instance["outAmount"].ToString();
                        string inAmount = instance["inAmount"].ToString();
                        string outAmountMid = instance["outAmountMid"].ToString();
                        string inAmountMid = instance["inAmountMid"].ToString();
                        if (middleFlag == "0")
                        {
                            if (buyOrSell == "b")
                            {
                                // Example: inAmount "5" and tradeVolume "3" give "8".
                                instance["inAmount"] = (double.Parse(inAmount) + double.Parse(tradeVolume)).ToString();
                            }
                            else
                            {
                                instance["outAmount"] = (double.Parse(outAmount) + double.Parse(tradeVolume)).ToString();

                            }
                        }
                        else
                        {
                            if (buyOrSell == "b")
                            {
                                instance["inAmountMid"] = (double.Parse(inAmountMid) + double.Parse(tradeVolume)).ToString();
                            }
                            else
                            {
                                instance["outAmountMid"] = (double.Parse(outAmountMid) + double.Parse(tradeVolume)).ToString();

                            }
                        }
                    }
                }
                else
                {
                    if (newflg)
                    {
                        instance["clientID"] = clientID;
                        instance["instID"] = instID;
                        instance["outAmount"] = "0";
                        instance["inAmount"] = "0";
                        instance["outAmountMid"] = "0";
                        instance["inAmountMid"] = "0";

                        // offsetFlag 0 fills the open columns, 1 fills the close columns, and any
                        // other value fills only the overall buy or sell columns.
                        if (offsetFlag == "0")
                        {
                            if (buyOrSell == "b")
                            {
                                // In market 02 a new row keeps the overall buy and sell columns at
                                // 0, matching the running updates below.
                                if (marketId == "02")
                                {
                                    instance["buyavg"] = "0";
                                    instance["buynum"] = "0";
                                    instance["selavg"] = "0";
                                    instance["selnum"] = "0";
                                }
                                else
                                {
                                    instance["buyavg"] = matchPrice;
                                    instance["buynum"] = tradeVolume;
                                    instance["selavg"] = "0";
                                    instance["selnum"] = "0";
                                }

                                instance["openBuyPrice"] = matchPrice;
                                instance["openBuyAmount"] = tradeVolume;
                                instance["openSelPrice"] = "0";
                                instance["openSelAmount"] = "0";

                                instance["pingBuyPrice"] = "0";
                                instance["pingBuyAmount"] = "0";
                                instance["pingSelPrice"] = "0";
                                instance["pingSelAmount"] = "0";

                            }
                            else
                            {
                                if (marketId == "02")
                                {
                                    instance["buyavg"] = "0";
                                    instance["buynum"] = "0";
                                    instance["selavg"] = "0";
                                    instance["selnum"] = "0";
                                }
                                else
                                {
                                    instance["buyavg"] = "0";
                                    instance["buynum"] = "0";
                                    instance["selavg"] = matchPrice;
                                    instance["selnum"] = tradeVolume;
                                }

                                instance["openBuyPrice"] = "0";
                                instance["openBuyAmount"] = "0";
                                instance["openSelPrice"] = matchPrice;
                                instance["openSelAmount"] = tradeVolume;

                                instance["pingBuyPrice"] = "0";
                                instance["pingBuyAmount"] = "0";
                                instance["pingSelPrice"] = "0";
                                instance["pingSelAmount"] = "0";
                            }
                        }
                        else if (offsetFlag == "1")
                        {
                            if (buyOrSell == "b")
                            {
                                if (marketId == "02")
                                {
                                    instance["buyavg"] = "0";
                                    instance["buynum"] = "0";
                                    instance["selavg"] = "0";
                                    instance["selnum"] = "0";
                                }
                                else
                                {
                                    instance["buyavg"] = matchPrice;
                                    instance["buynum"] = tradeVolume;
                                    instance["selavg"] = "0";
                                    instance["selnum"] = "0";
                                }
                                instance["openBuyPrice"] = "0";
                                instance["openBuyAmount"] = "0";
                                instance["openSelPrice"] = "0";
                                instance["openSelAmount"] = "0";

                                instance["pingBuyPrice"] = matchPrice;
                                instance["pingBuyAmount"] = tradeVolume;
                                instance["pingSelPrice"] = "0";
                                instance["pingSelAmount"] = "0";

                            }
                            else
                            {
                                if (marketId == "02")
                                {
                                    instance["buyavg"] = "0";
                                    instance["buynum"] = "0";
                                    instance["selavg"] = "0";
                                    instance["selnum"] = "0";
                                }
                                else
                                {
                                    instance["buyavg"] = "0";
                                    instance["buynum"] = "0";
                                    instance["selavg"] = matchPrice;
                                    instance["selnum"] = tradeVolume;
                                }

                                instance["openBuyPrice"] = "0";
                                instance["openBuyAmount"] = "0";
                                instance["openSelPrice"] = "0";
                                instance["openSelAmount"] = "0";

                                instance["pingBuyPrice"] = "0";
                                instance["pingBuyAmount"] = "0";
                                instance["pingSelPrice"] = matchPrice;
                                instance["pingSelAmount"] = tradeVolume;
                            }
                        }
                        else
                        {
                            if (buyOrSell == "b")
                            {
                                instance["buyavg"] = matchPrice;
                                instance["buynum"] = tradeVolume;
                                instance["selavg"] = "0";
                                instance["selnum"] = "0";

                                instance["openBuyPrice"] = "0";
                                instance["openBuyAmount"] = "0";
                                instance["openSelPrice"] = "0";
                                instance["openSelAmount"] = "0";

                                instance["pingBuyPrice"] = "0";
                                instance["pingBuyAmount"] = "0";
                                instance["pingSelPrice"] = "0";
                                instance["pingSelAmount"] = "0";

                            }
                            else
                            {
                                instance["buyavg"] = "0";
                                instance["buynum"] = "0";
                                instance["selavg"] = matchPrice;
                                instance["selnum"] = tradeVolume;

                                instance["openBuyPrice"] = "0";
                                instance["openBuyAmount"] = "0";
                                instance["openSelPrice"] = "0";
                                instance["openSelAmount"] = "0";

                                instance["pingBuyPrice"] = "0";
                                instance["pingBuyAmount"] = "0";
                                instance["pingSelPrice"] = "0";
                                instance["pingSelAmount"] = "0";

                            }
                        }

                    }
                    else
                    {

                        if (offsetFlag == "0")
                        {
                            if (buyOrSell == "b")
                            {
                                if (marketId != "02")
                                {
                                    // In market "02", open and close trades update only the
                                    // open/close columns, not the overall buy/sell averages.
                                    instance["buyavg"] = getAvgPrice(instance["buyavg"].ToString(), instance["buynum"].ToString(), matchPrice, tradeVolume);
                                    instance["buynum"] = (double.Parse(instance["buynum"].ToString()) + double.Parse(tradeVolume)).ToString();
                                }

                                // Example: openBuyPrice 100 over 1 plus a trade of 1 at 110 gives
                                // 105, and openBuyAmount becomes 2.
                                instance["openBuyPrice"] = getAvgPrice(instance["openBuyPrice"].ToString(), instance["openBuyAmount"].ToString(), matchPrice, tradeVolume);
                                instance["openBuyAmount"] = (double.Parse(instance["openBuyAmount"].ToString()) + double.Parse(tradeVolume)).ToString();

                            }
                            else
                            {
                                if (marketId != "02")
                                {
                                    instance["selavg"] = getAvgPrice(instance["selavg"].ToString(), instance["selnum"].ToString(), matchPrice, tradeVolume);
                                    instance["selnum"] = (double.Parse(instance["selnum"].ToString()) + double.Parse(tradeVolume)).ToString();
                                }

                                instance["openSelPrice"] = getAvgPrice(instance["openSelPrice"].ToString(), instance["openSelAmount"].ToString(), matchPrice, tradeVolume);
                                instance["openSelAmount"] = (double.Parse(instance["openSelAmount"].ToString()) + double.Parse(tradeVolume)).ToString();

                            }
                        }
                        else if (offsetFlag == "1")
                        {
                            if (buyOrSell == "b")
                            {
                                if (marketId != "02")
                                {
                                    instance["buyavg"] = getAvgPrice(instance["buyavg"].ToString(), instance["buynum"].ToString(), matchPrice, tradeVolume);
                                    instance["buynum"] = (double.Parse(instance["buynum"].ToString()) + double.Parse(tradeVolume)).ToString();
                                }

                                instance["pingBuyPrice"] = getAvgPrice(instance["pingBuyPrice"].ToString(), instance["pingBuyAmount"].ToString(), matchPrice, tradeVolume);
                                instance["pingBuyAmount"] = (double.Parse(instance["pingBuyAmount"].ToString()) + double.Parse(tradeVolume)).ToString();

                            }
                            else
                            {
                                if (marketId != "02")
                                {
                                    instance["selavg"] = getAvgPrice(instance["selavg"].ToString(), instance["selnum"].ToString(), matchPrice, tradeVolume);
                                    instance["selnum"] = (double.Parse(instance["selnum"].ToString()) + double.Parse(tradeVolume)).ToString();
                                }

                                instance["pingSelPrice"] = getAvgPrice(instance["pingSelPrice"].ToString(), instance["pingSelAmount"].ToString(), matchPrice, tradeVolume);
                                instance["pingSelAmount"] = (double.Parse(instance["pingSelAmount"].ToString()) + double.Parse(tradeVolume)).ToString();

                            }
                        }
                        else
                        {
                            if (buyOrSell == "b")
                            {
                                instance["buyavg"] = getAvgPrice(instance["buyavg"].ToString(), instance["buynum"].ToString(), matchPrice, tradeVolume);
                                instance["buynum"] = (double.Parse(instance["buynum"].ToString()) + double.Parse(tradeVolume)).ToString();
                            }
                            else
                            {
                                instance["selavg"] = getAvgPrice(instance["selavg"].ToString(), instance["selnum"].ToString(), matchPrice, tradeVolume);
                                instance["selnum"] = (double.Parse(instance["selnum"].ToString()) + double.Parse(tradeVolume)).ToString();
                            }
                        }

                    }


                }

                // The window is found by reflection and refreshed on the UI thread after the row
                // has changed.
                Type t2 = typeof(CommonData);
                FieldInfo fi2 = t2.GetField("BGtjWinObj");
                if (fi2 != null)
                {
                    object objA = fi2.GetValue(null);
                    if (objA != null)
                    {
                        Type t3 = objA.GetType();
                        MethodInfo mi3 = t3.GetMethod("Refresh");
                        object[] p3 = { "00000000", "BGtj" };
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            mi3.Invoke(objA, p3);
                        });
                    }
                }

            }
            catch (Exception ex)
            {
                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }


        //计算价格
        public static string getAvgPrice(string oldPrice, string oldNum, string newPrice, string newNum)
        {
            // Starts empty, so any parse failure returns an empty string instead of a number.
            string price = "";
            try
            {
                // This is a weighted average of old and new. If both quantities are 0 the result
                // is NaN; a parse failure returns "".
                double one = double.Parse(oldPrice) * double.Parse(oldNum) + double.Parse(newPrice) * double.Parse(newNum);
                // Example: old 10 over 1 and new 20 over 3 give (10 + 60) / 4 = 17.5.
                one = one / (double.Parse(oldNum) + double.Parse(newNum));
                // Formatted with the current culture, the same culture double.Parse uses when the
                // text is read back.
                price = one.ToString();
                return price;
            }
            catch (Exception ex)
            {
                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
                return price;
            }

        }

        /// <summary>
        /// Finds the row for valueA, drops repeats and stale reports, fills the row through
        /// updateDataRow, and adds new rows at an ordered position on the UI thread. Every caller
        /// in this class passes a non-empty keyA.
        /// </summary>
        public static void updateDataTable(DataTable datatable, string keyA, string valueA, string keyB, string message, string type, Boolean trans2Num)
        {
            try
            {
                DataRow instance = null;
                DataRow[] rows;
                // rownum stays 0 for a new row. The insert step at the end uses it to tell new
                // rows from updated ones.
                int rownum=0;

                // Trade reports are unique per matchNo and buyOrSell. A repeat of an existing pair
                // is ignored entirely.
                if (type == "BG33")
                {
                    string buyOrSell = DataParse.getField("buyOrSell", message);
                    // Example: matchNo M with side s and matchNo M with side b give two rows; a
                    // second M with side s returns here.
                    rows = datatable.Select(keyA + "='" + valueA +
                        "' and buyOrSell='"+ buyOrSell +"'");
                    rownum = rows.Length;
                    if(rownum == 0) {
                        instance = datatable.NewRow();
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    if(keyA != "")
                    {
                        rows = datatable.Select(keyA + "='" + valueA + "'");
                        rownum = rows.Length;

                        if (rownum == 0)
                        {
                            // An order first seen with nothing remaining is not added to the
                            // table.
                            if(type == "BG30")
                            {
                                //判断remainQuantity是否已经为0了，如果为0了不做插入动作
                                string remainQuantity = DataParse.getField("remainQuantity", message);
                                if (remainQuantity == "0")
                                {
                                    return;
                                }
                            }
                            instance = datatable.NewRow();
                        }
                        if (rownum > 0)
                        {
                            instance = rows[0];
                            // An empty keyB, as for BG05, BG33 and BG37, turns off the stale
                            // check, so every report rewrites the row.
                            if (keyB != "")
                            {
                                // With trans2Num, keyB is numeric and must be strictly greater
                                // than the stored value. An equal or lower number is treated as a
                                // stale report and dropped.
                                if (trans2Num==true)
                                {
                                    // Example: with stored seqNo2 "7", a new "7" or "6" returns
                                    // and an "8" is applied. A non-numeric value throws into the
                                    // catch.
                                    int newstatu = Convert.ToInt32(DataParse.getField(keyB, message));
                                    string old = instance[keyB].ToString();
                                    if (old != "")
                                    {
                                        int oldstatu = Convert.ToInt32((string)instance[keyB]);
                                        if (newstatu <= oldstatu)//被倒推的回报
                                        {
                                            return;
                                        }
                                    }
                                }
                                else
                                {

                                    string newstatu = DataParse.getField(keyB, message);
                                    string old = (string)instance[keyB];
                                    // Statuses "z" and "r" are applied regardless of rank; every
                                    // other status must not rank below the stored one.
                                    if (newstatu == "z" || newstatu == "r")
                                    {//不用判断
                                    }
                                    else
                                    {
                                        // Example: with stored "s" at index 7, a new "p" at index
                                        // 3 is dropped, while a new "s" or a later-listed status
                                        // passes.
                                        if (Array.IndexOf(statusAry, newstatu) < Array.IndexOf(statusAry, old))//被倒推的回报
                                        {
                                            return;
                                        }
                                    }

                                }

                            }
                        }
                    }
                }
                
                //有变化，更新
                //调用处理函数
                updateDataRow(type, instance, message);
                // X39 and X40 are read after the row is filled, so a failure text overwrites
                // whatever updateDataRow wrote to operationInfo.
                string X39 = DataParse.getField("X39", message);
                string X40 = DataParse.getField("X40", message);

                if (X39 != "00000000")
                {
                    // Tables without an operationInfo column do not show the failure text.
                    if (datatable.Columns.Contains("operationInfo"))
                    {
                        instance["operationInfo"] = X40;
                    }

                }


                // Only new rows are inserted; a found row was changed in place and stays where it
                // is.
                if (rownum == 0)
                {
                    // These report and order tables are kept newest first by CLIENTLOCALORDER.
                    if (type == "BG33" || type == "BG37" || type == "BGmd" ||
                        type == "BG30" || type == "BG36" ||type == "BG40")
                    {
                        int rowIndex = datatable.Rows.Count;
                        // An empty table simply takes the row at index 0.
                        if (rowIndex == 0)
                        {
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                datatable.Rows.InsertAt(instance, 0);
                            });
                        }
                        else
                        {
                            // Rows are kept in descending CLIENTLOCALORDER, and the new row goes
                            // before the first row with a smaller number. For example, rows 9,7,3
                            // and new 5 give insert index 2. If no row is smaller, it is appended
                            // at the end.
                            int i = 0;
                            // The new row's CLIENTLOCALORDER comes from updateDataRow, which
                            // copies it only when tradeFields lists it for this type. An empty
                            // value makes Convert.ToInt32 throw into the catch.
                            string cLocalOrder = instance["CLIENTLOCALORDER"].ToString();
                            for (i = 0; i < rowIndex; i = i + 1)
                            {
                                string cLocalOrderB = datatable.Rows[i]["CLIENTLOCALORDER"].ToString();
                                if (Convert.ToInt32(cLocalOrder) > Convert.ToInt32(cLocalOrderB))
                                {
                                    Application.Current.Dispatcher.Invoke(() =>
                                    {
                                        // The lambda captures i, but Invoke runs it before the
                                        // break, so it sees the index where the loop stopped.
                                        datatable.Rows.InsertAt(instance, i);
                                    });
                                    break;
                                }
                            }
                            // Example: with rows 9, 7, 3 and a new 1, no smaller value is found,
                            // so i reaches 3 and the row goes last.
                            if (i == rowIndex)
                            {
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    datatable.Rows.InsertAt(instance, rowIndex);
                                });
                            }
                        }
                    }
                    else
                    {
                        // Other types, such as BG02 and BG05, are appended in arrival order.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            datatable.Rows.Add(instance);
                        });
                    }
                }

            }
            catch (Exception ex)
            {
                CommonData.logInstance.Debug(ex.Source + ex.Message + "-----" + message);
                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
            }

        }

        //从报文中解析

        private static void updateDataRow(string type, DataRow instance, string message)
        {
            try
            {
                // Only types listed in tradeFields are written; for any other type the row is left
                // unchanged.
                if (CommonData.tradeFields.ContainsKey(type))
                {
                    List<string> fs = CommonData.tradeFields[type];
                    Dictionary<string, string> dicMsg = new Dictionary<string, string>();
                    string[] msgAry = message.Split(new char[] { '=', ',' });
                    Int32 msgAryLen = msgAry.Length;
                    for (Int32 i = 0; i < msgAryLen; i = i + 2)
                    {
                        // A repeated field name makes Add throw, and the whole update is dropped
                        // in the catch. A value that contains '=' or ',' shifts the pairs.
                        dicMsg.Add(msgAry[i], msgAry[i + 1]);
                    }

                    int fsL = fs.Count;
                    // Walks the configured field list, not the message, so the set and order of
                    // written columns come from tradeFields.
                    for (int i = 0; i < fsL; i++)
                    {
                        string f = fs[i];
                        if (dicMsg.ContainsKey(f))
                        {
                            // orderStatus is not moved back to an earlier-ranked status even when
                            // the message carries one, except to "z" or "r" as the caller lets
                            // through; an empty stored status always accepts the new one.
                            if (f == "orderStatus")
                            {
                                string statuA = instance[f].ToString();

                                // Example: a stored "s" at index 7 and an incoming "p" at index 3
                                // keep "s". An incoming "z" or "r" always replaces the stored
                                // status.
                                if (instance[f].ToString() != "" && dicMsg[f] != "z" && dicMsg[f] != "r"
                                    && Array.IndexOf(statusAry, instance[f].ToString()) > Array.IndexOf(statusAry, dicMsg[f].ToString()))
                                {
                                    continue;
                                }
                                else
                                {
                                    instance[f] = dicMsg[f];
                                }
                            }
                            else
                            {
                                instance[f] = dicMsg[f]; 
                            }
                        }
                        else
                        {

                            // For the order tables, fields absent from a report keep their
                            // previous values. For other types they are cleared to "".
                            if (type == "BG30" || type == "BG36" ||type == "BG40")
                            {
                                continue;
                            }
                            // For other types the row mirrors the latest report exactly, with
                            // missing fields blanked.
                            instance[f] = "";
                        }

                    }

                    // After a BG30 row changes, its window is refreshed on the UI thread with a
                    // success code.
                    if (type == "BG30")
                    {
                        Type t = typeof(CommonData);
                        FieldInfo fi = t.GetField(type + "WinObj");
                        if (fi != null)
                        {
                            object objA = fi.GetValue(null);
                            if (objA != null)
                            {
                                Type t2 = objA.GetType();
                                MethodInfo mi2 = t2.GetMethod("Refresh");
                                object[] p2 = { "00000000", type };
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    mi2.Invoke(objA, p2);
                                });
                            }
                        }
                    }

                    if (type == "BG36")
                    {
                        Type t = typeof(CommonData);
                        FieldInfo fi = t.GetField(type + "WinObj");
                        if (fi != null)
                        {
                            object objA = fi.GetValue(null);
                            Type t2 = objA.GetType();
                            MethodInfo mi2 = t2.GetMethod("Refresh");
                            object[] p2 = { "00000000", type };
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                mi2.Invoke(objA, p2);
                            });

                        }
                    }
                    if (type == "BG40")
                    {
                        Type t = typeof(CommonData);
                        FieldInfo fi = t.GetField(type + "WinObj");
                        if (fi != null)
                        {
                            object objA = fi.GetValue(null);
                            Type t2 = objA.GetType();
                            MethodInfo mi2 = t2.GetMethod("Refresh");
                            object[] p2 = { "00000000", type };
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                mi2.Invoke(objA, p2);
                            });

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CommonData.logInstance.Debug(ex.Source + ex.Message + "-----" + message);
                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
            }

        }

        //处理嵌套返回信息

        public void SplitNestMeg(string type, string message)
        {
            try
            {
                //获取报文中的X39、X40
                string X39 = DataParse.getField("X39", message);
                string X40 = DataParse.getField("X40", message);

                //判断如果type为C001
                if (type.CompareTo("C001") == 0)
                {
                    // The login reply fills the session fields before loginCallback runs, so the
                    // queries sent there use the new user code and branch type.
                    CommonData.UserCode = DataParse.getField("X18", message);
                    CommonData.branchType = DataParse.getField("branchType", message);
                    CommonData.version = DataParse.getField("version", message);
                    CommonData.SHGtradeDate = DataParse.getField("SHGtradeDate", message);
                    CommonData.entrUserCode = CommonData.UserCode;

                    // Only branch type 02 sets tradeUserCode; other branches keep whatever value
                    // it had before.
                    if (CommonData.branchType == "02")
                    {
                        if (CommonData.UserCode == "")
                        {
                            // With no user code in the reply, the trader code is the login name
                            // padded on the left with zeros to ten characters, so "abc" becomes
                            // "0000000abc".
                            CommonData.tradeUserCode = CommonData.userName.PadLeft(10, '0');

                        }
                        else
                        {
                            CommonData.tradeUserCode = CommonData.UserCode;

                        }

                    }
                    //判断登录是否成功
                    loginCallback(X39);
                    return;
                }

                if (type.CompareTo("C002") == 0)
                {
                    // A successful logout reply aborts both threads and exits; other results are
                    // ignored.
                    if (X39 == "00000000")
                    {
                        try
                        {
                            heartThread.Abort();
                            datetimeThread.Abort();
                        }
                        catch (Exception e)
                        {
                            string str = "Message:" + e.Message + "\nSource:" + e.Source + "\nStackTrace:" + e.StackTrace;
                            CommonData.logInstance.Debug(str);
                        }

                        MainWindow.mainExit();
                    }
                    return;
                }

                //获取版本
                if (type == "G103")
                {
                    // G103 replies are ignored.
                    return;
                }

                //如果消息类型在ansListTypes里面
                if (ansListTypes.Contains(type))
                {
                    
                    // A failed list reply does not touch any table. Instead, the window named type
                    // plus "WinObj" is told of the error.
                    if(X39 != "00000000")
                    {
                        if (type != "G101" && type != "G102" && type != "G416" && type != "G404" && type != "G405" && type != "G406" && type != "G420")
                        {
                            Type t = typeof(CommonData);
                            FieldInfo fi = t.GetField(type + "WinObj");
                            if (fi != null)
                            {
                                object objA = fi.GetValue(null);
                                Type t2 = objA.GetType();
                                // G507 gets Refresh1 with X39, X40 and type; the others get
                                // Refresh with X39 and type.
                                if (type == "G507")
                                {
                                    MethodInfo mi2 = t2.GetMethod("Refresh1");
                                    object[] p2 = { X39, X40, type };
                                    Application.Current.Dispatcher.Invoke(() =>
                                    {
                                        mi2.Invoke(objA, p2);
                                    });
                                }
                                else
                                {
                                    MethodInfo mi2 = t2.GetMethod("Refresh");
                                    object[] p2 = { X39, type };
                                    Application.Current.Dispatcher.Invoke(() =>
                                    {
                                        mi2.Invoke(objA, p2);
                                    });
                                }
                            }
                        }
                    }
                    else
                    {
                        // Stays true unless the reply had brackets, which lets fillListData tell a
                        // plain reply from a list.
                        Boolean emptyflg = true;

                        List<String> msgItemList = new List<string>();

                        // A list reply has the form head,key=[{a=1,b=2},{a=3,b=4}],tail. Each item
                        // is rebuilt as head minus the bracketed part, then "," plus the item's
                        // pairs. For example, "X03=G401,list=[{a=1},{a=2}],X39=0" gives
                        // "X03=G401,X39=0,a=1" and "X03=G401,X39=0,a=2".
                        int vs = message.IndexOf('[');
                        int ve = message.IndexOf(']');

                        // Without brackets the whole message is a single item, and emptyflg stays
                        // true.
                        if (vs == -1)
                        {
                            // A G418 reply without a list shows a warning and stops before any
                            // table is touched.
                            if (type == "G418")
                            {
                                System.Windows.MessageBox.Show("操作员所在组未配置会员客户！", "提示", MessageBoxButton.OK);
                                return;
                            }
                            msgItemList.Add(message);
                        }
                        else
                        {
                            //如果用字符串截取不为空
                            if (ve - vs != 1)
                            {
                                // Finds the comma before the list field, so the field name and its
                                // brackets are removed together.
                                int hs = message.LastIndexOf(',', vs);
                                if (hs == -1)
                                {
                                    hs = 0;
                                }
                                // vs+2 skips the "[{" and the length ve-vs-3 drops the closing
                                // "}]". Only the first '[' and first ']' are used, so nested
                                // brackets are not supported.
                                string p2 = message.Substring(vs + 2, ve - vs - 3);
                                // Removes from the comma before the list up to the closing
                                // bracket. What is left is the shared head that every item
                                // receives.
                                string head = message.Remove(hs, ve - hs + 1);
                                // Regex.Split on "},{" separates the items; IgnoreCase has no
                                // effect on this pattern.
                                string[] p = System.Text.RegularExpressions.Regex.Split(p2, "},{", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                                foreach (string s in p)
                                {
                                    // Each item is the head plus its own pairs, so every item
                                    // carries the shared fields, such as X39.
                                    msgItemList.Add(head + "," + s);
                                }
                            }
                            // Set even for an empty "[]", which adds no items, so fillListData
                            // receives an empty list marked as a real list and clears the table.
                            emptyflg = false;

                        }

                        fillListData(type, msgItemList, emptyflg);
                    }
                }
                else
                {
                    // Single-record replies use the same bracket splitting, but with no empty
                    // flag.
                    List<string> msgItemList = new List<string>();
                    int vs = message.IndexOf('[');
                    int ve = message.IndexOf(']');
                    if (vs == -1)
                    {
                        msgItemList.Add(message);
                    }	
                    else
                    {
                        //如果用字符串截取不为空
                        if (ve - vs != 1)
                        {
                            int hs = message.LastIndexOf(',', vs);
                            if (hs == -1)
                            {
                                hs = 0;
                            }
                            string p2 = message.Substring(vs + 2, ve - vs - 3);
                            string head = message.Remove(hs, ve - hs + 1);
                            string[] p = System.Text.RegularExpressions.Regex.Split(p2, "},{", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                            foreach (string s in p)
                            {
                                msgItemList.Add(head + "," + s);
                            }
                        }
                    }

                    

                    fillBindingData(type, msgItemList);
                }


            }
            catch (Exception ex)
            {
                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        //空返回回报往对应界面绑定
        public void fillBindingData(string type, List<string> msgItemList)
        {
            try
            {
                // Only the first item is bound. Its X17 is the request id used to find the waiting
                // window.
                string message = msgItemList[0];
                string X39 = DataParse.getField("X39", message);
                string X40 = DataParse.getField("X40", message);
                string X17 = DataParse.getField("X17", message);
                // G404 fund replies fill the G404Data object of the requesting window and call its
                // UpdateFunInfo directly on this thread.
                if (type == "G404")
                {
                    if (CommonData.layout == "c")
                    {
                        // MsgUniqueMap links a request id (X17) to the name of the CommonData
                        // field holding the window that sent it. The entry is removed once the
                        // reply is bound.
                        if (CommonData.MsgUniqueMap.ContainsKey(X17))
                        {
                            Type t = typeof(CommonData);
                            // In layout c the reply always goes to G333WinObj, whatever name the
                            // map holds.
                            FieldInfo fi = t.GetField("G333WinObj");
                            if (fi != null)
                            {
                                // The window is cast to UserControl, and its public G404Data field
                                // is filled through reflection.
                                UserControl obj = (UserControl)fi.GetValue(null);
                                Type t2 = obj.GetType();
                                FieldInfo fi2 = t2.GetField("G404Data");
                                var g404Data = (G404)fi2.GetValue(obj);
                                g404Data.custTradeId = DataParse.getField("custTradeId", message);
                                g404Data.custname = DataParse.getField("custname", message);
                                g404Data.balAval = DataParse.getField("balAval", message);
                                g404Data.balDraw = DataParse.getField("balDraw", message);
                                g404Data.formFroz = DataParse.getField("formFroz", message);
                                CommonData.tradeCusName = g404Data.custname;
                                MethodInfo mi = t2.GetMethod("UpdateFunInfo");
                                object[] p = { };
                                mi.Invoke(obj, p);
                                // The map entry is removed and the method returns, so the later
                                // G404 and generic bindings are skipped for this request.
                                CommonData.MsgUniqueMap.Remove(X17);
                                return;
                            }
                        }
                    }
                    else if (CommonData.layout == "s")
                    {
                        if (CommonData.MsgUniqueMap.ContainsKey(X17))
                        {
                            Type t = typeof(CommonData);
                            // In layout s the field name comes from the map, so each of the three
                            // G404 requests reaches its own window.
                            FieldInfo fi = t.GetField(CommonData.MsgUniqueMap[X17]);
                            if (fi != null)
                            {
                                UserControl obj = (UserControl)fi.GetValue(null);
                                Type t2 = obj.GetType();
                                FieldInfo fi2 = t2.GetField("G404Data");
                                var g404Data = (G404)fi2.GetValue(obj);
                                g404Data.custname = DataParse.getField("custname", message);
                                g404Data.balAval = DataParse.getField("balAval", message);
                                g404Data.balDraw = DataParse.getField("balDraw", message);
                                g404Data.formFroz = DataParse.getField("formFroz", message);
                                CommonData.tradeCusName = g404Data.custname;
                                MethodInfo mi = t2.GetMethod("UpdateFunInfo");
                                object[] p = { };
                                mi.Invoke(obj, p);
                                CommonData.MsgUniqueMap.Remove(X17);
                                return;
                            }
                        }
                    }
                    else
                    {
                        // An unknown layout shows a configuration warning, and the method goes on
                        // with the bindings below.
                        System.Windows.MessageBox.Show("系统界面配置出错,请检查tradeinfo.ini文件！", "提示");
                    }
                    
                }

                // G420 replies fill G420Data of the requesting window and call UpdateEntrNum.
                if (type == "G420")
                {
                    if (CommonData.MsgUniqueMap.ContainsKey(X17))
                    {
                        Type t = typeof(CommonData);
                        FieldInfo fi = t.GetField(CommonData.MsgUniqueMap[X17]);
                        if (fi != null)
                        {
                            UserControl obj = (UserControl)fi.GetValue(null);
                            Type t2 = obj.GetType();
                            FieldInfo fi2 = t2.GetField("G420Data");
                            var g420Data = (G420)fi2.GetValue(obj);
                            g420Data.innerClientId = DataParse.getField("innerClientId", message);
                            g420Data.entrNum = DataParse.getField("entrNum", message);
                            MethodInfo mi = t2.GetMethod("UpdateEntrNum");
                            object[] p = { };
                            mi.Invoke(obj, p);
                            CommonData.MsgUniqueMap.Remove(X17);
                            return;
                        }
                    }
                }


                //交易员交易界面，有卡号字段
                if (type == "G413" || type == "G404")
                {
                    // A G404 only gets here when the layout branch above did not bind it; a G413
                    // always does.
                    if (CommonData.MsgUniqueMap.ContainsKey(X17))
                    {
                        Type t = typeof(CommonData);
                        FieldInfo fi = t.GetField(CommonData.MsgUniqueMap[X17]);
                        if (fi != null)
                        {
                            UserControl obj = (UserControl)fi.GetValue(null);
                            Type t2 = obj.GetType();
                            var parentName = t2.FullName;
                            // Only windows whose type name contains G333 are updated here, all on
                            // the UI thread.
                            if (parentName.Contains("G333"))
                            {
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    if (type == "G413")
                                    {
                                        // For G413 the card number, the seat plus trader id and
                                        // the client short name are shown; for G404 the balances
                                        // are shown.
                                        CommonData.G333WinObj.tradeCardNum.Content = DataParse.getField("X10", message);
                                        CommonData.G333WinObj.custTradeId_.Content = DataParse.getField("seatID", message) + DataParse.getField("traderID", message);
                                        CommonData.G333WinObj.custname_.Content = DataParse.getField("clientAbbr", message);
                                    }

                                    if (type == "G404")
                                    {
                                        CommonData.G333WinObj.balAval_.Content = DataParse.getField("balAval", message);
                                        CommonData.G333WinObj.balDraw_.Content = DataParse.getField("balDraw", message);
                                        CommonData.G333WinObj.formFroz_.Content = DataParse.getField("formFroz", message);
                                    }
                                });
                                

                            }
                        }
                    }
                }

                //特殊绑定
                if (CommonData.MsgUniqueMap.ContainsKey(X17))
                {
                    // A G413 bound above keeps its map entry, so it reaches here too. UpdateData
                    // is called if the window has one, the entry is removed and the method
                    // returns.
                    Type t = typeof(CommonData);
                    FieldInfo fi = t.GetField(CommonData.MsgUniqueMap[X17]);
                    if (fi != null)
                    {
                        UserControl obj = (UserControl)fi.GetValue(null);
                        if (obj != null)
                        {
                            Type t2 = obj.GetType();
                            MethodInfo mi = t2.GetMethod("UpdateData");
                            if (mi != null)
                            {
                                object[] p = { message };
                                mi.Invoke(obj, p);
                            }
                            CommonData.MsgUniqueMap.Remove(X17);
                        }
                        // Returning here means a mapped reply never touches the type's table
                        // below.
                        return;
                    }
                }

                //根据类型获取CommonData中相应的DataTable
                Type t1 = typeof(CommonData);
                // Unmapped replies go to the table named type plus "Data", if CommonData has one.
                FieldInfo fi1 = t1.GetField(type + "Data");
                if (fi1 != null)
                {
                    DataTable datatable = (DataTable)fi1.GetValue(null);
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        // Single-record replies replace the table contents with one row.
                        datatable.Clear();
                    });
                    // After Clear the table is empty, so a fresh row is added and then filled from
                    // the message.
                    if (datatable.Rows.Count == 0)
                    {
                        DataRow row = datatable.NewRow();
                        datatable.Rows.Add(row);
                    }
                    updateDataRow(type, datatable.Rows[0], message);

                }
                //通知界面刷新数据
                FieldInfo fiWin = t1.GetField(type + "WinObj");
                // These types get Refresh1 with X39, X40 and type; all other types get Refresh
                // with X39 and type.
                if (type == "G106" || type == "G107" || type == "G202" || type == "G203" || type == "G204" || type == "G205"|| type == "G506" || type == "G507")
                {
                    if (fiWin != null)
                    {
                        object objA = fiWin.GetValue(null);
                        Type t3 = objA.GetType();
                        MethodInfo mi3 = t3.GetMethod("Refresh1");
                        object[] p3 = { X39, X40, type };
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            mi3.Invoke(objA, p3);
                        });
                    }
                }
                else
                {
                    if (fiWin != null)
                    {
                        object objA = fiWin.GetValue(null);
                        Type t3 = objA.GetType();
                        MethodInfo mi3 = t3.GetMethod("Refresh");
                        object[] p3 = { X39, type };
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            mi3.Invoke(objA, p3);
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }

        //列表回报往对应界面绑定
        public void fillListData(string type, List<string> msgItemList, bool emptyflg)
        {
            try
            {
                //库存类型

                if (type == "G406" && msgItemList.Count > 0)
                {
                    // Storage replies fill G406Data of the requesting window from the first item
                    // only, then call UpdateStorageInfo.
                    string message = msgItemList[0];
                    if (CommonData.layout == "s")
                    {
                        string X17 = DataParse.getField("X17", message);
                        if (CommonData.MsgUniqueMap.ContainsKey(X17))
                        {
                            Type t = typeof(CommonData);
                            FieldInfo fi = t.GetField(CommonData.MsgUniqueMap[X17]);
                            if (fi != null)
                            {
                                UserControl obj = (UserControl)fi.GetValue(null);
                                Type t2 = obj.GetType();
                                FieldInfo fi2 = t2.GetField("G406Data");
                                var g406Data = (G406)fi2.GetValue(obj);
                                g406Data.PRODID = DataParse.getField("PRODID", message);
                                g406Data.CURRSTOR = DataParse.getField("CURRSTOR", message);
                                g406Data.USESTOR = DataParse.getField("USESTOR", message);
                                MethodInfo mi = t2.GetMethod("UpdateStorageInfo");
                                object[] p = { };
                                mi.Invoke(obj, p);
                                CommonData.MsgUniqueMap.Remove(X17);
                                return;
                            }
                        }
                    }
                    else if (CommonData.layout == "c")
                    {
                        string X17 = DataParse.getField("X17", message);
                        if (CommonData.MsgUniqueMap.ContainsKey(X17))
                        {
                            Type t = typeof(CommonData);
                            FieldInfo fi = t.GetField("G333WinObj");
                            if (fi != null)
                            {
                                UserControl obj = (UserControl)fi.GetValue(null);
                                Type t2 = obj.GetType();
                                FieldInfo fi2 = t2.GetField("G406Data");
                                var g406Data = (G406)fi2.GetValue(obj);
                                g406Data.PRODID = DataParse.getField("PRODID", message);
                                g406Data.CURRSTOR = DataParse.getField("CURRSTOR", message);
                                g406Data.USESTOR = DataParse.getField("USESTOR", message);
                                MethodInfo mi = t2.GetMethod("UpdateStorageInfo");
                                object[] p = { };
                                mi.Invoke(obj, p);
                                CommonData.MsgUniqueMap.Remove(X17);
                                return;
                            }
                        }
                    }
                }

                //持仓类型
                if (type == "G405" && msgItemList.Count > 0)
                {
                    // Position replies read their fields with getFieldNew and then call
                    // UpdatePositionInfo.
                    string message = msgItemList[0];
                    if (CommonData.layout == "s")
                    {
                        string X17 = DataParse.getField("X17", message);
                        if (CommonData.MsgUniqueMap.ContainsKey(X17))
                        {
                            Type t = typeof(CommonData);
                            FieldInfo fi = t.GetField(CommonData.MsgUniqueMap[X17]);
                            if (fi != null)
                            {
                                UserControl obj = (UserControl)fi.GetValue(null);
                                Type t2 = obj.GetType();
                                FieldInfo fi2 = t2.GetField("G405Data");
                                var g405Data = (G405)fi2.GetValue(obj);
                                g405Data.PRODID = DataParse.getFieldNew("PRODID", message);
                                g405Data.LONGAMT = DataParse.getFieldNew("LONGAMT", message);
                                g405Data.SHORTAMT = DataParse.getFieldNew("SHORTAMT", message);
                                MethodInfo mi = t2.GetMethod("UpdatePositionInfo");
                                object[] p = { };
                                mi.Invoke(obj, p);
                                CommonData.MsgUniqueMap.Remove(X17);
                                return;
                            }
                        }
                    }
                    else if (CommonData.layout == "c")
                    {
                        string X17 = DataParse.getField("X17", message);
                        if (CommonData.MsgUniqueMap.ContainsKey(X17))
                        {
                            Type t = typeof(CommonData);
                            FieldInfo fi = t.GetField("G333WinObj");
                            if (fi != null)
                            {
                                UserControl obj = (UserControl)fi.GetValue(null);
                                Type t2 = obj.GetType();
                                FieldInfo fi2 = t2.GetField("G405Data");
                                var g405Data = (G405)fi2.GetValue(obj);
                                g405Data.PRODID = DataParse.getFieldNew("PRODID", message);
                                g405Data.LONGAMT = DataParse.getFieldNew("LONGAMT", message);
                                g405Data.SHORTAMT = DataParse.getFieldNew("SHORTAMT", message);
                                MethodInfo mi = t2.GetMethod("UpdatePositionInfo");
                                object[] p = { };
                                mi.Invoke(obj, p);
                                return;
                            }
                        }
                    }
                }

                //预警信息
                if (type == "G416" && msgItemList.Count > 0)
                {
                    string message = msgItemList[0];
                    // X19 separates the two G416 flows; a "W" reply is always counted as new
                    // warnings.
                    string key = DataParse.getField("X19", message);
                    // && binds tighter than ||. The branch runs for any "W" message, or for a "C"
                    // message only while G416QryCount is 0; that count is set to -1 afterwards so
                    // later "C" results fill the table.
                    if (key == "W" || key == "C" && CommonData.G416QryCount == 0)
                    {
                        if (key == "C" && CommonData.G416QryCount == 0)
                        {
                            CommonData.G416QryCount = -1;
                        }
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            lock (CommonData.G416LockObj)
                            {
                                if (emptyflg)
                                {
                                    CommonData.G416ItemsCount = CommonData.G416ItemsCount + 0;
                                }
                                else
                                {
                                    // Each list item counts as one unread warning; a reply without
                                    // brackets adds none.
                                    CommonData.G416ItemsCount = CommonData.G416ItemsCount + msgItemList.Count;
                                }

                                // Example: a count of 2 and a reply with 3 items show 5 unread
                                // warnings and open a message box.
                                CommonData.BGStatusWinWinObj.G416Info.Text = "您有"+CommonData.G416ItemsCount.ToString()+ "条未读预警信息！";
                                if (int.Parse(CommonData.G416ItemsCount.ToString()) > 0)
                                {
                                    System.Windows.MessageBox.Show("您有" + CommonData.G416ItemsCount.ToString() + "条未读预警信息！");
                                }
                            }
                        });
                        // Counted warnings are not written to the G416 table.
                        return;
                    }
                
                }

                //绑定列表界面
                Type t1 = typeof(CommonData);
                // Every type that reaches here needs a CommonData field named type plus "Data". A
                // missing field throws into the catch and is logged.
                FieldInfo fi1 = t1.GetField(type + "Data");
                DataTable datatable = (DataTable)fi1.GetValue(null);

                Application.Current.Dispatcher.Invoke(() =>
                {
                    // The table is cleared before every list reply, so each reply replaces the
                    // previous page.
                    datatable.Clear();
                });
                
                if (msgItemList.Count == 0)
                {
                    //预警查询结果为空
                    if (type == "G416")
                    {
                        // A count of 0 marks the automatic query sent at login; an empty result
                        // then shows no prompt.
                        if (CommonData.G416QryCount == 0)
                        {

                        }
                        else
                        {
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                System.Windows.MessageBox.Show("查询结果为空", "提示");
                                System.Windows.Application.Current.MainWindow.Activate();
                            });
                        }
                        // The next empty G416 result will show the prompt.
                        CommonData.G416QryCount = -1;
                        return;
                    }

                    if (type == "G507")
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            System.Windows.MessageBox.Show("查询结果为空", "提示");
                            System.Windows.Application.Current.MainWindow.Activate();
                        });
                        return;
                    }
                    // Other empty results reset the page counters with empty strings and show a
                    // prompt.
                    if (type != "G101" && type != "G102" && type != "G416" && type != "G404" && type != "G405" && type != "G406" && type != "G507")
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            FieldInfo fi2 = t1.GetField(type + "WinObj");
                            if (fi2 != null)
                            {
                                object objA = fi2.GetValue(null);
                                Type t2 = objA.GetType();
                                MethodInfo mi2 = t2.GetMethod("RefreshPage");
                                if (mi2 != null)
                                {
                                    object[] p2 = { "", "", "" };
                                    Application.Current.Dispatcher.Invoke(() =>
                                    {
                                        mi2.Invoke(objA, p2);
                                    });
                                }
                            }

                            System.Windows.MessageBox.Show("查询结果为空", "提示");
                            System.Windows.Application.Current.MainWindow.Activate();
                        });
                    }
                    return;
                }
                
                // Paging is updated for every type except G101 and G102, using totVol and totPages
                // from the first item.
                if (type != "G101" && type != "G102")
                {
                    FieldInfo fi2 = t1.GetField(type + "WinObj");
                    if (fi2 != null)
                    {
                        object objA = fi2.GetValue(null);
                        Type t2 = objA.GetType();
                        MethodInfo mi2 = t2.GetMethod("RefreshPage");
                        if (mi2 != null)
                        {
                            string currentRecordsCount = Convert.ToString(msgItemList.Count);
                            string totalRecordsCount = DataParse.getField("totVol", msgItemList[0]);
                            string totalPageNo = DataParse.getField("totPages", msgItemList[0]);
                            // A page header with zero totals stops here, before any rows are
                            // added.
                            if (totalRecordsCount != "0" && totalPageNo != "0")
                            {
                                object[] p2 = { currentRecordsCount, totalRecordsCount, totalPageNo };

                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    mi2.Invoke(objA, p2);
                                });
                            }
                            else
                            {
                                return;
                            }
                            
                        }
                    }
                }

                char[] cs = new char[2] { '=', ',' };
                //往datatable中增加行
                foreach (string msgItem in msgItemList)
                {
                    // Each item becomes one row. Only fields that match a column are copied, and
                    // every row is added through the dispatcher.
                    DataRow instance = datatable.NewRow();
                    string[] msgAry = msgItem.Split(cs);
                    Int32 msgAryLen = msgAry.Length;
                    for (Int32 i = 0; i < msgAryLen; i = i + 2)
                    {

                        if (datatable.Columns.Contains(msgAry[i]))
                        {
                            instance[msgAry[i]] = msgAry[i + 1];
                        }
                    }

                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        datatable.Rows.Add(instance);
                    });
                    
                }

                if (type == "G101" && msgItemList.Count > 0)
                {

                    foreach (var item in msgItemList)
                    {
                        string PRODID = DataParse.getField("PRODID", item);
                        string MARKETID = DataParse.getField("MARKETID", item);
                        // Only the first MARKETID seen for a product is kept.
                        if (!CommonData.Contract_Map_Market.ContainsKey(PRODID))
                        {
                            // The market key is the second character of MARKETID, which needs at
                            // least two characters. BG01 processing waits until its contract
                            // appears here.
                            CommonData.Contract_Map_Market.Add(PRODID, MARKETID.Substring(1, 1));
                        }
                    }

                }

                //G421 Login Status
                if (type == "G421" && datatable.Rows.Count > 0)
                {

                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        for (int i = 0, j = datatable.Rows.Count; i < j; i++)
                        {
                            // SEATID must have more than four characters; the remainder selects
                            // the indicator. LOGIN_STAT "03" shows green and anything else red.
                            string stpcode = datatable.Rows[i]["SEATID"].ToString().Substring(4);
                            string mach_type = datatable.Rows[i]["MACHINE_TYPE"].ToString();
                            string login_stat = datatable.Rows[i]["LOGIN_STAT"].ToString();
                            BitmapImage greendot = new BitmapImage(new Uri("Resources/images/greendot.png", UriKind.Relative));
                            BitmapImage reddot = new BitmapImage(new Uri("Resources/images/reddot.png", UriKind.Relative));
                            // Seat suffix 21 with machine type 02 or 03 drives indicators A and B,
                            // and suffix 11 drives C and D; other rows are ignored. For example, a
                            // six-character SEATID ending in 21 gives stpcode "21".
                            if (stpcode == "21" && mach_type == "02")//中心报盘A
                            {
                                CommonData.BGStatusWinWinObj.tbA.Visibility = System.Windows.Visibility.Visible;
                                CommonData.BGStatusWinWinObj.StatusImgA.Visibility = System.Windows.Visibility.Visible;
                                if (login_stat == "03")
                                {
                                    CommonData.BGStatusWinWinObj.StatusImgA.Source = greendot;
                                }
                                else
                                {
                                    CommonData.BGStatusWinWinObj.StatusImgA.Source = reddot;
                                }
                            }
                            else if (stpcode == "21" && mach_type == "03")
                            { 
                                CommonData.BGStatusWinWinObj.tbB.Visibility = System.Windows.Visibility.Visible;
                                CommonData.BGStatusWinWinObj.StatusImgB.Visibility = System.Windows.Visibility.Visible;
                                if (login_stat == "03")
                                {
                                    CommonData.BGStatusWinWinObj.StatusImgB.Source = greendot;
                                }
                                else
                                {
                                    CommonData.BGStatusWinWinObj.StatusImgB.Source = reddot;
                                }
                            }
                            else if (stpcode == "11" && mach_type == "02")//柜台报盘A
                            {
                                CommonData.BGStatusWinWinObj.tbC.Visibility = System.Windows.Visibility.Visible;
                                CommonData.BGStatusWinWinObj.StatusImgC.Visibility = System.Windows.Visibility.Visible;
                                if (login_stat == "03")
                                {
                                    CommonData.BGStatusWinWinObj.StatusImgC.Source = greendot;
                                }
                                else
                                {
                                    CommonData.BGStatusWinWinObj.StatusImgC.Source = reddot;
                                }

                            }
                            else if (stpcode == "11" && mach_type == "03")
                            {
                                CommonData.BGStatusWinWinObj.tbD.Visibility = System.Windows.Visibility.Visible;
                                CommonData.BGStatusWinWinObj.StatusImgD.Visibility = System.Windows.Visibility.Visible;
                                if (login_stat == "03")
                                {
                                    CommonData.BGStatusWinWinObj.StatusImgD.Source = greendot;
                                }
                                else
                                {
                                    CommonData.BGStatusWinWinObj.StatusImgD.Source = reddot;
                                }

                            }

                        }


                    });


                }

                // G101 and G102 windows are refreshed only after all rows have been added.
                if (type == "G101" || type == "G102")
                {
                    FieldInfo fi2 = t1.GetField(type + "WinObj");
                    if (fi2 != null)
                    {
                        object objA = fi2.GetValue(null);
                        Type t2 = objA.GetType();
                        MethodInfo mi2 = t2.GetMethod("Refresh");
                        object[] p2 = { "", type };
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            mi2.Invoke(objA, p2);
                        });
                    }
                }


            }
            catch (Exception ex)
            {
                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
            }

        }

        //登录回报处理
        public void loginCallback(string X39)
        {
            try
            {
                // On success it hides the login window, records the user, sets loginStatus, starts
                // the background threads and sends the startup queries. On failure it shows the
                // mapped error, with at most one box open at a time.
                if (X39 == "00000000")
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        CommonData.loginWin.Hide();
                    });

                    // The unread warning count restarts at each login, before the G416 query below
                    // adds to it.
                    CommonData.G416ItemsCount = 0;
                    CommonData.loginUserInfo.userCode = CommonData.UserCode;
                    CommonData.loginUserInfo.userName = CommonData.userName;
                    // loginStatus must be true before the Sends below, because Send refuses every
                    // type except C000 and C001 while it is false.
                    CommonData.loginStatus = true;

                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        CommonData.C002WinObj.loginstatus.Content = "当前登录状态：已登录";
                        BitmapImage bi = new BitmapImage(new Uri("Resources/images/greendot.png", UriKind.Relative));
                        CommonData.BGStatusWinWinObj.sgn1.Source = bi;
                        CommonData.BGStatusWinWinObj.sgn2.Source = bi;
                        CommonData.BGStatusWinWinObj.sgn3.Source = bi;
                        CommonData.BGStatusWinWinObj.sysmod_usr_lgnstalbl.Text = "登录成功";
                        CommonData.BGStatusWinWinObj.sysmod_usr_traderid.Text = CommonData.userName;
                    });

                    


                    // A fresh date thread and reconnect thread are started on every successful
                    // login; the previous reconnect thread is aborted first so only one loops.
                    datetimeThread = new Thread(new ThreadStart(JusticeDTType));
                    datetimeThread.Start();

                    if (reconnectThread != null)
                    {
                        try
                        {
                            reconnectThread.Abort();
                        }
                        catch (Exception e)
                        {
                            string str = "Message:" + e.Message + "\nSource:" + e.Source + "\nStackTrace:" + e.StackTrace;
                            CommonData.logInstance.Debug(str);
                        }

                    }
                    // The new thread runs reconnect until the next login aborts it or its retry
                    // budget runs out.
                    reconnectThread = new Thread(new ThreadStart(reconnect));
                    reconnectThread.Start();


                    //发送G416查询
                    string msg = "msgStatus=0";
                    msg = DataParse.getBusinessHead("G416", msg, true, "");
                    // Set to 0 just before sending, so fillListData treats the reply as the login
                    // query: "C" results are counted as warnings and an empty result shows no
                    // prompt.
                    CommonData.G416QryCount = 0;
                    CommonData.asyncs.Send(msg);

                    //发送G421查询
                    string msgqry = "";
                    msgqry = DataParse.getBusinessHead("G421", msgqry, true, "");
                    // G421 asks for the login states that fillListData shows on the indicators.
                    CommonData.asyncs.Send(msgqry);


                    // Reference queries (G101, G102, G417, trader and fund info) are sent only on
                    // the first login, not after an automatic reconnect.
                    if (!CommonData.isReconnect)
                    {
                        //发送G101查询
                        string msgG101 = "";
                        // G101 fills Contract_Map_Market, which pending BG01 tasks wait for.
                        msgG101 = DataParse.getBusinessHead("G101", msgG101, true, "");
                        CommonData.asyncs.Send(msgG101);

                        //发送G102查询
                        string msgG102 = "";
                        msgG102 = DataParse.getBusinessHead("G102", msgG102, true, "");
                        CommonData.asyncs.Send(msgG102);

                        string msgG417 = "";
                        msgG417 = DataParse.getBusinessHead("G417", msgG417, true, "");
                        CommonData.asyncs.Send(msgG417);

                        // Branch type 01 asks for its trader list. Branch type 02 asks for trader
                        // and fund data for its order windows.
                        if (CommonData.branchType == "01")
                        {
                            //会员类型查询交易员数据
                            string msgG418 = "";
                            string uniqueId = DataParse.getBusinessHead("G418", msgG418, true, "");
                            CommonData.asyncs.Send(uniqueId);
                        }
                        else if (CommonData.branchType == "02" && CommonData.layout == "c")
                        {
                            string msgG413 = "tradeUserCode=" + CommonData.tradeUserCode;
                            string uniqueId = DataParse.getUUID();
                            msgG413 = DataParse.getBusinessHead("G413", msgG413, true, uniqueId);
                            // The request id is registered before sending so the reply can find
                            // its window.
                            CommonData.MsgUniqueMap.Add(uniqueId,"G333WinObj");
                            CommonData.asyncs.Send(msgG413);

                            string msgG404 = "tradeUserCode=" + CommonData.tradeUserCode;
                            uniqueId = DataParse.getUUID();
                            msgG404 = DataParse.getBusinessHead("G404", msgG404, true, uniqueId);
                            CommonData.MsgUniqueMap.Add(uniqueId, "G333WinObj");
                            CommonData.asyncs.Send(msgG404);
                        }

                        if (CommonData.branchType == "02" && CommonData.layout == "s")
                        {
                            string msgG404 = "tradeUserCode=" + CommonData.tradeUserCode;
                            string uniqueId = DataParse.getUUID();
                            msgG404 = DataParse.getBusinessHead("G404", msgG404, true, uniqueId);
                            // Layout s sends three G404 requests, each with its own id mapped to
                            // one order window, so each reply binds to a different window.
                            CommonData.MsgUniqueMap.Add(uniqueId, "G301WinObj");
                            CommonData.asyncs.Send(msgG404);


                            uniqueId = DataParse.getUUID();
                            msgG404 = DataParse.getBusinessHead("G404", "tradeUserCode=" + CommonData.tradeUserCode, true, uniqueId);
                            CommonData.MsgUniqueMap.Add(uniqueId, "G303WinObj");
                            CommonData.asyncs.Send(msgG404);


                            uniqueId = DataParse.getUUID();
                            msgG404 = DataParse.getBusinessHead("G404", "tradeUserCode=" + CommonData.tradeUserCode, true, uniqueId);
                            CommonData.MsgUniqueMap.Add(uniqueId, "G305WinObj");
                            CommonData.asyncs.Send(msgG404);
                        }
                    }
                    // The main window is shown only after all requests have been queued.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        CommonData.loginWin.Hide();
                        Application.Current.MainWindow.Show();
                    });

                }
                else
                {
                    CommonData.loginStatus = false;
                    string errMsg = "";
                    // An unknown error code leaves the message empty.
                    if(CommonData.errorInfoDic.ContainsKey(X39)){
                        errMsg = CommonData.errorInfoDic[X39];
                    }

                    if (!CommonData.IsLoginCbWinShow)
                    {
                        CommonData.IsLoginCbWinShow = true;
                        // IsLoginCbWinShow keeps repeated login failures from stacking message
                        // boxes.
                        if (System.Windows.MessageBox.Show(errMsg, "登录失败", MessageBoxButton.OK) == MessageBoxResult.OK)//影响登录
                        {
                            CommonData.IsLoginCbWinShow = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
            }


        }
        /// <summary>
        /// Runs from one successful login to the next, because loginCallback aborts the old thread
        /// before starting a new one; it also ends when the retry budget runs out. The empty catch
        /// also catches that abort.
        /// </summary>
        public void reconnect()
        {
            try
            {
                // Every reconnectInterval seconds, a lost socket is reopened or a lost login is
                // retried. reconnectCount is reset on success and on disconnect, so only
                // consecutive failures count toward reconnectMaxCount.
                while (true)
                {
                    //指定重连间隔
                    Thread.Sleep(CommonData.reconnectInterval * 1000);

                    // Each pass handles one of two cases: a lost socket is reopened, or a live
                    // socket without a login resends the login.
                    if (!CommonData.connectInfo.isConnected || !CommonData.loginStatus)
                    {
                        //socket断开，点位都变为红色
                        if (CommonData.reconnectCount < CommonData.reconnectMaxCount)
                        {
                            // Example: with reconnectMaxCount 3, the first three failing passes
                            // retry and the fourth leaves the loop.
                            CommonData.reconnectCount++;
                            // isReconnect stays true afterwards, so loginCallback skips the
                            // reference queries on the next login.
                            CommonData.logInstance.Debug("正在进行第" + CommonData.reconnectCount + "次重连......");
                            //socket断开并处于未登录状态，执行自动重连
                            CommonData.isReconnect = true;
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                BitmapImage bi = new BitmapImage(new Uri("Resources/images/reddot.png", UriKind.Relative));
                                CommonData.BGStatusWinWinObj.sgn1.Source = bi;
                                CommonData.BGStatusWinWinObj.sgn2.Source = bi;
                                CommonData.BGStatusWinWinObj.sgn3.Source = bi;
                            });

                            if (!CommonData.connectInfo.isConnected)
                            {
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    CommonData.BGStatusWinWinObj.sysmod_usr_lgnstalbl.Text = "连接断开";
                                    CommonData.C002WinObj.loginstatus.Content = "当前登录状态：断开连接，失去登录";
                                });
                                

                                // Close runs before Connect, so the old socket is disposed and its
                                // late callbacks are ignored.
                                CommonData.asyncs.Close();

                                CommonData.connectInfo.isConnected = false;

                                //Socket断开连接，重连
                                CommonData.asyncs.Connect(CommonData.serverip, Convert.ToInt32(CommonData.serverPort));

                            }
                            else if (!CommonData.loginStatus)
                            {
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    CommonData.BGStatusWinWinObj.sysmod_usr_lgnstalbl.Text = "未登录";
                                    CommonData.C002WinObj.loginstatus.Content = "当前登录状态：未登录";
                                });

                                // Only the login is resent; the socket is kept.
                                CommonData.loginWin.sendLoginMsg();
                            }

                        }
                        else
                        {
                            // When the retry limit is reached, the client tells the user, requests
                            // a restart and then force-ends its own executable by name.
                            break;
                        }
                    }
                }

                MessageboxShow.TopMostMessageBox.Show("与二级系统前置失去连接，请重新登陆！", "提示");
                CommonData.logInstance.Debug("重连失败，重启客户端！");

                // Restart launches a new copy of the application; the taskkill below then ends
                // this process.
                System.Windows.Forms.Application.Restart();
                string fileName = Process.GetCurrentProcess().MainModule.FileName;

                // Example: a path ending in \bin\client.exe gives "client.exe" as the image name.
                string[] strArry = fileName.Split('\\');
                // The image name is the last path segment of the running executable.
                String cmd = "taskkill /im \"" + strArry[strArry.Length - 1] + "\" /f ";

                //Create process
                Process pro = new Process();
                pro.StartInfo.FileName = "cmd.exe";
                pro.StartInfo.Arguments = "/c " + cmd;
                pro.StartInfo.UseShellExecute = false;
                pro.StartInfo.RedirectStandardInput = true;
                pro.StartInfo.RedirectStandardOutput = true;
                pro.StartInfo.RedirectStandardError = true;
                pro.StartInfo.CreateNoWindow = true;

                CommonData.logInstance.Debug(cmd);

                // cmd.exe runs taskkill with /f and no window; the redirected output is not read.
                pro.Start();

            }
            catch (Exception ex)
            {
            }

        }
        /// <summary>
        /// Every 20 seconds, checks whether BG01 quotes are still arriving and clears the quote
        /// clock if they are not.
        /// </summary>
        public void JusticeDTType()
        {
            try
            {
                while (true)
                {
                    Thread.Sleep(20000);

                    // If no BG01 has arrived within 20 s, the quote clock is dropped and the
                    // status bar falls back to local time.
                    TimeSpan ts = DateTime.Now.Subtract(CommonData.DT_A).Duration();
                    // Example: a last quote 25 seconds ago gives 25 > 20, so the clock is cleared.
                    // Duration makes the gap positive even if the local clock moved back.
                    if (ts.TotalSeconds > 20)
                    {

                        // With hasBG01 false, Timer_TimesUp shows local time again.
                        CommonData.hasBG01 = false;
                        CommonData.BG01Datetime = "";
                    }
                }

            }
            catch (Exception end)
            {
                string str1 = "Message:" + end.Message;
                CommonData.logInstance.Debug(str1);
            }
        }
        //改变系统时间
        public void Timer_TimesUp(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Quote time is used only while quotes are fresh and a quote time has been stored;
                // otherwise local time is shown.
                if (CommonData.hasBG01 && CommonData.BG01Datetime != "")
                {
                    // The quote time is parsed only once, as "yyyyMMdd HH:mm:ss"; after that the
                    // clock only advances one second per call.
                    if (flagC == 0)
                    {
                        // A null provider means the current culture is used. A value not in this
                        // pattern throws and is logged, and flagC stays 0, so the next call tries
                        // again.
                        CommonData.DT = DateTime.ParseExact(CommonData.BG01Datetime, "yyyyMMdd HH:mm:ss", null);
                        flagC = 1;
                    }
                    else
                    {
                        // Each call adds exactly one second, however long it has been since the
                        // last call.
                        CommonData.DT = CommonData.DT.AddSeconds(1);
                    }
                }
                else
                {
                    CommonData.DT = DateTime.Now;
                }
                // The display update runs on the UI thread and is skipped while the status window
                // is null.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    string B = CommonData.DT.ToString("yyyyMMdd HH:mm:ss");
                    if (CommonData.BGStatusWinWinObj != null)
                    {
                        CommonData.BGStatusWinWinObj.sysmod_usr_trddat.Text = B;
                    }
                });
            }
            catch (Exception ex)
            {
                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
            }

        }

        /// <summary>
        /// Closes and disposes the current socket and sets the flag that makes ReceiveCallback
        /// ignore late completions. If no socket was created yet, the NullReferenceException is
        /// logged and the flag is not set.
        /// </summary>
        public void Close()
        {
            try
            {
                // The flag is set after closing so the pending receive callback stops processing
                // the old socket.
                clientSocket.Close();
                clientSocket.Dispose();
                clientSocketDisposeFlg = true;
            }
            catch (Exception ex)
            {
                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
            }

        }
        #endregion
    }
}
