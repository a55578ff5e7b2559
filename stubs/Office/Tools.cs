// Stand-in for the VSTO runtime (Microsoft.Office.Tools, Microsoft.Office.Tools.Word): the add-in
// base that the host starts, the custom task panes that it shows, and the factory of the ribbon.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.Office.Tools
{
    public class AddInBase
    {
        public event EventHandler Startup;

        public event EventHandler Shutdown;

        protected virtual void Initialize()
        {
        }

        /// <summary>
        /// What the host does when it loads the add-in.
        /// </summary>
        public void Start()
        {
            Initialize();
            Startup?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// What the host does when it unloads the add-in.
        /// </summary>
        public void Stop()
        {
            Shutdown?.Invoke(this, EventArgs.Empty);
        }
    }

    public class CustomTaskPaneCollection
    {
        readonly List<CustomTaskPane> panes = new List<CustomTaskPane>();

        public CustomTaskPane Add(UserControl control, string title)
        {
            var pane = new CustomTaskPane(control, title);
            panes.Add(pane);
            return pane;
        }
    }

    /// <summary>
    /// A pane holding the add-in's control; shown, it stands in a window of its own.
    /// </summary>
    public class CustomTaskPane
    {
        Form window;
        int width;

        internal CustomTaskPane(UserControl control, string title)
        {
            Control = control;
            Title = title;
        }

        public UserControl Control { get; }

        public string Title { get; }

        public int Width
        {
            get => width;
            set
            {
                width = value;
                if (window != null)
                    window.Width = value;
            }
        }

        public bool Visible
        {
            get => window != null && window.Visible;
            set
            {
                if (value && window == null)
                {
                    window = new Form { Text = Title, Width = width, Height = 600 };
                    Control.Dock = DockStyle.Fill;
                    window.Controls.Add(Control);
                    window.FormClosing += (s, e) => { e.Cancel = true; window.Hide(); };
                }
                if (window != null)
                    window.Visible = value;
            }
        }
    }
}

namespace Microsoft.Office.Tools.Word
{
    public class ApplicationFactory
    {
        readonly Microsoft.Office.Tools.Ribbon.RibbonFactory ribbonFactory = new Microsoft.Office.Tools.Ribbon.RibbonFactory();

        public Microsoft.Office.Tools.Ribbon.RibbonFactory GetRibbonFactory()
        {
            return ribbonFactory;
        }
    }
}
