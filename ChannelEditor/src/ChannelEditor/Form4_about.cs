/*
 * Fills a fixed About dialog with texts from Dict, the assembly's version and the program file's
 * last write time; the OK button closes it with an OK result and also answers the Enter key.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace ChannelEditor
{
/// <summary>
/// Modal dialog with the program's name, version, build date and contact address.
/// </summary>
public class Form4_about : System.Windows.Forms.Form
{
  private System.Windows.Forms.Label appNameLabel;
  private System.Windows.Forms.Label versionLabel;
  private System.Windows.Forms.Label buildDateLabel;
  private System.Windows.Forms.Label emailLabel;
  private System.Windows.Forms.Button okButton;

  public Form4_about()
  {
    InitializeComponent();

    // The build date is the time the program file was written by the build.
    Assembly assembly = Assembly.GetExecutingAssembly();
    DateTime buildDate = File.GetLastWriteTime(assembly.Location);

    Text = Dict.Get("aboutFormTitle");
    appNameLabel.Text = Dict.Get("appName");
    versionLabel.Text = Dict.Get("version") + " " + assembly.GetName().Version;
    // Only the date part of the local write time is shown.
    buildDateLabel.Text = Dict.Get("buildDate:") + " " + buildDate.ToString("yyyy-MM-dd");
    emailLabel.Text = Dict.Get("emailAddress");
    okButton.Text = Dict.Get("ok_Button");
  }

  #region Windows Form Designer generated code
  private void InitializeComponent()
  {
    appNameLabel = new System.Windows.Forms.Label();
    versionLabel = new System.Windows.Forms.Label();
    buildDateLabel = new System.Windows.Forms.Label();
    emailLabel = new System.Windows.Forms.Label();
    okButton = new System.Windows.Forms.Button();
    SuspendLayout();
    // 
    // appNameLabel
    // 
    appNameLabel.AutoSize = true;
    appNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    appNameLabel.Location = new System.Drawing.Point(14, 14);
    appNameLabel.Name = "appNameLabel";
    appNameLabel.Text = "appName";
    // 
    // versionLabel
    // 
    versionLabel.AutoSize = true;
    versionLabel.Location = new System.Drawing.Point(14, 46);
    versionLabel.Name = "versionLabel";
    versionLabel.Text = "version";
    // 
    // buildDateLabel
    // 
    buildDateLabel.AutoSize = true;
    buildDateLabel.Location = new System.Drawing.Point(14, 68);
    buildDateLabel.Name = "buildDateLabel";
    buildDateLabel.Text = "buildDate";
    // 
    // emailLabel
    // 
    emailLabel.AutoSize = true;
    emailLabel.Location = new System.Drawing.Point(14, 90);
    emailLabel.Name = "emailLabel";
    emailLabel.Text = "emailAddress";
    // 
    // okButton
    // 
    okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
    okButton.Location = new System.Drawing.Point(94, 124);
    okButton.Name = "okButton";
    okButton.Size = new System.Drawing.Size(110, 30);
    okButton.TabIndex = 0;
    okButton.Text = "ok";
    okButton.UseVisualStyleBackColor = true;
    // 
    // Form4_about
    // 
    AcceptButton = okButton;
    AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    ClientSize = new System.Drawing.Size(300, 166);
    Controls.Add(appNameLabel);
    Controls.Add(versionLabel);
    Controls.Add(buildDateLabel);
    Controls.Add(emailLabel);
    Controls.Add(okButton);
    FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
    MaximizeBox = false;
    MinimizeBox = false;
    Name = "Form4_about";
    Text = "about";
    ResumeLayout(false);
    PerformLayout();
  }
  #endregion
}
}
