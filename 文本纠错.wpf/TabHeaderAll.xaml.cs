/*
 * The header for the all-errors tab, holding an error type and a count as dependency properties
 * and implementing ITabHeader.
 */
using System.Windows;
using System.Windows.Controls;
using 华融校对Api;

namespace 文本纠错.wpf
{
    /// <summary>
    /// TabHeaderAll.xaml 的交互逻辑
    /// </summary>
    public partial class TabHeaderAll : UserControl, ITabHeader
    {
        /// <summary>
        /// Starts as ErrorTypeEnum.None until a type is assigned.
        /// </summary>
        public static readonly DependencyProperty ErrorTypeProperty =
    DependencyProperty.Register("ErrorType", typeof(ErrorTypeEnum), typeof(TabHeaderAll), new PropertyMetadata(ErrorTypeEnum.None));
        public ErrorTypeEnum ErrorType
        {
            get { return (ErrorTypeEnum)GetValue(ErrorTypeProperty); }
            set { SetValue(ErrorTypeProperty, value); }
        }

        /// <summary>
        /// Starts at 0, so the header shows 0 until a count is assigned.
        /// </summary>
        public static readonly DependencyProperty NumProperty =
            DependencyProperty.Register("Num", typeof(int), typeof(TabHeaderAll), new PropertyMetadata(0));
        public int Num
        {
            get { return (int)GetValue(NumProperty); }
            set { SetValue(NumProperty, value); }
        }

        /// <summary>
        /// The control binds to itself, and only Num is shown beside the fixed "全部" label.
        /// </summary>
        public TabHeaderAll()
        {
            InitializeComponent();
            this.DataContext = this;
        }
    }
}
