/*
 * Runs the login screen and decides whether the user may reach MyMasterPage. A stored session logs
 * in automatically from the constructor; otherwise the login button validates the two fields
 * first. Both paths use performLogin, which needs a device location, then a server login with
 * coordinates, and for some users a face photo that must match their stored FaceID before the main
 * page replaces this one. The sign-up button opens a modal page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using TelneNo.DataHandlers;
using TelneNo.HelperClasses;
using TelneNo.Models;
using Xamarin.Cognitive.Face;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelneNo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Base64 text of the photo from the face camera; only performLogin writes it, just before
        /// it is decoded for detection.
        /// </summary>
        private string base64 = null;
        public MainPage()
        {
            InitializeComponent();
            // Auto-login reuses the stored credentials and skips the form and its validation.
            if (User.shared.isUserLoggedIn())
            {
                performLogin(User.shared.Username, User.shared.Password);
            }
        }

        /// <summary>
        /// Declared async void, so callers cannot await it or see its errors; every exception is
        /// caught below and shown as a toast instead.
        /// </summary>
        private async void performLogin(string userName, string password)
        {
            try
            {
                if (App.Current.Properties.ContainsKey(Constants.TournamentIDPrefs))
                {
                    // Resets the tournament id to 0 only when the key already exists; a missing
                    // key is never created here.
                    App.Current.Properties[Constants.TournamentIDPrefs] = 0;
                }
                var location = await fetchLocation();
                // A null location stops the login silently at this point; fetchLocation has
                // already shown an alert if permission was refused.
                if (location != null)
                {
                    var result = await ServiceManager.shared.Login(userName, password, "", location.Lat, location.Long);
                    if (result)
                    {
                        // Users of type 1, or users with face check turned off, go straight to the
                        // main page; everyone else must pass face verification.
                        if (User.shared.UserTypeID == 1 || !User.shared.IsFaceIDCheck)
                        {
                            App.Current.MainPage = new MyMasterPage();
                        }
                        else
                        {
                            base64 = await Utilities.openFaceCamera();
                            DependencyService.Get<IProgressInterface>().Show("Loading");
                            
                            FaceClient.Shared.Endpoint = "https://southeastasia.api.cognitive.microsoft.com/face/v1.0/";
                            FaceClient.Shared.SubscriptionKey = Constants.faceApiSubKey;
                            Stream s = new MemoryStream(Convert.FromBase64String(base64));
                            try
                            {
                                List<Xamarin.Cognitive.Face.Model.Face> faces = await FaceClient.Shared.DetectFacesInPhoto(s);

                                // Exactly one face is required; a photo with two people shows a
                                // toast and the user stays on the login page.
                                if (faces.Count > 1)
                                {
                                    Utilities.showToast("Multiple faces detected. Please take your photo only");
                                }
                                else if (faces.Count == 0)
                                {
                                    Utilities.showToast("No face detected");
                                }
                                else if (faces.Count == 1)
                                {
                                    // Compares the detected face with the FaceID saved on the
                                    // user; only an IsIdentical result replaces MainPage.
                                    var personVerification = await FaceClient.Shared.Verify(faces[0].Id, User.shared.FaceID);
                                    if (personVerification.IsIdentical)
                                    {
                                        App.Current.MainPage = new MyMasterPage();
                                    }
                                    else
                                    {
                                        Utilities.showToast("Sorry, face recognition failed");
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Utilities.showToast("Error: " + ex.Message);
                                DependencyService.Get<IProgressInterface>().Hide();
                            }
                            // Runs after both a successful and a failed detection, so the progress
                            // indicator is hidden on either path.
                            DependencyService.Get<IProgressInterface>().Hide();


                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Utilities.showToast("Error: " + ex.Message);

            }

        }

        /// <summary>
        /// Gets a location, or null when permission is not granted. If permission is missing it may
        /// show a rationale, then requests it and re-reads the status.
        /// </summary>
        private async Task<Locations> fetchLocation()
        {
            var status = await Plugin.Permissions.CrossPermissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.Location);
            if (status != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
            {
                if (await Plugin.Permissions.CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Plugin.Permissions.Abstractions.Permission.Location))
                {
                    await DisplayAlert("Need location", "Gunna need that location", "OK");
                }

                var results = await Plugin.Permissions.CrossPermissions.Current.RequestPermissionsAsync(new[] { Plugin.Permissions.Abstractions.Permission.Location });
                status = results[Plugin.Permissions.Abstractions.Permission.Location];
            }

            // Granted returns a location; any other status except Unknown shows an alert and
            // returns null; Unknown returns null without an alert.
            if (status == Plugin.Permissions.Abstractions.PermissionStatus.Granted)
            {
                return await LocationManager.sharedInstance.getLocation();
            }
            else if (status != Plugin.Permissions.Abstractions.PermissionStatus.Unknown)
            {
                await DisplayAlert("Location Denied", "Can not continue, try again.", "OK");
                return null;
            }
            return null;
        }

        /// <summary>
        /// performLogin is async void, so this handler returns at once and the login continues in
        /// the background.
        /// </summary>
        private void Login_Clicked(object sender, EventArgs e)
        {
            if (checkValidation())
            {
                performLogin(txtUserName.Text, txtPassword.Text);
            }
        }

        /// <summary>
        /// Any failure while opening the sign-up page is swallowed, so the user sees no error.
        /// </summary>
        private async void Signup_Clicked(object sender, EventArgs e)
        {
            try
            {
                SignUp signup = new SignUp();
                await Navigation.PushModalAsync(signup);

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Checks both fields so both "required" labels can be shown together. Returns true only
        /// when both are non-blank: a blank password forces false, otherwise the username result
        /// stands.
        /// </summary>
        private bool checkValidation()
        {
            bool valid = false;
            if (txtUserName.Text == null || txtUserName.Text.Trim() == "")
            {
                labelUserRequired.IsVisible = true;
                valid = false;
            }
            else
            {
                labelUserRequired.IsVisible = false;
                valid = true;
            }

            if (txtPassword.Text == null || txtPassword.Text.Trim() == "")
            {
                labelPasswordRequired.IsVisible = true;
                valid = false;
            }
            else
            {
                labelPasswordRequired.IsVisible = false;
            }


            return valid;
        }
    }
}
