/*
 * Modal dialog that asks for a starting number between 1 and 100000. The caller sets startNumber
 * before showing it, and the Load handler copies that value into the spin box. OK or Enter copies
 * the chosen value back into startNumber and sets DialogResult.OK, while Escape sets
 * DialogResult.Cancel and leaves startNumber unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;

namespace ChannelEditor
{
public class RenumberForm : System.Windows.Forms.Form
{
  private System.ComponentModel.IContainer components;
  private System.Windows.Forms.Label newStartNumberLabel;
  private System.Windows.Forms.Button okButton;
  private System.Windows.Forms.NumericUpDown startNumberNumericUpDown;

  /// <summary>
  /// Both input and output of the dialog. It must lie within the spin box range of 1 to 100000 when
  /// the form loads, because NumericUpDown.Value throws ArgumentOutOfRangeException otherwise.
  /// </summary>
  public int startNumber = 1;
  
  
  public RenumberForm()
  {
    InitializeComponent();

    // Texts are fetched once here, so they use whatever Dict language is current at construction.
    newStartNumberLabel.Text = Dict.Get("newStartNumberLabel");
    okButton.Text = Dict.Get("ok_Button");
    
    Text = Dict.Get("newStartNumber_FormTitle");
  }

  
  private void renumberForm_Load(object sender, EventArgs e)
  {
    Trace.WriteLine ("RenumberForm loaded!");
    
    startNumberNumericUpDown.Value = startNumber;
  }

  
  private void okButton_Click(object sender, EventArgs e)
  {
    // The value is read only on confirmation, not in ValueChanged, so startNumber keeps the
    // caller's value until the user accepts.
    startNumber = (int)startNumberNumericUpDown.Value;
    
    DialogResult = DialogResult.OK;
  }

  
  private void startNumberNumericUpDown_ValueChanged(object sender, EventArgs e)
  {

  }

  
  private void startNumberNumericUpDown_KeyDown(object sender, KeyEventArgs e)
  {
    if(e.KeyCode == Keys.Enter)
    {
      startNumber = (int)startNumberNumericUpDown.Value;

      // Under ShowDialog, assigning DialogResult closes the form and becomes the value ShowDialog
      // returns.
      DialogResult = DialogResult.OK;
      return;
    }

    if(e.KeyCode == Keys.Escape)
      DialogResult = DialogResult.Cancel;
  }

  
  /// <summary>
  /// Clean up any resources being used.
  /// </summary>
  protected override void Dispose(bool disposing)
  {
    if (disposing && components != null) {
      components.Dispose();
    }
    base.Dispose(disposing);
  }
  
  

  

   #region Windows Form Designer generated code
  /// <summary>
  /// This method is required for Windows Forms designer support.
  /// Do not change the method contents inside the source code editor. The Forms designer might
  /// not be able to load this method if it was changed manually.
  /// </summary>
  private void InitializeComponent()
  {
    newStartNumberLabel = new System.Windows.Forms.Label();
    okButton = new System.Windows.Forms.Button();
    startNumberNumericUpDown = new System.Windows.Forms.NumericUpDown();
    ((System.ComponentModel.ISupportInitialize)(startNumberNumericUpDown)).BeginInit();
    SuspendLayout();
    // 
    // newStartNumberLabel
    // 
    newStartNumberLabel.AutoSize = true;
    newStartNumberLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    newStartNumberLabel.Location = new System.Drawing.Point(14, 14);
    newStartNumberLabel.Name = "newStartNumberLabel";
    newStartNumberLabel.Size = new System.Drawing.Size(100, 15);
    newStartNumberLabel.TabIndex = 1;
    newStartNumberLabel.Text = "newStartNumber";
    // 
    // okButton
    // 
    okButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    okButton.Location = new System.Drawing.Point(34, 80);
    okButton.Name = "okButton";
    okButton.Size = new System.Drawing.Size(110, 30);
    okButton.TabIndex = 2;
    okButton.Text = "ok";
    okButton.UseVisualStyleBackColor = true;
    okButton.Click += new System.EventHandler(okButton_Click);
    // 
    // startNumberNumericUpDown
    // 
    startNumberNumericUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    startNumberNumericUpDown.Location = new System.Drawing.Point(17, 38);
    startNumberNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
    startNumberNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
    startNumberNumericUpDown.Name = "startNumberNumericUpDown";
    startNumberNumericUpDown.Size = new System.Drawing.Size(94, 21);
    startNumberNumericUpDown.TabIndex = 1;
    startNumberNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
    startNumberNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
    startNumberNumericUpDown.ValueChanged += new System.EventHandler(startNumberNumericUpDown_ValueChanged);
    startNumberNumericUpDown.KeyDown += new System.Windows.Forms.KeyEventHandler(startNumberNumericUpDown_KeyDown);
    // 
    // RenumberForm
    // 
    AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    ClientSize = new System.Drawing.Size(183, 121);
    Controls.Add(startNumberNumericUpDown);
    Controls.Add(okButton);
    Controls.Add(newStartNumberLabel);
    FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
    MaximizeBox = false;
    MinimizeBox = false;
    Name = "RenumberForm";
    SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
    Text = "renumber";
    Load += new System.EventHandler(renumberForm_Load);
    ((System.ComponentModel.ISupportInitialize)(startNumberNumericUpDown)).EndInit();
    ResumeLayout(false);
    PerformLayout();
  }
  #endregion
}
}
