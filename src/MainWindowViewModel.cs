using System.ComponentModel;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace ChargerFirmwareUpdater
{
    public partial class MainWindowViewModel : ObservableObject
    {
        private readonly (byte[] Hex, string Crc)[] _images;
        private readonly string _version;

        [ObservableProperty]
        private string _status;

        public MainWindowViewModel(byte[] hex, string crc, string version, byte[] appBootHex, string appBootCrc,
            byte[] bootHex, string bootCrc, Logger logger)
        {
            // Programmed in this order; the first CRC mismatch stops the update, so later images
            // are skipped.
            _images = new[] { (appBootHex, appBootCrc), (bootHex, bootCrc), (hex, crc) };
            _version = version;
            // Assigned before Status, because setting Status writes to this logger.
            Logger = logger;
            Status = "Connect the charger and press Update.";
        }

        public Logger Logger { get; }

        /// <summary>
        /// Every status, including the constructor's first one, is appended to the log.
        /// </summary>
        partial void OnStatusChanged(string value)
        {
            Logger.Log(value);
        }

        [RelayCommand]
        private async Task UpdateAsync()
        {
            Status = "Updating...";
            var charger = new Charger();
            foreach (var image in _images)
            {
                var answer = await Task.Run(() => charger.Program(image.Hex));
                // Ordinal string comparison, so letter case must match.
                if (answer != image.Crc)
                {
                    Status = $"Update failed: CRC {answer} is not {image.Crc}.";
                    return;
                }
            }

            Status = $"Charger updated to {_version}.";
        }

        public void OnWindowClosing(object sender, CancelEventArgs e)
        {
            // Closing is refused only while an update is still in progress.
            e.Cancel = UpdateCommand.IsRunning;
        }
    }
}
