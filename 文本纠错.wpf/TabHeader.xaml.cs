/*
 * User control for a tab header that shows a number, a text and a colour held in three dependency
 * properties. Both constructors make the control its own DataContext so its XAML can bind to Num,
 * Text and Color; the parameterised constructor sets all three after InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using 华融校对Api;

namespace 文本纠错.wpf
{
    /// <summary>
    /// TabHeader.xaml 的交互逻辑
    /// </summary>
    public partial class TabHeader : UserControl
    {
        public static readonly DependencyProperty NumProperty =
            DependencyProperty.Register("Num", typeof(int), typeof(TabHeader), new PropertyMetadata(0));

        public static readonly DependencyProperty TextProperty =
    DependencyProperty.Register("Text", typeof(string), typeof(TabHeader), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Defaults to black when no colour is given, as happens with the parameterless
        /// constructor.
        /// </summary>
        public static readonly DependencyProperty ColorProperty =
    DependencyProperty.Register("Color", typeof(SolidColorBrush), typeof(TabHeader), new PropertyMetadata(Brushes.Black));

        public TabHeader()
        {
            InitializeComponent();
            this.DataContext = this;
        }
        public TabHeader(int num,string text,SolidColorBrush color)
        {
            InitializeComponent();
            this.DataContext = this;
            Num = num;
            Text = text;
            Color = color;
        }
        public int Num
        {
            get { return (int)GetValue(NumProperty); }
            set { SetValue(NumProperty, value); }
        }
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public SolidColorBrush Color
        {
            get { return (SolidColorBrush)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }
    }
}
