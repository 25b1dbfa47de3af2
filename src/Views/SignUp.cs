/*
 * Lets a user register with a face photo. Tapping the image calls the camera helper, which returns
 * the photo as base64; the page keeps it in base64 and shows it in imgUser. Register runs
 * checkValidation first, then sends the decoded photo to a face detection service, and only a
 * result of exactly one face goes on. That path resets a stored tournament id, reads the location
 * and device identifier, and calls the sign-up service with the face's id. On success the app's
 * main page is replaced.
 */
using System;
using System.Collections.Generic;
using TelneNo.Models;
using TelneNo.DataHandlers;
using TelneNo.HelperClasses;
using TelneNo.Interfaces;
using Plugin.Geolocator.Abstractions;
using Xamarin.Forms;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System.IO;
using Xamarin.Cognitive.Face;
using Xamarin.Cognitive.Face.Model;

namespace TelneNo.Views
{
	public partial class SignUp : ContentPage
	{
        /// <summary>
        /// Holds the placeholder image from the layout, captured in the constructor;
        /// checkValidation treats an unchanged source as "no photo taken".
        /// </summary>
        ImageSource currentSource;
        /// <summary>
        /// Holds the last camera result as base64. RegisterClicked decodes it again, so the photo
        /// checked is the one shown.
        /// </summary>
        string base64;
		public SignUp()
		{
			InitializeComponent();
			Title = "Register";
            // Must follow InitializeComponent, because imgUser does not exist before it.
            currentSource = imgUser.Source;
		}

        async void OnTapGestureRecognizerTapped(object sender, EventArgs args)
        {
            base64 = await Utilities.openFaceCamera();
            // A null result leaves the image shown before.
            if(base64 != null )
            {
                byte[] vBytes = Convert.FromBase64String(base64);
                // The factory builds a fresh stream every time, so each load reads the whole photo.
                imgUser.Source = ImageSource.FromStream(() => { return new MemoryStream(vBytes); } );
            }
        }
        async void RegisterClicked(System.Object sender, System.EventArgs e)
        {
            // Validation stops at the first failing field, so each attempt shows at most one new
            // error label.
            if(checkValidation())
            {
                // The overlay shown here is hidden both in the catch block and right after a
                // successful detection call.
                DependencyService.Get<IProgressInterface>().Show("Loading");
                FaceClient.Shared.Endpoint = "https://southeastasia.api.cognitive.microsoft.com/face/v1.0/";
                FaceClient.Shared.SubscriptionKey = Constants.faceApiSubKey;
                MemoryStream stream = new MemoryStream(Convert.FromBase64String(base64));
                List<Face> detectedFaces;
                try
                {
                    detectedFaces = await FaceClient.Shared.DetectFacesInPhoto(stream, false);
                }
                catch (Exception ex)
                {
                    // A failed request keeps the user on this page, as a photo with no face does.
                    DependencyService.Get<IProgressInterface>().Hide();
                    Utilities.showToast("Error: " + ex.Message);
                    return;
                }
                DependencyService.Get<IProgressInterface>().Hide();
                // Only a single face moves on; two or more faces, or none, each show a toast and
                // leave the form as it is.
                if(detectedFaces.Count > 1)
                {
                    Utilities.showToast("Multiple faces detected. Please take your photo only");
                }
                else if (detectedFaces.Count == 0)
                {
                    Utilities.showToast("No face detected");
                }
                else if(detectedFaces.Count == 1)
                {
                    // Only an existing key is set to 0; no key is created here.
                    if (Application.Current.Properties.ContainsKey(Constants.TournamentIDPrefs))
                    {
                        Application.Current.Properties[Constants.TournamentIDPrefs] = 0;
                    }

                    var position = await LocationManager.sharedInstance.getLocation();

	                var deviceId = DependencyService.Get<IDevice>().GetIdentifier();
                    if(base64 != null)
                    {
						// Sends the form fields, device identifier, position and the detected
						// face's id. Only a true result leaves this page.
						if (await ServiceManager.shared.SignUp(entryFirstName.Text, entryLastName.Text, entryUserName.Text,
                                                                             entryGameID.Text, entryPassword.Text, entryEmail.Text,
							                                                 entryMobileNumber.Text, deviceId, "", "", position.Lat,
							                                                 position.Long, detectedFaces[0].Id))
						{
                            // Setting the root page drops this modal page and the whole navigation
                            // stack with it.
                            Application.Current.MainPage = new MyMasterPage();
						}
                    }
                }
        	}
        }
        void backClicked(System.Object sender, System.EventArgs e)
        {
            Navigation.PopModalAsync();
        }


        bool checkValidation()
        {
            // This is a reference comparison. The tap handler assigns a new ImageSource for every
            // photo, so equality means no photo was set.
            if(imgUser.Source == currentSource)
            {
                lblValidImage.IsVisible = true;
                return false;
            }
             lblValidImage.IsVisible = false;


            // Each check hides its label once the field passes, so correcting a field clears its
            // earlier error.
            if (entryFirstName.Text == null || entryFirstName.Text.Trim() == "")
            {
                lblValidFN.IsVisible = true;
                return false;
            }
            lblValidFN.IsVisible = false;

            if (entryLastName.Text == null || entryLastName.Text.Trim() == "")
            {
                lblValidLN.IsVisible = true;
                return false;
            }
            lblValidLN.IsVisible = false;

            if (entryUserName.Text == null || entryUserName.Text.Trim() == "")
            {
                lblValidUN.IsVisible = true;
                return false;
            }
            lblValidUN.IsVisible = false;

            if (entryGameID.Text == null || entryGameID.Text.Trim() == "")
            {
                lblValidGID.IsVisible = true;
                return false;
            }
            lblValidGID.IsVisible = false;

            if (entryEmail.Text == null || entryEmail.Text.Trim() == "")
            {
                lblValidEmail.IsVisible = true;
                return false;
            }
            // Empty and malformed emails share one label, and the format check uses the trimmed
            // text.
            if (!Utilities.IsEmailValid(entryEmail.Text.Trim()))
            {
                lblValidEmail.IsVisible = true;
                return false;
            }
            lblValidEmail.IsVisible = false;
            if (entryPassword.Text == null || entryPassword.Text.Trim() == "")
            {
                lblValidPassword.IsVisible = true;
                return false;
            }
            lblValidPassword.IsVisible = false;
            // Compared exactly and untrimmed, so "abc" and "abc " count as different.
            if (entryConfirmPassword.Text != entryPassword.Text)
            {
                lblValidConfPass.IsVisible = true;
                return false;
            }
            lblValidConfPass.IsVisible = false;
            if (entryMobileNumber.Text == null || entryMobileNumber.Text.Trim() == "")
            {
                lblValidMobileNo.IsVisible = true;
                return false;
            }
            lblValidMobileNo.IsVisible = false;
            // Every label checked above is hidden by the time this returns true.
            return true;
        }
	}
}
