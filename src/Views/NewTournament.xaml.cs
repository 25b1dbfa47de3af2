/*
 * Lets the user create or edit a league: the constructor fills the form from an existing record or
 * leaves it blank with id 0. Tapping the logo stores a camera photo as base64 and previews it.
 * Saving first validates the name and logo, then sends the fields and base64 image to the service.
 * The page closes only when the service reports success.
 */
using System;
using TelneNo.Models;
using TelneNo.HelperClasses;
using System.IO;
using Plugin.Media.Abstractions;
using Plugin.Media;
using TelneNo.DataHandlers;
using Xamarin.Forms;

namespace TelneNo.Views
{
    public partial class NewTournament : ContentPage
    {
        /// <summary>
        /// Zero marks a new league; otherwise it is the edited record's id, sent unchanged to
        /// SaveTournament.
        /// </summary>
        readonly int TID;
        string base64;
        /// <summary>
        /// Placeholder logo, captured before updateUI so validation can tell whether the logo was
        /// ever replaced.
        /// </summary>
        ImageSource currentSource;
        public string tournImg;

        public NewTournament(TournamentList tournament)
        {
            InitializeComponent();
            currentSource = imgLogo.Source;
            if (tournament != null)
            {
                updateUI(tournament);
                TID = tournament.TournamentID;
            }
            else
            {
                Title = "League";
                TID = 0;
            }
        }

        void EditorRulesFocused(System.Object sender, Xamarin.Forms.FocusEventArgs e)
        {
            scrollViewTournament.ScrollToAsync(0, 0, true);
        }

        private void updateUI(TournamentList tournament)
        {
            Title = tournament.TournamentName;
            entryTournamentName.Text = tournament.TournamentName;
            entryTournamentDescription.Text = tournament.TournamentDesc;
            entryTournamentRules.Text = tournament.TournamentRules;
            // Only an explicit true turns the switch on.
            switchIsOneDay.IsToggled = tournament.IsOneDayMatch == true;
            tournImg = Constants.imgBaseUrl + tournament.TournamentImage;
            // TimeSpan(5, 0, 0, 0) keeps the cached remote logo for five days.
            imgLogo.Source = new UriImageSource
            {
                Uri = new Uri(tournImg),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(5, 0, 0, 0)
            };
        }

        async void saveTouurnament(System.Object sender, System.EventArgs e)
        {
            if (checkValidation())
            {
                // Only a true result shows the toast and leaves the page; on false the form stays
                // open.
                if (await ServiceManager.shared.SaveTournament(TID, entryTournamentName.Text, entryTournamentDescription.Text, entryTournamentRules.Text, 0, switchIsOneDay.IsToggled, true, true, base64))
                {
                    Utilities.showToast("League saved successfully");
                    await Navigation.PopToRootAsync();
                }
            }
        }

        async void addImageTapped(System.Object sender, System.EventArgs e)
        {
            // Each tap replaces base64 with the new camera result, which may be null.
            base64 = await Utilities.openCamera();
            if (base64 != null)
            {
                byte[] imageBytes = Convert.FromBase64String(base64);
                // The factory builds a fresh stream on each call, so every load reads the whole
                // logo.
                imgLogo.Source = ImageSource.FromStream(()=> new MemoryStream(imageBytes));
            }
        }

        private bool checkValidation()
        {
            // A whitespace-only name such as "   " trims to "" and is rejected.
            if (entryTournamentName.Text == null || entryTournamentName.Text.Trim() == "")
            {
                labelNameRequired.IsVisible = true;
                return false;
            }
            else
            {
                labelNameRequired.IsVisible = false;
            }

            // This is a reference check, so an edited league's remote logo already passes without
            // a new photo. A failed name check returns first, so the logo label is not updated.
            if (imgLogo.Source == currentSource)
            {
                labelLogoRequired.IsVisible = true;
                return false;
            }
            else
            {
                labelLogoRequired.IsVisible = false;
            }
            return true;
        }
    }
}
