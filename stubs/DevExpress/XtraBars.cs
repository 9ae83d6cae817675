// Stand-in for DevExpress.XtraBars (a commercial WinForms suite no registry serves): a bar manager that, once
// initialized, shows each bar's items in the dock control on the bar's side; a static item shows its caption there.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public enum BarCanDockStyle { Bottom }
    public enum BarDockStyle { Left, Top, Right, Bottom }

    public class BarManager : Component, ISupportInitialize
    {
        public BarManager(IContainer container) { container.Add(this); }

        /// <summary>
        /// AllowCustomization, MaxItemId and the bar options are only stored in this stub, and
        /// nothing reads them. DevExpress's bar manager acts on them.
        /// </summary>
        public bool AllowCustomization { get; set; }
        public List<Bar> Bars { get; } = new List<Bar>();
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public Control Form { get; set; }
        public List<BarItem> Items { get; } = new List<BarItem>();
        public int MaxItemId { get; set; }
        public Bar StatusBar { get; set; }

        public void BeginInit() { }

        /// <summary>
        /// In this stub items appear only when EndInit runs, as labels in the dock control on the
        /// bar's side, and bars added afterwards are never shown. DevExpress lays bars out as they
        /// change.
        /// </summary>
        public void EndInit()
        {
            foreach (var bar in Bars)
            {
                var side = bar.DockStyle == BarDockStyle.Left ? DockStyle.Left : bar.DockStyle == BarDockStyle.Top ? DockStyle.Top
                    : bar.DockStyle == BarDockStyle.Right ? DockStyle.Right : DockStyle.Bottom;
                var dock = DockControls.Find(d => d.Dock == side);
                if (dock == null) continue;
                foreach (var link in bar.LinksPersistInfo)
                {
                    link.Item.Appearance.ApplyTo(link.Item.Label);
                    dock.Controls.Add(link.Item.Label);
                }
            }
        }
    }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; }
        public bool DisableClose { get; set; }
        public bool DisableCustomization { get; set; }
        public bool DrawDragBorder { get; set; }
        public bool UseWholeRow { get; set; }
    }

    public class Bar
    {
        public string BarName { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
        public BarOptions OptionsBar { get; } = new BarOptions();
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) { Item = item; }

        public BarItem Item { get; }
    }

    public class BarItem : Component
    {
        internal readonly Label Label = new Label { Dock = DockStyle.Left, AutoSize = true, TextAlign = ContentAlignment.MiddleLeft };

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public int Id { get; set; }
        public string Name { get; set; }

        public string Caption
        {
            get => Label.Text;
            set => Label.Text = value;
        }

        public void Refresh() => Label.Refresh();
    }

    public class BarStaticItem : BarItem
    {
        StringAlignment textAlignment;

        public StringAlignment TextAlignment
        {
            get => textAlignment;
            set
            {
                textAlignment = value;
                Label.TextAlign = value == StringAlignment.Center ? ContentAlignment.MiddleCenter : value == StringAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
            }
        }
    }

    public class BarDockControl : Panel
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
}
