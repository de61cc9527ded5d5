/*
 * Event arguments carrying one Xamarin.Forms Color in a public field.
 */
using System;
using Xamarin.Forms;

namespace ZalbeVel.Core.Services.Style
{
	public class ColorArg : EventArgs
    {
		public ColorArg()
		{
		}
		public Color MyColor;
	}
}
