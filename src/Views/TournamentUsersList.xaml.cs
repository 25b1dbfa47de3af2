/*
 * Lists the users of one tournament: the constructor keeps the tournament and binds a new view
 * model, each appearance asks it to fetch that tournament's users, and a row's button passes that
 * row's user and the tournament to the view model to open the team list.
 */
using System;
using TelneNo.Models;
using TelneNo.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelneNo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TournamentUsersList : ContentPage
    {
        TournamentUsersListViewModel vm;
        TournamentList tournament = new TournamentList();
        public TournamentUsersList(TournamentList tourn)
        {
            InitializeComponent();
            Title = "Users";
            tournament = tourn;
            vm = new TournamentUsersListViewModel(Navigation);
            BindingContext = vm;
        }
        protected override void OnAppearing()
        {
            // This runs on every appearance, so the list is fetched again when the page is shown
            // after another page.
            vm.fetchTournamentUsersList(tournament.TournamentID);
        }
        void usersListItemTapped(object sender, ItemTappedEventArgs e)
        {
        }
        async void changeTeamClicked(object sender, EventArgs e)
        {
            // The button's parent must be a StackLayout bound to a TournamentUserTeamList; any
            // other parent gives null and the BindingContext access throws.
            TournamentUserTeamList user = (((Button)sender).Parent as StackLayout).BindingContext as TournamentUserTeamList;
            vm.openTeamList(user, tournament);
        }
    }
}
