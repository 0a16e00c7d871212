/*
 * Card-reader integration tests against the shared data server fixture. Each test inserts
 * printers, users and held PrintQueue rows, then feeds card data in through UDP or TCP frames, a
 * Solvimex event call or the plug-in service. The effects are read back from three places: the
 * captured print-server requests, the database (polled with WaitFor) and the data server's log
 * file. The LastCard setting is shared by all tests in the collection, so each wait names the
 * exact card number it expects.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using VelveTia.Contracts;
using VelveTia.SolvimexSDK4._0._1.EventService;
using Xunit;

namespace VelveTia.DataServer.Tests
{
    /// <summary>
    /// Card frames from a registered reader (UDP and TCP) and the Solvimex card event release the card
    /// user's held jobs at that printer.
    /// </summary>
    [Collection("DataServer")]
    public class CardReaderTests
    {
        private readonly DataServerFixture _f;

        public CardReaderTests(DataServerFixture f)
        {
            _f = f;
        }

        /// <summary>
        /// Settings row into which the data server writes the last decoded card number; the tests
        /// use it to see that a frame was decoded even when no job is released.
        /// </summary>
        private const string LastCard = "SELECT F1 FROM Settings WHERE F0='OriginalRefreshCardID'";

        /// <summary>
        /// Holds one job in PrintQueue with the given queue type ("C" or "F" here) and a fixed
        /// Windows job number of 5 on server localhost.
        /// </summary>
        private void Hold(string queueId, string queueType, int user, string userName, int printer)
        {
            _f.Insert("PrintQueue", "QUEUE_ID,QUEUE_TYPE,JOB_NUM,USERID,USER_NAME,PRINTERID,PRINT_SERVER,SUBMIT_TIME", queueId, queueType, "5", user, userName, printer, "localhost", DateTime.Now);
        }

        [Fact]
        public void CardSwipe_ReleasesTheCardUsersAuditAndFollowMeJobs()
        {
            int reader = _f.Insert("Printers", "PrinterName,PrinterIP,ServerID,CardReaderURI,IsCardLogin,IsCardAudit,IsFollowMe", "P-J5", "10.5.0.1", _f.ServerId, "127.0.0.1", "N", "Y", "Y");
            // A second printer with no reader; a follow-me job held here must be released at the
            // printer where the card is swiped.
            int elsewhere = _f.Insert("Printers", "PrinterName,ServerID", "P-J5-FM", _f.ServerId);
            // 305419896 is 0x12345678, the four card bytes of the IC frame sent below.
            int user = _f.Insert("Users", "UserName,GroupID,CardID", "j5", 1, "305419896");
            Hold("J5-CARD-JOB", "C", user, "j5", reader);
            Hold("J5-FOLLOW-JOB", "F", user, "j5", elsewhere);

            // IC frame: the 00 before the trailing 03 is the XOR of 09, 01, 12, 34, 56 and 78, so
            // the checksum passes.
            _f.SendUdp("02 09 01 12 34 56 78 00 03");
            Assert.Contains("release_job", _f.PrintServer.WaitFor("J5-CARD-JOB"));
            // The follow-me job held on P-J5-FM is sent with PrinterName P-J5, the swiping
            // printer.
            Assert.Contains("\"PrinterName\":\"P-J5\"", _f.PrintServer.WaitFor("J5-FOLLOW-JOB"));
            // Both held rows for the user must leave PrintQueue once released.
            Assert.True(_f.WaitFor("0", "SELECT COUNT(*) FROM PrintQueue WHERE USERID=?", user));
            // Uda01 records the reader address the card came from.
            Assert.Equal("127.0.0.1", _f.Scalar("SELECT Uda01 FROM Users WHERE UserID=?", user));

            Hold("J5-TCP-JOB", "C", user, "j5", reader);
            _f.SendTcp("02 09 01 12 34 56 78 00 03");
            Assert.Contains("release_job", _f.PrintServer.WaitFor("J5-TCP-JOB"));

            _f.SendUdp("BB FF 00 00 00 00 99", "127.0.0.9");
            Assert.True(_f.WaitFor("153", LastCard));
            // Polls the log for up to 5 s because the log line is written asynchronously.
            for (int i = 0; i < 50 && !_f.Log().Contains("CardReaderIP=127.0.0.9"); i++) Thread.Sleep(100);
            Assert.Contains("Can not found the printer with CardReaderIP=127.0.0.9", _f.Log());
        }

        [Fact]
        public void CardFrames_DecodePerFormatAndBadFramesAreDropped()
        {
            // Pairs of frame and expected decimal card number, e.g. ID frame checksum 83 = XOR of
            // 0A,01,02,03,AB,CD,EF with card ABCDEF = 11259375; BB FF frame 12 D6 87 = 1234567.
            string[][] frames =
            {
                new[] { "02 09 01 12 34 56 78 00 03", "305419896" },       // IC: 4-byte card number, XOR checked
                new[] { "02 0A 01 02 03 AB CD EF 83 03", "11259375" },     // ID: 3-byte number
                new[] { "00 00 00 23 00 00 AB CD E0", "703710" },           // HID 35 bit
                new[] { "00 00 00 1A 00 0F F1 23 40", "25504660" },         // HID 26 bit: facility 255, number 4660
                new[] { "00 00 00 25 00 00 01 23 40", "4660" },             // HID 37 bit
                new[] { "BB FF 00 00 12 D6 87", "1234567" },                // BB FF
            };
            foreach (string[] frame in frames)
            {
                _f.SendUdp(frame[0]);
                // The frame text is the failure message, so a failing case names the frame that
                // did not decode.
                Assert.True(_f.WaitFor(frame[1], LastCard), frame[0]);
            }
            // The same HID 35-bit format sent over TCP must decode identically.
            _f.SendTcp("00 00 00 23 00 00 12 34 50");
            Assert.True(_f.WaitFor("74565", LastCard));

            // Snapshot of the log so that only lines written by the bad frames and the next good
            // one are counted.
            string before = _f.Log();
            // bad XOR, 8-byte BB FF, 12-byte HID: each is dropped, the next good frame still decodes
            foreach (string bad in new[] { "02 09 01 12 34 56 78 01 03", "BB FF 00 00 12 D6 87 00", "00 00 00 23 00 00 AB CD E0 00 00 00" })
            {
                _f.SendUdp(bad);
            }
            // 0x2A = 42; decoding this frame shows the reader still works after the bad frames.
            _f.SendUdp("BB FF 00 00 00 00 2A");
            Assert.True(_f.WaitFor("42", LastCard));
            string added = _f.Log().Substring(before.Length);
            // Exactly one receive line means only the good frame reached decoding, and none of the
            // three bad ones did.
            Assert.Equal(1, added.Split('\n').Count(l => l.Contains("Socket Receive original card id is:")));
            // The wrong-XOR IC frame is reported under this message.
            Assert.Contains("IC Card Read Error", added);
        }

        [Fact]
        public void SolvimexCardReadingEvent_ReleasesTheCardUsersJobs()
        {
            // The printer is matched through MfpSerialNumber, which the event carries as DeviceID;
            // it has no CardReaderURI.
            int printer = _f.Insert("Printers", "PrinterName,PrinterIP,ServerID,MfpSerialNumber,IsCardLogin,IsCardAudit", "P-J5S", "10.5.0.2", _f.ServerId, "SN-J5", "N", "Y");
            int user = _f.Insert("Users", "UserName,GroupID,CardID", "j5s", 1, "777001");
            Hold("J5-SOLVIMEX-JOB", "C", user, "j5s", printer);

            // The test plays the MFP by calling the device-callback contract on the data server's
            // SolvimexEventSvc endpoint.
            var factory = new ChannelFactory<EventServicePortTypeCallback>(new BasicHttpBinding(), "http://localhost:" + DataServerFixture.Port + "/SolvimexEventSvc");
            EventServicePortTypeCallback device = factory.CreateChannel();
            device.userEventNotification(new userEventNotification1
            {
                userEventNotification = new userEventNotification
                {
                    UserEvent = new UserEvent { Name = UserEventName.cardreading, DeviceID = "SN-J5", CardInformation = "777001", AccessType = AccessType.card }
                }
            });
            factory.Close();
            Assert.Contains("release_job", _f.PrintServer.WaitFor("J5-SOLVIMEX-JOB"));
            // For an event-driven swipe, Uda01 receives the printer's IP rather than a reader
            // address.
            Assert.Equal("10.5.0.2", _f.Scalar("SELECT Uda01 FROM Users WHERE UserID=?", user));
        }

        [Fact]
        public void CardLogin_KyoceraIsAskedAtItsAddressAndAnUnknownKmCardIsBoundThroughThePlugIn()
        {
            // Points Kyocera login requests at the capture listener, so the login call the data
            // server makes to the printer is recorded.
            _f.Db.Sql("UPDATE Settings SET F1=? WHERE F0='KyoceraLoginPort'", DataServerFixture.PrintServerPort.ToString());
            _f.Insert("Printers", "PrinterName,PrinterIP,ServerID,CardReaderURI,PrinterType,IsCardLogin", "P-J5K", "127.0.0.1", _f.ServerId, "127.0.0.7", "Kyocera", "Y");
            _f.Insert("Users", "UserName,GroupID,CardID", "j5k", 1, "4242");
            _f.SendUdp("BB FF 00 00 00 10 92", "127.0.0.7");
            string login = _f.PrintServer.WaitFor("\"CardId\":\"4242\"");
            Assert.Contains("\"UserName\":\"j5k\"", login);

            // A card nobody holds, swiped at a KM MFP, waits there until the plug-in binds it to a user
            _f.Insert("Printers", "PrinterName,PrinterIP,ServerID,CardReaderURI,PrinterType,IsCardLogin,KMPassword", "P-J6", "127.0.1.60", _f.ServerId, "127.0.0.6", "KonicaMinolta", "Y", "12345678");
            int user = _f.Insert("Users", "UserName,GroupID", "j6", 1);
            // Card 0x0606 = 1542, which no user holds, swiped at the KM printer's reader.
            _f.SendUdp("BB FF 00 00 00 06 06", "127.0.0.6");
            Assert.True(_f.WaitFor("1542", LastCard));
            IPlugInService plugin = new ChannelFactory<IPlugInService>(new BasicHttpBinding(), "http://localhost:" + DataServerFixture.Port + "/PluginSvc").CreateChannel();
            bool bound = false;
            // Retries for up to 5 s because the waiting card is registered asynchronously after
            // the swipe.
            for (int i = 0; i < 50 && !bound; i++)
            {
                bound = plugin.CardBinding("127.0.1.60", user);
                if (!bound) Thread.Sleep(100);
            }
            Assert.True(bound);
            Assert.Equal("1542", _f.Scalar("SELECT CardID FROM Users WHERE UserID=?", user));
            // No card waits at an unknown printer IP, so binding fails.
            Assert.False(plugin.CardBinding("127.0.1.99", user));
        }
    }
}
