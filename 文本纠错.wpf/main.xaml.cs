/*
 * A user control that shows a list of Datum items, with tab buttons that filter it by error type
 * and keep a count per type. Each instance is given a Guid Id and added to the static Instances
 * collection, so the value converters, which receive only that Id from a binding, can look the
 * control up and read its All_List. Add, Remove, Clear and FromBookmarksave run on the UI thread
 * through Dispatcher.Invoke. Add and Remove keep All_List in the same order as the sorted _List
 * and adjust the tab counters. Selection comes from the ListView or from a Datum's IsSelect change
 * and goes to OnSelect, which raises Select and scrolls the item into view. Buttons tagged submit
 * or remove raise Select_Submit or Select_Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using 华融校对Api;
using 文本纠错.wpf.Properties;
using System.Collections.ObjectModel;

namespace 文本纠错.wpf
{
    /// <summary>
    /// The parameter must be a Main's Id and value an int error type. When that Main's SelectIndex
    /// is positive, it returns a new collection of the items whose errorType equals value;
    /// otherwise it returns the live All_List.
    /// </summary>
    internal class ListConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var id = (Guid)parameter;
            var main = Main.Instances[id];
            var index = (int)value;
            var old = main.All_List;
            if (main.SelectIndex > 0)
            {
                // The result is a copy, so later inserts into or removals from All_List do not
                // show in it.
                var list = new ObservableCollection<Datum>(old.Where(p => p.errorType == index));
                return list;
            }
            else
            {
                return old;
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    internal class ListConverter2 : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int SelectIndex;
            Guid id;
            // The two values may arrive in either order. Whichever one is a Guid is taken as the
            // Id and the other is cast to int, so any other pair of types throws
            // InvalidCastException.
            if (values[0] is Guid)
            {
                id = (Guid)values[0];
                SelectIndex = (int)values[1];
            }
            else
            {
                id = (Guid)values[1];
                SelectIndex = (int)values[0];
            }


            var main = Main.Instances[id];
            var old = main.All_List;
            // Zero or less means the "all" tab and returns the live collection, so inserts and
            // removals show at once. A positive index returns a view of All_List filtered on
            // errorType, which follows its later inserts and removals too.
            if (SelectIndex > 0)
            {
                // For example, SelectIndex 2 shows only items whose errorType is 2.
                return new ListCollectionView(old) { Filter = p => ((Datum)p).errorType == SelectIndex };
            }
            else
            {
                return old;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Main.xaml 的交互逻辑
    /// </summary>
    public partial class Main : UserControl
    {
        /// <summary>
        /// A sorted copy used only to find where Add should insert. It must hold the same items in
        /// the same order as All_List, or the insert index goes wrong.
        /// </summary>
        List<Datum> _List;

        public static readonly DependencyProperty All_ListProperty =
          DependencyProperty.Register("All_List", typeof(ObservableCollection<Datum>),
            typeof(Main),
            new PropertyMetadata(null));

        public ObservableCollection<Datum> All_List
        {
            get => (ObservableCollection<Datum>)GetValue(All_ListProperty);
            set => SetValue(All_ListProperty, value);
        }

        public Guid Id { get; private set; }

        public Main()
        {
            Id = System.Guid.NewGuid();
            // Id and registration come before InitializeComponent, so bindings evaluated while the
            // markup loads can already find this control through Instances.
            Instances.Add(this);
            InitializeComponent();
            this.DataContext = this;

            All_List = new ObservableCollection<Datum>();
            _List = new List<Datum>();
            // Clear zeroes every header in this list, 所有提示_ui included.
            Headers = new List<ITabHeader>();
            Headers.Add(错误_ui);
            Headers.Add(疑似错误_ui);
            Headers.Add(严重错误_ui);
            Headers.Add(所有提示_ui);

            // Catches every Button click that bubbles up from inside the control, including clicks
            // from item templates.
            this.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(SubmitHandler));
        }

        public static MainCollection Instances = new MainCollection();

        public static readonly DependencyProperty SelectIndexProperty =
          DependencyProperty.Register(nameof(SelectIndex), typeof(int),
            typeof(Main),
            new PropertyMetadata(0));

        /// <summary>
        /// Zero or less means the unfiltered list. Button_Click sets it to a tab's error type
        /// number.
        /// </summary>
        public int SelectIndex
        {
            get => (int)GetValue(SelectIndexProperty); set
            {
                SetValue(SelectIndexProperty, value);
            }
        }

        public List<ITabHeader> Headers;

        /// <summary>
        /// Callers on any thread wait for the UI thread. Example: if _List holds [a, c] and b sorts
        /// between them, Sort gives [a, b, c], IndexOf returns 1, and b is inserted at index 1 of
        /// All_List.
        /// </summary>
        public void Add(Datum datum)
        {
            this.Dispatcher.Invoke(() =>
            {
                _List.Add(datum);
                _List.Sort();
                int index = _List.IndexOf(datum);
                All_List.Insert(index, datum);
                // Once subscribed, setting IsSelect to true anywhere leads to OnSelect. Remove and
                // Clear unsubscribe.
                datum.PropertyChanged += Datum_IsSelect_PropertyChanged;
                // The matching type tab is counted here, and the all-tips counter goes up for
                // every item, whether or not a match was found.
                var header = Headers.FirstOrDefault(p => p.ErrorType == datum.ErrorType);
                if (header != null)
                    header.Num++;
                所有提示_ui.Num++;
            });
        }

        /// <summary>
        /// Fires on any property change of the item, so a change while IsSelect is already true
        /// calls OnSelect again.
        /// </summary>
        private void Datum_IsSelect_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var model = sender as Datum;
            if (model.IsSelect)
            {
                OnSelect(model);
            }
        }

        /// <summary>
        /// Clears IsSelect on every item in the list's source, then sets it on the new selection.
        /// Through the PropertyChanged subscription, that calls OnSelect.
        /// </summary>
        private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var listview = sender as ListView;
            var list = listview.ItemsSource as ObservableCollection<Datum>;
            foreach (var item in list)
            {
                item.IsSelect = false;
            }
            var model = listview.SelectedItem as Datum;
            if (model != null)
                model.IsSelect = true;
        }

        /// <summary>
        /// The button's Content is its ITabHeader. Changing SelectIndex makes the bound converters
        /// produce the filtered list again, and all selection is cleared.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;
            var item = btn.Content as ITabHeader;
            SelectIndex = (int)item.ErrorType;
            foreach (var item2 in All_List)
            {
                item2.IsSelect = false;
            }
        }

        /// <summary>
        /// Looks the item up by Id, so a missing item changes nothing and the counters only fall
        /// for items actually held.
        /// </summary>
        public void Remove(Datum datum)
        {
            this.Dispatcher.Invoke(() =>
            {


                var item = All_List.FirstOrDefault(p => p.Id == datum.Id);
                if (item != null)
                {
                    All_List.Remove(item);
                    _List.Remove(datum);
                    datum.PropertyChanged -= Datum_IsSelect_PropertyChanged;
                    var header = Headers.FirstOrDefault(p => p.ErrorType == datum.ErrorType);
                    if (header != null)
                        header.Num--;
                    所有提示_ui.Num--;
                }
            });
        }

        /// <summary>
        /// Returns the first item with that bookmark value, or null.
        /// </summary>
        public Datum FromBookmarksave(string Bookmarksave)
        {
            return this.Dispatcher.Invoke(() =>
            {
                return All_List.FirstOrDefault(p => p.Bookmarksave == Bookmarksave);
            });
        }

        /// <summary>
        /// Unsubscribes before clearing, so the removed items stop routing into OnSelect.
        /// </summary>
        public void Clear()
        {
            this.Dispatcher.Invoke(() =>
            {
                foreach (var item in All_List)
                {
                    item.PropertyChanged -= Datum_IsSelect_PropertyChanged;
                }
                All_List.Clear();
                _List.Clear();
                foreach (var item in Headers)
                {
                    item.Num = 0;
                }
            });
        }

        /// <summary>
        /// Every bubbled click is marked handled. Only a Button tagged submit or remove whose
        /// DataContext is a Datum raises an event.
        /// </summary>
        void SubmitHandler(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var btn = e.OriginalSource as Button;
            if (btn?.Tag as string == "submit")
            {
                var model = btn.DataContext as Datum;
                if (model != null)
                    OnSelectSubmit(model);
            }
            else if (btn?.Tag as string == "remove")
            {
                var model = btn.DataContext as Datum;
                if (model != null)
                    OnSelectCancel(model);
            }
        }

        void SelectHandler(object sender, RoutedEventArgs e)
        {
            // Throws InvalidCastException for any routed args that are not DatumEventArgs.
            var args = (DatumEventArgs)e;
            args.Handled = true;
            OnSelect(args.Datum);
        }

        /// <summary>
        /// Raised by buttons tagged submit, while Select_Cancel comes from remove and Select comes
        /// from OnSelect.
        /// </summary>
        public event EventHandler<Datum> Select_Submit;

        public event EventHandler<Datum> Select_Cancel;

        public event EventHandler<Datum> Select;

        public void OnSelectSubmit(Datum datum)
        {
            if (Select_Submit != null)
            {
                Select_Submit(this, datum);
            }
        }

        public void OnSelectCancel(Datum datum)
        {
            if (Select_Cancel != null)
            {
                Select_Cancel(this, datum);
            }
        }

        public void OnSelect(Datum datum)
        {
            if (Select != null)
            {
                Select(this, datum);
            }

            // Setting the others to false raises PropertyChanged, but
            // Datum_IsSelect_PropertyChanged ignores false, so this does not recurse.
            foreach (var item in All_List)
            {
                if (item.Id != datum.Id)
                {
                    item.IsSelect = false;
                }
            }


            // Returns null when the item has no generated container, for example when the current
            // filter hides it. Then no scrolling is done.
            DependencyObject dependencyObject =
                list_ui.ItemContainerGenerator.ContainerFromItem(datum);

            var presenter = dependencyObject as ContentPresenter;
            if (presenter == null)
                return;
            //通过这两个东西滚动条的位置和itemscontrol的位置对比

            var offset = new Point(0, scrollviewer_ui.VerticalOffset);
            // Maps the point at height VerticalOffset inside the container into scrollviewer
            // coordinates, which gives the item's top in content coordinates. For example, offset
            // 200 with the item 50 below the viewport top gives p.Y 250.
            Point p = presenter.TransformToVisual(scrollviewer_ui).Transform(offset);
            if (p.Y > offset.Y)
            {
                // Scrolls only when the item lies more than 90% of main_ui's height below the top.
                // Example: height 500, offset 200, p.Y 700 gives 500 > 450, so the view scrolls to
                // 600 and the item sits 100 below the top.
                if (p.Y - offset.Y > main_ui.ActualHeight * 0.9)
                {
                    if (p.Y > 100)
                    {
                        scrollviewer_ui.ScrollToVerticalOffset(p.Y - 100);
                    }
                    else
                    {
                        scrollviewer_ui.ScrollToVerticalOffset(0);
                    }


                }
            }
            // An item above the viewport is brought back with a 100-unit margin, but the offset
            // never goes below 0.
            if (p.Y < offset.Y)
            {
                if (p.Y > 100)
                {
                    scrollviewer_ui.ScrollToVerticalOffset(p.Y - 100);
                }
                else
                {
                    scrollviewer_ui.ScrollToVerticalOffset(0);
                }
            }

        }


        /// <summary>
        /// Starts at obj's parent, not obj itself. Returns the first ancestor of type T whose Name
        /// matches, or the first T of any name when name is null or empty, or null at the root.
        /// </summary>
        public static T GetParentObject<T>(DependencyObject obj, string name)
       where T : FrameworkElement
        {
            DependencyObject parent = VisualTreeHelper.GetParent(obj);

            while (parent != null)
            {
                if (parent is T && (((T)parent).Name == name | string.IsNullOrEmpty(name)))
                {
                    return (T)parent;
                }

                parent = VisualTreeHelper.GetParent(parent);
            }

            return null;
        }
    }
}
