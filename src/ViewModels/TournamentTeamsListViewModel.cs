/*
 * Holds the team collection for a team-picking screen, together with the navigation that screen
 * uses.
 */
using System.Collections.ObjectModel;
using TelneNo.DataHandlers;
using TelneNo.HelperClasses;
using TelneNo.Models;
using TelneNo.ViewModels;
using Xamarin.Forms;

namespace TelneNo.ViewModels
{
    public class TournamentTeamsListViewModel : ContentPage
    {
        private ObservableCollection<TournamentTeam> listTeamTournament;


        public INavigation Navigation { get; set; }

        /// <summary>
        /// The team argument is not used. teamList is stored as the same collection instance, so
        /// changes the caller makes to it show here too.
        /// </summary>
        public TournamentTeamsListViewModel(INavigation navigation, TournamentUserTeamList team, ObservableCollection<TournamentTeam> teamList)
        {
            Navigation = navigation;
            ListTeamTournament = teamList;
        }

        public ObservableCollection<TournamentTeam> ListTeamTournament
        {
            get { return listTeamTournament; }

            // Replaces the field only and raises no property-change notification.
            set
            {
                listTeamTournament = value;
            }
        }
    }
}
