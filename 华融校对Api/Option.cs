/*
 * Wraps the generated user settings in one shared object: each property reads and writes
 * Settings.Default directly, some setters clamp the value first, and settings change notifications
 * are raised again with this object as sender, so bindings to Option see them. Values reach disk
 * only through Save, which the finalizer also calls.
 */
using 华融校对Api.Properties;
using System;
using System.ComponentModel;

namespace 华融校对Api
{
    public class Option : INotifyPropertyChanged
    {
        private static Option _Instance;

        public Option()
        {
            // Settings.Default is a single static instance, so every Option created, not only
            // Instance, receives its change events.
            Settings.Default.PropertyChanged += Default_PropertyChanged;
        }

        private void Default_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 全局拥有自动更新的主配置，还可以被继承。
        /// </summary>
        public static Option Instance
        {
            // Created on first read; later reads return the same object.
            get
            {
                if (_Instance == null)
                {
                    _Instance = new Option();
                }
                return _Instance;
            }
        }



        public int Core
        {
            get
            {
                return Settings.Default.Core;
            }
            set
            {
                // Clamped to between 1 and the processor count; on an 8-core machine 0 becomes 1
                // and 16 becomes 8.
                if (value < 1) value = 1;
                if (value > Environment.ProcessorCount) value = Environment.ProcessorCount;
                Settings.Default.Core = value;
            }
        }

        public int MainWidth
        {
            get
            {
                return Settings.Default.MainWidth;
            }
            set
            {
                // Kept between 300 and 1000: 250 is stored as 300, 1200 as 1000.
                if (value < 300) value = 300;
                if (value > 1000) value = 1000;
                Settings.Default.MainWidth = value;
            }
        }

        public string UrlBase
        {
            get
            {
                return Settings.Default.UrlBase;
            }
            set
            {
                // Service appends "api/" directly to this value, so it is expected to end with a
                // slash.
                Settings.Default.UrlBase = value;
            }
        }



        public void Save()
        {
            Settings.Default.Save();
        }
        public int PostCore
        {
            get
            {
                return Settings.Default.PostCore;
            }
            set
            {
                // Same clamp as Core: at least 1, at most the processor count.
                if (value < 1) value = 1;
                if (value > Environment.ProcessorCount) value = Environment.ProcessorCount;
                Settings.Default.PostCore = value;
            }
        }

        public string User
        {
            get
            {
                return Settings.Default.user;
            }
            set
            {
                Settings.Default.user = value;
            }
        }
        
        public string Password
        {
            get
            {
                return Settings.Default.pass;
            }
            set
            {
                Settings.Default.pass = value;
            }
        }
        public bool SavePassword
        {
            get
            {
                return Settings.Default.SavePassword;
            }
            set
            {
                Settings.Default.SavePassword = value;
            }
        }
        public DateTime LastLoginTime
        {
            get
            {
                return Settings.Default.LastLoginTime;
            }
            set
            {
                Settings.Default.LastLoginTime = value;
            }
        }

        public string Token
        {
            get
            {
                // A null or empty stored token both read as string.Empty, so callers only need an
                // emptiness check.
                if (!string.IsNullOrEmpty(Settings.Default.Token))
                {
                    return Settings.Default.Token;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                Settings.Default.Token = value ;
            }
        }
        /// <summary>
        /// Persists settings when the garbage collector finalizes the object, at a time the
        /// collector chooses; call Save to write at a known point.
        /// </summary>
        ~Option()
        {
            Save();
        }
    }
}
