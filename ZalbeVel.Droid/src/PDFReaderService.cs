using ZalbeVel.Core.Services;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Widget;
using AndroidX.Core.Content;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ZalbeVel.Droid
{
    public class PDFReaderService : IPDFReaderService
    {
        public async Task OpenFile(string fileName)
        {
            // Copy and open happen only when storage permission ends up Granted; any other status
            // silently does nothing here.
            var _statusPermission = await CheckStoragePermission();

            switch (_statusPermission)
            {
                case PermissionStatus.Granted:

                    //A Stream is just a series of data. The stream you are currently reading from happens to be your file (unless you meant it to be something else), so if you want to write it to another file simply create another stream and write the data retrieved from the first one into it.

                    Stream inputStream = Android.App.Application.Context.Assets.Open(fileName);

                    var binaryReader = new BinaryReader(inputStream);
                    // The memo is copied into the app-specific Downloads folder so the viewer can
                    // read it through the provider URI.
                    Java.IO.File _path = Android.App.Application.Context.GetExternalFilesDir(Android.OS.Environment.DirectoryDownloads);
                    string file = Path.Combine(_path.AbsolutePath, fileName);

                    //Using Statement: Sometimes it makes sense to dispose of unmanaged resources very soon. Should you really have to wait until garbage collection comes around when you may not need them anymore?
                    //An example: if you are working a lot with streams, when you finish writing, you may want to close and subsequently dispose of the stream so that other processes may access it.
                    //Using in this case allows you to ensure that exit from the scope that this resource is always disposed of.
                    //It simply ensures dispose is called on the object in question. It also provides a convenient syntax that ensures correct use of IDisposable objects.
                    using (binaryReader)
                    {
                        // An older copy is deleted first; OpenOrCreate alone would keep stale
                        // bytes past the end of a shorter asset.
                        if (File.Exists(file))
                            File.Delete(file);

                        using (BinaryWriter outputWriter = new BinaryWriter(new FileStream(file, FileMode.OpenOrCreate)))
                        {
                            // Copies in 2048-byte chunks; a 5000-byte memo takes reads of 2048,
                            // 2048 and 904.
                            byte[] data = new byte[2048];
                            try
                            {
                                int bytesRead = 0;
                                while ((bytesRead = binaryReader.Read(data, 0, data.Length)) > 0)
                                {
                                    outputWriter.Write(data, 0, bytesRead);
                                }
                            }
                            catch (Exception e)
                            {
                                Trace("exception" + e);
                                throw;
                            }
                            finally
                            {
                                outputWriter.Flush();
                                Trace("flushed");
                                outputWriter.Close();
                                Trace("closed");
                            }
                        }


                        //.Net gives all .Net classes support for IDisposable for this reason, this is in most cases good practice.
                        binaryReader.Close();
                    }

                    OpenPDF(file);
                    break;
                case PermissionStatus.Denied:
                    break;
                default:
                    break;
            }
        }

        #region private

        void OpenPDF(string filePath)
        {
            Java.IO.File file = new Java.IO.File(filePath);

            Android.Net.Uri uri = null;
            if (Build.VERSION.SdkInt < BuildVersionCodes.N)
            {
                uri = Android.Net.Uri.FromFile(file);
            }
            else
            {
                // The authority must match the provider declared in the manifest as package name
                // plus ".provider", or this throws.
                uri = FileProvider.GetUriForFile(Android.App.Application.Context.ApplicationContext, Android.App.Application.Context.PackageName + ".provider", file);

            }
            
            Intent i = new Intent(Intent.ActionView);
            i.SetDataAndType(uri, "application/pdf");
            
            // SetFlags replaces any earlier flags, so it must come before the AddFlags calls.
            i.SetFlags(ActivityFlags.NewDocument);
            i.AddFlags(ActivityFlags.GrantReadUriPermission | ActivityFlags.GrantWriteUriPermission | ActivityFlags.GrantPrefixUriPermission);
            // NewTask is required because the activity is started from the application context,
            // not from an Activity.
            i.AddFlags(ActivityFlags.NewTask | ActivityFlags.NoHistory);
            try
            {
                Android.App.Application.Context.ApplicationContext.StartActivity(i);
            }
            catch (ActivityNotFoundException)
            {
                Toast.MakeText(Android.App.Application.Context.ApplicationContext, "Veuillez installer un lecteur PDF pour ouvrir ce fichier!", ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Asks for write storage permission only when it is not already granted, and shows an
        /// alert when the result is Denied.
        /// </summary>
        async Task<PermissionStatus> CheckStoragePermission()
        {
            var _statusPermission = await Permissions.CheckStatusAsync<Permissions.StorageWrite>();

            if (_statusPermission != PermissionStatus.Granted)
            {
                // On iOS once a permission has been denied it may not be requested again from the application
                _statusPermission = await Permissions.RequestAsync<Permissions.StorageWrite>();
            }

            if (_statusPermission == PermissionStatus.Denied)
            {
                // Needs a Forms MainPage; the alert is awaited before the status is returned.
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Info", "Vous devez autoriser l'application à accéder à votre stockage interne pour pouvoir consulter les mémos au format PDF", "ok");
            }
            else if (_statusPermission == PermissionStatus.Granted)
            {
                Trace("permission is granted!");
            }

            return _statusPermission;
        }

        void Trace(string message)
        {
            System.Diagnostics.Debug.WriteLine(message);
        }

        #endregion
    }
}
