/*
 * Holds the application's settings as static state shared by all windows and persists them to a
 * key=value text file. Each colour has a property whose setter also rebuilds the matching brush,
 * so readers can use either form. In the file, colours are stored as packed 0xRRGGBB integers
 * through ColorToInt and ColorFromInt. Load applies the saved position to Window, so Window must
 * be assigned first. Save writes every setting back in a single pass.
 */
using System.Windows;
using System.Windows.Media;
using System.IO;
using System.Collections.Generic;
using System;
using System.Linq;


namespace WarningTimer
{
  static class Options
  {
    /// <summary>
    /// Brushes change only through the colour setters below; these initial values match the colour
    /// fields.
    /// </summary>
    public static SolidColorBrush BrushBackground { get; private set; } = Brushes.White;
    public static SolidColorBrush BrushNormal     { get; private set; } = Brushes.Black;
    public static SolidColorBrush BrushFlashing   { get; private set; } = Brushes.Maroon;
    public static SolidColorBrush BrushPast       { get; private set; } = Brushes.Red;

    public static Color ColorBackground
    {
      get { return colorBackground; }
      set
      {
        colorBackground   = value;
        BrushBackground   = new SolidColorBrush(value);
      }
    }
    public static Color ColorNormal
    {
      get { return colorNormal; }
      set
      {
        colorNormal = value;
        BrushNormal = new SolidColorBrush(value);
      }
    }
    public static Color ColorFlashing
    {
      get { return colorFlashing; }
      set
      {
        colorFlashing   = value;
        BrushFlashing   = new SolidColorBrush(value);
      }
    }
    public static Color ColorPast
    {
      get { return colorPast; }
      set
      {
        colorPast = value;
        BrushPast = new SolidColorBrush(value);
      }
    }
    static Color colorBackground  = Colors.White;
    static Color colorNormal      = Colors.Black;
    static Color colorFlashing    = Colors.Maroon;
    static Color colorPast        = Colors.Red;    

    /// <summary>
    /// Packs RGB into 0xRRGGBB and drops alpha; Maroon (128,0,0) becomes 8388608.
    /// </summary>
    public static int ColorToInt(Color Color) => Color.R * 256 * 256 + Color.G * 256 + Color.B;

    /// <summary>
    /// Reads the low three bytes back; the byte casts discard any higher byte, such as an ARGB
    /// alpha, and FromRgb makes the result fully opaque.
    /// </summary>
    public static Color ColorFromInt(int N) => Color.FromRgb((byte)(N >> 16), (byte)((N >> 8) % 256), (byte)(N % 256));

    public static int Interval    = 5; // minutes
    public static string FontName = "Calibri";
    public static int FontSize    = 48;
    public static int Opacity     = 50;
    public static bool ShowSeconds = false;

    public static void Load()
    {
      // A relative name, so the file lives in the process's current directory.
      string FileName = "settings.dat";
      if (File.Exists(FileName))
      {
        string[] Lines = File.ReadAllLines(FileName);
        foreach (string Line in Lines)
        {
          // A value that contains '=' splits into more than two parts, so its line is skipped;
          // unknown keys are ignored as well.
          string[] Parts = Line.Split('=');
          if (Parts.Length == 2)
          {
            switch (Parts[0])
            {
              case "left":
                // Parse failures are not caught here, so a malformed number stops the rest of the
                // load; Window must already be set.
                Window.Left = double.Parse(Parts[1]);
                break;
              case "top":
                Window.Top = double.Parse(Parts[1]);
                break;
              case "color-bg":
                ColorBackground = ColorFromInt(int.Parse(Parts[1]));
                break;
              case "color-normal":
                ColorNormal = ColorFromInt(int.Parse(Parts[1]));
                break;
              case "color-flashing":
                ColorFlashing = ColorFromInt(int.Parse(Parts[1]));
                break;
              case "color-past":
                ColorPast = ColorFromInt(int.Parse(Parts[1]));
                break;
              case "interval":
                Interval = int.Parse(Parts[1]);
                break;
              case "font-name":
                FontName = Parts[1];
                break;
              case "font-size":
                FontSize = int.Parse(Parts[1]);
                break;
              case "opacity":
                Opacity = int.Parse(Parts[1]);
                break;
              case "event0":
                EventTime = DateTime.Parse(Parts[1]);
                break;
              case "show-seconds":
                // Any value other than "1" counts as false.
                ShowSeconds = Parts[1] == "1";
                break;
            }
          }
        }
      }
    }

    public static void Save()
    {
      string FileName = "settings.dat";
      List<string> Lines = new List<string>();
      // Numbers are written in the current culture's format, which is the same format double.Parse
      // in Load reads.
      Lines.Add("left="     + Window.Left);
      Lines.Add("top="      + Window.Top);
      Lines.Add("color-bg="       + ColorToInt(ColorBackground));
      Lines.Add("color-normal="   + ColorToInt(ColorNormal));
      Lines.Add("color-flashing=" + ColorToInt(ColorFlashing));
      Lines.Add("color-past="     + ColorToInt(ColorPast));
      Lines.Add("interval="       + Interval);
      Lines.Add("font-name="      + FontName);
      Lines.Add("font-size="      + FontSize);
      Lines.Add("opacity="        + Opacity);
      // The round-trip "O" format keeps the full date and time, and DateTime.Parse in Load accepts
      // it.
      Lines.Add("event0="         + EventTime.ToString("O"));
      Lines.Add("show-seconds="   + (ShowSeconds ? "1" : "0"));
      // Replaces the whole file each time.
      File.WriteAllLines(FileName, Lines.ToArray());
    }

    public static Window Window  = null; // needed for saving
    /// <summary>
    /// MinValue means no event has been set; MainWindow then shows "--:--".
    /// </summary>
    public static DateTime EventTime = DateTime.MinValue;
  }
}
