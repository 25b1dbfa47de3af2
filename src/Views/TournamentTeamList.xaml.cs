/*
 * Lists a tournament's teams so one can be assigned to a given user. Tapping a team asks for
 * confirmation, then sends the tournament, user and team IDs through
 * ServiceManager.shared.UpdateTeam, and on success shows a toast and returns to the previous page.
 */
using System;
using TelneNo.Models;
using TelneNo.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TelneNo.HelperClasses;
using TelneNo.DataHandlers;
using System.Collections.ObjectModel;

namespace TelneNo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TournamentTeamList : ContentPage
    {
        TournamentTeamsListViewModel vm;
        TournamentUserTeamList teamToChange;
        TournamentList tournament;

        /// <summary>
        /// team identifies the user being reassigned, teamList fills the view model, and tourn
        /// supplies the tournament ID for the update.
        /// </summary>
        public TournamentTeamList(TournamentUserTeamList team, ObservableCollection<TournamentTeam> teamList, TournamentList tourn)
        {
            InitializeComponent();
            Title = "Select Team";           
            teamToChange = team;
            tournament = tourn;
            vm = new TournamentTeamsListViewModel(this.Navigation, team, teamList);
            BindingContext = vm;
        }

        async void teamsListItemTappedAsync(object sender, ItemTappedEventArgs e)
        {            
            // Reads the ListView's current selection rather than the tapped event item.
            TournamentTeam teamToAssign = (sender as ListView).SelectedItem as TournamentTeam;

            if (await DisplayAlert("", "Are you sure you want to assign team " + teamToAssign.TournamentTeamName + " to " + teamToChange.Username, "Yes", "No"))
            {
                bool isUpdated = await ServiceManager.shared.UpdateTeam(tournament.TournamentID, teamToChange.UserID, teamToAssign.TournamentTeamID);

                // A false result shows nothing and leaves the page open.
                if (isUpdated)
                {
                    Utilities.showToast("Team updated successfully");
                    await Navigation.PopAsync();
                }
            }
        }
    }
}
