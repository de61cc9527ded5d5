// Stand-ins for the Android head's platform services that need Android (ZalbeVel.Droid/src has
// the real ones): same names and roles, on the console phone. SQLiteService and DeviceService are
// compiled from the head as they are.
using System;
using System.IO;
using System.Threading.Tasks;
using ZalbeVel.Core.Services;

namespace ZalbeVel.Droid
{
    /// <summary>The figures of a plain phone screen (1080 x 1920 pixels, density 2.625).</summary>
    public class SizingService : ISizingService
    {
        public int Height => 1920;

        public int Width => 1080;

        public double Xdpi => 420;

        public double Ydpi => 420;

        public double Scale => 2.625;

        public double WidthRequestInInches(double inches) => inches * Xdpi / Scale;

        public double HeightRequestInInches(double inches) => inches * Ydpi / Scale;

        public double GetLinearRatioToScale() => 1;

        public double GetSizingRatioToScale() => 1;
    }

    /// <summary>
    /// Copies the named PDF from the head's Assets folder into the phone's downloads folder and
    /// reports the file it opens, or that the asset is missing.
    /// </summary>
    public class PDFReaderService : IPDFReaderService
    {
        public static string AssetsFolder = Path.Combine(AppContext.BaseDirectory, "Assets");

        public Task OpenFile(string fileName)
        {
            var asset = Path.Combine(AssetsFolder, fileName);
            if (!File.Exists(asset))
            {
                Console.WriteLine($"[phone] no PDF asset {fileName}");
                return Task.CompletedTask;
            }

            var downloads = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Download");
            Directory.CreateDirectory(downloads);
            var file = Path.Combine(downloads, fileName);
            File.Copy(asset, file, true);
            Console.WriteLine($"[phone] opens the PDF {file}");
            return Task.CompletedTask;
        }
    }

    /// <summary>Ends the app: the phone stops after the current step.</summary>
    public class CloseApplicationService : ICloseApplicationService
    {
        public static bool Closed { get; set; }

        public void CloseApplication()
        {
            Closed = true;
            Console.WriteLine("[phone] the app is closed");
        }
    }
}
