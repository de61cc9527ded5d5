/*
 * Ends the app's process by killing background processes for its package, then the current
 * process, and finally exiting the JVM; any exception along the way is swallowed.
 */
using System;
using ZalbeVel.Core.Services;

using Android.App;
using Android.OS;
using Java.Lang;

namespace ZalbeVel.Droid
{
	public class CloseApplicationService : ICloseApplicationService
	{
		public void CloseApplication()
		{
			try
			{
				var activityManager = (ActivityManager) Application.Context.GetSystemService(Android.Content.Context.ActivityService);

				activityManager.KillBackgroundProcesses(Application.Context.PackageName);
				global::Android.OS.Process.KillProcess(global::Android.OS.Process.MyPid());

				JavaSystem.Exit(0);
			}
			catch (System.Exception)
			{
			}
		}
	}
}
