/*
 * Creates typed WCF channels to the data server, reading the host and port from SysConfig.ini
 * through Utility on every call. Close is the counterpart for a proxy from GetSvcProxy: it aborts
 * a faulted channel instead of closing it.
 */
using System;
using System.ServiceModel;

namespace VelveTia.Common
{
    /// <summary>
    /// WCF client proxies to the DataServer's plug-in service (IPlugInService), served at
    /// http://MasterServerIP:DataServerPort/PluginSvc (SOAP, basicHttpBinding), MasterServerIP from
    /// SysConfig.ini [PrintCenter] (localhost when missing).
    /// </summary>
    public static class SvcHepler
    {
        public static T GetSvcProxy<T>()
        {
            string host = Utility.IniReadValue("PrintCenter", "MasterServerIP");
            if (string.IsNullOrEmpty(host))
            {
                host = "localhost";
            }
            string address = string.Format("http://{0}:{1}/PluginSvc", host, Utility.GetDataServerPort());
            // A new ChannelFactory is built on every call and not kept. Its receive limit is
            // raised to int.MaxValue, so replies larger than the default 65536 bytes are not
            // rejected.
            ChannelFactory<T> factory = new ChannelFactory<T>(new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, new EndpointAddress(address));
            return factory.CreateChannel();
        }

        public static void Close<T>(T proxy)
        {
            // A proxy that is not a communication object, null included, is ignored.
            ICommunicationObject channel = proxy as ICommunicationObject;
            if (channel == null)
            {
                return;
            }
            try
            {
                // Close throws on a faulted channel, so a faulted channel is aborted instead. If
                // Close fails in any other way, the catch aborts the channel too.
                if (channel.State == CommunicationState.Faulted)
                {
                    channel.Abort();
                }
                else
                {
                    channel.Close();
                }
            }
            catch (Exception)
            {
                channel.Abort();
            }
        }
    }
}
