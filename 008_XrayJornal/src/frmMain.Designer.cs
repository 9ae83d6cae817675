namespace XrayJornal {
    partial class frmMain {
        System.ComponentModel.IContainer components;

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.PanelControl pnlReportContainer;
        private DevExpress.XtraEditors.PanelControl panelQueryContainer;
        private DevExpress.XtraEditors.SimpleButton btnQuery;
        private DevExpress.XtraEditors.TextEdit txtPatientID;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.TextEdit txtPatientName;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.DateEdit dtTo;
        private DevExpress.XtraEditors.DateEdit dtFrom;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraEditors.TextEdit txtLocalAET;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.TextEdit txtRemotePort;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.TextEdit txtRemoteAET;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit txtRemoteHost;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.ImageComboBoxEdit cmbSortOrder;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraEditors.SimpleButton btnPrint;
        private DevExpress.XtraEditors.SimpleButton btnExit;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar barStatus;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarStaticItem bStatus;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;



        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.pnlReportContainer = new DevExpress.XtraEditors.PanelControl();
            this.panelQueryContainer = new DevExpress.XtraEditors.PanelControl();
            this.btnExit = new DevExpress.XtraEditors.SimpleButton();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.btnPrint = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.cmbSortOrder = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.txtRemoteHost = new DevExpress.XtraEditors.TextEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.txtLocalAET = new DevExpress.XtraEditors.TextEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.txtRemotePort = new DevExpress.XtraEditors.TextEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.txtRemoteAET = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btnQuery = new DevExpress.XtraEditors.SimpleButton();
            this.txtPatientID = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.txtPatientName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.dtTo = new DevExpress.XtraEditors.DateEdit();
            this.dtFrom = new DevExpress.XtraEditors.DateEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barStatus = new DevExpress.XtraBars.Bar();
            this.bStatus = new DevExpress.XtraBars.BarStaticItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlReportContainer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelQueryContainer)).BeginInit();
            this.panelQueryContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSortOrder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRemoteHost.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLocalAET.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRemotePort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRemoteAET.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPatientID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPatientName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtTo.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFrom.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Appearance.DisabledLayoutGroupCaption.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("layoutControl1.Appearance.DisabledLayoutGroupCaption.GradientMode")));
            this.layoutControl1.Appearance.DisabledLayoutGroupCaption.Image = ((System.Drawing.Image)(resources.GetObject("layoutControl1.Appearance.DisabledLayoutGroupCaption.Image")));
            this.layoutControl1.Appearance.DisabledLayoutItem.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("layoutControl1.Appearance.DisabledLayoutItem.GradientMode")));
            this.layoutControl1.Appearance.DisabledLayoutItem.Image = ((System.Drawing.Image)(resources.GetObject("layoutControl1.Appearance.DisabledLayoutItem.Image")));
            this.layoutControl1.Controls.Add(this.pnlReportContainer);
            this.layoutControl1.Controls.Add(this.panelQueryContainer);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(900, 636, 250, 350);
            this.layoutControl1.OptionsFocus.EnableAutoTabOrder = false;
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // pnlReportContainer
            // 
            resources.ApplyResources(this.pnlReportContainer, "pnlReportContainer");
            this.pnlReportContainer.Name = "pnlReportContainer";
            // 
            // panelQueryContainer
            // 
            resources.ApplyResources(this.panelQueryContainer, "panelQueryContainer");
            this.panelQueryContainer.Controls.Add(this.btnExit);
            this.panelQueryContainer.Controls.Add(this.btnSave);
            this.panelQueryContainer.Controls.Add(this.btnPrint);
            this.panelQueryContainer.Controls.Add(this.labelControl8);
            this.panelQueryContainer.Controls.Add(this.cmbSortOrder);
            this.panelQueryContainer.Controls.Add(this.txtRemoteHost);
            this.panelQueryContainer.Controls.Add(this.labelControl7);
            this.panelQueryContainer.Controls.Add(this.txtLocalAET);
            this.panelQueryContainer.Controls.Add(this.labelControl6);
            this.panelQueryContainer.Controls.Add(this.txtRemotePort);
            this.panelQueryContainer.Controls.Add(this.labelControl5);
            this.panelQueryContainer.Controls.Add(this.txtRemoteAET);
            this.panelQueryContainer.Controls.Add(this.labelControl1);
            this.panelQueryContainer.Controls.Add(this.btnQuery);
            this.panelQueryContainer.Controls.Add(this.txtPatientID);
            this.panelQueryContainer.Controls.Add(this.labelControl4);
            this.panelQueryContainer.Controls.Add(this.txtPatientName);
            this.panelQueryContainer.Controls.Add(this.labelControl3);
            this.panelQueryContainer.Controls.Add(this.labelControl2);
            this.panelQueryContainer.Controls.Add(this.dtTo);
            this.panelQueryContainer.Controls.Add(this.dtFrom);
            this.panelQueryContainer.Name = "panelQueryContainer";
            // 
            // btnExit
            // 
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("btnExit.Appearance.Font")));
            this.btnExit.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("btnExit.Appearance.GradientMode")));
            this.btnExit.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("btnExit.Appearance.Image")));
            this.btnExit.Appearance.Options.UseFont = true;
            this.btnExit.Image = global::XrayJornal.Properties.Resources.FontAwesome_f090_0__48;
            this.btnExit.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.btnExit.Name = "btnExit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("btnSave.Appearance.Font")));
            this.btnSave.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("btnSave.Appearance.GradientMode")));
            this.btnSave.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Appearance.Image")));
            this.btnSave.Appearance.Options.UseFont = true;
            this.btnSave.Image = global::XrayJornal.Properties.Resources.FontAwesome_f0c7_0__48;
            this.btnSave.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.btnSave.Name = "btnSave";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnPrint
            // 
            resources.ApplyResources(this.btnPrint, "btnPrint");
            this.btnPrint.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("btnPrint.Appearance.Font")));
            this.btnPrint.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("btnPrint.Appearance.GradientMode")));
            this.btnPrint.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("btnPrint.Appearance.Image")));
            this.btnPrint.Appearance.Options.UseFont = true;
            this.btnPrint.Image = global::XrayJornal.Properties.Resources.FontAwesome_f02f_1__48;
            this.btnPrint.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // labelControl8
            // 
            resources.ApplyResources(this.labelControl8, "labelControl8");
            this.labelControl8.Appearance.DisabledImage = ((System.Drawing.Image)(resources.GetObject("labelControl8.Appearance.DisabledImage")));
            this.labelControl8.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl8.Appearance.Font")));
            this.labelControl8.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("labelControl8.Appearance.ForeColor")));
            this.labelControl8.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("labelControl8.Appearance.GradientMode")));
            this.labelControl8.Appearance.HoverImage = ((System.Drawing.Image)(resources.GetObject("labelControl8.Appearance.HoverImage")));
            this.labelControl8.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("labelControl8.Appearance.Image")));
            this.labelControl8.Appearance.PressedImage = ((System.Drawing.Image)(resources.GetObject("labelControl8.Appearance.PressedImage")));
            this.labelControl8.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControl8.AutoEllipsis = true;
            this.labelControl8.Name = "labelControl8";
            // 
            // cmbSortOrder
            // 
            resources.ApplyResources(this.cmbSortOrder, "cmbSortOrder");
            this.cmbSortOrder.Name = "cmbSortOrder";
            this.cmbSortOrder.Properties.AccessibleDescription = resources.GetString("cmbSortOrder.Properties.AccessibleDescription");
            this.cmbSortOrder.Properties.AccessibleName = resources.GetString("cmbSortOrder.Properties.AccessibleName");
            this.cmbSortOrder.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("cmbSortOrder.Properties.Appearance.Font")));
            this.cmbSortOrder.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("cmbSortOrder.Properties.Appearance.GradientMode")));
            this.cmbSortOrder.Properties.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("cmbSortOrder.Properties.Appearance.Image")));
            this.cmbSortOrder.Properties.Appearance.Options.UseFont = true;
            this.cmbSortOrder.Properties.AppearanceDropDown.Font = ((System.Drawing.Font)(resources.GetObject("cmbSortOrder.Properties.AppearanceDropDown.Font")));
            this.cmbSortOrder.Properties.AppearanceDropDown.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("cmbSortOrder.Properties.AppearanceDropDown.GradientMode")));
            this.cmbSortOrder.Properties.AppearanceDropDown.Image = ((System.Drawing.Image)(resources.GetObject("cmbSortOrder.Properties.AppearanceDropDown.Image")));
            this.cmbSortOrder.Properties.AppearanceDropDown.Options.UseFont = true;
            this.cmbSortOrder.Properties.AppearanceFocused.Font = ((System.Drawing.Font)(resources.GetObject("cmbSortOrder.Properties.AppearanceFocused.Font")));
            this.cmbSortOrder.Properties.AppearanceFocused.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("cmbSortOrder.Properties.AppearanceFocused.GradientMode")));
            this.cmbSortOrder.Properties.AppearanceFocused.Image = ((System.Drawing.Image)(resources.GetObject("cmbSortOrder.Properties.AppearanceFocused.Image")));
            this.cmbSortOrder.Properties.AppearanceFocused.Options.UseFont = true;
            this.cmbSortOrder.Properties.AppearanceReadOnly.Font = ((System.Drawing.Font)(resources.GetObject("cmbSortOrder.Properties.AppearanceReadOnly.Font")));
            this.cmbSortOrder.Properties.AppearanceReadOnly.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("cmbSortOrder.Properties.AppearanceReadOnly.GradientMode")));
            this.cmbSortOrder.Properties.AppearanceReadOnly.Image = ((System.Drawing.Image)(resources.GetObject("cmbSortOrder.Properties.AppearanceReadOnly.Image")));
            this.cmbSortOrder.Properties.AppearanceReadOnly.Options.UseFont = true;
            this.cmbSortOrder.Properties.AutoHeight = ((bool)(resources.GetObject("cmbSortOrder.Properties.AutoHeight")));
            this.cmbSortOrder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbSortOrder.Properties.Buttons"))))});
            this.cmbSortOrder.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("cmbSortOrder.Properties.GlyphAlignment")));
            this.cmbSortOrder.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("cmbSortOrder.Properties.Items"), resources.GetObject("cmbSortOrder.Properties.Items1"), ((int)(resources.GetObject("cmbSortOrder.Properties.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("cmbSortOrder.Properties.Items3"), resources.GetObject("cmbSortOrder.Properties.Items4"), ((int)(resources.GetObject("cmbSortOrder.Properties.Items5"))))});
            this.cmbSortOrder.Properties.NullValuePrompt = resources.GetString("cmbSortOrder.Properties.NullValuePrompt");
            this.cmbSortOrder.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("cmbSortOrder.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // txtRemoteHost
            // 
            resources.ApplyResources(this.txtRemoteHost, "txtRemoteHost");
            this.txtRemoteHost.Name = "txtRemoteHost";
            this.txtRemoteHost.Properties.AccessibleDescription = resources.GetString("txtRemoteHost.Properties.AccessibleDescription");
            this.txtRemoteHost.Properties.AccessibleName = resources.GetString("txtRemoteHost.Properties.AccessibleName");
            this.txtRemoteHost.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("txtRemoteHost.Properties.Appearance.Font")));
            this.txtRemoteHost.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("txtRemoteHost.Properties.Appearance.GradientMode")));
            this.txtRemoteHost.Properties.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("txtRemoteHost.Properties.Appearance.Image")));
            this.txtRemoteHost.Properties.Appearance.Options.UseFont = true;
            this.txtRemoteHost.Properties.Appearance.Options.UseTextOptions = true;
            this.txtRemoteHost.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.txtRemoteHost.Properties.AutoHeight = ((bool)(resources.GetObject("txtRemoteHost.Properties.AutoHeight")));
            this.txtRemoteHost.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("txtRemoteHost.Properties.Mask.AutoComplete")));
            this.txtRemoteHost.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("txtRemoteHost.Properties.Mask.BeepOnError")));
            this.txtRemoteHost.Properties.Mask.EditMask = resources.GetString("txtRemoteHost.Properties.Mask.EditMask");
            this.txtRemoteHost.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtRemoteHost.Properties.Mask.IgnoreMaskBlank")));
            this.txtRemoteHost.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtRemoteHost.Properties.Mask.MaskType")));
            this.txtRemoteHost.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("txtRemoteHost.Properties.Mask.PlaceHolder")));
            this.txtRemoteHost.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtRemoteHost.Properties.Mask.SaveLiteral")));
            this.txtRemoteHost.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtRemoteHost.Properties.Mask.ShowPlaceHolders")));
            this.txtRemoteHost.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("txtRemoteHost.Properties.Mask.UseMaskAsDisplayFormat")));
            this.txtRemoteHost.Properties.NullValuePrompt = resources.GetString("txtRemoteHost.Properties.NullValuePrompt");
            this.txtRemoteHost.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("txtRemoteHost.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // labelControl7
            // 
            resources.ApplyResources(this.labelControl7, "labelControl7");
            this.labelControl7.Appearance.DisabledImage = ((System.Drawing.Image)(resources.GetObject("labelControl7.Appearance.DisabledImage")));
            this.labelControl7.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl7.Appearance.Font")));
            this.labelControl7.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("labelControl7.Appearance.ForeColor")));
            this.labelControl7.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("labelControl7.Appearance.GradientMode")));
            this.labelControl7.Appearance.HoverImage = ((System.Drawing.Image)(resources.GetObject("labelControl7.Appearance.HoverImage")));
            this.labelControl7.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("labelControl7.Appearance.Image")));
            this.labelControl7.Appearance.PressedImage = ((System.Drawing.Image)(resources.GetObject("labelControl7.Appearance.PressedImage")));
            this.labelControl7.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControl7.AutoEllipsis = true;
            this.labelControl7.Name = "labelControl7";
            // 
            // txtLocalAET
            // 
            resources.ApplyResources(this.txtLocalAET, "txtLocalAET");
            this.txtLocalAET.Name = "txtLocalAET";
            this.txtLocalAET.Properties.AccessibleDescription = resources.GetString("txtLocalAET.Properties.AccessibleDescription");
            this.txtLocalAET.Properties.AccessibleName = resources.GetString("txtLocalAET.Properties.AccessibleName");
            this.txtLocalAET.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("txtLocalAET.Properties.Appearance.Font")));
            this.txtLocalAET.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("txtLocalAET.Properties.Appearance.GradientMode")));
            this.txtLocalAET.Properties.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("txtLocalAET.Properties.Appearance.Image")));
            this.txtLocalAET.Properties.Appearance.Options.UseFont = true;
            this.txtLocalAET.Properties.Appearance.Options.UseTextOptions = true;
            this.txtLocalAET.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.txtLocalAET.Properties.AutoHeight = ((bool)(resources.GetObject("txtLocalAET.Properties.AutoHeight")));
            this.txtLocalAET.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("txtLocalAET.Properties.Mask.AutoComplete")));
            this.txtLocalAET.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("txtLocalAET.Properties.Mask.BeepOnError")));
            this.txtLocalAET.Properties.Mask.EditMask = resources.GetString("txtLocalAET.Properties.Mask.EditMask");
            this.txtLocalAET.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtLocalAET.Properties.Mask.IgnoreMaskBlank")));
            this.txtLocalAET.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtLocalAET.Properties.Mask.MaskType")));
            this.txtLocalAET.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("txtLocalAET.Properties.Mask.PlaceHolder")));
            this.txtLocalAET.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtLocalAET.Properties.Mask.SaveLiteral")));
            this.txtLocalAET.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtLocalAET.Properties.Mask.ShowPlaceHolders")));
            this.txtLocalAET.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("txtLocalAET.Properties.Mask.UseMaskAsDisplayFormat")));
            this.txtLocalAET.Properties.NullValuePrompt = resources.GetString("txtLocalAET.Properties.NullValuePrompt");
            this.txtLocalAET.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("txtLocalAET.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // labelControl6
            // 
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Appearance.DisabledImage = ((System.Drawing.Image)(resources.GetObject("labelControl6.Appearance.DisabledImage")));
            this.labelControl6.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl6.Appearance.Font")));
            this.labelControl6.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("labelControl6.Appearance.ForeColor")));
            this.labelControl6.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("labelControl6.Appearance.GradientMode")));
            this.labelControl6.Appearance.HoverImage = ((System.Drawing.Image)(resources.GetObject("labelControl6.Appearance.HoverImage")));
            this.labelControl6.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("labelControl6.Appearance.Image")));
            this.labelControl6.Appearance.PressedImage = ((System.Drawing.Image)(resources.GetObject("labelControl6.Appearance.PressedImage")));
            this.labelControl6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControl6.AutoEllipsis = true;
            this.labelControl6.Name = "labelControl6";
            // 
            // txtRemotePort
            // 
            resources.ApplyResources(this.txtRemotePort, "txtRemotePort");
            this.txtRemotePort.Name = "txtRemotePort";
            this.txtRemotePort.Properties.AccessibleDescription = resources.GetString("txtRemotePort.Properties.AccessibleDescription");
            this.txtRemotePort.Properties.AccessibleName = resources.GetString("txtRemotePort.Properties.AccessibleName");
            this.txtRemotePort.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("txtRemotePort.Properties.Appearance.Font")));
            this.txtRemotePort.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("txtRemotePort.Properties.Appearance.GradientMode")));
            this.txtRemotePort.Properties.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("txtRemotePort.Properties.Appearance.Image")));
            this.txtRemotePort.Properties.Appearance.Options.UseFont = true;
            this.txtRemotePort.Properties.Appearance.Options.UseTextOptions = true;
            this.txtRemotePort.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.txtRemotePort.Properties.AutoHeight = ((bool)(resources.GetObject("txtRemotePort.Properties.AutoHeight")));
            this.txtRemotePort.Properties.DisplayFormat.FormatString = "n0";
            this.txtRemotePort.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtRemotePort.Properties.EditFormat.FormatString = "n0";
            this.txtRemotePort.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtRemotePort.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("txtRemotePort.Properties.Mask.AutoComplete")));
            this.txtRemotePort.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("txtRemotePort.Properties.Mask.BeepOnError")));
            this.txtRemotePort.Properties.Mask.EditMask = resources.GetString("txtRemotePort.Properties.Mask.EditMask");
            this.txtRemotePort.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtRemotePort.Properties.Mask.IgnoreMaskBlank")));
            this.txtRemotePort.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtRemotePort.Properties.Mask.MaskType")));
            this.txtRemotePort.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("txtRemotePort.Properties.Mask.PlaceHolder")));
            this.txtRemotePort.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtRemotePort.Properties.Mask.SaveLiteral")));
            this.txtRemotePort.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtRemotePort.Properties.Mask.ShowPlaceHolders")));
            this.txtRemotePort.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("txtRemotePort.Properties.Mask.UseMaskAsDisplayFormat")));
            this.txtRemotePort.Properties.NullValuePrompt = resources.GetString("txtRemotePort.Properties.NullValuePrompt");
            this.txtRemotePort.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("txtRemotePort.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // labelControl5
            // 
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Appearance.DisabledImage = ((System.Drawing.Image)(resources.GetObject("labelControl5.Appearance.DisabledImage")));
            this.labelControl5.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl5.Appearance.Font")));
            this.labelControl5.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("labelControl5.Appearance.ForeColor")));
            this.labelControl5.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("labelControl5.Appearance.GradientMode")));
            this.labelControl5.Appearance.HoverImage = ((System.Drawing.Image)(resources.GetObject("labelControl5.Appearance.HoverImage")));
            this.labelControl5.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("labelControl5.Appearance.Image")));
            this.labelControl5.Appearance.PressedImage = ((System.Drawing.Image)(resources.GetObject("labelControl5.Appearance.PressedImage")));
            this.labelControl5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControl5.AutoEllipsis = true;
            this.labelControl5.Name = "labelControl5";
            // 
            // txtRemoteAET
            // 
            resources.ApplyResources(this.txtRemoteAET, "txtRemoteAET");
            this.txtRemoteAET.Name = "txtRemoteAET";
            this.txtRemoteAET.Properties.AccessibleDescription = resources.GetString("txtRemoteAET.Properties.AccessibleDescription");
            this.txtRemoteAET.Properties.AccessibleName = resources.GetString("txtRemoteAET.Properties.AccessibleName");
            this.txtRemoteAET.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("txtRemoteAET.Properties.Appearance.Font")));
            this.txtRemoteAET.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("txtRemoteAET.Properties.Appearance.GradientMode")));
            this.txtRemoteAET.Properties.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("txtRemoteAET.Properties.Appearance.Image")));
            this.txtRemoteAET.Properties.Appearance.Options.UseFont = true;
            this.txtRemoteAET.Properties.Appearance.Options.UseTextOptions = true;
            this.txtRemoteAET.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.txtRemoteAET.Properties.AutoHeight = ((bool)(resources.GetObject("txtRemoteAET.Properties.AutoHeight")));
            this.txtRemoteAET.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("txtRemoteAET.Properties.Mask.AutoComplete")));
            this.txtRemoteAET.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("txtRemoteAET.Properties.Mask.BeepOnError")));
            this.txtRemoteAET.Properties.Mask.EditMask = resources.GetString("txtRemoteAET.Properties.Mask.EditMask");
            this.txtRemoteAET.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtRemoteAET.Properties.Mask.IgnoreMaskBlank")));
            this.txtRemoteAET.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtRemoteAET.Properties.Mask.MaskType")));
            this.txtRemoteAET.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("txtRemoteAET.Properties.Mask.PlaceHolder")));
            this.txtRemoteAET.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtRemoteAET.Properties.Mask.SaveLiteral")));
            this.txtRemoteAET.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtRemoteAET.Properties.Mask.ShowPlaceHolders")));
            this.txtRemoteAET.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("txtRemoteAET.Properties.Mask.UseMaskAsDisplayFormat")));
            this.txtRemoteAET.Properties.NullValuePrompt = resources.GetString("txtRemoteAET.Properties.NullValuePrompt");
            this.txtRemoteAET.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("txtRemoteAET.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Appearance.DisabledImage = ((System.Drawing.Image)(resources.GetObject("labelControl1.Appearance.DisabledImage")));
            this.labelControl1.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl1.Appearance.Font")));
            this.labelControl1.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("labelControl1.Appearance.ForeColor")));
            this.labelControl1.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("labelControl1.Appearance.GradientMode")));
            this.labelControl1.Appearance.HoverImage = ((System.Drawing.Image)(resources.GetObject("labelControl1.Appearance.HoverImage")));
            this.labelControl1.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("labelControl1.Appearance.Image")));
            this.labelControl1.Appearance.PressedImage = ((System.Drawing.Image)(resources.GetObject("labelControl1.Appearance.PressedImage")));
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControl1.AutoEllipsis = true;
            this.labelControl1.Name = "labelControl1";
            // 
            // btnQuery
            // 
            resources.ApplyResources(this.btnQuery, "btnQuery");
            this.btnQuery.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("btnQuery.Appearance.Font")));
            this.btnQuery.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("btnQuery.Appearance.GradientMode")));
            this.btnQuery.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("btnQuery.Appearance.Image")));
            this.btnQuery.Appearance.Options.UseFont = true;
            this.btnQuery.Image = global::XrayJornal.Properties.Resources.FontAwesome_f002_2__48;
            this.btnQuery.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // txtPatientID
            // 
            resources.ApplyResources(this.txtPatientID, "txtPatientID");
            this.txtPatientID.Name = "txtPatientID";
            this.txtPatientID.Properties.AccessibleDescription = resources.GetString("txtPatientID.Properties.AccessibleDescription");
            this.txtPatientID.Properties.AccessibleName = resources.GetString("txtPatientID.Properties.AccessibleName");
            this.txtPatientID.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("txtPatientID.Properties.Appearance.Font")));
            this.txtPatientID.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("txtPatientID.Properties.Appearance.GradientMode")));
            this.txtPatientID.Properties.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("txtPatientID.Properties.Appearance.Image")));
            this.txtPatientID.Properties.Appearance.Options.UseFont = true;
            this.txtPatientID.Properties.AutoHeight = ((bool)(resources.GetObject("txtPatientID.Properties.AutoHeight")));
            this.txtPatientID.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("txtPatientID.Properties.Mask.AutoComplete")));
            this.txtPatientID.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("txtPatientID.Properties.Mask.BeepOnError")));
            this.txtPatientID.Properties.Mask.EditMask = resources.GetString("txtPatientID.Properties.Mask.EditMask");
            this.txtPatientID.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtPatientID.Properties.Mask.IgnoreMaskBlank")));
            this.txtPatientID.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtPatientID.Properties.Mask.MaskType")));
            this.txtPatientID.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("txtPatientID.Properties.Mask.PlaceHolder")));
            this.txtPatientID.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtPatientID.Properties.Mask.SaveLiteral")));
            this.txtPatientID.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtPatientID.Properties.Mask.ShowPlaceHolders")));
            this.txtPatientID.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("txtPatientID.Properties.Mask.UseMaskAsDisplayFormat")));
            this.txtPatientID.Properties.NullValuePrompt = resources.GetString("txtPatientID.Properties.NullValuePrompt");
            this.txtPatientID.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("txtPatientID.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // labelControl4
            // 
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Appearance.DisabledImage = ((System.Drawing.Image)(resources.GetObject("labelControl4.Appearance.DisabledImage")));
            this.labelControl4.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl4.Appearance.Font")));
            this.labelControl4.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("labelControl4.Appearance.ForeColor")));
            this.labelControl4.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("labelControl4.Appearance.GradientMode")));
            this.labelControl4.Appearance.HoverImage = ((System.Drawing.Image)(resources.GetObject("labelControl4.Appearance.HoverImage")));
            this.labelControl4.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("labelControl4.Appearance.Image")));
            this.labelControl4.Appearance.PressedImage = ((System.Drawing.Image)(resources.GetObject("labelControl4.Appearance.PressedImage")));
            this.labelControl4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControl4.AutoEllipsis = true;
            this.labelControl4.Name = "labelControl4";
            // 
            // txtPatientName
            // 
            resources.ApplyResources(this.txtPatientName, "txtPatientName");
            this.txtPatientName.Name = "txtPatientName";
            this.txtPatientName.Properties.AccessibleDescription = resources.GetString("txtPatientName.Properties.AccessibleDescription");
            this.txtPatientName.Properties.AccessibleName = resources.GetString("txtPatientName.Properties.AccessibleName");
            this.txtPatientName.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("txtPatientName.Properties.Appearance.Font")));
            this.txtPatientName.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("txtPatientName.Properties.Appearance.GradientMode")));
            this.txtPatientName.Properties.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("txtPatientName.Properties.Appearance.Image")));
            this.txtPatientName.Properties.Appearance.Options.UseFont = true;
            this.txtPatientName.Properties.AutoHeight = ((bool)(resources.GetObject("txtPatientName.Properties.AutoHeight")));
            this.txtPatientName.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("txtPatientName.Properties.Mask.AutoComplete")));
            this.txtPatientName.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("txtPatientName.Properties.Mask.BeepOnError")));
            this.txtPatientName.Properties.Mask.EditMask = resources.GetString("txtPatientName.Properties.Mask.EditMask");
            this.txtPatientName.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtPatientName.Properties.Mask.IgnoreMaskBlank")));
            this.txtPatientName.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtPatientName.Properties.Mask.MaskType")));
            this.txtPatientName.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("txtPatientName.Properties.Mask.PlaceHolder")));
            this.txtPatientName.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtPatientName.Properties.Mask.SaveLiteral")));
            this.txtPatientName.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtPatientName.Properties.Mask.ShowPlaceHolders")));
            this.txtPatientName.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("txtPatientName.Properties.Mask.UseMaskAsDisplayFormat")));
            this.txtPatientName.Properties.NullValuePrompt = resources.GetString("txtPatientName.Properties.NullValuePrompt");
            this.txtPatientName.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("txtPatientName.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Appearance.DisabledImage = ((System.Drawing.Image)(resources.GetObject("labelControl3.Appearance.DisabledImage")));
            this.labelControl3.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl3.Appearance.Font")));
            this.labelControl3.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("labelControl3.Appearance.ForeColor")));
            this.labelControl3.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("labelControl3.Appearance.GradientMode")));
            this.labelControl3.Appearance.HoverImage = ((System.Drawing.Image)(resources.GetObject("labelControl3.Appearance.HoverImage")));
            this.labelControl3.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("labelControl3.Appearance.Image")));
            this.labelControl3.Appearance.PressedImage = ((System.Drawing.Image)(resources.GetObject("labelControl3.Appearance.PressedImage")));
            this.labelControl3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControl3.AutoEllipsis = true;
            this.labelControl3.Name = "labelControl3";
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Appearance.DisabledImage = ((System.Drawing.Image)(resources.GetObject("labelControl2.Appearance.DisabledImage")));
            this.labelControl2.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl2.Appearance.Font")));
            this.labelControl2.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("labelControl2.Appearance.ForeColor")));
            this.labelControl2.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("labelControl2.Appearance.GradientMode")));
            this.labelControl2.Appearance.HoverImage = ((System.Drawing.Image)(resources.GetObject("labelControl2.Appearance.HoverImage")));
            this.labelControl2.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("labelControl2.Appearance.Image")));
            this.labelControl2.Appearance.PressedImage = ((System.Drawing.Image)(resources.GetObject("labelControl2.Appearance.PressedImage")));
            this.labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControl2.AutoEllipsis = true;
            this.labelControl2.Name = "labelControl2";
            // 
            // dtTo
            // 
            resources.ApplyResources(this.dtTo, "dtTo");
            this.dtTo.Name = "dtTo";
            this.dtTo.Properties.AccessibleDescription = resources.GetString("dtTo.Properties.AccessibleDescription");
            this.dtTo.Properties.AccessibleName = resources.GetString("dtTo.Properties.AccessibleName");
            this.dtTo.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("dtTo.Properties.Appearance.Font")));
            this.dtTo.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("dtTo.Properties.Appearance.GradientMode")));
            this.dtTo.Properties.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("dtTo.Properties.Appearance.Image")));
            this.dtTo.Properties.Appearance.Options.UseFont = true;
            this.dtTo.Properties.AppearanceDropDown.Font = ((System.Drawing.Font)(resources.GetObject("dtTo.Properties.AppearanceDropDown.Font")));
            this.dtTo.Properties.AppearanceDropDown.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("dtTo.Properties.AppearanceDropDown.GradientMode")));
            this.dtTo.Properties.AppearanceDropDown.Image = ((System.Drawing.Image)(resources.GetObject("dtTo.Properties.AppearanceDropDown.Image")));
            this.dtTo.Properties.AppearanceDropDown.Options.UseFont = true;
            this.dtTo.Properties.AppearanceFocused.Font = ((System.Drawing.Font)(resources.GetObject("dtTo.Properties.AppearanceFocused.Font")));
            this.dtTo.Properties.AppearanceFocused.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("dtTo.Properties.AppearanceFocused.GradientMode")));
            this.dtTo.Properties.AppearanceFocused.Image = ((System.Drawing.Image)(resources.GetObject("dtTo.Properties.AppearanceFocused.Image")));
            this.dtTo.Properties.AppearanceFocused.Options.UseFont = true;
            this.dtTo.Properties.AutoHeight = ((bool)(resources.GetObject("dtTo.Properties.AutoHeight")));
            this.dtTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dtTo.Properties.Buttons"))))});
            this.dtTo.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("dtTo.Properties.Mask.AutoComplete")));
            this.dtTo.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("dtTo.Properties.Mask.BeepOnError")));
            this.dtTo.Properties.Mask.EditMask = resources.GetString("dtTo.Properties.Mask.EditMask");
            this.dtTo.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("dtTo.Properties.Mask.IgnoreMaskBlank")));
            this.dtTo.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("dtTo.Properties.Mask.MaskType")));
            this.dtTo.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("dtTo.Properties.Mask.PlaceHolder")));
            this.dtTo.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("dtTo.Properties.Mask.SaveLiteral")));
            this.dtTo.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("dtTo.Properties.Mask.ShowPlaceHolders")));
            this.dtTo.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("dtTo.Properties.Mask.UseMaskAsDisplayFormat")));
            this.dtTo.Properties.NullValuePrompt = resources.GetString("dtTo.Properties.NullValuePrompt");
            this.dtTo.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("dtTo.Properties.NullValuePromptShowForEmptyValue")));
            this.dtTo.Properties.VistaTimeProperties.AccessibleDescription = resources.GetString("dtTo.Properties.VistaTimeProperties.AccessibleDescription");
            this.dtTo.Properties.VistaTimeProperties.AccessibleName = resources.GetString("dtTo.Properties.VistaTimeProperties.AccessibleName");
            this.dtTo.Properties.VistaTimeProperties.AutoHeight = ((bool)(resources.GetObject("dtTo.Properties.VistaTimeProperties.AutoHeight")));
            this.dtTo.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dtTo.Properties.VistaTimeProperties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("dtTo.Properties.VistaTimeProperties.Mask.AutoComplete")));
            this.dtTo.Properties.VistaTimeProperties.Mask.BeepOnError = ((bool)(resources.GetObject("dtTo.Properties.VistaTimeProperties.Mask.BeepOnError")));
            this.dtTo.Properties.VistaTimeProperties.Mask.EditMask = resources.GetString("dtTo.Properties.VistaTimeProperties.Mask.EditMask");
            this.dtTo.Properties.VistaTimeProperties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("dtTo.Properties.VistaTimeProperties.Mask.IgnoreMaskBlank")));
            this.dtTo.Properties.VistaTimeProperties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("dtTo.Properties.VistaTimeProperties.Mask.MaskType")));
            this.dtTo.Properties.VistaTimeProperties.Mask.PlaceHolder = ((char)(resources.GetObject("dtTo.Properties.VistaTimeProperties.Mask.PlaceHolder")));
            this.dtTo.Properties.VistaTimeProperties.Mask.SaveLiteral = ((bool)(resources.GetObject("dtTo.Properties.VistaTimeProperties.Mask.SaveLiteral")));
            this.dtTo.Properties.VistaTimeProperties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("dtTo.Properties.VistaTimeProperties.Mask.ShowPlaceHolders")));
            this.dtTo.Properties.VistaTimeProperties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("dtTo.Properties.VistaTimeProperties.Mask.UseMaskAsDisplayFormat")));
            this.dtTo.Properties.VistaTimeProperties.NullValuePrompt = resources.GetString("dtTo.Properties.VistaTimeProperties.NullValuePrompt");
            this.dtTo.Properties.VistaTimeProperties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("dtTo.Properties.VistaTimeProperties.NullValuePromptShowForEmptyValue")));
            // 
            // dtFrom
            // 
            resources.ApplyResources(this.dtFrom, "dtFrom");
            this.dtFrom.Name = "dtFrom";
            this.dtFrom.Properties.AccessibleDescription = resources.GetString("dtFrom.Properties.AccessibleDescription");
            this.dtFrom.Properties.AccessibleName = resources.GetString("dtFrom.Properties.AccessibleName");
            this.dtFrom.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("dtFrom.Properties.Appearance.Font")));
            this.dtFrom.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("dtFrom.Properties.Appearance.GradientMode")));
            this.dtFrom.Properties.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("dtFrom.Properties.Appearance.Image")));
            this.dtFrom.Properties.Appearance.Options.UseFont = true;
            this.dtFrom.Properties.AppearanceDropDown.Font = ((System.Drawing.Font)(resources.GetObject("dtFrom.Properties.AppearanceDropDown.Font")));
            this.dtFrom.Properties.AppearanceDropDown.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("dtFrom.Properties.AppearanceDropDown.GradientMode")));
            this.dtFrom.Properties.AppearanceDropDown.Image = ((System.Drawing.Image)(resources.GetObject("dtFrom.Properties.AppearanceDropDown.Image")));
            this.dtFrom.Properties.AppearanceDropDown.Options.UseFont = true;
            this.dtFrom.Properties.AppearanceFocused.Font = ((System.Drawing.Font)(resources.GetObject("dtFrom.Properties.AppearanceFocused.Font")));
            this.dtFrom.Properties.AppearanceFocused.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("dtFrom.Properties.AppearanceFocused.GradientMode")));
            this.dtFrom.Properties.AppearanceFocused.Image = ((System.Drawing.Image)(resources.GetObject("dtFrom.Properties.AppearanceFocused.Image")));
            this.dtFrom.Properties.AppearanceFocused.Options.UseFont = true;
            this.dtFrom.Properties.AutoHeight = ((bool)(resources.GetObject("dtFrom.Properties.AutoHeight")));
            this.dtFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dtFrom.Properties.Buttons"))))});
            this.dtFrom.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("dtFrom.Properties.Mask.AutoComplete")));
            this.dtFrom.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("dtFrom.Properties.Mask.BeepOnError")));
            this.dtFrom.Properties.Mask.EditMask = resources.GetString("dtFrom.Properties.Mask.EditMask");
            this.dtFrom.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("dtFrom.Properties.Mask.IgnoreMaskBlank")));
            this.dtFrom.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("dtFrom.Properties.Mask.MaskType")));
            this.dtFrom.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("dtFrom.Properties.Mask.PlaceHolder")));
            this.dtFrom.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("dtFrom.Properties.Mask.SaveLiteral")));
            this.dtFrom.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("dtFrom.Properties.Mask.ShowPlaceHolders")));
            this.dtFrom.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("dtFrom.Properties.Mask.UseMaskAsDisplayFormat")));
            this.dtFrom.Properties.NullValuePrompt = resources.GetString("dtFrom.Properties.NullValuePrompt");
            this.dtFrom.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("dtFrom.Properties.NullValuePromptShowForEmptyValue")));
            this.dtFrom.Properties.VistaTimeProperties.AccessibleDescription = resources.GetString("dtFrom.Properties.VistaTimeProperties.AccessibleDescription");
            this.dtFrom.Properties.VistaTimeProperties.AccessibleName = resources.GetString("dtFrom.Properties.VistaTimeProperties.AccessibleName");
            this.dtFrom.Properties.VistaTimeProperties.AutoHeight = ((bool)(resources.GetObject("dtFrom.Properties.VistaTimeProperties.AutoHeight")));
            this.dtFrom.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dtFrom.Properties.VistaTimeProperties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("dtFrom.Properties.VistaTimeProperties.Mask.AutoComplete")));
            this.dtFrom.Properties.VistaTimeProperties.Mask.BeepOnError = ((bool)(resources.GetObject("dtFrom.Properties.VistaTimeProperties.Mask.BeepOnError")));
            this.dtFrom.Properties.VistaTimeProperties.Mask.EditMask = resources.GetString("dtFrom.Properties.VistaTimeProperties.Mask.EditMask");
            this.dtFrom.Properties.VistaTimeProperties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("dtFrom.Properties.VistaTimeProperties.Mask.IgnoreMaskBlank")));
            this.dtFrom.Properties.VistaTimeProperties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("dtFrom.Properties.VistaTimeProperties.Mask.MaskType")));
            this.dtFrom.Properties.VistaTimeProperties.Mask.PlaceHolder = ((char)(resources.GetObject("dtFrom.Properties.VistaTimeProperties.Mask.PlaceHolder")));
            this.dtFrom.Properties.VistaTimeProperties.Mask.SaveLiteral = ((bool)(resources.GetObject("dtFrom.Properties.VistaTimeProperties.Mask.SaveLiteral")));
            this.dtFrom.Properties.VistaTimeProperties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("dtFrom.Properties.VistaTimeProperties.Mask.ShowPlaceHolders")));
            this.dtFrom.Properties.VistaTimeProperties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("dtFrom.Properties.VistaTimeProperties.Mask.UseMaskAsDisplayFormat")));
            this.dtFrom.Properties.VistaTimeProperties.NullValuePrompt = resources.GetString("dtFrom.Properties.VistaTimeProperties.NullValuePrompt");
            this.dtFrom.Properties.VistaTimeProperties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("dtFrom.Properties.VistaTimeProperties.NullValuePromptShowForEmptyValue")));
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.layoutControlGroup1.Size = new System.Drawing.Size(1570, 1012);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.panelQueryContainer;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.MaxSize = new System.Drawing.Size(0, 122);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(104, 122);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(1566, 122);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextToControlDistance = 0;
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.pnlReportContainer;
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 122);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(1566, 886);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextToControlDistance = 0;
            this.layoutControlItem2.TextVisible = false;
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barStatus});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.bStatus});
            this.barManager1.MaxItemId = 1;
            this.barManager1.StatusBar = this.barStatus;
            // 
            // barStatus
            // 
            this.barStatus.BarName = "Status bar";
            this.barStatus.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.barStatus.DockCol = 0;
            this.barStatus.DockRow = 0;
            this.barStatus.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.barStatus.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bStatus)});
            this.barStatus.OptionsBar.AllowQuickCustomization = false;
            this.barStatus.OptionsBar.DisableClose = true;
            this.barStatus.OptionsBar.DisableCustomization = true;
            this.barStatus.OptionsBar.DrawDragBorder = false;
            this.barStatus.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.barStatus, "barStatus");
            // 
            // bStatus
            // 
            resources.ApplyResources(this.bStatus, "bStatus");
            this.bStatus.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("bStatus.Appearance.Font")));
            this.bStatus.Appearance.Options.UseFont = true;
            this.bStatus.Id = 0;
            this.bStatus.Name = "bStatus";
            this.bStatus.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barDockControlTop
            // 
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("barDockControlTop.Appearance.GradientMode")));
            this.barDockControlTop.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("barDockControlTop.Appearance.Image")));
            this.barDockControlTop.CausesValidation = false;
            // 
            // barDockControlBottom
            // 
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("barDockControlBottom.Appearance.GradientMode")));
            this.barDockControlBottom.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("barDockControlBottom.Appearance.Image")));
            this.barDockControlBottom.CausesValidation = false;
            // 
            // barDockControlLeft
            // 
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("barDockControlLeft.Appearance.GradientMode")));
            this.barDockControlLeft.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("barDockControlLeft.Appearance.Image")));
            this.barDockControlLeft.CausesValidation = false;
            // 
            // barDockControlRight
            // 
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("barDockControlRight.Appearance.GradientMode")));
            this.barDockControlRight.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("barDockControlRight.Appearance.Image")));
            this.barDockControlRight.CausesValidation = false;
            // 
            // defaultLookAndFeel1
            // 
            this.defaultLookAndFeel1.LookAndFeel.SkinName = "DevExpress Dark Style";
            // 
            // frmMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.KeyPreview = true;
            this.Name = "frmMain";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlReportContainer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelQueryContainer)).EndInit();
            this.panelQueryContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbSortOrder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRemoteHost.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLocalAET.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRemotePort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRemoteAET.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPatientID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPatientName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtTo.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFrom.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
