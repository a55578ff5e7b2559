/*
 * Reports whether the machine has a usable network connection.
 */
using System.Net.NetworkInformation;

namespace 文本纠错
{
    public static class CheckNetwork
    {
        /// <summary>
        /// 是否有可用的网络连接
        /// </summary>
        public static bool IsConnectInternet()
        {
            // This only checks that some non-loopback interface is up; it does not test whether
            // the internet can be reached.
            return NetworkInterface.GetIsNetworkAvailable();
        }
    }
}
