namespace OneNoteSortNamespace {
    partial class OneNoteSort {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TreeView treeView;
        private System.Windows.Forms.CheckBox recursiveCheckbox;
        private System.Windows.Forms.Button sortButton;
        private System.Windows.Forms.RadioButton ascendingRadioButton;
        private System.Windows.Forms.RadioButton descendingRadioButton;
        private System.Windows.Forms.Button refreshTreeButton;
        private System.Windows.Forms.RadioButton sortByNameRadioButton;
        private System.Windows.Forms.RadioButton sortByLastModifiedRadioButton;
        private System.Windows.Forms.GroupBox sortByGroupbox;
        private System.Windows.Forms.GroupBox sortOrderGroupbox;
        private System.Windows.Forms.Label sortSummaryLabel;
        private System.Windows.Forms.GroupBox sortSummaryGroupbox;
        private System.Windows.Forms.Button navigateToButton;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OneNoteSort));
            this.treeView = new System.Windows.Forms.TreeView();
            this.recursiveCheckbox = new System.Windows.Forms.CheckBox();
            this.sortButton = new System.Windows.Forms.Button();
            this.ascendingRadioButton = new System.Windows.Forms.RadioButton();
            this.descendingRadioButton = new System.Windows.Forms.RadioButton();
            this.refreshTreeButton = new System.Windows.Forms.Button();
            this.sortByNameRadioButton = new System.Windows.Forms.RadioButton();
            this.sortByLastModifiedRadioButton = new System.Windows.Forms.RadioButton();
            this.sortByGroupbox = new System.Windows.Forms.GroupBox();
            this.sortOrderGroupbox = new System.Windows.Forms.GroupBox();
            this.sortSummaryLabel = new System.Windows.Forms.Label();
            this.sortSummaryGroupbox = new System.Windows.Forms.GroupBox();
            this.navigateToButton = new System.Windows.Forms.Button();
            this.sortByGroupbox.SuspendLayout();
            this.sortOrderGroupbox.SuspendLayout();
            this.sortSummaryGroupbox.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeView
            // 
            this.treeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView.Location = new System.Drawing.Point(12, 12);
            this.treeView.Name = "treeView";
            this.treeView.ShowNodeToolTips = true;
            this.treeView.Size = new System.Drawing.Size(585, 372);
            this.treeView.TabIndex = 1;
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnTreeViewSelect);
            // 
            // recursiveCheckbox
            // 
            this.recursiveCheckbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.recursiveCheckbox.AutoSize = true;
            this.recursiveCheckbox.Location = new System.Drawing.Point(27, 482);
            this.recursiveCheckbox.Name = "recursiveCheckbox";
            this.recursiveCheckbox.Size = new System.Drawing.Size(98, 17);
            this.recursiveCheckbox.TabIndex = 6;
            this.recursiveCheckbox.Text = "Sort recursively";
            this.recursiveCheckbox.UseVisualStyleBackColor = true;
            this.recursiveCheckbox.CheckedChanged += new System.EventHandler(this.OnRecursiveCheckboxCheckedChanged);
            // 
            // sortButton
            // 
            this.sortButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.sortButton.AutoSize = true;
            this.sortButton.Location = new System.Drawing.Point(488, 511);
            this.sortButton.Name = "sortButton";
            this.sortButton.Size = new System.Drawing.Size(109, 25);
            this.sortButton.TabIndex = 9;
            this.sortButton.Text = "&Sort";
            this.sortButton.UseVisualStyleBackColor = true;
            this.sortButton.Click += new System.EventHandler(this.OnSortButtonClick);
            // 
            // ascendingRadioButton
            // 
            this.ascendingRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ascendingRadioButton.AutoSize = true;
            this.ascendingRadioButton.Checked = true;
            this.ascendingRadioButton.Location = new System.Drawing.Point(13, 23);
            this.ascendingRadioButton.Name = "ascendingRadioButton";
            this.ascendingRadioButton.Size = new System.Drawing.Size(39, 17);
            this.ascendingRadioButton.TabIndex = 4;
            this.ascendingRadioButton.TabStop = true;
            this.ascendingRadioButton.Text = "&Up";
            this.ascendingRadioButton.UseVisualStyleBackColor = true;
            this.ascendingRadioButton.CheckedChanged += new System.EventHandler(this.OnAscendingRadioButtonCheckedChanged);
            // 
            // descendingRadioButton
            // 
            this.descendingRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.descendingRadioButton.AutoSize = true;
            this.descendingRadioButton.Location = new System.Drawing.Point(13, 46);
            this.descendingRadioButton.Name = "descendingRadioButton";
            this.descendingRadioButton.Size = new System.Drawing.Size(53, 17);
            this.descendingRadioButton.TabIndex = 5;
            this.descendingRadioButton.Text = "&Down";
            this.descendingRadioButton.UseVisualStyleBackColor = true;
            this.descendingRadioButton.CheckedChanged += new System.EventHandler(this.OnDescendingRadioButtonCheckedChanged);
            // 
            // refreshTreeButton
            // 
            this.refreshTreeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.refreshTreeButton.Location = new System.Drawing.Point(22, 511);
            this.refreshTreeButton.Name = "refreshTreeButton";
            this.refreshTreeButton.Size = new System.Drawing.Size(88, 23);
            this.refreshTreeButton.TabIndex = 7;
            this.refreshTreeButton.Text = "&Refresh Tree";
            this.refreshTreeButton.UseVisualStyleBackColor = true;
            this.refreshTreeButton.Click += new System.EventHandler(this.OnRefreshTreeButtonClick);
            // 
            // sortByNameRadioButton
            // 
            this.sortByNameRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.sortByNameRadioButton.AutoSize = true;
            this.sortByNameRadioButton.Checked = true;
            this.sortByNameRadioButton.Location = new System.Drawing.Point(11, 23);
            this.sortByNameRadioButton.Name = "sortByNameRadioButton";
            this.sortByNameRadioButton.Size = new System.Drawing.Size(53, 17);
            this.sortByNameRadioButton.TabIndex = 2;
            this.sortByNameRadioButton.TabStop = true;
            this.sortByNameRadioButton.Text = "Na&me";
            this.sortByNameRadioButton.UseVisualStyleBackColor = true;
            this.sortByNameRadioButton.CheckedChanged += new System.EventHandler(this.OnSortByNameRadioButtonCheckedChanged);
            // 
            // sortByLastModifiedRadioButton
            // 
            this.sortByLastModifiedRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.sortByLastModifiedRadioButton.AutoSize = true;
            this.sortByLastModifiedRadioButton.Location = new System.Drawing.Point(11, 45);
            this.sortByLastModifiedRadioButton.Name = "sortByLastModifiedRadioButton";
            this.sortByLastModifiedRadioButton.Size = new System.Drawing.Size(87, 17);
            this.sortByLastModifiedRadioButton.TabIndex = 3;
            this.sortByLastModifiedRadioButton.Text = "&Last modified";
            this.sortByLastModifiedRadioButton.UseVisualStyleBackColor = true;
            this.sortByLastModifiedRadioButton.CheckedChanged += new System.EventHandler(this.OnSortByLastModifiedRadioButtonCheckedChanged);
            // 
            // sortByGroupbox
            // 
            this.sortByGroupbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.sortByGroupbox.Controls.Add(this.sortByNameRadioButton);
            this.sortByGroupbox.Controls.Add(this.sortByLastModifiedRadioButton);
            this.sortByGroupbox.Location = new System.Drawing.Point(15, 400);
            this.sortByGroupbox.Name = "sortByGroupbox";
            this.sortByGroupbox.Size = new System.Drawing.Size(108, 77);
            this.sortByGroupbox.TabIndex = 2;
            this.sortByGroupbox.TabStop = false;
            this.sortByGroupbox.Text = "Sort by";
            // 
            // sortOrderGroupbox
            // 
            this.sortOrderGroupbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.sortOrderGroupbox.Controls.Add(this.ascendingRadioButton);
            this.sortOrderGroupbox.Controls.Add(this.descendingRadioButton);
            this.sortOrderGroupbox.Location = new System.Drawing.Point(124, 400);
            this.sortOrderGroupbox.Name = "sortOrderGroupbox";
            this.sortOrderGroupbox.Size = new System.Drawing.Size(82, 77);
            this.sortOrderGroupbox.TabIndex = 3;
            this.sortOrderGroupbox.TabStop = false;
            this.sortOrderGroupbox.Text = "Sort order";
            // 
            // sortSummaryLabel
            // 
            this.sortSummaryLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.sortSummaryLabel.Location = new System.Drawing.Point(19, 16);
            this.sortSummaryLabel.Name = "sortSummaryLabel";
            this.sortSummaryLabel.Size = new System.Drawing.Size(363, 86);
            this.sortSummaryLabel.TabIndex = 13;
            // 
            // sortSummaryGroupbox
            // 
            this.sortSummaryGroupbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.sortSummaryGroupbox.Controls.Add(this.sortSummaryLabel);
            this.sortSummaryGroupbox.Location = new System.Drawing.Point(209, 400);
            this.sortSummaryGroupbox.Name = "sortSummaryGroupbox";
            this.sortSummaryGroupbox.Size = new System.Drawing.Size(388, 105);
            this.sortSummaryGroupbox.TabIndex = 13;
            this.sortSummaryGroupbox.TabStop = false;
            this.sortSummaryGroupbox.Text = "Sort summary";
            // 
            // navigateToButton
            // 
            this.navigateToButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.navigateToButton.Location = new System.Drawing.Point(117, 511);
            this.navigateToButton.Name = "navigateToButton";
            this.navigateToButton.Size = new System.Drawing.Size(88, 23);
            this.navigateToButton.TabIndex = 8;
            this.navigateToButton.Text = "&Navigate to";
            this.navigateToButton.UseVisualStyleBackColor = true;
            this.navigateToButton.Click += new System.EventHandler(this.OnNavigateToButtonClick);
            // 
            // OneNoteSort
            // 
            this.AcceptButton = this.sortButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(609, 541);
            this.Controls.Add(this.navigateToButton);
            this.Controls.Add(this.sortSummaryGroupbox);
            this.Controls.Add(this.sortOrderGroupbox);
            this.Controls.Add(this.sortByGroupbox);
            this.Controls.Add(this.refreshTreeButton);
            this.Controls.Add(this.sortButton);
            this.Controls.Add(this.recursiveCheckbox);
            this.Controls.Add(this.treeView);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "OneNoteSort";
            this.Text = "Form1";
            this.sortByGroupbox.ResumeLayout(false);
            this.sortByGroupbox.PerformLayout();
            this.sortOrderGroupbox.ResumeLayout(false);
            this.sortOrderGroupbox.PerformLayout();
            this.sortSummaryGroupbox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
