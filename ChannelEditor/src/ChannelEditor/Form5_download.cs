/*
 * Lets the user pick one sorting from an index text. On load, every line with at least two
 * comma-separated columns adds its first column to the list box and its second to a parallel URL
 * list. OK copies the URL at the selected index into retUrl; cancel closes without touching it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ChannelEditor
{
/// <summary>
/// Modal dialog that lists the sortings of the downloaded index file, one "name, URL" a line; the
/// caller sets indexFileContent before showing it and reads retUrl after an OK result.
/// </summary>
public class Form5_download : System.Windows.Forms.Form
{
  private System.Windows.Forms.Label selectSortingLabel;
  private System.Windows.Forms.ListBox sortingListBox;
  private System.Windows.Forms.Button okButton;
  private System.Windows.Forms.Button cancelButton;

  public string indexFileContent = "";

  /// <summary>
  /// URL of the chosen sorting; stays null on cancel or when nothing is chosen.
  /// </summary>
  public string retUrl = null;

  /// <summary>
  /// Keeps the URLs in the same order as the list box items, so one selected index serves both.
  /// </summary>
  private List<string> urls = new List<string>();

  public Form5_download()
  {
    InitializeComponent();

    Text = Dict.Get("downloadForm_Titel");
    selectSortingLabel.Text = Dict.Get("downloadForm_Label_SelectSorting");
    okButton.Text = Dict.Get("ok_Button");
    cancelButton.Text = Dict.Get("cancel_Button");
  }

  private void form5_download_Load(object sender, EventArgs e)
  {
    foreach (string line in indexFileContent.Split('\n')) {
      string[] col = ShClasses.ShUtil.ParseQuoted(line, ',');
      if (col.Length >= 2) {
        sortingListBox.Items.Add(col[0]);
        urls.Add(col[1]);
      }
    }
  }

  private void okButton_Click(object sender, EventArgs e)
  {
    // With nothing selected, OK still closes with an OK result and leaves retUrl null for the
    // caller to check.
    if (sortingListBox.SelectedIndex > -1)
      retUrl = urls[sortingListBox.SelectedIndex];

    DialogResult = DialogResult.OK;
  }

  #region Windows Form Designer generated code
  private void InitializeComponent()
  {
    selectSortingLabel = new System.Windows.Forms.Label();
    sortingListBox = new System.Windows.Forms.ListBox();
    okButton = new System.Windows.Forms.Button();
    cancelButton = new System.Windows.Forms.Button();
    SuspendLayout();
    // 
    // selectSortingLabel
    // 
    selectSortingLabel.AutoSize = true;
    selectSortingLabel.Location = new System.Drawing.Point(14, 14);
    selectSortingLabel.Name = "selectSortingLabel";
    selectSortingLabel.Text = "selectSorting";
    // 
    // sortingListBox
    // 
    sortingListBox.Location = new System.Drawing.Point(17, 38);
    sortingListBox.Name = "sortingListBox";
    sortingListBox.Size = new System.Drawing.Size(300, 150);
    sortingListBox.TabIndex = 0;
    // 
    // okButton
    // 
    okButton.Location = new System.Drawing.Point(91, 200);
    okButton.Name = "okButton";
    okButton.Size = new System.Drawing.Size(110, 30);
    okButton.TabIndex = 1;
    okButton.Text = "ok";
    okButton.UseVisualStyleBackColor = true;
    okButton.Click += new System.EventHandler(okButton_Click);
    // 
    // cancelButton
    // 
    cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
    cancelButton.Location = new System.Drawing.Point(207, 200);
    cancelButton.Name = "cancelButton";
    cancelButton.Size = new System.Drawing.Size(110, 30);
    cancelButton.TabIndex = 2;
    cancelButton.Text = "cancel";
    cancelButton.UseVisualStyleBackColor = true;
    // 
    // Form5_download
    // 
    AcceptButton = okButton;
    CancelButton = cancelButton;
    AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    ClientSize = new System.Drawing.Size(334, 242);
    Controls.Add(selectSortingLabel);
    Controls.Add(sortingListBox);
    Controls.Add(okButton);
    Controls.Add(cancelButton);
    FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
    MaximizeBox = false;
    MinimizeBox = false;
    Name = "Form5_download";
    Text = "download";
    Load += new System.EventHandler(form5_download_Load);
    ResumeLayout(false);
    PerformLayout();
  }
  #endregion
}
}
