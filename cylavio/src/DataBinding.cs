/*
 * Declares an empty DataBinding class and ComboBoxDataSrc, a plain pair of string properties, name
 * and value, with no behavior.
 */
using System.Windows.Controls;

namespace cylavio
{
    class DataBinding
    {
        #region 方法
        public DataBinding()
        {
        }
        #endregion
    }

    public class ComboBoxDataSrc
    {
        public string name
        {
            get;
            set;
        }

        public string value
        {
            get;
            set;
        }

    }
}
