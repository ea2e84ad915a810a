/*
 * WPF application class with no members beyond Application's own.
 */
using System.Windows;

namespace Update
{
    public class App : Application
    {
    }

}
