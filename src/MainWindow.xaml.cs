/*
 * Builds the main window: the title shows the running assembly's four-part version, three embedded
 * firmware hex images are read into byte arrays, and a log folder is created under the user's
 * local application data if it is missing. The images, fixed identifier strings and a logger
 * writing into that folder go to the view model, which becomes the data context and also handles
 * the window's Closing event. Hyperlinks open their target outside the window.
 */
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Navigation;
using MahApps.Metro.Controls;

namespace ChargerFirmwareUpdater
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    // ReSharper disable once RedundantExtendsListEntry
    public partial class MainWindow : MetroWindow
    {
        public MainWindow()
        {
            InitializeComponent();

            var version = Assembly.GetExecutingAssembly().GetName().Version;
            Title = $"MelriRa Charger Firmware Update {version.Major}.{version.Minor}.{version.Build}.{version.Revision}";

            var hex = GetResource("8-05-00032-0_RevA_ZCB01_Charger.hex");
            var appBootHex = GetResource("ApplicationBoot_CCITT 021417A WIN10.hex");
            var bootHex = GetResource("Boot_46J53_LS_CCITT 012517A1_FlashCRC.hex");

            var baseDir = Path.Combine(
                System.Environment.GetFolderPath(
                    System.Environment.SpecialFolder.LocalApplicationData),
                "MelriRa");

            if (!Directory.Exists(baseDir))
            {
                Directory.CreateDirectory(baseDir);
            }

            var appDir = Path.Combine(baseDir, "ChargerFirmwareUpdater");

            if (!Directory.Exists(appDir))
            {
                Directory.CreateDirectory(appDir);
            }

            var logPath = Path.Combine(appDir, "ChargerFirmwareUpdater.log");

            var logger = new Logger(logPath);

            var viewModel = new MainWindowViewModel(hex, "AD20", "MCC2BTL_013018A", appBootHex, "ADC2", bootHex, "5571", logger);

            Closing += viewModel.OnWindowClosing;
            DataContext = viewModel;
        }

        private byte[] GetResource(string resourceName)
        {
            // The lookup name is the namespace and resource folder plus the file name.
            using var file = Assembly.GetExecutingAssembly().GetManifestResourceStream(
                $"ChargerFirmwareUpdater.Resources.{resourceName}");

            var bytes = new byte[file.Length];
            // A single Read call is relied on to fill the whole buffer.
            file.Read(bytes, 0, bytes.Length);

            return bytes;
        }

        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            // Setting Handled stops the window from also following the link itself.
            e.Handled = true;
        }
    }
}
