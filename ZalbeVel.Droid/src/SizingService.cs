/*
 * Reports the screen's pixel size and dpi, captured once when the service is built, and derives
 * sizes and layout ratios from the display density, which is read afresh on each access.
 */
using Android.App;
using Android.Content.Res;
using Android.Util;
using WindowManager = Android.Views.IWindowManager;

using ZalbeVel.Core.Services;

namespace ZalbeVel.Droid
{
	public class SizingService : ISizingService
	{
		public SizingService()
		{
			var metrics = Metrics;

			Height = metrics.HeightPixels;
			Width = metrics.WidthPixels;
			Xdpi = metrics.Xdpi;
			Ydpi = metrics.Ydpi;
		}

		static DisplayMetrics Metrics => Application.Context.Resources.DisplayMetrics;

		public override string ToString() => $"[Screen: Height={Height}, Width={Width}, Xdpi={Xdpi:0.0}, Ydpi={Ydpi:0.0}]";

		public int Height { get; }

		public int Width { get; }

		public double Xdpi { get; }

		public double Ydpi { get; }

		/// <summary>
		/// Converts physical inches to density-independent units, e.g. 1 inch at Xdpi 320 and
		/// density 2 gives 160.
		/// </summary>
		public double WidthRequestInInches(double inches) => inches * Xdpi / Metrics.Density;

		public double HeightRequestInInches(double inches) => inches * Ydpi / Metrics.Density;

		public double Scale => Metrics.Density;

		/// <summary>
		/// Maps density to a ratio: below 1.5 gives 0.7, exactly 1.5 gives 0.75, exactly 2 gives
		/// 0.8, and any other value gives 1, so 1.75 and 2.625 both give 1.
		/// </summary>
		public double GetLinearRatioToScale()
		{
			if (Scale < 1.5)
			{
				//--------------------------
				// voir sharp motion
				//--------------------------
				// 320 X 480	Petit téléphone		MDPI	1			0,7
				// 480 X 800	Téléphone moyen		HDPI	1.5			0,75
				// 720 X 1200	Gros téléphone		XHDPI	2			0,8
				// 1080 X 1920	Très gros téléphone	XXHDPI	3			1
				// 1440 X 2560	Tablette			XXXHDPI	4			1
				return 0.7;
			}
			else if (Scale == 1.5)
			{
				return 0.75;
			}
			else if (Scale == 2)
			{
				return 0.8;
			}

			return 1;
		}

		/// <summary>
		/// Below 1.5 gives 0.75 and exactly 1.5 gives 0.8; any value above 1.5 keeps the default of
		/// 1.
		/// </summary>
		public double GetSizingRatioToScale()
		{
			double result = 1;
			if (Scale < 1.5)
			{
				result = 0.75;
			}
			else if (Scale == 1.5)
			{
				result = 0.8;
			}
			else if (Scale >= 2)
			{
				result = 1;
			}
			return result;
		}
	}
}
