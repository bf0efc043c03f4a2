// Stands in for MahApps.Metro's window, which no package source here serves.
namespace MahApps.Metro.Controls
{
    public class MetroWindow : System.Windows.Window
    {
    }
}
