/*
 * Login window that shows either a credential form or a logged-in panel, depending on IsLogined,
 * which starts from whether Service.TOKEN is set. The user name and the save-password flag bind
 * straight to Option.Instance. The password is copied into the Password property by the
 * PasswordBox change handler, because PasswordBox.Password is not a dependency property. The
 * Submit command is enabled only when both user and password are non-blank; running it stores the
 * password, reads the token, shows the result and saves the options. Logout clears the token and
 * the stored password.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Data;
using System.Diagnostics;
using 华融校对Api;

namespace 文本纠错.wpf
{
    /// <summary>
    /// LoginWindow.xaml 的交互逻辑
    /// </summary>
    public partial class LoginWindow : Window
    {
        /// <summary>
        /// Routed command for the submit button; whether it is enabled and what it does come from
        /// the CommandBinding added in InitializeCommand.
        /// </summary>
        public RoutedCommand CanSubmit = new RoutedCommand("Submit", typeof(LoginWindow));
        public LoginWindow()
        {
            InitializeComponent();
            // Must follow InitializeComponent, since it assigns the command to submit_ui, which
            // exists only once the XAML is loaded.
            InitializeCommand();
            this.DataContext = this;


            // Restores the saved password into the box; Option.Instance.Password is set to null
            // whenever SavePassword is off, so this may be empty.
            password_ui.Password = Option.Instance.Password;
            // Starts in the logged-in view whenever a token is already present.
            IsLogined = !string.IsNullOrEmpty(Service.TOKEN);
            user_ui.SetBinding(TextBox.TextProperty, new Binding(nameof(Option.Instance.User)) { Source = Option.Instance });
            // Both panels bind to the same IsLogined value with converter parameters "true" and
            // "false", so each shows the opposite login state.
            content2_ui.SetBinding(VisibilityProperty, new Binding(nameof(IsLogined)) { Source = this, Mode = BindingMode.OneWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged, Converter = new BoolVisibilityConverter(), ConverterParameter = "true" });
            content1_ui.SetBinding(VisibilityProperty, new Binding(nameof(IsLogined)) { Source = this, Mode = BindingMode.OneWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged, Converter = new BoolVisibilityConverter(), ConverterParameter = "false" });
            user_logined_ui.SetBinding(TextBlock.TextProperty, new Binding(nameof(Option.Instance.User)) { Source = Option.Instance, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            autologined_ui.SetBinding(CheckBox.IsCheckedProperty, new Binding(nameof(Option.Instance.SavePassword)) { Source = Option.Instance, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            // Messege and MessegeColor drive the status line; they are set when the login fails
            // and reset by the change handlers and by logout.
            msg_ui.SetBinding(TextBlock.TextProperty, new Binding(nameof(Messege)) { Source = this });
            msg_ui.SetBinding(TextBlock.ForegroundProperty, new Binding(nameof(MessegeColor)) { Source = this });
        }
        void InitializeCommand()
        {
            var cb = new CommandBinding();
            cb.Command = CanSubmit;
            cb.CanExecute += Cb_CanExecute;
            cb.Executed += Cb_Executed;
            CommandBindings.Add(cb);

            submit_ui.Command = CanSubmit;
        }
        public string Password { get; set; }

        /// <summary>
        /// Copies the password into the CLR Password property that Cb_CanExecute reads, then clears
        /// any earlier status message the same way a text edit does.
        /// </summary>
        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            PasswordBox p = (PasswordBox)sender;
            this.Password = p.Password;

            TextBox_TextChanged(null,null);
        }

        private void 点击申请_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("https://register.example/register.php");
        }
        public static readonly DependencyProperty IsLoginedProperty =
    DependencyProperty.Register("IsLogined", typeof(bool), typeof(LoginWindow), new PropertyMetadata(default(bool)));
        public bool IsLogined
        {
            get { return (bool)GetValue(IsLoginedProperty); }
            set { SetValue(IsLoginedProperty, value); }
        }

        public static readonly DependencyProperty MessegeProperty =
    DependencyProperty.Register("Messege", typeof(string), typeof(LoginWindow), new PropertyMetadata(string.Empty));
        public string Messege
        {
            get { return (string)GetValue(MessegeProperty); }
            set { SetValue(MessegeProperty, value); }
        }

        public static readonly DependencyProperty MessegeColorProperty =
    DependencyProperty.Register("MessegeColor", typeof(SolidColorBrush), typeof(LoginWindow), new PropertyMetadata(Brushes.Black));
        public SolidColorBrush MessegeColor
        {
            get { return (SolidColorBrush)GetValue(MessegeColorProperty); }
            set { SetValue(MessegeColorProperty, value); }
        }

        /// <summary>
        /// The stored password is set before the token is read; the outcome shown depends only on
        /// whether Service.TOKEN is empty at that point.
        /// </summary>
        private void Cb_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Option.Instance.Password = Password;
            Service.IsFirstLogin = true;
            if (!string.IsNullOrEmpty(Service.TOKEN))
            {
                IsLogined = true;
            }
            else
            {
                IsLogined = false;
                Messege = "登陆失败，请核对账号密码";
                MessegeColor = Brushes.Red;

            }
            // When SavePassword is off, the password is cleared again before Save, so it stays in
            // Option.Instance only for the length of this handler.
            if (!Option.Instance.SavePassword)
            {
                Option.Instance.Password = null;
            }
            Option.Instance.Save();
        }

        private void Cb_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Both the bound user name and the copied password must contain a non-whitespace
            // character; for example, user "a" with password "   " leaves the button disabled.
            if ((!string.IsNullOrWhiteSpace(Option.Instance.User)) && (!string.IsNullOrWhiteSpace(Password)))
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Resets the status line to an empty black message; the password handler also calls
            // this, passing null arguments.
            Messege = null;
            MessegeColor = Brushes.Black;
        }

        private void Logout_Click(object sender, RoutedEventArgs e)
        {
            // Clears the token and both the stored and the typed password, then saves before
            // switching back to the form, so a reopened window starts logged out with an empty
            // password box.
            Service.TOKEN = null;
            Option.Instance.Password = null;
            password_ui.Password = null;
            Option.Instance.Save();
            IsLogined = false;
            Messege = null;
            MessegeColor = Brushes.Black;

        }

    }
}
