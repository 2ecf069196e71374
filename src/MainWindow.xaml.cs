/*
 * Displays a once-a-second countdown, or count-up, to the event time held in Options, in a
 * draggable window styled from Options. The constructor hands itself to Options before Load so the
 * saved position can be applied. Apply then copies colours, font and opacity, and the timer
 * starts. Menu handlers open WindowEvent, WindowOptions or WindowAbout, and after an accepted
 * dialog the settings are saved and, for options, reapplied. Every move of the window also
 * rewrites the settings file.
 */
using System;
using System.Windows.Media;
using System.Windows;
using System.Windows.Input;


namespace WarningTimer
{
  /// <summary>
  /// Interaction logic for MainWindow.xaml
  /// </summary>
  public partial class MainWindow : Window
  {
    /// <summary>
    /// A DispatcherTimer ticks on the UI thread, so timer_Tick can update the label directly.
    /// </summary>
    System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer();

    public MainWindow()
    {
      InitializeComponent();
      // Must come before Load, which writes the saved left and top straight into Options.Window.
      Options.Window = this;
      Options.Load();
      Apply();
      timer.Interval = TimeSpan.FromSeconds(1);
      timer.Tick += timer_Tick;
      timer.Start();
      // Runs one tick at once so the label shows the time without waiting for the first second.
      timer_Tick(this, EventArgs.Empty);
    }

    /// <summary>
    /// Moves each channel the given fraction of the way toward 255: with Factor 0.3, R=0 gives 76
    /// and R=200 gives 216.
    /// </summary>
    private Color LightenColor(Color Color, double Factor)
    {
      byte R = (byte) ((Color.R * (1 - Factor) / 255 + Factor) * 255);
      byte G = (byte) ((Color.G * (1 - Factor) / 255 + Factor) * 255);
      byte B = (byte) ((Color.B * (1 - Factor) / 255 + Factor) * 255);
      return Color.FromArgb(Color.A, R, G, B);
    }

    /// <summary>
    /// Scales each channel by Factor, so 0.85 turns 200 into 170; alpha is kept.
    /// </summary>
    public Color DarkenColor(Color Color, double Factor)
    {
      byte R = (byte)Math.Max(Color.R * Factor, 0);
      byte G = (byte)Math.Max(Color.G * Factor, 0);
      byte B = (byte)Math.Max(Color.B * Factor, 0);
      return Color.FromArgb(Color.A, R, G, B);
    }

    /// <summary>
    /// Apply the applicable options (which can be changed outside this form and are used herein) 
    /// </summary>
    private void Apply()
    {
      Background                      = Options.BrushBackground;
      lbTimer.FontFamily              = new System.Windows.Media.FontFamily(Options.FontName);
      lbTimer.FontSize                = Options.FontSize;
      // GetBrightness is the HSL lightness (0 to 1) of the RGB value, so a dark background gets a
      // lightened border and a light one gets a darkened border.
      if (System.Drawing.Color.FromArgb(Options.ColorToInt(Options.ColorBackground)).GetBrightness()<0.5) lbTimer.BorderBrush = new SolidColorBrush(LightenColor(Options.ColorBackground, 0.3));
      else lbTimer.BorderBrush = new SolidColorBrush(DarkenColor(Options.ColorBackground, 0.85));
      lbTimer.BorderThickness         = new System.Windows.Thickness(1);
      // Options.Opacity is a percentage.
      Opacity                         = Options.Opacity / 100.0;
    }

    /// <summary>
    /// Every period of time, show the time interval between the current time and the event
    /// </summary>
    private void timer_Tick(object sender, EventArgs e)
    {
      string Text = "--:--";
      Brush Foreground = Options.BrushNormal;
      // The span is negative before the event and positive after it, and its components carry the
      // same sign, hence the Math.Abs calls below.
      TimeSpan TimeDiff = DateTime.Now - Options.EventTime;
      // Only spans under a full day in either direction are shown; otherwise, including when the
      // event is still the default MinValue, the text stays "--:--".
      if (TimeDiff.Days == 0)
      {
        int H = Math.Abs(TimeDiff.Hours);
        int M = Math.Abs(TimeDiff.Minutes);
        int S = Math.Abs(TimeDiff.Seconds);
        Text = H + ":" + (M < 10 ? "0" : "") + M;
        // Example with Interval 5: 3 min 7 s before the event shows "0:03:07", while 1 h 20 min
        // before shows "1:20" unless ShowSeconds is set.
        if ((H == 0 && M < Options.Interval) || Options.ShowSeconds) Text += ":" + (S < 10 ? "0" : "") + S;
        // Before the event and inside the warning interval, the flashing brush is used on even
        // seconds and the normal brush on odd ones.
        if (DateTime.Now > Options.EventTime) Foreground = Options.BrushPast;
        else if (H == 0 && M < Options.Interval && S % 2 == 0) Foreground = Options.BrushFlashing;
      }
      lbTimer.Content   = Text;
      lbTimer.Foreground= Foreground;
    }

    private void Label_MouseDown(object sender, MouseButtonEventArgs e)
    {
      try
      {
        if (e.ChangedButton == MouseButton.Left) this.DragMove();
      }
      catch { } // sometimes exception at the end of drag'n'drop
    }

    private void MenuItemSet_Click(object sender, RoutedEventArgs e)
    {
      WindowEvent dialog = new WindowEvent();
      dialog.EventTime = Options.EventTime;
      // Only OK stores and saves the new time.
      if (dialog.ShowDialog() == true)
      {
        Options.EventTime = dialog.EventTime;
        Options.Save();
      }
    }

    private void MenuItemOptions_Click(object sender, RoutedEventArgs e)
    {
      WindowOptions dialog = new WindowOptions();
      if (dialog.ShowDialog()==true)
      {
        // WindowOptions writes into Options directly; this step only persists the settings and
        // restyles this window.
        Options.Save();
        Apply();
      }
    }

    private void MenuItemAbout_Click(object sender, RoutedEventArgs e)
    {
      WindowAbout dialog = new WindowAbout();
      dialog.ShowDialog();
    }

    private void MenuItemExit_Click(object sender, RoutedEventArgs e)
    {
      Close();
    }

    private void Window_LocationChanged(object sender, EventArgs e)
    {
      // Rewrites the whole settings file, not just the position.
      Options.Save();
    }

    private void Label_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      // The handler ignores its arguments, so passing null event args works.
      MenuItemSet_Click(this, null);    
    }
  }
}
