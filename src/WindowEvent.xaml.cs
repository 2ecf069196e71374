/*
 * Dialog for choosing the event time, either as a clock time today or as a delay from now,
 * selected by rbKindTime. The caller sets EventTime to fill the hour and minute boxes. After OK
 * the caller reads EventTime, whose getter rebuilds a DateTime from the boxes. Key and text
 * handlers move focus from hours to minutes as the user types.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace WarningTimer
{
  /// <summary>
  /// Interaction logic for WindowEvent.xaml
  /// </summary>
  public partial class WindowEvent : Window
  {
    /// <summary>
    /// Stops tbHours_TextChanged from moving focus while the EventTime setter fills the boxes.
    /// </summary>
    bool isInitialization = true;
    DateTime eventTime = DateTime.MinValue;
    public DateTime EventTime
    { 
      get
      {
        // Text that doesn't parse yields 0.
        int.TryParse(this.tbHours.Text, out int H);
        int.TryParse(this.tbMinutes.Text, out int M);
        // Clock-time mode counts from today's midnight, so an hour of 24 or more or a minute of 60
        // or more carries over into the next day or hour instead of throwing.
        if (rbKindTime.IsChecked == true) return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day).AddHours(H).AddMinutes(M);
        else
        {
          // The current time without milliseconds; the boxes are then added as a delay in hours
          // and minutes.
          DateTime RetVal = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
          RetVal = RetVal.AddHours(H);
          RetVal = RetVal.AddMinutes(M);
          return RetVal;
        }
      }
      set
      {
        eventTime = value;
        tbHours.Text = eventTime.Hour.ToString();
        // Selects the whole text so that typing replaces it.
        tbHours.SelectionStart = 0;
        tbHours.SelectionLength = tbHours.Text.Length;
        tbMinutes.Text = (eventTime.Minute < 10 ? "0" : "") + eventTime.Minute.ToString();
        tbMinutes.SelectionStart = 0;
        tbMinutes.SelectionLength = tbMinutes.Text.Length;
        isInitialization = false;
      }
    }
    public WindowEvent()
    {
      InitializeComponent();
    }

    private void ButtonOk_Click(object sender, RoutedEventArgs e)
    {
      this.DialogResult = true;
      this.Close();
    }

    private void ButtonCancel_Click(object sender, RoutedEventArgs e)
    {
      this.DialogResult = false;
      this.Close();
    }

    private void tbHours_TextChanged(object sender, TextChangedEventArgs e)
    {
      int.TryParse(tbHours.Text, out int H);
      // Moves on once no further hour digit makes sense: 1 and 2 wait for a second digit, while 3
      // to 9 and 10 to 24 jump to the minutes box.
      if ((H >= 3) && (H <= 24) && (!isInitialization))
      {
        this.tbMinutes.Focus();
      }
    }

    private void tbHours_KeyDown(object sender, KeyEventArgs e)
    {
      // The semicolon/colon key serves as the H:MM separator and is not typed into the box.
      if (e.Key == Key.OemSemicolon)
      {
        e.Handled = true;
        tbMinutes.Focus();
      }
    }

    private void tbMinutes_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.OemSemicolon) e.Handled = true;
    }
  }
}
