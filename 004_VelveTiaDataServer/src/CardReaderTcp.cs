/*
 * Runs a TCP listener for card readers and turns each card swipe into printer login and job
 * release. A reader thread frees the configured port, binds on all interfaces and accepts
 * connections one at a time. Each received chunk is hex-encoded and decoded into a card number by
 * trying four frame formats in turn, then queued with the sender's IP. A second thread drains that
 * queue, maps the card to a user and the reader IP to a printer, performs model-specific login and
 * releases the user's held jobs and those of users linked through agents. The queue is the only
 * state the two sides share; Start launches both threads and Stop tears down the socket and then
 * the threads.
 */
using log4net;
using VelveTia.Business;
using VelveTia.Common;
using VelveTia.Entity;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace VelveTia.DataServer
{
    /// <summary>
    /// Owns one listening socket and two background threads; the socket callbacks only produce
    /// CardInfo items and DoJob only consumes them, so slow database or printer calls never block
    /// the socket side.
    /// </summary>
    public class CardReaderTcp
    {
        private readonly ILog log = LogManager.GetLogger("DataServerLog");
        /// <summary>
        /// Byte count passed to every BeginReceive; it must not exceed the length of
        /// StateObject.buffer, which is also 1024.
        /// </summary>
        public const int BufferSize = 1024;
        public byte[] buffer = new byte[BufferSize];
        public StringBuilder sb = new StringBuilder();
        /// <summary>
        /// One decoded swipe: the card number taken from the frame and the IP of the connection it
        /// arrived on, which DoJob uses to find the printer.
        /// </summary>
        private class CardInfo
        {
            public string CardId { get; set; }
            public string CardReaderIp { get; set; }
        }
        /// <summary>
        /// Static, so every instance shares it; the accept loop resets it, waits on it, and
        /// AcceptCallback sets it to allow the next BeginAccept.
        /// </summary>
        public static ManualResetEvent allDone = new ManualResetEvent(false);
        private readonly int _port;
        private Thread _readerThread;
        private Thread _doJobThread;
        /// <summary>
        /// Hand-off point between the socket callbacks, which run on thread-pool threads, and the
        /// DoJob thread.
        /// </summary>
        private SafeQueue<CardInfo> cardInfoQueue = new SafeQueue<CardInfo>();
        /// <summary>
        /// Created on the reader thread in RecieveCardNumber and closed and cleared by Stop, which
        /// locks on it while closing.
        /// </summary>
        private Socket _socket;

        /// <summary>
        /// The port is read once here, so a changed setting takes effect only for a new instance.
        /// </summary>
        public CardReaderTcp()
        {
            _port = Utility.GetICCardReaderPort();
        }

        /// <summary>
        /// Both threads are background threads so they do not keep the process alive; each call
        /// creates a new pair.
        /// </summary>
        public void Start()
        {
            _readerThread = new Thread(RecieveCardNumber);
            _readerThread.IsBackground = true;
            _readerThread.Start();

            _doJobThread = new Thread(DoJob);
            _doJobThread.IsBackground = true;
            _doJobThread.Start();
        }

        /// <summary>
        /// Closes the socket first so a pending accept completes, then stops each thread; every
        /// step swallows its own errors so later steps still run, and each field is cleared in
        /// finally.
        /// </summary>
        public void Stop()
        {
            try
            {
                if (_socket != null && _socket.Connected)
                {
                    lock (_socket)
                    {
                        _socket.Shutdown(SocketShutdown.Both);
                        _socket.Close();
                    }
                }
            }
            catch
            {

            }
            finally
            {
                _socket = null;

            }
            try
            {
                if (_readerThread != null && _readerThread.IsAlive)
                {
                    // Interrupt raises ThreadInterruptedException if the thread is blocked in
                    // WaitOne or Sleep. The accept loop catches it and keeps looping, so Abort is
                    // what ends that thread if it is still alive after the yield.
                    _readerThread.Interrupt();
                    Thread.Yield();
                    if (_readerThread.IsAlive)
                    {
                        _readerThread.Abort();
                    }
                }
            }
            catch
            {
            }
            finally
            {
                _readerThread = null;
            }


            try
            {
                if (_doJobThread != null && _doJobThread.IsAlive)
                {
                    // DoJob's catch filter lets ThreadInterruptedException escape its loop, so an
                    // interrupt during Sleep ends that thread; Abort covers the case where it is
                    // still running.
                    _doJobThread.Interrupt();
                    Thread.Yield();
                    if (_doJobThread.IsAlive)
                    {
                        _doJobThread.Abort();
                    }
                }
            }
            catch
            {
            }
            finally
            {
                _doJobThread = null;
            }
        }

        /// <summary>
        /// Reader-thread body: kills every process whose listed TCP row has a local port equal to
        /// _port so Bind can take it, then binds to IPAddress.Any and loops on asynchronous
        /// accepts.
        /// </summary>
        private void RecieveCardNumber()
        {
            foreach (var tcpRow in IpHelperWrapper.GetExtendedTcpTable(true))
            {

                if (tcpRow.LocalEndPoint.Port == _port)
                {
                    string processName = string.Empty;
                    try
                    {
                        Process p = Process.GetProcessById(tcpRow.ProcessId);
                        processName = p.ProcessName;
                        log.Info(string.Format("tcp kill process named: {0}", processName));
                        p.Kill();
                    }
                    catch (Exception ex)
                    {
                        log.Error(string.Format("tcp Can not kill process. Port is:{0},Process is:{1},Error is {2}", _port, processName, ex.Message));
                    }
                }
            }

            string HostName = Dns.GetHostName(); //Get the host name;
            string HostIP = Utility.GetIPbyHostName(HostName);
            IPAddress addr = IPAddress.Any;
            IPEndPoint ipLocal = new IPEndPoint(addr, _port);
            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream,
                ProtocolType.Tcp);

            EndPoint epLocal = ipLocal;
            try
            {
                // If Bind fails the socket is closed and the method returns, which ends the reader
                // thread; no card reads arrive until Start is called again.
                _socket.Bind(epLocal);
            }
            catch (Exception ex)
            {
                log.Error("tcp Socket Bind Error.", ex);
                try
                {
                    _socket.Shutdown(SocketShutdown.Both);
                    _socket.Close();
                }
                catch (Exception ex1)
                {
                    log.Error("tcp socket.Shutdown error!", ex1);
                }
                return;
            }

            //timeout
            _socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 0);
            // Each pass calls Listen, posts exactly one BeginAccept and blocks until
            // AcceptCallback sets allDone, so at most one accept is pending at a time. Interrupt
            // and abort are not logged; a ThreadAbortException is raised again by the runtime at
            // the end of the catch, which leaves the loop.
            while (true)
            {
                try
                {
                    _socket.Listen(5);
                    try
                    {
                        allDone.Reset();
                        _socket.BeginAccept(AcceptCallback, _socket);
                        allDone.WaitOne();
                    }
                    catch (Exception ex)
                    {
                        if (!(ex is ThreadInterruptedException) && !(ex is ThreadAbortException))
                        {
                            log.Error("tcp Socket Receive Error.", ex);
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (!(ex is ThreadAbortException))
                    {
                        log.Error("tcp RecieveCardNumber Error.", ex);
                    }
                }
            }
        }

        /// <summary>
        /// A callback to be invoked when accepting a new connection.
        /// 
        /// This method creates a new <see cref="StateObject"/>, sets the
        /// client socket and waits for data.
        /// 
        /// </summary>
        private void AcceptCallback(IAsyncResult ar)
        {
            // Set comes first so the accept loop posts its next BeginAccept even when EndAccept
            // below throws.
            try
            {
                allDone.Set();
                Socket server = (Socket)ar.AsyncState;
                // After Stop closes the listening socket, EndAccept throws and the error is logged
                // here.
                Socket handler = server.EndAccept(ar);
                StateObject state = new StateObject();
                // Each connection gets its own StateObject, so concurrent readers never share a
                // buffer or accumulated text.
                state.workSocket = handler;
                // receive data until EOF is reached
                handler.BeginReceive(state.buffer, 0, VelveTia.DataServer.CardReaderTcp.BufferSize, 0, new AsyncCallback(ReadCallback), state);
            }
            catch (Exception ex)
            {
                log.Error("CardReaderTcp AcceptCallback method error!", ex);
            }
        }

        /// <summary>
        /// A callback to be invoked while reading clients request data.
        /// This method appends the data read into the StateObject's buffer,
        /// If EOF was read, the buffer is output as part of a log message.
        /// </summary>
        private void ReadCallback(IAsyncResult ar)
        {
            // Handles one received chunk: decodes a card number from that chunk alone, queues it,
            // and keeps receiving on the connection.
            String content = string.Empty;

            // Retrieve the parameters passed with this callback.
            StateObject state = (StateObject)ar.AsyncState;
            Socket handler = state.workSocket;

            // Read data from the client socket.
            int bytesRead = 0;

            try
            {
                // A receive error is treated like zero bytes, so the connection falls through to
                // Close below.
                bytesRead = handler.EndReceive(ar);
            }
            catch (Exception ex)
            {
                log.Error("Tcp ReadCallback[handler.EndReceive]method error!", ex);
                bytesRead = 0;
            }

            // Zero bytes means the peer closed its side (or the receive failed above); only then
            // is the client socket closed.
            if (bytesRead > 0)
            {
                // Only the bytesRead bytes of this chunk are converted; for example, bytes 0x02
                // 0x09 become "0209".
                string tempContent = BytesToHex(state.buffer, bytesRead);
                // There  might be more data, so append data.
                state.sb.Append(tempContent);

                // Check for EOF.
                content = state.sb.ToString();
                // All the data has been read from the 
                // client. Log it.
                if (content.IndexOf("<EOF>") > -1)
                {
                    log.Info(string.Format("tcp Read {0} bytes from socket. \n Data : {1}", content.Length, content));

                }
                else
                {
                    // Not all data received. Get more.
                    try
                    {
                        handler.BeginReceive(state.buffer, 0, VelveTia.DataServer.CardReaderTcp.BufferSize, 0, new AsyncCallback(ReadCallback), state);
                    }
                    catch (Exception ex)
                    {
                        log.Error("Tcp ReadCallback[handler.BeginReceive]method error!", ex);
                    }
                }
                log.Info(string.Format("tcp Socket Receive Data:{0}", tempContent));
                string clientIP = ((IPEndPoint)handler.RemoteEndPoint).Address.ToString();
                // Decoding uses tempContent, the current chunk only, not the text accumulated in
                // state.sb.
                string hexString = tempContent;

                #region 解析发来的数据 获得卡号
                try
                {
                    // Formats are tried in order: 18-character IC frame, 20-character ID frame,
                    // HID-style frame, then the BB FF frame. The first two overwrite hexString
                    // only on success, so after both fail it still equals tempContent.
                    if (!GetICCardId(ref hexString) && !GetIDCardId(ref hexString))
                    {
                        hexString = GetCardIdFrmHID(tempContent).ToString();
                        // GetCardIdFrmHID returns 0 both when no type code matches and when
                        // parsing fails, so "0" sends the chunk on to the BB FF format.
                        if (hexString == "0")
                        {
                            this.log.Info("tcp GetCardIdFrmHID(hex) returns 0");
                            try
                            {
                                hexString = ReverseString(tempContent, false);
                            }
                            catch (Exception ex)
                            {
                                this.log.Error(string.Format("tcp ReverseString(hex, false) error, exception:{0}", ex.Message));
                                return;
                            }
                        }
                    }

                    // ReverseString returns null when the chunk lacks the BB FF header, so an
                    // unrecognised chunk stops here.
                    if (string.IsNullOrEmpty(hexString))
                    {
                        log.Info(string.Format("tcp Socket Receive original card id is: Null or Empty"));
                        return;
                    }

                    log.Info(string.Format("tcp Socket Receive original card id is: {0}", hexString));
                    // Stores the decoded number before DoJob maps it through CardBLL.GetCard.
                    OptionBLL.SaveOriginalRefreshCardID(hexString);
                    CardInfo cardInfo = new CardInfo
                    {
                        CardId = hexString,
                        CardReaderIp = clientIP
                    };

                    // The loop body runs at most once: the item is offered once and logged only if
                    // TryEnqueue returns true; on false it is not queued and nothing is logged.
                    while (cardInfoQueue.TryEnqueue(cardInfo))
                    {
                        log.Info(string.Format("tcp Card ID:{0},Card Reader Ip:{1} EnQueue.", cardInfo.CardId, cardInfo.CardReaderIp));
                        break;
                    }
                }
                catch (Exception ex)
                {

                    log.Error(string.Format("tcp hex:{0},cardId:{1},cardReaderIp:{2},exception:{3}",
                        tempContent, hexString, clientIP, ex.Message));
                }

                #endregion
            }
            else
            {
                handler.Close();
            }
        }

        /// <summary>
        /// 根据16进制获取卡号
        /// </summary>
        public static string ReverseString(string hexString, bool bReverse)
        {
            string strReturn = "";
            string[] strhexString = new string[7];
            for (int i = 0; i < hexString.Length / 2; i++)
            {
                strhexString[i] = hexString.Substring(i * 2, 2);
            }
            if (strhexString[0].ToUpper() == "BB" && strhexString[1].ToUpper() == "FF")
            {
                if (bReverse)
                {
                    for (int i = 6; i > 2; i--)
                    {
                        strReturn += strhexString[i];
                    }
                }
                else
                {
                    for (int i = 3; i < 7; i++)
                    {
                        strReturn += strhexString[i];
                    }
                }
            }
            else
            {
                return null;
            }
            strReturn = Convert.ToString(long.Parse(strReturn, NumberStyles.HexNumber));

            return strReturn;
        }

        /// <summary>
        /// Writes two uppercase hex digits per byte, which the uppercase comparisons in the parsers
        /// rely on (for example "1A" and "0A").
        /// </summary>
        private string BytesToHex(byte[] bytes, int length)
        {
            StringBuilder sb = new StringBuilder(length);
            for (int i = 0; i < length; i++)
            {
                sb.Append(bytes[i].ToString("X2"));
            }
            return sb.ToString();
        }
        /// <summary>
        /// 从Hex数据获取cardId
        /// </summary>
        /// <param name="hexString">16进制字符串</param>
        private int GetCardIdFrmHID(string hexString)
        {
            int cardId = 0;
            string[] strhexString = new string[11];
            try
            {
                for (int i = 0; i < hexString.Length / 2; i++)
                {
                    strhexString[i] = hexString.Substring(i * 2, 2);
                }
                if ("23".Equals(strhexString[3]))
                {
                    string realCardNo = strhexString[6] + strhexString[7] + strhexString[8][0];
                    cardId = int.Parse(realCardNo, System.Globalization.NumberStyles.HexNumber);
                }
                if ("22".Equals(strhexString[3]) || "1A".Equals(strhexString[3]))
                {
                    string realCardNo = "" + strhexString[6][1] + strhexString[7][0] + strhexString[7][1] + strhexString[8][0];
                    string cardTypeCode = "" + strhexString[5][1] + strhexString[6][0];
                    int Cardtype = int.Parse(cardTypeCode, System.Globalization.NumberStyles.HexNumber);
                    int CardN = int.Parse(realCardNo, System.Globalization.NumberStyles.HexNumber);
                    string strCardId = Cardtype.ToString("000") + CardN.ToString("00000");
                    cardId = int.Parse(strCardId);
                }
                if ("25".Equals(strhexString[3]))
                {
                    //cardId刚好就在此处，不需要再进位
                    string realCardNo = string.Concat(strhexString[6][1], strhexString[7][0], strhexString[7][1], strhexString[8][0]);
                    cardId = int.Parse(realCardNo, System.Globalization.NumberStyles.HexNumber);
                }
            }
            catch (Exception ex)
            {
                log.Error("tcp GetCardIdFrmHID Error.", ex);
                cardId = 0;
            }
            return cardId;
        }
        /// <summary>
        /// Accepts only 9-byte frames with first byte 02, second byte 09 and last byte 03. The XOR
        /// of bytes 1 to 6 must equal byte 7, and bytes 3 to 6 are the card number in decimal. For
        /// 02 09 00 12 34 56 78 01 03, 09^00^12^34^56^78 = 01 matches, giving 0x12345678 =
        /// 305419896.
        /// </summary>
        private bool GetICCardId(ref string hexString)
        {
            if (hexString.Length != 18)
            {
                return false;
            }

            if (hexString.StartsWith("02")
                && hexString.EndsWith("03")
                && hexString.Substring(2, 2) == "09")
            {
                string data = hexString.Substring(2, 12);
                string result =
                    hexString.Substring(14, 2);
                if (XORCheck(data, result))
                {
                    string tmp = hexString.Substring(6, 8);
                    hexString = Convert.ToInt64(tmp, 16).ToString();
                    return true;
                }
                else
                {
                    log.Error(string.Format("tcp IC Card Read Error;{0}", hexString));
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// XORs the value of each two-character hex pair in data and compares it with result parsed
        /// as hex. A trailing odd character is ignored, empty data yields 0, and any non-hex text
        /// returns false.
        /// </summary>
        private bool XORCheck(string data, string result)
        {
            try
            {
                int len = data.Length / 2;
                string[] array = new string[len];
                int tmp = 0;
                for (int i = 0; i < len; i++)
                {
                    array[i] = data.Substring(i * 2, 2);
                    if (i == 0)
                    {
                        tmp = Convert.ToInt32(array[0], 16);
                    }
                    else
                    {
                        tmp = tmp ^ Convert.ToInt32(array[i], 16);
                    }
                }
                if (tmp == Convert.ToInt32(result, 16))
                    return true;
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Same checks as the IC frame for 10-byte frames with second byte 0A: the XOR of bytes 1
        /// to 7 must equal byte 8. Only bytes 5 to 7 form the number, so 01 E2 40 gives 0x01E240 =
        /// 123456.
        /// </summary>
        private bool GetIDCardId(ref string hexString)
        {
            if (hexString.Length != 20)
            {
                return false;
            }

            if (hexString.StartsWith("02")
                && hexString.EndsWith("03")
                && hexString.Substring(2, 2) == "0A")
            {
                string data = hexString.Substring(2, 14);
                string result =
                    hexString.Substring(16, 2);
                if (XORCheck(data, result))
                {
                    string tmp = hexString.Substring(10, 6);
                    string tmp1 = Convert.ToInt64(tmp, 16).ToString();
                    string tmp2 = tmp1;
                    hexString = tmp2;
                    return true;
                }
                else
                {
                    log.Error(string.Format("ID Card Read Error;{0}", hexString));
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Consumer thread. A null from Dequeue is treated as an empty queue and causes a 10 ms
        /// sleep; each item is processed fully before the next one.
        /// </summary>
        private void DoJob()
        {
            while (true)
            {
                // The filter on the catch below lets interrupt and abort end the thread, while any
                // other error is logged and the loop moves on to the next item.
                try
                {
                CardInfo cardInfo = cardInfoQueue.Dequeue();
                if (cardInfo == null)
                {
                    Thread.Sleep(10);
                    continue;
                }
                string originalCardId = cardInfo.CardId; //原始cardId(未上级用户代码的)

                // The mapped id is used for lookups, login and release; the raw id is kept only
                // for the Sharp login.
                string cardId = CardBLL.GetCard(cardInfo.CardId);
                string cardReaderIp = cardInfo.CardReaderIp;

                log.Info(string.Format("tcp Card Reader DeQueue, CardID={0},CardReaderIP={1}", cardId, cardReaderIp));
                OptionBLL.SaveRefreshCardID(cardId);

                //charge
                SettingsEntity settingsEntity = OptionBLL.GetSettingByF0(Constant.SettingCardReaderForCharge);
                // When this reader is the configured charge reader (F1 holds its IP), the swiped
                // card is written to F2 of that setting.
                if (settingsEntity != null && settingsEntity.F1 == cardReaderIp)
                {
                    settingsEntity.F2 = cardId;
                    OptionBLL.SaveSetting(settingsEntity);
                }

                //release and login
                PrintersEntity printer = PrintersBLL.GetPrinterByCardReaderIP(cardReaderIp);
                // Without a printer for this reader IP, nothing further runs for this swipe: no
                // login and no job release.
                if (printer == null)
                {
                    log.Warn(string.Format("tcp Can not found the printer with CardReaderIP={0}", cardReaderIp));
                    continue;
                }

                UsersEntity user = UsersBLL.GetUserByCardId(cardId);
                // Login depends on the printer model; for models not listed here no login is
                // attempted, but job release below still runs.
                if (printer.IsCardLogin == "Y")
                {
                    log.Info("tcp Printer was setted to Card Login.");
                    if (printer.PrinterType == Constant.PrinterModelKyocera)
                    {
                        UsersBLL.LoginByCardReader(cardId, cardReaderIp);
                    }
                    else if (printer.PrinterType == Constant.PrinterModelSolvimexEb2
                        || printer.PrinterType == Constant.PrinterModelSolvimexEb3)
                    {
                        // The web-service address uses the master server IP, or this host's own IP
                        // when none is stored, inserted into the stored path format.
                        string serverIp = OptionBLL.GetMasterServerPrimaryIp();
                        if (string.IsNullOrEmpty(serverIp))
                        {
                            serverIp = Utility.GetIPbyHostName(Dns.GetHostName());
                        }
                        string serverUrl = OptionBLL.GetRegInfoEWBPath();
                        serverUrl = string.Format(serverUrl, serverIp) + "/mdswebservice.asmx";
                        UsersBLL.LoginSolvimexByCardReader(cardId, cardReaderIp, serverUrl);
                    }
                    else if (printer.PrinterType == Constant.PrinterModelKonicaMinolta)
                    {
                        log.Info("KonicaMinolta card login");
                        KonicaMinolta.KMHelper kmHelper = new KonicaMinolta.KMHelper(printer.PrinterIP, printer.KMPassword);
                        kmHelper.LoginKonicaMinoltaByCardReader(cardReaderIp, cardId);
                    }
                    else if (printer.PrinterType == Constant.PrinterModelSharp)
                    {
                        // 先执行登陆流程
                        try
                        {
                            log.Info("UsersBLL.Sharp.LoginByTcpIpCardReader(originalCardId:" + originalCardId +
                                ", cardReaderIp:" + cardReaderIp + ")");
                            UsersBLL.Sharp.LoginByTcpIpCardReader(originalCardId, cardReaderIp);
                            log.Info("UsersBLL.Sharp.LoginByTcpIpCardReader End");
                        }
                        catch (Exception ex)
                        {
                            log.Error("UsersBLL.Sharp.LoginByTcpIpCardReader", ex);
                        }
                    }
                }
                //ReleaseCardPrintJob
                if (user != null)
                {
                    //add update user card data
                    log.Info(string.Format("Card user name {0}", user.UserName));
                    // Records the last reader used and the local swipe time as yyyy/MM/dd HH:mm:ss
                    // on the user.
                    user.Uda01 = cardReaderIp;
                    user.Uda02 = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                    UsersBLL.UpdateUser(user);

                    ServersEntity server = ServersBLL.GetServerByServerID(printer.ServerID);
                    if (server == null)
                    {
                        log.Warn(string.Format("tcp Can not found the server with CardReaderIP={0}", cardReaderIp));
                        continue;
                    }
                    // Release is skipped when the printer's server is missing or its service
                    // cannot be reached.
                    if (HttpSvcBLL.TestConnectUService(server.ServerName, server.Uda02) == false)
                    {
                        log.Error(string.Format("tcp Can not connect uservice,server name is {0},port is {1}", server.ServerName, server.Uda02));
                        continue;
                    }
                    try
                    {
                        // Releases the swiping user's audit jobs, then those of each user returned
                        // for this agent; an error stops the remaining agents but follow-me
                        // release is still attempted.
                        PrintQueueBLL.ReleaseCardAuditJob(user, printer);

                        // users by delegator
                        // */*-> printer
                        var agentUsers = UserAgentsBLL.GetUsersEntitiesWithAgentsByAgentUserId(user.UserID);
                        log.Debug($"DoJob ReleaseCardAuditJob for agents begin. user {user.UserName}, printer{printer.PrinterIP}");
                        foreach (var agentUser in agentUsers)
                        {
                            log.Debug($"DoJob ReleaseCardAuditJob for agents. user {agentUser.UserName}, printer{printer.PrinterIP}");
                            PrintQueueBLL.ReleaseCardAuditJob(agentUser, printer); // user:A/B/C
                        }
                        log.Debug($"DoJob ReleaseCardAuditJob for agents end. user {user.UserName}, printer{printer.PrinterIP}");
                    }
                    catch (Exception ex)
                    {
                        log.Error("tcp Card Release Execute Error!", ex);
                    }

                    // Follow-me release runs only when the printer has an IP and is marked "Y", in
                    // the same order: the user first, then the agent-linked users.
                    if (!string.IsNullOrEmpty(printer.PrinterIP))
                    {
                        //ReleaseCardFollowMeJob
                        if (printer.IsFollowMe == "Y")
                        {
                            try
                            {
                                PrintQueueBLL.ReleaseCardFollowMeJob(user, printer);

                                // users by delegator
                                // A/*/* -> A/B/C, find delegator's users.
                                var agentUsers = UserAgentsBLL.GetUsersEntitiesWithAgentsByAgentUserId(user.UserID);
                                log.Debug($"DoJob ReleaseCardFollowMeJob for agents begin. user {user.UserName}, printer{printer.PrinterIP}");
                                foreach (var agentUser in agentUsers)
                                {
                                    log.Debug($"DoJob ReleaseCardFollowMeJob for agents. user {agentUser.UserName}, printer{printer.PrinterIP}");
                                    PrintQueueBLL.ReleaseCardFollowMeJob(agentUser, printer); // user:A/B/C
                                }
                                log.Debug($"DoJob ReleaseCardFollowMeJob for agents end. user {user.UserName}, printer{printer.PrinterIP}");
                            }
                            catch (Exception ex)
                            {
                                log.Error("tcp Follow Me Execute Error!", ex);
                            }
                        }
                    }
                }
                }
                catch (Exception ex) when (!(ex is ThreadInterruptedException) && !(ex is ThreadAbortException))
                {
                    log.Error("tcp DoJob Error.", ex);
                }
            }
        }
    }

    /// <summary>
    /// Per-connection receive state. Its buffer must hold at least CardReaderTcp.BufferSize bytes
    /// because that count is passed to BeginReceive, and sb collects the hex text of all chunks on
    /// one connection.
    /// </summary>
    public class StateObject
    {
        // Size of receive buffer.
        public const int BufferSize = 1024;
        // Receive buffer.
        public byte[] buffer = new byte[BufferSize];
        // Received data string.
        public StringBuilder sb = new StringBuilder();
        // Client socket.
        public Socket workSocket = null;
    }
}
