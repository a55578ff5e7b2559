/*
 * A tab header control holding the error type it stands for, a count, a label and a brush as
 * dependency properties, and implementing ITabHeader. The values live only on the control; the
 * XAML reads them because the control binds to itself.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using 华融校对Api;

namespace 文本纠错.wpf
{
    /// <summary>
    /// TabHeader2.xaml 的交互逻辑
    /// </summary>
    public partial class TabHeader2 : UserControl, ITabHeader
    {
        /// <summary>
        /// Registered without a CLR wrapper, so it is reached through GetValue and SetValue only.
        /// </summary>
        public static readonly DependencyProperty OwnerProperty =
            DependencyProperty.Register("Owner", typeof(Main), typeof(TabHeader2), new PropertyMetadata(null));

        /// <summary>
        /// Starts as ErrorTypeEnum.None, so a header shows no particular error type until one is
        /// assigned.
        /// </summary>
        public static readonly DependencyProperty ErrorTypeProperty =
    DependencyProperty.Register("ErrorType", typeof(ErrorTypeEnum), typeof(TabHeader2), new PropertyMetadata(ErrorTypeEnum.None));
        public ErrorTypeEnum ErrorType
        {
            get { return (ErrorTypeEnum)GetValue(ErrorTypeProperty); }
            set { SetValue(ErrorTypeProperty, value); }
        }

        /// <summary>
        /// Starts at 0 until a count is assigned.
        /// </summary>
        public static readonly DependencyProperty NumProperty =
            DependencyProperty.Register("Num", typeof(int), typeof(TabHeader2), new PropertyMetadata(0));
        public int Num
        {
            get { return (int)GetValue(NumProperty); }
            set { SetValue(NumProperty, value); }
        }

        /// <summary>
        /// Starts as the empty string rather than null, so the bound label shows nothing at first.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
    DependencyProperty.Register("Text", typeof(string), typeof(TabHeader2), new PropertyMetadata(string.Empty));
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Defaults to the shared Brushes.Black, which is frozen, so assign a new brush instead of
        /// changing this one's Color.
        /// </summary>
        public static readonly DependencyProperty ColorProperty =
    DependencyProperty.Register("Color", typeof(SolidColorBrush), typeof(TabHeader2), new PropertyMetadata(Brushes.Black));
        public SolidColorBrush Color
        {
            get { return (SolidColorBrush)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        /// <summary>
        /// The control is its own DataContext, so the XAML's Text, Num and Color bindings read
        /// these properties.
        /// </summary>
        public TabHeader2()
        {
            InitializeComponent();
            this.DataContext = this;
        }
    }
}
