// Stand-in for DevExpress.XtraEditors (a commercial WinForms suite no registry serves): the form, panel, button,
// label, text, date and image combo editors of the journal window, each on the WinForms control it stands for.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { TopCenter }

    public class XtraForm : Form
    {
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public PanelControl() { BorderStyle = BorderStyle.FixedSingle; }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class SimpleButton : Button
    {
        ImageLocation imageLocation;

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public ImageLocation ImageLocation
        {
            get => imageLocation;
            set
            {
                imageLocation = value;
                ImageAlign = ContentAlignment.TopCenter;
                TextAlign = ContentAlignment.BottomCenter;
                TextImageRelation = TextImageRelation.ImageAboveText;
            }
        }

        /// <summary>
        /// In this stub the appearance reaches the control only when the control is created, so
        /// later changes to it are not shown. DevExpress applies appearance changes as they happen.
        /// </summary>
        protected override void OnCreateControl()
        {
            Appearance.ApplyTo(this);
            base.OnCreateControl();
        }
    }

    public class LabelControl : Label
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        protected override void OnCreateControl()
        {
            Appearance.ApplyTo(this);
            TextAlign = Appearance.TextOptions.HAlignment == HorzAlignment.Center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
            base.OnCreateControl();
        }
    }

    public class TextEdit : TextBox
    {
        public RepositoryItemTextEdit Properties { get; } = new RepositoryItemTextEdit();

        public event EventHandler EditValueChanged;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            EditValueChanged?.Invoke(this, e);
        }

        protected override void OnCreateControl()
        {
            Properties.Appearance.ApplyTo(this);
            if (Properties.Appearance.Options.UseTextOptions)
                TextAlign = AppearanceObject.ToHorizontal(Properties.Appearance.TextOptions.HAlignment);
            base.OnCreateControl();
        }
    }

    /// <summary>A date picker whose check box stands for a set date: unchecked, EditValue is null.</summary>
    public class DateEdit : DateTimePicker
    {
        public DateEdit()
        {
            Format = DateTimePickerFormat.Short;
            ShowCheckBox = true;
            Checked = false;
        }

        public RepositoryItemDateEdit Properties { get; } = new RepositoryItemDateEdit();

        /// <summary>
        /// In this stub EditValue is read-only and gives only the date part, or null when the box
        /// is unchecked. DevExpress's DateEdit lets callers set EditValue.
        /// </summary>
        public object EditValue => Checked ? (DateTime?)Value.Date : null;
    }

    public class ImageComboBoxEdit : ComboBox
    {
        public ImageComboBoxEdit()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            Properties = new RepositoryItemImageComboBox(this);
        }

        public RepositoryItemImageComboBox Properties { get; }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Combo }

    public class EditorButton
    {
        public EditorButton() { }
        /// <summary>
        /// The button kind is ignored in this stub.
        /// </summary>
        public EditorButton(ButtonPredefines kind) { }
    }

    public class ImageComboBoxItem
    {
        /// <summary>
        /// The value and image index are dropped in this stub, while DevExpress's item keeps both.
        /// </summary>
        public ImageComboBoxItem(string description, object value, int imageIndex) { Description = description; }

        public string Description { get; set; }

        public override string ToString() => Description;
    }

    /// <summary>The items of an image combo box, kept in the combo box's own list.</summary>
    public class ImageComboBoxItemCollection
    {
        readonly ComboBox owner;

        internal ImageComboBoxItemCollection(ComboBox owner) { this.owner = owner; }

        public void AddRange(ImageComboBoxItem[] items) => owner.Items.AddRange(items);
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum AutoCompleteType { Default }
    public enum MaskType { None, DateTime }

    /// <summary>
    /// Mask settings are only stored in this stub, and no text edit enforces them. DevExpress
    /// applies the mask to the user's input.
    /// </summary>
    public class MaskProperties
    {
        public AutoCompleteType AutoComplete { get; set; }
        public bool BeepOnError { get; set; }
        public string EditMask { get; set; }
        public bool IgnoreMaskBlank { get; set; }
        public MaskType MaskType { get; set; }
        public char PlaceHolder { get; set; }
        public bool SaveLiteral { get; set; }
        public bool ShowPlaceHolders { get; set; }
        public bool UseMaskAsDisplayFormat { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    using System.Collections.Generic;
    using DevExpress.XtraEditors.Mask;

    /// <summary>An editor's settings, set between BeginInit and EndInit.</summary>
    public class RepositoryItem : ISupportInitialize
    {
        public string AccessibleDescription { get; set; }
        public string AccessibleName { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool AutoHeight { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public MaskProperties Mask { get; } = new MaskProperties();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public string NullValuePrompt { get; set; }
        public bool NullValuePromptShowForEmptyValue { get; set; }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public List<EditorButton> Buttons { get; } = new List<EditorButton>();
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public AppearanceObject AppearanceDropDown { get; } = new AppearanceObject();
        public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
    }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
    }

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        public RepositoryItemTimeEdit VistaTimeProperties { get; } = new RepositoryItemTimeEdit();
    }

    public class RepositoryItemImageComboBox : RepositoryItemPopupBase
    {
        internal RepositoryItemImageComboBox(ComboBox owner) { Items = new ImageComboBoxItemCollection(owner); }

        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
        public HorzAlignment GlyphAlignment { get; set; }
        public ImageComboBoxItemCollection Items { get; }
    }
}
