/*
 * Listens on a UDP port for datagrams from network card readers, turns each payload into a card
 * number, and acts on it for the printer tied to that reader. Start launches two threads that
 * share cardInfoQueue. RecieveCardNumber frees the port, binds it, converts each datagram with
 * BytesToHex, tries the IC, ID, HID and fixed-prefix decoders in turn, and enqueues a CardInfo.
 * DoJob polls the queue, records the card, runs a printer-type-specific login, and releases the
 * card user's held and follow-me jobs. Stop closes the socket and aborts both threads.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Diagnostics;
using VelveTia.Common;
using VelveTia.Business;
using VelveTia.KonicaMinolta;
using VelveTia.Entity;
using log4net;

namespace VelveTia.DataServer
{
    public class CardReader
    {
        /// <summary>
        /// All diagnostics from both worker threads go to the DataServerLog logger.
        /// </summary>
        private readonly ILog log = LogManager.GetLogger("DataServerLog");


        /// <summary>
        /// The UDP port is used both for freeing and for binding, and is read once in the
        /// constructor.
        /// </summary>
        private readonly int _port ;
        private Thread _readerThread;
        private Thread _doJobThread;
        /// <summary>
        /// Written by the receive thread when it binds and cleared by Stop from another thread; it
        /// is null until RecieveCardNumber runs.
        /// </summary>
        private Socket _socket;

        /// <summary>
        /// Hand-off between the two threads: RecieveCardNumber enqueues and DoJob dequeues, so
        /// decoding datagrams never waits on database or printer work.
        /// </summary>
        SafeQueue<CardInfo> cardInfoQueue = new SafeQueue<CardInfo>();
         public CardReader()
        {
            _port = Utility.GetICCardReaderPort();
        }

        /// <summary>
        /// Separate receiver and consumer threads mean a slow login or release does not delay
        /// reading further datagrams; the consumer starts polling even before the socket is bound.
        /// </summary>
        public void Start()
        {
            _readerThread = new Thread(RecieveCardNumber);
            _readerThread.Start();
            _doJobThread = new Thread(DoJob);
            _doJobThread.Start();
        }

        public void Stop()
        {
            // Each shutdown step sits in its own try with a swallowed catch and a finally that
            // nulls the field, so a failure on the socket still lets both threads be aborted.
            try
            {
                if(_socket!=null && _socket.Connected)
                {
                    _socket.Shutdown(SocketShutdown.Both);
                    _socket.Close();
                }
            }
            catch{}
            finally
            {
                _socket = null;
            }
            try
            {
                if(_readerThread!=null && _readerThread.IsAlive)
                {
                    // Aborting interrupts a blocking ReceiveFrom; the worker loops skip logging
                    // ThreadAbortException, and the runtime rethrows it at the end of each catch,
                    // so the loop ends.
                    _readerThread.Abort();
                }
            }
            catch{}
            finally
            {
                _readerThread = null;
            }
            try
            {
                if(_doJobThread!=null && _doJobThread.IsAlive)
                {
                    _doJobThread.Abort();
                }
            }
            catch{}
            finally
            {
                _doJobThread = null;
            }
        }
        /// <summary>
        /// Runs on _readerThread for the lifetime of the reader: it frees the port, binds, then
        /// loops forever turning datagrams into queued CardInfo items. It returns early only when
        /// binding fails, which leaves DoJob polling an empty queue.
        /// </summary>
        private void RecieveCardNumber()
        {
            var processName = string.Empty;
            // Any process holding a local UDP endpoint on _port is killed before binding so that
            // Bind can succeed; a failed kill is logged and the bind is attempted anyway.
            var udpTable = IpHelperWrapper.GetExtendedUdpTable(true);

            foreach (var row in udpTable)
            {
                if (row.LocalEndPoint.Port == _port)
                {
                    processName = string.Empty;

                    try
                    {
                        var P = Process.GetProcessById(row.ProcessId);
                        processName = P.ProcessName;
                        log.InfoFormat("kill process named: {0}", processName);
                        P.Kill();
                    }
                    catch (Exception e)
                    {
                        log.ErrorFormat("Can not kill process. Port is:{0},Process is:{1},Error is {2}", _port, processName, e.Message);

                    }
                }
            }

            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            // IPAddress.Any accepts datagrams on every local interface; remoteIep is reused as the
            // ref argument of ReceiveFrom, which overwrites it with each sender's address.
            var iep = new IPEndPoint(IPAddress.Any, _port);
            EndPoint remoteIep = (iep);
            try
            {
                _socket.Bind(remoteIep);
            }
            catch (Exception ex)
            {
                log.Error("Socket Bind Error.", ex);
                try
                {
                    _socket.Shutdown(SocketShutdown.Both);
                    _socket.Close();
                }
                catch(Exception err)
                {
                    log.Error("socket.Shutdown error!", err);
                }
                return;
            }

            // A receive timeout of 0 makes ReceiveFrom block indefinitely, so the loop wakes only
            // for a datagram, a socket error or a thread abort.
            _socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 0);
            while(true)
            {
                try
                {
                    // A fresh 512-byte buffer is used per datagram; only the first
                    // receivedDataLength bytes are converted.
                    byte[] receivedData = new byte[512];
                    int receivedDataLength = 0;
                    try
                    {
                        receivedDataLength = _socket.ReceiveFrom(receivedData, ref remoteIep);
                    }
                    catch (Exception e)
                    {
                        if (!(e is System.Threading.ThreadAbortException))
                        {
                            log.Error("Socket Receive Error.", e);
                            // Setting -1 makes the length check below skip this iteration without
                            // touching the queue.
                            receivedDataLength = -1;
                        }
                    }
                    if (receivedDataLength <= 0) continue;
                    string hexString = BytesToHex(receivedData, receivedDataLength);
                    log.InfoFormat("Socket Receive Data:{0}", hexString);
                    // The sender's address identifies the card reader, and DoJob later uses it to
                    // select the printer and the charge setting.
                    string cardReaderIp = ((IPEndPoint)remoteIep).Address.ToString();

                    string cardId = hexString;
                    // Decoders run in order: the IC frame, then the ID frame, each replacing
                    // cardId with a decimal string only on success, then the HID layout, then the
                    // fixed-prefix form. Because the first two leave cardId unchanged when they
                    // fail, each one sees the original hex string.
                    if (!GetICCardId(ref cardId)&&!GetIDCardId(ref cardId))
                    {
                        cardId = GetCardIdFrmHID(hexString).ToString();
                        // GetCardIdFrmHID returns 0 both for an unrecognised pair 3 and for any
                        // parse error, so 0 triggers the last fallback; ReverseString returns null
                        // when the prefix does not match, and the empty check below drops that.
                        if (cardId == "0")
                        {
                            log.Info("GetCardIdFrmHID(hex) returns 0");
                            cardId = ReverseString(hexString, false);
                        }
                    }

                    if (string.IsNullOrEmpty(cardId))
                    {
                        log.InfoFormat("tcp Socket Receive original card id is: Null or Empty");
                        continue;
                    }
                    log.InfoFormat("Socket Receive original card id is: {0}", cardId);
                    // The decoded id is saved before mapping; DoJob later saves the mapped id
                    // separately.
                    OptionBLL.SaveOriginalRefreshCardID(cardId);
                    var cardInfo = new CardInfo
                    {
                       CardId = cardId,
                       CardReaderIp=cardReaderIp
                    };
                    // The loop body runs at most once because of the break: a successful enqueue
                    // is logged, and a false return drops the card without a log entry.
                    while(cardInfoQueue.TryEnqueue(cardInfo))
                    {
                        log.InfoFormat("Card ID:{0},Card Reader Ip:{1} EnQueue.", cardId,cardReaderIp);
                        break;
                    }
                    
                }
                catch (Exception e)
                {
                    // Any other per-datagram failure, such as an exception thrown by a decoder, is
                    // logged, and the loop continues with the next datagram.
                    if (!(e is System.Threading.ThreadAbortException))
                    {
                        log.Error("RecieveCardNumber Error.", e);
                    }
                }
            }

            
        }

        /// <summary>
        /// Runs on _doJobThread and consumes cardInfoQueue one item at a time; each item's work is
        /// wrapped in a try, so one failing card does not stop the loop.
        /// </summary>
        private void DoJob()
        {
            while(true)
            {
                var cardInfo = cardInfoQueue.Dequeue();
                // A null dequeue is treated as an empty queue; sleeping 10 ms keeps the poll from
                // spinning a core.
                if(cardInfo ==null)
                {
                    Thread.Sleep(10);
                    continue;
                }
                try
                {
                var originalCardId = cardInfo.CardId;
                // CardBLL.GetCard maps the decoded id to the card id used by every later lookup;
                // only the Sharp login below receives originalCardId instead.
                var cardId = CardBLL.GetCard(cardInfo.CardId);
                var cardReaderIp = cardInfo.CardReaderIp;
                log.InfoFormat("Card Reader DeQueue, CardID={0},CardReaderIP={1}", cardId, cardReaderIp);
                //从读卡器读出卡号，保存刷新卡号，在执行充值的地方，比较刷新卡号和充值卡号是否一致来判断该卡是否被拿走
                OptionBLL.SaveRefreshCardID(cardId);

                //charge
                var setting = OptionBLL.GetSettingByF0(Constant.SettingCardReaderForCharge);
                // The charge setting is updated only when its F1 holds this reader's IP, in which
                // case the card is stored in F2.
                if (setting != null && setting.F1 == cardReaderIp)
                {
                    setting.F2 = cardId;
                    OptionBLL.SaveSetting(setting);
                }
                //login and release job
                var printerEntity = PrintersBLL.GetPrinterByCardReaderIP(cardReaderIp);
                // Without a printer bound to this reader IP, the item ends here: no login, no user
                // update and no job release.
                if (printerEntity == null)
                {
                    log.WarnFormat("Can not found the printer with CardReaderIP={0}", cardReaderIp); continue;
                }

                // The user is looked up before the login but only checked after it, so a card with
                // no user still triggers the printer login.
                var userEntity = UsersBLL.GetUserByCardId(cardId);
                // Login runs only when IsCardLogin is exactly "Y"; PrinterType picks the branch,
                // and a type matching none of the four branches gets no login.
                if(printerEntity.IsCardLogin == "Y")
                {
                    log.Info("Printer was setted to Card Login.");
                    if (printerEntity.PrinterType == Constant.PrinterModelKyocera)
                    {
                        UsersBLL.LoginByCardReader(cardId,cardReaderIp);
                    }
                    else if (printerEntity.PrinterType == Constant.PrinterModelSolvimexEb2 || printerEntity.PrinterType == Constant.PrinterModelSolvimexEb3)
                    {
                        string master = OptionBLL.GetMasterServerPrimaryIp();
                        // With no configured master server address, the IP resolved from this
                        // machine's host name is used instead.
                        if (string.IsNullOrEmpty(master))
                        {
                            var myHostName = Dns.GetHostName();
                            master = Utility.GetIPbyHostName(myHostName);
                        }
                        // GetRegInfoEWBPath is used as a format string whose {0} receives the
                        // master address, and the web-service file name is appended to the result.
                        var url = string.Format(OptionBLL.GetRegInfoEWBPath(), master) + "/mdswebservice.asmx";
                        UsersBLL.LoginSolvimexByCardReader(cardId, cardReaderIp, url);
                    }
                    else if (printerEntity.PrinterType == Constant.PrinterModelKonicaMinolta)
                    {
                        log.Info("KonicaMinolta card login");
                        var km = new KMHelper(printerEntity.PrinterIP,printerEntity.KMPassword);
                        km.LoginKonicaMinoltaByCardReader(cardReaderIp, cardId);
                    }
                    else if (printerEntity.PrinterType == Constant.PrinterModelSharp)
                    {
                        // The Sharp login has its own catch, so a failure there is logged and the
                        // user update and job release still run.
                        try
                        {
                            log.Info("UsersBLL.Sharp.LoginByTcpIpCardReader(originalCardId:" + originalCardId + ", cardReaderIp:" + cardReaderIp + ")");
                            UsersBLL.Sharp.LoginByTcpIpCardReader(originalCardId, cardReaderIp);
                            log.Info("UsersBLL.Sharp.LoginByTcpIpCardReader End");
                        }
                        catch (Exception ex)
                        {
                            log.Error("UsersBLL.Sharp.LoginByTcpIpCardReader", ex);
                        }
                    }

                }
                //release job and refresh usda01
                

                if (userEntity == null) continue;
                log.InfoFormat("Card user name {0}",userEntity.UserName);
                // Uda01 and Uda02 record the reader IP and the local time of this swipe, in
                // yyyy/MM/dd HH:mm:ss form.
                userEntity.Uda01 = cardReaderIp;
                userEntity.Uda02 = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                UsersBLL.UpdateUser(userEntity);

                var serverEntity = ServersBLL.GetServerByServerID(printerEntity.ServerID);

                // Job release needs the printer's server record and a reachable UService on the
                // host in ServerName at the port in Uda02; if either check fails, only a warning
                // or error is logged and the item ends.
                if (serverEntity == null)
                {
                    log.WarnFormat("Can not found the server with CardReaderIP={0}", cardReaderIp);
                }
                else if (!HttpSvcBLL.TestConnectUService(serverEntity.ServerName, serverEntity.Uda02))
                {
                    //无法连接UService，直接返回及以下则都会出错
                    log.ErrorFormat("Can not connect uservice,server name is {0},port is {1}", serverEntity.ServerName, serverEntity.Uda02);
                }
                else
                {
                    try
                    {
                        //1.NormalRelease
                        PrintQueueBLL.ReleaseCardAuditJob(userEntity, printerEntity);
                        // Held audit jobs are released first for the card user, then for each user
                        // that GetUsersEntitiesWithAgentsByAgentUserId returns for this user's ID.
                        // The whole block shares one catch, so an exception for one user skips the
                        // remaining ones.
                        var agentsAuditRelease = UserAgentsBLL.GetUsersEntitiesWithAgentsByAgentUserId(userEntity.UserID);
                        log.Debug($"DoJob ReleaseCardAuditJob for agents begin. user {userEntity.UserName}, printer{printerEntity.PrinterIP}");
                        foreach (var userAgent in agentsAuditRelease)
                        {
                            log.Debug($"DoJob ReleaseCardAuditJob for agents. user {userAgent.UserName}, printer{printerEntity.PrinterIP}");
                            PrintQueueBLL.ReleaseCardAuditJob(userAgent, printerEntity);
                        }
                        log.Debug($"DoJob ReleaseCardAuditJob for agents end. user {userEntity.UserName}, printer{printerEntity.PrinterIP}");
                    }


                    catch (Exception ex)
                    {
                        log.Error("Card Release Execute Error!", ex);
                    }



                    // Follow-me release needs a non-empty PrinterIP and IsFollowMe equal to "Y";
                    // it runs even if the audit release above threw.
                    if (!string.IsNullOrEmpty(printerEntity.PrinterIP))
                    {
                        //3.FollowMe
                        if (printerEntity.IsFollowMe == "Y")
                        {
                            try
                            {
                                // Same order as the audit release: the card user first, then the
                                // agent list, which is fetched again here.
                                PrintQueueBLL.ReleaseCardFollowMeJob(userEntity, printerEntity);
                                var agentsFollowMeRelease = UserAgentsBLL.GetUsersEntitiesWithAgentsByAgentUserId(userEntity.UserID);
                                log.Debug($"DoJob ReleaseCardFollowMeJob for agents begin. user {userEntity.UserName}, printer{printerEntity.PrinterIP}");
                                foreach (var userAgent in agentsFollowMeRelease)
                                {
                                    log.Debug($"DoJob ReleaseCardFollowMeJob for agents. user {userAgent.UserName}, printer{printerEntity.PrinterIP}");
                                    PrintQueueBLL.ReleaseCardFollowMeJob(userAgent, printerEntity);
                                }
                                log.Debug($"DoJob ReleaseCardFollowMeJob for agents end. user {userEntity.UserName}, printer{printerEntity.PrinterIP}");
                            }
                            catch (Exception ex)
                            {
                                log.Error("Follow Me Execute Error!", ex);
                            }

                        }
                    }

                }
                }
                catch (Exception e)
                {
                    // A ThreadAbortException from Stop is not logged; it still ends the loop
                    // because the runtime rethrows it after the catch.
                    if (!(e is System.Threading.ThreadAbortException))
                    {
                        log.Error("DoJob Error.", e);
                    }
                }
            }
            
        }

        /// <summary>
        /// Sends msgJson as UTF-8 bytes over a new TCP connection and closes it afterwards; a
        /// connect failure is logged and returns without sending. IPAddress.Parse runs outside any
        /// try, so a malformed IP string throws to the caller.
        /// </summary>
        private void SendMessageByTCP(string msgJson,string IP, int Port)
        {
            IPAddress ip = IPAddress.Parse(IP);

            //定义网络类型，数据连接类型和网络协议TCP
            Socket clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                clientSocket.Connect(new IPEndPoint(ip, Port)); //配置服务器IP与端口
            }
            catch (SocketException ex)
            {
                log.ErrorFormat("Fail to connecting server {0}:{1}. Error:{2}", IP, Port, ex.Message);
                return; 
            }

            try
            {
                clientSocket.Send(Encoding.UTF8.GetBytes(msgJson));
                log.InfoFormat("Send message to MDS web site {0}:{1}:{2}", IP, Port, msgJson);
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Send message to MDS web site {0}:{1}:{2} Exception", IP, Port, ex.Message);
            }
            finally
            {
                clientSocket.Close();
            }
            
            
        }

        /// <summary>
        /// Expects 14 hex digits: pairs 0 and 1 must be BB and FF in any case, pair 2 is ignored,
        /// and pairs 3 to 6 form a hex value returned as a decimal string; bReverse takes those
        /// four pairs in reverse order. Example: BBFF00000001A2 gives 000001A2, returned as 418, or
        /// with bReverse gives A2010000, returned as 2717974528.
        /// </summary>
        public static string ReverseString(string hexString, bool bReverse)
        {
            string strReturn = "";

            string Piece10 = "BB";
            string Piece9 = "FF";

            string[] aryPiece = new string[7];
            for (int i = 0; i < hexString.Length / 2; i++)
            {
                aryPiece[i] = hexString.Substring(i * 2, 2);
            }

            if (aryPiece[0].ToUpper() == Piece10 && aryPiece[1].ToUpper() == Piece9)
            {
                if (bReverse)
                {
                    for (int i = 6; i > 2; i--)
                    {
                        strReturn += aryPiece[i];
                    }
                }
                else
                {
                    for (int i = 3; i < 7; i++)
                    {
                        strReturn += aryPiece[i];
                    }
                }
            }
            else
            {
                return null;
            }
            // long.Parse reads eight hex digits into a 64-bit value, so the result is never
            // negative.
            strReturn = Convert.ToString(long.Parse(strReturn, System.Globalization.NumberStyles.HexNumber));
            return strReturn;
        }

        /// <summary>
        /// Each byte becomes two uppercase hex digits, so bytes 02 0A become "020A"; the decoders'
        /// comparisons against strings such as "0A" and "1A" rely on the uppercase form.
        /// </summary>
        private string BytesToHex(byte[] bytes, int length)
        {
            var sb = new StringBuilder(length);
            for (int i = 0; i < length; i++)
            {
                sb.Append(bytes[i].ToString("X2"));
            }
            return sb.ToString();

        }

        /// <summary>
        /// Splits the hex string into up to 11 byte pairs and chooses a layout by pair 3. Input
        /// longer than 22 digits, too short for the chosen layout, or not valid hex ends in the
        /// catch and yields 0, as does a pair 3 that matches no branch.
        /// </summary>
        private int GetCardIdFrmHID(string hexString)
        {
            var cardId = 0;
            var aryPiece = new string[11];
            try
            {
                for (int i = 0; i < hexString.Length / 2; i++)
                {
                    aryPiece[i] = hexString.Substring(i * 2, 2);
                }

                if ("23".Equals(aryPiece[3]))
                {
                    // Pairs 6 and 7 plus the high digit of pair 8 give five hex digits; for
                    // example, 12 34 5x gives 0x12345 = 74565.
                    string strHex = aryPiece[6] + aryPiece[7] + aryPiece[8][0];
                    cardId = int.Parse(strHex, System.Globalization.NumberStyles.HexNumber);
                }

                // The id is built in decimal. The two hex digits straddling pairs 5 and 6 give a
                // value up to 255, padded to three digits. The four digits from the low half of
                // pair 6 to the high half of pair 8 give a value up to 65535, padded to five.
                // Example: pairs 5 to 8 of 07 B1 23 40 give 123 and 04660, so the id is 12304660.
                if ("22".Equals(aryPiece[3]) || "1A".Equals(aryPiece[3]))
                {
                    string strHex = "" + aryPiece[6][1] + aryPiece[7][0] +
                    aryPiece[7][1] + aryPiece[8][0];
                    string strHex2 = "" + aryPiece[5][1] + aryPiece[6][0];
                    int int2 = int.Parse(strHex2, System.Globalization.NumberStyles.HexNumber);
                    int int1 = int.Parse(strHex, System.Globalization.NumberStyles.HexNumber);
                    string temp = "";
                    temp = int2.ToString("000") + int1.ToString("00000");
                    cardId = int.Parse(temp);
                }

                // Only the four-digit part of the previous layout is used; for example, pairs 6 to
                // 8 of B1 23 40 give 0x1234 = 4660.
                if ("25".Equals(aryPiece[3]))
                {
                    string strHex = "" + aryPiece[6][1] + aryPiece[7][0] +
                    aryPiece[7][1] + aryPiece[8][0];
                    cardId = int.Parse(strHex, System.Globalization.NumberStyles.HexNumber);
                }
            }
            catch (Exception e)
            {
                log.Error("GetCardIdFrmHID Error.", e);
                cardId = 0;
            }
            return cardId;
        }

        /// <summary>
        /// Recognises a 9-byte frame of 18 hex digits; on success it replaces hexString with the
        /// decimal card number and returns true, otherwise it leaves hexString unchanged.
        /// </summary>
        private bool GetICCardId(ref string hexString)
        {
            if (hexString.Length != 18)
                return false;

            // STX(02h) + Data Length(09H,1Byte) + ICReaderID(4Bytes)
            //         MifareONEID(4Bytes) + XOR(1Byte) + ETX(03H)
            if (hexString.StartsWith("02") && hexString.EndsWith("03") && hexString.Substring(2, 2) == "09")
            {
                // The checksum covers digits 2 to 13 (the length byte and the five bytes after it)
                // and must equal digits 14 and 15; the card number is digits 6 to 13. Example:
                // 0209010000ABCD6E03 checks 09^01^00^00^AB^CD = 6E and yields 0xABCD = 43981.
                string data = hexString.Substring(2, 12);
                string result = hexString.Substring(14, 2);
                if (XORCheck(data, result))
                {
                    string cardID = hexString.Substring(6, 8);     //MifareONEID(4 Bytes)
                    hexString = Convert.ToInt64(cardID, 16).ToString();
                    return true;
                }
                log.Error(string.Format("IC Card Read Error;{0}", hexString));
                return false;
            }
            return false;
        }
        /// <summary>
        /// XORs the data's hex byte pairs in sequence and compares the result with the value of
        /// result; for example, data 0901 against 08 is true. An odd trailing digit is ignored, and
        /// any parse failure returns false.
        /// </summary>
        private bool XORCheck(string data, string result)
        {
            try
            {
                int c = data.Length / 2;
                string[] d = new string[c];
                int r = 0;
                for (int i = 0; i < c; i++)
                {
                    d[i] = data.Substring(i * 2, 2);
                    if (i == 0)
                    {
                        r = Convert.ToInt32(d[0], 16);
                    }
                    else
                    {
                        r = r ^ Convert.ToInt32(d[i], 16);
                    }

                }
                if (r == Convert.ToInt32(result, 16))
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
        /// Same handling for a 10-byte frame of 20 hex digits with length byte 0A: the checksum
        /// covers digits 2 to 15 against digits 16 and 17, and the card number is hex digits 10 to
        /// 15, so it is at most 16777215.
        /// </summary>
        private bool GetIDCardId(ref string hexString)
        {
            if (hexString.Length != 20)
                return false;
            // STX(02h) + Data Length(0AH,1Byte) + ICReaderID(6Bytes)
            //           ID Number (6Bytes) + XOR(1Byte) + ETX(03H) 
            if (hexString.StartsWith("02") && hexString.EndsWith("03") && hexString.Substring(2, 2) == "0A")
            {
                string data = hexString.Substring(2, 14);
                string result = hexString.Substring(16, 2);
                if (XORCheck(data, result))
                {
                    string cardID = hexString.Substring(10, 6);    //ID Number (6Bytes)
                    string cardStr = Convert.ToInt64(cardID, 16).ToString();
                    string cardPrintContrlId = cardStr;
                    hexString = cardPrintContrlId;
                    return true;
                }
                log.Error(string.Format("ID Card Read Error;{0}", hexString));
                return false;
            }
            return false;
        }

        /// <summary>
        /// Carries one decoded read from the receive thread to DoJob: the card id string and the IP
        /// of the reader that sent it.
        /// </summary>
        class CardInfo
        {
            public string CardId { get; set; }
            public string CardReaderIp { get; set; }
        }
    }


}
