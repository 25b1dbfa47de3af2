/*
 * Static helpers shared across pages. They check an email's format and show alerts on the main
 * page, popups on the popup stack and toasts. Two photo routines capture or pick an image through
 * the media plugin and return it as a Base64 string. Both read the whole image stream into one
 * byte array before encoding, and return null whenever the user cancels or no image is available.
 */
using Xamarin.Forms;
using System;
using System.Threading.Tasks;
using System.IO;
using TelneNo.CustomViews;
using Plugin.Media;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System.Text.RegularExpressions;

namespace TelneNo.HelperClasses
{
    public static class Utilities
    {
        public static bool IsEmailValid(string strEmail)
        {
            string strRegex = @"^([a-zA-Z0-9_\-\.]+)@([a-zA-Z0-9_\-\.]+)\.([a-zA-Z]{2,5})$";
            if (Regex.IsMatch(strEmail, strRegex))
            {
                return true;
            }
            return false;
        }

        public static void showOKAlert(string title, string msg)
        {
            // The alert task is not awaited, so this returns before the user taps OK.
            Application.Current.MainPage.DisplayAlert(title, msg, "OK");
        }

        public static void showOKAlert(string msg)
        {
            showOKAlert("Error", msg);
        }

        public static async void showPopupWithOK(string strTitle, string strDesc, EventHandler eventMethod)
        {
            // The handler is attached to the popup's buttonEvent before the push; being async
            // void, callers cannot await the push.
            Popup popup = new Popup(strTitle, strDesc);

            popup.buttonEvent += eventMethod;
            await PopupNavigation.Instance.PushAsync(popup, true);
        }

        public static void showPopupWithOK(string strTitle, string strDesc)
        {
            // Passing null subscribes nothing, since adding a null delegate leaves the event
            // unchanged.
            showPopupWithOK(strTitle,strDesc,null);
        }

        public static void showToast(string strText)
        {
            Toast.shared.showToast(strText);
        }

        public async static Task<string> openCamera()
        {

            Console.WriteLine("Profile Pic Clicked");

            // Initialize is awaited before the capability flags are read.
            await CrossMedia.Current.Initialize();

            if (!CrossMedia.Current.IsTakePhotoSupported && !CrossMedia.Current.IsPickPhotoSupported)
            {
                Console.WriteLine("In if");

                await Application.Current.MainPage.DisplayAlert("Alert", "Photo Capture and pick not supported", "ok");

                return null;

            }
            else
            {

                // The result is compared with these button texts below, so renaming a button means
                // changing those comparisons too; Cancel or dismissing the sheet falls through to
                // the final null return.
                var action = await Application.Current.MainPage.DisplayActionSheet("Add Photo", "Cancel", null, "Choose Existing", "Take Photo");

                if (action == "Choose Existing")
                {
                    if (CrossMedia.Current.IsPickPhotoSupported)
                    {
                        if (!CrossMedia.Current.IsPickPhotoSupported)
                        {
                            await Application.Current.MainPage.DisplayAlert("Photos Not Supported", ":( Permission not granted to photos.", "OK");
                            return null;
                        }


                        var file = await CrossMedia.Current.PickPhotoAsync();
                        if (file == null)
                        {
                            return null;
                        }

                        // The buffer is sized from stream.Length, the whole image is read in one
                        // call and then Base64 encoded; a cancelled picker already returned null
                        // just above.
                        System.IO.Stream stream = file.GetStream();
                        byte[] bytes = new byte[stream.Length];

                        stream.Read(bytes, 0, (int)stream.Length);
                        stream.Dispose();
                        file.Dispose();

                        return await Task.FromResult(Convert.ToBase64String(bytes));
                    }
                    else
                    {
                        return null;
                    }
                }
                else if (action == "Take Photo")
                {
                    // Captures a new photo saved under the given directory with the fixed name
                    // test.jpg; a null result means the user backed out.
                    var file = await CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
                    {
                        Directory = "Android/data/com.renvora.FleetInManagmentApp/files/Pictures",
                        Name = "test.jpg"

                    });
                    if (file == null)
                    {
                        return null;
                    }

                    System.IO.Stream stream = file.GetStream();
                    byte[] bytes = new byte[stream.Length];

                    stream.Read(bytes, 0, (int)stream.Length);
                    stream.Dispose();
                    file.Dispose();

                    return await Task.FromResult(Convert.ToBase64String(bytes));

                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Goes straight to the camera without the Initialize call and capability checks that
        /// openCamera makes, and returns the photo as Base64 or null when none is taken.
        /// </summary>
        public async static Task<string> openFaceCamera()
        {
            var file = await CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
            {
                Directory = "Android/data/com.renvora.FleetInManagmentApp/files/Pictures",
                Name = "test.jpg"

            });
            if (file == null)
            {
                return null;
            }

            System.IO.Stream stream = file.GetStream();
            byte[] bytes = new byte[stream.Length];

            stream.Read(bytes, 0, (int)stream.Length);
            stream.Dispose();
            file.Dispose();

            return await Task.FromResult(Convert.ToBase64String(bytes));
        }
    }
}
