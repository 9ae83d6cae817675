// Stand-in for DevExpress.XtraLayout (a commercial WinForms suite no registry serves): a layout control that places
// each item's control at the item's location and size, stretching the items that reach the root group's right or
// bottom edge by what the control is wider or taller than the group was laid out for.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraLayout
{
    public enum SizeConstraintsType { Custom }

    public class LayoutAppearanceCollection
    {
        public AppearanceObject DisabledLayoutGroupCaption { get; } = new AppearanceObject();
        public AppearanceObject DisabledLayoutItem { get; } = new AppearanceObject();
    }

    public class OptionsCustomizationForm
    {
        public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
    }

    public class OptionsFocus
    {
        public bool EnableAutoTabOrder { get; set; }
    }

    public class LayoutControl : ContainerControl, ISupportInitialize
    {
        public LayoutAppearanceCollection Appearance { get; } = new LayoutAppearanceCollection();
        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();
        public OptionsFocus OptionsFocus { get; } = new OptionsFocus();
        public LayoutControlGroup Root { get; set; }

        /// <summary>
        /// BeginInit does nothing in this stub, so layout is not held back between BeginInit and
        /// EndInit; EndInit only forces one layout pass.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { PerformLayout(); }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (Root == null) return;
            var inner = new Size(Root.Size.Width - Root.Padding.Left - Root.Padding.Right, Root.Size.Height - Root.Padding.Top - Root.Padding.Bottom);
            int extraWidth = ClientSize.Width - Root.Size.Width, extraHeight = ClientSize.Height - Root.Size.Height;
            // Only items placed directly in Root are laid out. Controls inside a nested group are
            // skipped and stay where they are, whereas DevExpress lays out every level of groups.
            foreach (var item in Root.Items)
            {
                if (!(item is LayoutControlItem ci) || ci.Control == null) continue;
                // Unlike DevExpress, this stub ignores MinSize, MaxSize and SizeConstraintsType.
                // An item touching the right or bottom edge grows or shrinks by the whole
                // difference, with only zero as a floor. No caption is drawn for TextVisible or
                // TextSize either.
                int width = ci.Size.Width + (ci.Location.X + ci.Size.Width >= inner.Width ? extraWidth : 0);
                int height = ci.Size.Height + (ci.Location.Y + ci.Size.Height >= inner.Height ? extraHeight : 0);
                ci.Control.Bounds = new Rectangle(Root.Location.X + Root.Padding.Left + ci.Location.X, Root.Location.Y + Root.Padding.Top + ci.Location.Y,
                    Math.Max(0, width), Math.Max(0, height));
            }
        }
    }

    public class BaseLayoutItem : ISupportInitialize
    {
        public string Name { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public bool TextVisible { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class LayoutControlItem : BaseLayoutItem
    {
        public Control Control { get; set; }
        public Size MaxSize { get; set; }
        public Size MinSize { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public Size TextSize { get; set; }
        public int TextToControlDistance { get; set; }
    }

    public class LayoutControlGroup : BaseLayoutItem
    {
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public bool GroupBordersVisible { get; set; }
        public List<BaseLayoutItem> Items { get; } = new List<BaseLayoutItem>();
        public Utils.Padding Padding { get; set; }
    }
}

namespace DevExpress.XtraLayout.Utils
{
    public struct Padding
    {
        public Padding(int left, int right, int top, int bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public int Left { get; }
        public int Right { get; }
        public int Top { get; }
        public int Bottom { get; }
    }
}
