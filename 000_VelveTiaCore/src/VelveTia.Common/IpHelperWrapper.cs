/*
 * Reads the operating system's IPv4 UDP and TCP endpoint tables through iphlpapi and turns each
 * row into a local endpoint with its owning process id. Both public methods share ReadTable, which
 * calls the API twice: first with no buffer to learn the size, then into an unmanaged buffer that
 * it frees itself. Rows are read as arrays of 32-bit words, so each caller passes the row width
 * and the word positions of the address, the port and the process id.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.InteropServices;

namespace VelveTia.Common
{
    /// <summary>
    /// The IPv4 UDP and TCP endpoint tables with their owning processes (iphlpapi).
    /// </summary>
    public static class IpHelperWrapper
    {
        private const int AF_INET = 2;
        private const int UDP_TABLE_OWNER_PID = 1;
        private const int TCP_TABLE_OWNER_PID_ALL = 5;

        [DllImport("iphlpapi.dll", SetLastError = true)]
        private static extern uint GetExtendedUdpTable(IntPtr pUdpTable, ref int dwOutBufLen, bool sort, int ipVersion, int tblClass, int reserved);

        [DllImport("iphlpapi.dll", SetLastError = true)]
        private static extern uint GetExtendedTcpTable(IntPtr pTcpTable, ref int dwOutBufLen, bool sort, int ipVersion, int tblClass, int reserved);

        /// <summary>
        /// One table row: the local IPv4 endpoint and the id of the process that owns the socket.
        /// </summary>
        public class EndPointRow
        {
            public IPEndPoint LocalEndPoint { get; set; }
            public int ProcessId { get; set; }
        }

        public static IEnumerable<EndPointRow> GetExtendedUdpTable(bool sorted)
        {
            // MIB_UDPROW_OWNER_PID: localAddr, localPort, owningPid
            return ReadTable(true, sorted, 3, 0, 1, 2);
        }

        public static IEnumerable<EndPointRow> GetExtendedTcpTable(bool sorted)
        {
            // MIB_TCPROW_OWNER_PID: state, localAddr, localPort, remoteAddr, remotePort, owningPid
            return ReadTable(false, sorted, 6, 1, 2, 5);
        }

        private static List<EndPointRow> ReadTable(bool udp, bool sorted, int rowWords, int addrIdx, int portIdx, int pidIdx)
        {
            var rows = new List<EndPointRow>();
            int size = 0;
            // This first call, made with a null buffer, only serves to set size to the needed byte
            // count, and its status is ignored.
            Call(udp, IntPtr.Zero, ref size, sorted);
            size += 4096; // room for sockets opened between the two calls
            IntPtr table = Marshal.AllocHGlobal(size);
            try
            {
                // Any nonzero status yields an empty list rather than an exception, for example
                // when the table outgrew even the padded buffer.
                if (Call(udp, table, ref size, sorted) != 0)
                {
                    return rows;
                }
                // The buffer holds a 4-byte row count followed by rows of rowWords 4-byte words.
                // For example, UDP row 2 starts at byte 4 + 2*3*4 = 28.
                int count = Marshal.ReadInt32(table);
                for (int i = 0; i < count; i++)
                {
                    IntPtr row = table + 4 + i * rowWords * 4;
                    uint addr = (uint)Marshal.ReadInt32(row, addrIdx * 4);
                    int port = (int)(uint)Marshal.ReadInt32(row, portIdx * 4);
                    // The port word holds the port in network byte order in its low 16 bits, so
                    // the two low bytes are swapped: 0x901F becomes 0x1F90, which is port 8080.
                    // The address is passed unswapped, because IPAddress takes the network-order
                    // value as stored.
                    port = ((port & 0xFF) << 8) | ((port >> 8) & 0xFF);
                    rows.Add(new EndPointRow
                    {
                        LocalEndPoint = new IPEndPoint(new IPAddress(addr), port),
                        ProcessId = Marshal.ReadInt32(row, pidIdx * 4)
                    });
                }
            }
            finally
            {
                Marshal.FreeHGlobal(table);
            }
            return rows;
        }

        /// <summary>
        /// TCP asks for rows in every connection state (TCP_TABLE_OWNER_PID_ALL) and UDP for the
        /// owner-pid table. Both are limited to AF_INET, which is IPv4.
        /// </summary>
        private static uint Call(bool udp, IntPtr table, ref int size, bool sorted)
        {
            return udp ? GetExtendedUdpTable(table, ref size, sorted, AF_INET, UDP_TABLE_OWNER_PID, 0)
                       : GetExtendedTcpTable(table, ref size, sorted, AF_INET, TCP_TABLE_OWNER_PID_ALL, 0);
        }
    }
}
