/*
 * Holds the last server address and port together with a connected flag, filled in through a
 * four-argument constructor.
 */
namespace cylavio
{
    using Newtonsoft.Json;
    using System.Windows;
    using System.Windows.Controls;

    public struct ConnectInfo
        {
            public string lastIP;
            public int lastPort;
            public bool isConnected;

            public ConnectInfo(string ip, int port, bool b, bool login)
            {
                this.lastIP = ip;
                this.lastPort = port;
                this.isConnected = b;
            }
        }
}
