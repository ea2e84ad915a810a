using System.Windows;

[assembly: log4net.Config.XmlConfigurator(ConfigFile = "Log4NetUpdate.xml")]

namespace AutoUpdate
{
    public partial class App : Application
    {
    }
}
