/*
 * Options dialog that edits the shared Option.Instance. The CPU and request-thread combo boxes and
 * the main-width slider bind directly to Option.Instance properties. The base URL is copied into
 * the local BaseUrl property and written back only when the button is clicked, which also saves
 * and closes the window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using 华融校对Api;

namespace 文本纠错.wpf
{
    /// <summary>
    /// OptionWindow.xaml 的交互逻辑
    /// </summary>
    public partial class OptionWindow : Window
    {
        public static readonly DependencyProperty IsAutoLoginProperty =
    DependencyProperty.Register("IsAutoLogin", typeof(bool), typeof(OptionWindow), new PropertyMetadata(true));
        public bool IsAutoLogin
        {
            get { return (bool)GetValue(IsAutoLoginProperty); }
            set { SetValue(IsAutoLoginProperty, value); }
        }
        public static readonly DependencyProperty BaseUrlProperty =
    DependencyProperty.Register("BaseUrl", typeof(string), typeof(OptionWindow), new PropertyMetadata(string.Empty));
        public string BaseUrl
        {
            get { return (string)GetValue(BaseUrlProperty); }
            set { SetValue(BaseUrlProperty, value); }
        }
        public OptionWindow()
        {
            InitializeComponent();
            // Takes a copy of the URL; edits to BaseUrl reach Option.Instance only through
            // Button_Click.
            BaseUrl = Option.Instance.UrlBase;

            // Offers only core counts the machine has: with ProcessorCount 6 the list holds 1, 2,
            // 4 and 6, and a single-core machine sees only 1.
            List<object> cpuItems = new List<object>();
            cpuItems.Add(new Choice<int, string>(1, "单核运行 (1 CPUs)"));
            if (Environment.ProcessorCount >= 2) cpuItems.Add(new Choice<int, string>(2, "轻度负载 (2 CPUs)"));
            if (Environment.ProcessorCount >= 4) cpuItems.Add(new Choice<int, string>(4, "中度负载 (4 CPUs)"));
            if (Environment.ProcessorCount >= 6) cpuItems.Add(new Choice<int, string>(6, "中度负载 (6 CPUs)"));
            if (Environment.ProcessorCount >= 8) cpuItems.Add(new Choice<int, string>(8, "重度负载 (8 CPUs)"));

            // Thread choices use the same ProcessorCount limits as the CPU list.
            List<object> postItems = new List<object>();
            postItems.Add(new Choice<int, string>(1, "单核请求 (1 Threads)"));
            if (Environment.ProcessorCount >= 2) postItems.Add(new Choice<int, string>(2, "轻度请求 (2 Threads)"));
            if (Environment.ProcessorCount >= 4) postItems.Add(new Choice<int, string>(4, "快速请求 (4 Threads)"));
            if (Environment.ProcessorCount >= 6) postItems.Add(new Choice<int, string>(6, "连续请求 (6 Threads)"));
            if (Environment.ProcessorCount >= 8) postItems.Add(new Choice<int, string>(8, "强制请求 (8 Threads)"));

            cpu_used_ui.ItemsSource = cpuItems;
            cpu_used_ui.DisplayMemberPath = "Text";
            // The selection is matched by each choice's Core value against Option.Core; if the
            // stored value is not in the list, no item appears selected.
            cpu_used_ui.SelectedValuePath = "Core";
            cpu_used_ui.SetBinding(Selector.SelectedValueProperty, new Binding(nameof(Option.Core)){Source=Option.Instance });
            post_used_ui.ItemsSource = postItems;
            post_used_ui.DisplayMemberPath = "Text";
            post_used_ui.SelectedValuePath = "Core";
            post_used_ui.SetBinding(Selector.SelectedValueProperty, new Binding(nameof(Option.PostCore)) { Source = Option.Instance });

            // Two-way with PropertyChanged, so the width in Option.Instance follows the slider
            // while it is dragged, before any Save.
            mainwidth_slider_ui.SetBinding(RangeBase.ValueProperty, new Binding(nameof(Option.MainWidth)) { Source = Option.Instance, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            // Makes the window its own DataContext, so XAML bindings resolve against its
            // properties.
            this.DataContext = this;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Save persists everything currently in Option.Instance, including the values the
            // bound controls have already written.
            Option.Instance.UrlBase = BaseUrl;
            Option.Instance.Save();
            Close();
        }
    }
}
