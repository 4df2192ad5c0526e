namespace ChannelEditor
{
	partial class Form1_main
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.grid = new System.Windows.Forms.DataGridView();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.searchComboBox = new System.Windows.Forms.ComboBox();
			this.findPrevButton = new System.Windows.Forms.Button();
			this.findNextButton = new System.Windows.Forms.Button();
			this.searchLabel = new System.Windows.Forms.Label();
			this.writeToDbButton = new System.Windows.Forms.Button();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.file_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveSortingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.loadSortingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.downloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveNamesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.help_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.help1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.moveHereToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.renumberToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.selectAllTVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.selectAllRadioToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
			this.tableLayoutPanel2.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.grid, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 24);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(652, 496);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// grid
			// 
			this.grid.AllowDrop = true;
			this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grid.Location = new System.Drawing.Point(3, 3);
			this.grid.Name = "grid";
			this.grid.Size = new System.Drawing.Size(646, 430);
			this.grid.TabIndex = 0;
			this.grid.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.grid_CellMouseDown);
			this.grid.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.grid_CellMouseUp);
			this.grid.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.grid_CellValidating);
			this.grid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_CellValueChanged);
			this.grid.CurrentCellDirtyStateChanged += new System.EventHandler(this.grid_CurrentCellDirtyStateChanged);
			this.grid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.grid_DataError);
			this.grid.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.grid_SortCompare);
			this.grid.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.grid_KeyPress);
			this.grid.KeyUp += new System.Windows.Forms.KeyEventHandler(this.grid_KeyUp);
			this.grid.MouseMove += new System.Windows.Forms.MouseEventHandler(this.grid_MouseMove);
			this.grid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.grid_MouseUp);
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.ColumnCount = 8;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.Controls.Add(this.searchComboBox, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.findPrevButton, 2, 0);
			this.tableLayoutPanel2.Controls.Add(this.findNextButton, 4, 0);
			this.tableLayoutPanel2.Controls.Add(this.searchLabel, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.writeToDbButton, 7, 0);
			this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 439);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 1;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(512, 45);
			this.tableLayoutPanel2.TabIndex = 1;
			// 
			// searchComboBox
			// 
			this.searchComboBox.FormattingEnabled = true;
			this.searchComboBox.Location = new System.Drawing.Point(51, 3);
			this.searchComboBox.Name = "searchComboBox";
			this.searchComboBox.Size = new System.Drawing.Size(121, 21);
			this.searchComboBox.TabIndex = 0;
			this.searchComboBox.TextChanged += new System.EventHandler(this.searchComboBox_TextChanged);
			this.searchComboBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.searchComboBox_KeyUp);
			// 
			// findPrevButton
			// 
			this.findPrevButton.Location = new System.Drawing.Point(178, 3);
			this.findPrevButton.Name = "findPrevButton";
			this.findPrevButton.Size = new System.Drawing.Size(50, 23);
			this.findPrevButton.TabIndex = 1;
			this.findPrevButton.Text = "<";
			this.findPrevButton.UseVisualStyleBackColor = true;
			this.findPrevButton.Click += new System.EventHandler(this.findPrevButton_Click);
			// 
			// findNextButton
			// 
			this.findNextButton.Location = new System.Drawing.Point(234, 3);
			this.findNextButton.Name = "findNextButton";
			this.findNextButton.Size = new System.Drawing.Size(50, 23);
			this.findNextButton.TabIndex = 2;
			this.findNextButton.Text = ">";
			this.findNextButton.UseVisualStyleBackColor = true;
			this.findNextButton.Click += new System.EventHandler(this.findNextButton_Click);
			// 
			// searchLabel
			// 
			this.searchLabel.AutoSize = true;
			this.searchLabel.Location = new System.Drawing.Point(3, 6);
			this.searchLabel.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
			this.searchLabel.Name = "searchLabel";
			this.searchLabel.Size = new System.Drawing.Size(42, 13);
			this.searchLabel.TabIndex = 3;
			this.searchLabel.Text = "search:";
			// 
			// writeToDbButton
			// 
			this.writeToDbButton.Location = new System.Drawing.Point(310, 3);
			this.writeToDbButton.Name = "writeToDbButton";
			this.writeToDbButton.Size = new System.Drawing.Size(144, 23);
			this.writeToDbButton.TabIndex = 4;
			this.writeToDbButton.Text = "writeToDb";
			this.writeToDbButton.UseVisualStyleBackColor = true;
			this.writeToDbButton.Click += new System.EventHandler(this.writeToDbButton_Click);
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.file_ToolStripMenuItem,
            this.help_ToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(652, 24);
			this.menuStrip1.TabIndex = 1;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// file_ToolStripMenuItem
			// 
			this.file_ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveSortingToolStripMenuItem,
            this.loadSortingToolStripMenuItem,
            this.downloadToolStripMenuItem,
            this.saveNamesToolStripMenuItem,
            this.saveListToolStripMenuItem});
			this.file_ToolStripMenuItem.Name = "file_ToolStripMenuItem";
			this.file_ToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
			this.file_ToolStripMenuItem.Text = "file";
			// 
			// saveSortingToolStripMenuItem
			// 
			this.saveSortingToolStripMenuItem.Name = "saveSortingToolStripMenuItem";
			this.saveSortingToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.saveSortingToolStripMenuItem.Text = "saveSorting";
			this.saveSortingToolStripMenuItem.Click += new System.EventHandler(this.saveSortingToolStripMenuItem_Click);
			// 
			// loadSortingToolStripMenuItem
			// 
			this.loadSortingToolStripMenuItem.Name = "loadSortingToolStripMenuItem";
			this.loadSortingToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.loadSortingToolStripMenuItem.Text = "loadSorting";
			this.loadSortingToolStripMenuItem.Click += new System.EventHandler(this.loadSortingToolStripMenuItem_Click);
			// 
			// downloadToolStripMenuItem
			// 
			this.downloadToolStripMenuItem.Name = "downloadToolStripMenuItem";
			this.downloadToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.downloadToolStripMenuItem.Text = "download";
			this.downloadToolStripMenuItem.Click += new System.EventHandler(this.downloadToolStripMenuItem_Click);
			// 
			// saveNamesToolStripMenuItem
			// 
			this.saveNamesToolStripMenuItem.Name = "saveNamesToolStripMenuItem";
			this.saveNamesToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.saveNamesToolStripMenuItem.Text = "saveNames";
			this.saveNamesToolStripMenuItem.Click += new System.EventHandler(this.saveNamesToolStripMenuItem_Click);
			// 
			// saveListToolStripMenuItem
			// 
			this.saveListToolStripMenuItem.Name = "saveListToolStripMenuItem";
			this.saveListToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.saveListToolStripMenuItem.Text = "saveList";
			this.saveListToolStripMenuItem.Click += new System.EventHandler(this.saveListToolStripMenuItem_Click);
			// 
			// help_ToolStripMenuItem
			// 
			this.help_ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.help1ToolStripMenuItem,
            this.aboutToolStripMenuItem});
			this.help_ToolStripMenuItem.Name = "help_ToolStripMenuItem";
			this.help_ToolStripMenuItem.Size = new System.Drawing.Size(42, 20);
			this.help_ToolStripMenuItem.Text = "help";
			// 
			// help1ToolStripMenuItem
			// 
			this.help1ToolStripMenuItem.Name = "help1ToolStripMenuItem";
			this.help1ToolStripMenuItem.Size = new System.Drawing.Size(105, 22);
			this.help1ToolStripMenuItem.Text = "help1";
			this.help1ToolStripMenuItem.Click += new System.EventHandler(this.help1ToolStripMenuItem_Click);
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			this.aboutToolStripMenuItem.Size = new System.Drawing.Size(105, 22);
			this.aboutToolStripMenuItem.Text = "about";
			this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
			this.statusStrip1.Location = new System.Drawing.Point(0, 498);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(652, 22);
			this.statusStrip1.TabIndex = 2;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.moveHereToolStripMenuItem,
            this.renumberToolStripMenuItem,
            this.selectAllTVToolStripMenuItem,
            this.selectAllRadioToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip_Column_preferred_number";
			this.contextMenuStrip1.Size = new System.Drawing.Size(149, 92);
			// 
			// moveHereToolStripMenuItem
			// 
			this.moveHereToolStripMenuItem.Name = "moveHereToolStripMenuItem";
			this.moveHereToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
			this.moveHereToolStripMenuItem.Text = "moveHere";
			this.moveHereToolStripMenuItem.Click += new System.EventHandler(this.moveHereToolStripMenuItem_Click);
			// 
			// renumberToolStripMenuItem
			// 
			this.renumberToolStripMenuItem.Name = "renumberToolStripMenuItem";
			this.renumberToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
			this.renumberToolStripMenuItem.Text = "renumber";
			this.renumberToolStripMenuItem.Click += new System.EventHandler(this.renumberToolStripMenuItem_Click);
			// 
			// selectAllTVToolStripMenuItem
			// 
			this.selectAllTVToolStripMenuItem.Name = "selectAllTVToolStripMenuItem";
			this.selectAllTVToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
			this.selectAllTVToolStripMenuItem.Text = "selectAllTV";
			this.selectAllTVToolStripMenuItem.Click += new System.EventHandler(this.selectAllTVToolStripMenuItem_Click);
			// 
			// selectAllRadioToolStripMenuItem
			// 
			this.selectAllRadioToolStripMenuItem.Name = "selectAllRadioToolStripMenuItem";
			this.selectAllRadioToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
			this.selectAllRadioToolStripMenuItem.Text = "selectAllRadio";
			this.selectAllRadioToolStripMenuItem.Click += new System.EventHandler(this.selectAllRadioToolStripMenuItem_Click);
			// 
			// Form1_main
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(652, 520);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this.menuStrip1);
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "Form1_main";
			this.Text = "Form1";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
			this.Load += new System.EventHandler(this.Form1_main_Load);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseMove);
			this.Resize += new System.EventHandler(this.Form1_Resize);
			this.tableLayoutPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.DataGridView grid;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.ComboBox searchComboBox;
		private System.Windows.Forms.Button findPrevButton;
		private System.Windows.Forms.Button findNextButton;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem file_ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem help_ToolStripMenuItem;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem renumberToolStripMenuItem;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.Windows.Forms.ToolStripMenuItem moveHereToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveSortingToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem loadSortingToolStripMenuItem;
		private System.Windows.Forms.Label searchLabel;
		private System.Windows.Forms.Button writeToDbButton;
		private System.Windows.Forms.ToolStripMenuItem selectAllTVToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem selectAllRadioToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem help1ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveNamesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem downloadToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveListToolStripMenuItem;
	}
}
