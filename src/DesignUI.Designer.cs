namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    partial class DesignUI
    {
        private System.ComponentModel.IContainer components = null;
        private PropertyUI propertyUI;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem editMenuItem;
        private System.Windows.Forms.ToolStripMenuItem layoutMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewMenuItem;
        private System.Windows.Forms.ToolStripMenuItem undoMenuItem;
        private System.Windows.Forms.ToolStripMenuItem redoMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectAllMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alignLeftMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alignCenterMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alignRightMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alignTopMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alignMiddleMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alignBottomMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alignToGridMenuItem;
        private System.Windows.Forms.ToolStripMenuItem distributeHorizontallyMenuItem;
        private System.Windows.Forms.ToolStripMenuItem distributeVerticallyMenuItem;
        private System.Windows.Forms.ToolStripMenuItem centralizeHorizontallyMenuItem;
        private System.Windows.Forms.ToolStripMenuItem centralizeVerticallyMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toptoBottomMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lefttoRightMenuItem;
        private System.Windows.Forms.ToolStripMenuItem propertyMenuItem;
        private VirtualViewPort viewPort;
        private System.Windows.Forms.Panel buttonPanel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;

        private void InitializeComponent()
        {
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.editMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.layoutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.undoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.redoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignLeftMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignCenterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignRightMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignTopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignMiddleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignBottomMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignToGridMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.distributeHorizontallyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.distributeVerticallyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.centralizeHorizontallyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.centralizeVerticallyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toptoBottomMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lefttoRightMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.propertyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewPort = new VirtualViewPort();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.menuStrip.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editMenuItem,
            this.layoutMenuItem,
            this.viewMenuItem});
            this.menuStrip.Name = "menuStrip";
            // 
            // editMenuItem
            // 
            this.editMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.undoMenuItem,
            this.redoMenuItem,
            this.selectAllMenuItem});
            this.editMenuItem.Text = "&Edit";
            this.editMenuItem.DropDownOpening += new System.EventHandler(this.editMenuItem_DropDownOpening);
            // 
            // layoutMenuItem
            // 
            this.layoutMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.alignLeftMenuItem,
            this.alignCenterMenuItem,
            this.alignRightMenuItem,
            this.alignTopMenuItem,
            this.alignMiddleMenuItem,
            this.alignBottomMenuItem,
            this.alignToGridMenuItem,
            this.distributeHorizontallyMenuItem,
            this.distributeVerticallyMenuItem,
            this.centralizeHorizontallyMenuItem,
            this.centralizeVerticallyMenuItem,
            this.toptoBottomMenuItem,
            this.lefttoRightMenuItem});
            this.layoutMenuItem.Text = "&Layout";
            // 
            // viewMenuItem
            // 
            this.viewMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.propertyMenuItem});
            this.viewMenuItem.Text = "&View";
            // 
            // undoMenuItem
            // 
            this.undoMenuItem.Text = "&Undo";
            this.undoMenuItem.Click += new System.EventHandler(this.undoMenuItem_Click);
            // 
            // redoMenuItem
            // 
            this.redoMenuItem.Text = "&Redo";
            this.redoMenuItem.Click += new System.EventHandler(this.redoMenuItem_Click);
            // 
            // selectAllMenuItem
            // 
            this.selectAllMenuItem.Text = "Select &All";
            this.selectAllMenuItem.Click += new System.EventHandler(this.selectAllMenuItem_Click);
            // 
            // alignLeftMenuItem
            // 
            this.alignLeftMenuItem.Text = "Align &Left";
            this.alignLeftMenuItem.Click += new System.EventHandler(this.alignLeftMenuItem_Click);
            // 
            // alignCenterMenuItem
            // 
            this.alignCenterMenuItem.Text = "Align &Center";
            this.alignCenterMenuItem.Click += new System.EventHandler(this.alignCenterMenuItem_Click);
            // 
            // alignRightMenuItem
            // 
            this.alignRightMenuItem.Text = "Align &Right";
            this.alignRightMenuItem.Click += new System.EventHandler(this.alignRightMenuItem_Click);
            // 
            // alignTopMenuItem
            // 
            this.alignTopMenuItem.Text = "Align &Top";
            this.alignTopMenuItem.Click += new System.EventHandler(this.alignTopMenuItem_Click);
            // 
            // alignMiddleMenuItem
            // 
            this.alignMiddleMenuItem.Text = "Align &Middle";
            this.alignMiddleMenuItem.Click += new System.EventHandler(this.alignMiddleMenuItem_Click);
            // 
            // alignBottomMenuItem
            // 
            this.alignBottomMenuItem.Text = "Align &Bottom";
            this.alignBottomMenuItem.Click += new System.EventHandler(this.alignBottomMenuItem_Click);
            // 
            // alignToGridMenuItem
            // 
            this.alignToGridMenuItem.Text = "Align to &Grid";
            this.alignToGridMenuItem.Click += new System.EventHandler(this.alignToGridMenuItem_Click);
            // 
            // distributeHorizontallyMenuItem
            // 
            this.distributeHorizontallyMenuItem.Text = "Distribute &Horizontally";
            this.distributeHorizontallyMenuItem.Click += new System.EventHandler(this.distributeHorizontallyMenuItem_Click);
            // 
            // distributeVerticallyMenuItem
            // 
            this.distributeVerticallyMenuItem.Text = "Distribute &Vertically";
            this.distributeVerticallyMenuItem.Click += new System.EventHandler(this.distributeVerticallyMenuItem_Click);
            // 
            // centralizeHorizontallyMenuItem
            // 
            this.centralizeHorizontallyMenuItem.Text = "Center Hori&zontally";
            this.centralizeHorizontallyMenuItem.Click += new System.EventHandler(this.centralizeHorizontallyMenuItem_Click);
            // 
            // centralizeVerticallyMenuItem
            // 
            this.centralizeVerticallyMenuItem.Text = "Center Verticall&y";
            this.centralizeVerticallyMenuItem.Click += new System.EventHandler(this.centralizeVerticallyMenuItem_Click);
            // 
            // toptoBottomMenuItem
            // 
            this.toptoBottomMenuItem.Text = "Tab Order Top t&o Bottom";
            this.toptoBottomMenuItem.Click += new System.EventHandler(this.toptoBottomMenuItem_Click);
            // 
            // lefttoRightMenuItem
            // 
            this.lefttoRightMenuItem.Text = "Tab Order Le&ft to Right";
            this.lefttoRightMenuItem.Click += new System.EventHandler(this.lefttoRightMenuItem_Click);
            // 
            // propertyMenuItem
            // 
            this.propertyMenuItem.Text = "&Property";
            this.propertyMenuItem.Click += new System.EventHandler(this.propertyMenuItem_Click);
            // 
            // viewPort
            // 
            this.viewPort.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewPort.Name = "viewPort";
            this.viewPort.TabIndex = 0;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.okButton);
            this.buttonPanel.Controls.Add(this.cancelButton);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(684, 40);
            this.buttonPanel.TabIndex = 1;
            // 
            // okButton
            // 
            this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(516, 8);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 24);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cancelButton.Location = new System.Drawing.Point(597, 8);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 24);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // DesignUI
            // 
            this.ClientSize = new System.Drawing.Size(684, 464);
            this.Controls.Add(this.viewPort);
            this.Controls.Add(this.buttonPanel);
            this.Controls.Add(this.menuStrip);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MainMenuStrip = this.menuStrip;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DesignUI";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Layout";
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
