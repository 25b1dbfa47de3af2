/*
 * Shows one tournament's details and leads to its related pages. The constructor keeps the passed
 * tournament and copies its ID and name into application-wide properties. For user types 1 and 4
 * it also adds the Edit toolbar item and the admin buttons, then fills the labels and logo. Each
 * navigation handler pushes a new page built from the stored tournament. Delete asks for
 * confirmation, calls the service, then returns to the previous page.
 */
using System;
using System.Timers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using TelneNo.DataHandlers;
using TelneNo.HelperClasses;
using TelneNo.Models;
namespace TelneNo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TournamentDetail : ContentPage
    {
        public string tournImg;
        TournamentList tournament= new TournamentList();
        public TournamentDetail(TournamentList tournListItem)
        {
            InitializeComponent();
            tournament = tournListItem;

            // These values are saved before any page is pushed, so pages opened from here can read
            // the current tournament's ID and name from application properties.
            Application.Current.Properties[Constants.TournamentIDPrefs] = tournament.TournamentID;
            Application.Current.Properties[Constants.TournamentNamePrefs] = tournament.TournamentName;

            // Only user types 1 and 4 get the Edit item and the delete button; for anyone else the
            // button keeps whatever visibility the XAML gives it.
            if (User.shared.UserTypeID == 1 || User.shared.UserTypeID == 4)
            {
                ToolbarItems.Add(new ToolbarItem("Edit", "", async () =>
                {
                    editClicked();

                }, ToolbarItemOrder.Default, 0));
                btnDelete.IsVisible = true;
            }
            BindingContext = this;
            updateUI();
        }

        void updateUI()
		{
            if (User.shared.UserTypeID == 1 || User.shared.UserTypeID == 4)
            {
                btnAddUser.IsVisible = true;
                btnUsers.IsVisible = true;
            }
            else
            {
                btnAddUser.IsVisible = false;
                btnUsers.IsVisible = false;
            }
            Title = tournament.TournamentName;
            lblTournamentName.Text = tournament.TournamentName;
            lblDesc.Text = tournament.TournamentDesc;

            tournImg = Constants.imgBaseUrl + tournament.TournamentImage;
            // The logo is cached for five days, since TimeSpan(5, 0, 0, 0) means days, hours,
            // minutes and seconds.
            imgLogo.Source = new UriImageSource()
            {
                Uri = new Uri(tournImg),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(5, 0, 0, 0),
            };
        }

        void viewClicked(object sender, System.EventArgs e)
		{
            Navigation.PushAsync(new TournamentRules(tournament.TournamentRules));
        }

        void standingsClicked(object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new StandingsTabPage());
        }

        void matchResultsClicked(object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new MatchResult(tournament));
        }

        void editClicked()
        {
            Navigation.PushAsync(new NewTournament(tournament));
        }

        void addUserClicked(object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new AddUser(tournament));
        }

        void usersClicked(object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new TournamentUsersList(tournament));
        }

        async void deleteClicked(object sender, System.EventArgs e)
        {
            // Nothing is deleted unless the user taps Yes.
            var action = await this.DisplayAlert("Delete?", "Are you sure you want to delete this league?", "Yes", "No");
            if (action)
            {
                bool success = await ServiceManager.shared.DeleteTournament(tournament.TournamentID);
                if (success)
                {
                    Utilities.showToast("League deleted successfully");
                }
                // The page is popped whether or not the delete succeeded; only the toast depends
                // on success.
                await Navigation.PopAsync();
            }

        }
    }
}
