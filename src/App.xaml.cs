using System.Windows;


namespace WarningTimer
{
  public partial class App : Application
  {
  }
}
