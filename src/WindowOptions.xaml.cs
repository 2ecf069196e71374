/*
 * Options dialog that shows the current settings and edits them. Font and colour choices go
 * through Windows Forms dialogs and are written into Options as soon as they are picked, after
 * which Apply refreshes the previews. Opacity, interval and show-seconds are read from their
 * controls only when OK is pressed. The caller saves and reapplies the settings after OK.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Forms;


namespace WarningTimer
{
  /// <summary>
  /// Interaction logic for WindowOptions.xaml
  /// </summary>
  public partial class WindowOptions : Window
  {
    public WindowOptions()
    {
      InitializeComponent();
      Apply();
    }

    /// <summary>
    /// Apply the current option settings to the GUI
    /// </summary>
    void Apply()
    {
      lbFont.Content                = Options.FontName + " " + Options.FontSize;
      lbColorBackground.Background  = Options.BrushBackground;
      lbColorNormal.Background      = Options.BrushNormal;
      lbColorFlashing.Background    = Options.BrushFlashing;
      lbColorPast.Background        = Options.BrushPast;
      tbOpacity.Text                = Options.Opacity.ToString();
      tbInterval.Text               = Options.Interval.ToString();
      cbShowSeconds.IsChecked       = Options.ShowSeconds;
    }

    private void ButtonOk_Click(object sender, RoutedEventArgs e)
    {
      // Non-numeric text leaves a setting unchanged; opacity is held at 10 percent or more and the
      // interval at zero or more.
      if (int.TryParse(tbOpacity.Text, out int N)) Options.Opacity = N < 10 ? 10 : N;
      if (int.TryParse(tbInterval.Text, out     N)) Options.Interval = N < 0 ? 0 : N;
      Options.ShowSeconds = cbShowSeconds.IsChecked == true;
        
      this.DialogResult = true;
      this.Close();
    }

    private void ButtonCancel_Click(object sender, RoutedEventArgs e)
    {
      this.DialogResult = false;
      this.Close();
    }

    private void ButtonFont_Click(object sender, RoutedEventArgs e)
    {
      System.Windows.Forms.FontDialog dialog = new System.Windows.Forms.FontDialog();
      dialog.Font   = new System.Drawing.Font(Options.FontName, Options.FontSize);
      if (dialog.ShowDialog()==System.Windows.Forms.DialogResult.OK)
      {
        Options.FontName  = dialog.Font.Name;
        // Fractional point sizes are truncated, so 10.5 becomes 10.
        Options.FontSize  = (int)dialog.Font.Size;
        Apply();
      }
    }

    private void ButtonColor_Click(object sender, RoutedEventArgs e)
    {
      // Each colour button's Tag names the option it edits.
      string WhichColor = (sender as System.Windows.Controls.Control).Tag as string;
      System.Windows.Forms.ColorDialog dialog = new System.Windows.Forms.ColorDialog();
      int N = 0;
      switch (WhichColor)
      {
        case "bg":
          N = Options.ColorToInt(Options.ColorBackground); break;
        case "normal":
          N = Options.ColorToInt(Options.ColorNormal); break;
        case "flashing":
          N = Options.ColorToInt(Options.ColorFlashing); break;
        case "past":
          N = Options.ColorToInt(Options.ColorPast); break;
      }
      // Preselects the current colour; an unrecognised tag leaves N at 0, which is black.
      dialog.Color = System.Drawing.Color.FromArgb(N);
      if (dialog.ShowDialog()==System.Windows.Forms.DialogResult.OK)
      {
        // ToArgb puts alpha in the top byte, which ColorFromInt drops, so the stored colour keeps
        // only RGB.
        Color NewColor = Options.ColorFromInt(dialog.Color.ToArgb());
        switch (WhichColor)
        {
          case "bg":
            Options.ColorBackground = NewColor; break;
          case "normal":
            Options.ColorNormal = NewColor; break;
          case "flashing":
            Options.ColorFlashing = NewColor; break;
          case "past":
            Options.ColorPast = NewColor; break;
        }
        Apply();
      }
    }
  }
}
