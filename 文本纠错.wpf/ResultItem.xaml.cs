/*
 * A result entry that reacts to clicks: releasing the left button marks its Datum as selected, and
 * the Datum's PropertyChanged notification then sets BorderThiness. The control follows its
 * DataContext, so it listens only to the Datum it currently shows. It also declares a bubbling
 * Select routed event and a DatumEventArgs type that carries a Datum.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using 华融校对Api;

namespace 文本纠错.wpf
{
    /// <summary>
    /// ResultItem.xaml 的交互逻辑
    /// </summary>
    public partial class ResultItem : UserControl
    {
        /// <summary>
        /// Defaults to the shared Brushes.Black, which is frozen, so assign a new brush instead of
        /// changing this one's Color.
        /// </summary>
        public static readonly DependencyProperty ColorProperty =
    DependencyProperty.Register("Color", typeof(SolidColorBrush), typeof(ResultItem), new PropertyMetadata(Brushes.Black));
        public SolidColorBrush Color
        {
            get { return (SolidColorBrush)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        public ResultItem()
        {
            InitializeComponent();
            this.MouseLeftButtonUp += ResultItem_MouseLeftButtonUp;
            this.DataContextChanged += ResultItem_DataContextChanged;
        }

        /// <summary>
        /// Only a Datum context is hooked; selection changes on it drive the border width.
        /// </summary>
        private void ResultItem_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Datum old = e.OldValue as Datum;
            if (old != null)
            {
                // Unhooking the previous Datum stops a reused control from changing its border
                // when an item it no longer shows is selected.
                old.PropertyChanged -= Datum_PropertyChanged;
            }
            Datum d = e.NewValue as Datum;
            if (d != null)
            {
                d.PropertyChanged += Datum_PropertyChanged;
            }
        }

        /// <summary>
        /// Selected items get a 2-pixel border in the item colour; others get none.
        /// </summary>
        private void Datum_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            Datum d = (Datum)sender;
            // Other property changes on the Datum are ignored.
            if (e.PropertyName == nameof(Datum.IsSelect))
            {
                if (d.IsSelect)
                {
                    BorderThiness = 2;
                }
                else
                {
                    BorderThiness = 0;
                }
            }
        }

        /// <summary>
        /// DataContext must be a Datum, or the cast throws.
        /// </summary>
        private void ResultItem_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Datum d = (Datum)this.DataContext;
            // A click only ever sets IsSelect to true; the border returns to 0 only when something
            // else sets it to false and raises PropertyChanged.
            d.IsSelect = true;
        }
        /// <summary>
        /// Bubbles from this control up through its ancestors; handlers are of type EventHandler.
        /// </summary>
        public static readonly RoutedEvent SelectEvent =
EventManager.RegisterRoutedEvent("SelectEvent", RoutingStrategy.Bubble, typeof(EventHandler), typeof(ResultItem));

        public event EventHandler Select
        {
            add
            {
                // The CLR event forwards to the routed event, so handlers can also be attached on
                // any ancestor.
                this.AddHandler(SelectEvent, value);
            }
            remove
            {
                this.RemoveHandler(SelectEvent, value);
            }
        }

        /// <summary>
        /// Starts at 0, so no border shows until the first IsSelect change arrives.
        /// </summary>
        public static readonly DependencyProperty BorderThinessProperty =
    DependencyProperty.Register("BorderThiness", typeof(int), typeof(ResultItem), new PropertyMetadata(0));
        public int BorderThiness
        {
            get { return (int)GetValue(BorderThinessProperty); }
            set { SetValue(BorderThinessProperty, value); }
        }
    }

    /// <summary>
    /// Carries the Datum a routed event refers to.
    /// </summary>
    public class DatumEventArgs : RoutedEventArgs
    {
        public Datum Datum;
        /// <summary>
        /// The constructor only passes the routed event and source to the base; Datum must be
        /// assigned after construction.
        /// </summary>
        public DatumEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
        }
    }
}
