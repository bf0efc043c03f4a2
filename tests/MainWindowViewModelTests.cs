using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ChargerFirmwareUpdater;
using Xunit;

public class MainWindowViewModelTests
{
    [Theory]
    [InlineData("F14C", "Charger updated to MCC2BTL_013018A.")]
    [InlineData("5571", "Update failed: CRC F14C is not 5571.")]
    public async Task UpdateLogsEachStepAndKeepsWindowOpenMeanwhile(string bootCrc, string last)
    {
        var image = new byte[1 << 20];
        var path = Path.GetTempFileName();
        // Only the boot image's expected CRC varies.
        var viewModel = new MainWindowViewModel(image, "F14C", "MCC2BTL_013018A", image, "F14C", image, bootCrc,
            new Logger(path));

        var update = viewModel.UpdateCommand.ExecuteAsync(null);
        var whileRunning = new CancelEventArgs();
        // Checked before awaiting, while the command is still running.
        viewModel.OnWindowClosing(null, whileRunning);
        await update;
        // Starts true, so the assertion proves the handler clears it.
        var afterwards = new CancelEventArgs(true);
        viewModel.OnWindowClosing(null, afterwards);

        Assert.True(whileRunning.Cancel);
        Assert.False(afterwards.Cancel);
        // Skipping 20 characters removes the logger's timestamp prefix.
        Assert.Equal(["Connect the charger and press Update.", "Updating...", last],
            File.ReadAllLines(path).Select(line => line[20..]));
    }
}
