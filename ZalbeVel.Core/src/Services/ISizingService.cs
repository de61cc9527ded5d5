/*
 * Exposes screen metrics: pixel size, dots per inch on each axis and a scale, with inch
 * conversions.
 */
namespace ZalbeVel.Core.Services
{
    public interface ISizingService
    {
        int Height { get; }
        int Width { get; }
        double Xdpi { get; }
        double Ydpi { get; }
        double Scale { get; }

        /// <summary>
        /// Takes a length in inches and returns a size request.
        /// </summary>
        double WidthRequestInInches(double inches);
        double HeightRequestInInches(double inches);

        double GetSizingRatioToScale();
        double GetLinearRatioToScale();
    }
}
