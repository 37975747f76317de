/*
 * Wraps the WPF gauge in a Windows Forms control for the dashboard. It hosts the gauge in an
 * ElementHost that fills the panel and passes counts and resets straight through.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms.Integration;

namespace IssueGaugeExtension
{
  public class UserControlPanel : System.Windows.Forms.UserControl
  {
    private IContainer components;
    private UserControl1 uc1;

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    }

    /// <summary>
    /// Constructor. Add a user control into the user control container.
    /// </summary>
    public UserControlPanel()
    {
      InitializeComponent();

      ElementHost eh = new ElementHost();

      uc1 = new UserControl1();

      // The panel starts at the gauge's design size, rounded to whole pixels.
      this.Height = Convert.ToInt32(uc1.Height);
      this.Width = Convert.ToInt32(uc1.Width);
      eh.Child = uc1;
      eh.Dock = System.Windows.Forms.DockStyle.Fill;

      this.Controls.Add(eh);
      this.SizeChanged += new EventHandler(UserControlPanel_SizeChanged);
    }

    private void UserControlPanel_SizeChanged(object sender, EventArgs e)
    {
      // Redraws with the stored counts only when the panel has a visible area.
      if (this.Size.Width > 0 && this.Size.Height > 0)
      {
        uc1.UpdateSeverity();
      }
    }

    public void UpdateSeverity(int total, int high, int med, int low, int info)
    {
        // The int counts widen to double for the gauge.
        uc1.UpdateSeverity(total,high, med, low, info);
    }

    public void Reset()
    {
      uc1.Reset();
    }
  }
}
