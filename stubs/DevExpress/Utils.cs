// Stand-in for DevExpress.Utils and DevExpress.LookAndFeel (a commercial WinForms suite no registry serves): the
// appearance settings and enums the journal window sets. The skin engine is a renderer these machines lack: the
// look-and-feel component only keeps the skin name.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Center }
    public enum FormatType { Numeric }
    public enum DefaultBoolean { True }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }

    public class FormatInfo
    {
        public string FormatString { get; set; }
        public FormatType FormatType { get; set; }
    }

    public class AppearanceObject
    {
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public LinearGradientMode GradientMode { get; set; }
        public Image Image { get; set; }
        public Image DisabledImage { get; set; }
        public Image HoverImage { get; set; }
        public Image PressedImage { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();

        // Puts the font and colour on the control; the alignment goes through the caller's own property.
        internal void ApplyTo(Control control)
        {
            if (Options.UseFont && Font != null) control.Font = Font;
            if (!ForeColor.IsEmpty) control.ForeColor = ForeColor;
        }

        internal static HorizontalAlignment ToHorizontal(HorzAlignment a) =>
            a == HorzAlignment.Center ? HorizontalAlignment.Center : HorizontalAlignment.Left;
    }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public string SkinName { get; set; }
    }

    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel(IContainer container) { container.Add(this); }

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }
}
