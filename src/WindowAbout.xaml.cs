/*
 * Code-behind for an about window whose OK button closes it with a true dialog result.
 */
using System.Windows;


namespace WarningTimer
{
  /// <summary>
  /// Interaction logic for WindowAbout.xaml
  /// </summary>
  public partial class WindowAbout : Window
  {
    public WindowAbout()
    {
      InitializeComponent();
    }

    private void ButtonOk_Click(object sender, RoutedEventArgs e)
    {
      // ShowDialog returns this true value; setting it is only allowed when the window was opened
      // with ShowDialog.
      this.DialogResult = true;
      this.Close();
    }
  }
}
