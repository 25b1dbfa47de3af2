/*
 * Loads a tournament's user-team assignments and its teams from ServiceManager into two observable
 * collections created in the constructor. It also opens the team list page for a chosen user. The
 * collections are refilled in place rather than replaced, so anything bound to them sees the new
 * data, including the page opened by openTeamList.
 */
using System;
using System.Collections.ObjectModel;
using TelneNo.DataHandlers;
using TelneNo.HelperClasses;
using TelneNo.Models;
using TelneNo.ViewModels;
using TelneNo.Views;
using Xamarin.Forms;

namespace TelneNo.ViewModels
{
    public class TournamentUsersListViewModel: ContentPage
    {
        private ObservableCollection<TournamentUserTeamList> listTeamTournament;
        private ObservableCollection<TournamentTeam> listTeams;


        public INavigation Navigation { get; set; }

        public TournamentUsersListViewModel(INavigation navigation)
        {
            Navigation = navigation;
            ListTeamTournament = new ObservableCollection<TournamentUserTeamList>();
            ListTeams = new ObservableCollection<TournamentTeam>();
        }

        public ObservableCollection<TournamentUserTeamList> ListTeamTournament
        {
            get { return listTeamTournament; }

            set
            {
                listTeamTournament = value;
            }
        }

        public ObservableCollection<TournamentTeam> ListTeams
        {
            get { return listTeams; }

            set
            {
                listTeams = value;
            }
        }



        /// <summary>
        /// Being async void, callers cannot await it. Each collection is cleared and refilled only
        /// when its part of the reply is non-null, so a null reply leaves both unchanged.
        /// </summary>
        public async void fetchTournamentUsersList(int TID)
        {
            var res = await ServiceManager.shared.GetTournamentUsersTeamList(TID);

            if (res != null && res.SelectedUserList != null)
            {
                listTeamTournament.Clear();
                foreach (TournamentUserTeamList item in res.SelectedUserList)
                {
                    listTeamTournament.Add(item);
                }
            }

            if (res != null && res.TournamentTeam != null)
            {
                listTeams.Clear();
                foreach (TournamentTeam item in res.TournamentTeam)
                {
                    listTeams.Add(item);
                }
            }
        }


        /// <summary>
        /// Passes the live listTeams instance, so if fetchTournamentUsersList has not finished, the
        /// page may open with an empty list that fills in later; the push is not awaited.
        /// </summary>
        public void openTeamList(TournamentUserTeamList team, TournamentList tournament)
        {
            Navigation.PushAsync(new TournamentTeamList(team, listTeams, tournament));
        }
    }
}
