/*
 * Shows the help text of the current language as HTML in a browser control that fills the window,
 * with its title also taken from Dict.
 */
using System;
using System.Windows.Forms;

namespace ChannelEditor
{
/// <summary>
/// Non-modal window that shows the HTML help text of the current language.
/// </summary>
public class Form3_help : System.Windows.Forms.Form
{
  private System.Windows.Forms.WebBrowser webBrowser;

  public Form3_help()
  {
    InitializeComponent();

    Text = Dict.Get("help_Title");
    webBrowser.DocumentText = Dict.Get("help_Text");
  }

  #region Windows Form Designer generated code
  private void InitializeComponent()
  {
    webBrowser = new System.Windows.Forms.WebBrowser();
    SuspendLayout();
    // 
    // webBrowser
    // 
    webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
    webBrowser.Name = "webBrowser";
    webBrowser.TabIndex = 0;
    // 
    // Form3_help
    // 
    AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    ClientSize = new System.Drawing.Size(600, 500);
    Controls.Add(webBrowser);
    Name = "Form3_help";
    Text = "help";
    ResumeLayout(false);
  }
  #endregion
}
}
