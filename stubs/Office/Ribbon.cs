// Stand-in for the VSTO runtime's ribbon (Microsoft.Office.Tools.Ribbon, Microsoft.Office.Core):
// a ribbon holds tabs, groups and buttons made by its factory; the host raises Load and presses
// buttons with PerformLoad and PerformClick.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Microsoft.Office.Core
{
    public enum RibbonControlSize
    {
        RibbonControlSizeRegular = 0,
        RibbonControlSizeLarge = 1
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);

    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);

    public class RibbonUIEventArgs : EventArgs
    {
    }

    public class RibbonControlEventArgs : EventArgs
    {
        internal RibbonControlEventArgs(RibbonControl control)
        {
            Control = control;
        }

        public RibbonControl Control { get; }
    }

    public class RibbonFactory
    {
        internal readonly List<RibbonBase> Ribbons = new List<RibbonBase>();

        public RibbonPosition RibbonPosition { get; } = new RibbonPosition();

        public RibbonTab CreateRibbonTab()
        {
            return new RibbonTab();
        }

        public RibbonGroup CreateRibbonGroup()
        {
            return new RibbonGroup();
        }

        public RibbonButton CreateRibbonButton()
        {
            return new RibbonButton();
        }
    }

    public class RibbonPosition
    {
        /// <summary>
        /// The built-in tab that this one stands before.
        /// </summary>
        public string BeforeId { get; private set; }

        public RibbonPosition BeforeOfficeId(string officeId)
        {
            return new RibbonPosition { BeforeId = officeId };
        }
    }

    /// <summary>
    /// What ribbons, tabs and groups share: a name and the designer's layout calls, which lay
    /// nothing out here.
    /// </summary>
    public class RibbonComponent : Component
    {
        public string Name { get; set; }

        public void SuspendLayout()
        {
        }

        public void ResumeLayout(bool performLayout)
        {
        }

        public void PerformLayout()
        {
        }
    }

    public class RibbonBase : RibbonComponent
    {
        public RibbonBase(RibbonFactory factory)
        {
            Factory = factory;
            factory.Ribbons.Add(this);
        }

        public RibbonFactory Factory { get; }

        public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();

        public string RibbonType { get; set; }

        public event RibbonUIEventHandler Load;

        public void PerformLoad()
        {
            Load?.Invoke(this, new RibbonUIEventArgs());
        }
    }

    public class RibbonCollectionBase
    {
        readonly RibbonFactory factory;

        protected RibbonCollectionBase(RibbonFactory factory)
        {
            this.factory = factory;
        }

        public T GetRibbon<T>() where T : RibbonBase
        {
            return factory.Ribbons.OfType<T>().FirstOrDefault();
        }
    }

    public class RibbonTab : RibbonComponent
    {
        public List<RibbonGroup> Groups { get; } = new List<RibbonGroup>();

        public string Label { get; set; }

        public RibbonPosition Position { get; set; }
    }

    public class RibbonGroup : RibbonComponent
    {
        public List<RibbonControl> Items { get; } = new List<RibbonControl>();

        public string Label { get; set; }
    }

    public class RibbonControl : RibbonComponent
    {
        public bool Visible { get; set; } = true;

        public bool Enabled { get; set; } = true;
    }

    public class RibbonButton : RibbonControl
    {
        public string Label { get; set; }

        public System.Drawing.Image Image { get; set; }

        public Microsoft.Office.Core.RibbonControlSize ControlSize { get; set; }

        public bool ShowImage { get; set; }

        public event RibbonControlEventHandler Click;

        /// <summary>
        /// A press of the button, which a disabled button ignores.
        /// </summary>
        public void PerformClick()
        {
            if (Enabled)
                Click?.Invoke(this, new RibbonControlEventArgs(this));
        }
    }
}
