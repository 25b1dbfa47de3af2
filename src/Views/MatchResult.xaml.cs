/*
 * A page where the user picks a winner and a loser from a tournament's users, sees the earlier
 * results between that pair, and opens a screen to add or edit a result. The constructor starts
 * loading the tournament's users into selectedUsersTournamentList, and both pickers build their
 * dropdown choices from it. Each pick stores an ID and a name in page fields, which getOldResult,
 * createMatchResult and editClicked all read. checkValid must pass before results are loaded or a
 * new result is opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TelneNo.CustomViews;
using TelneNo.Models;
using TelneNo.DataHandlers;
using TelneNo.HelperClasses;
using System.Collections.ObjectModel;

namespace TelneNo.Views
{
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MatchResult : ContentPage
    {
        public DropDownField selectedUsers { get; set; }
        private List<DropDownField> userList;
        public List<TournamentUserList> selectedUsersTournamentList = new List<TournamentUserList>();
        public ObservableCollection<MatchResultItem> matchResList = new ObservableCollection<MatchResultItem>();
        public string TournamentName = "TNJ";
        /// <summary>
        /// The winner and loser IDs and names are set only by the pickers; until a pick is made the
        /// IDs stay 0 and the names null.
        /// </summary>
        private int winID;
        private string winName;
        private int loseID;
        private string loseName;
        private TournamentList tournament = new TournamentList();

        public MatchResult(TournamentList tourn)
        {
            InitializeComponent();

            Title = "Match Result";
            BindingContext = this;
            tournament = tourn;
            // Not awaited, so the user list fills in the background after the constructor returns.
            fetchTournamentUsersList(tournament.TournamentID);
        }

        private async void fetchTournamentUsersList(int TID)
        {
            var data = await ServiceManager.shared.GetTournamentUsersList(TID);
            if (data != null)
            {
                foreach (var user in data.SelectedUserList)
                {
                    selectedUsersTournamentList.Add(user);
                }
            }
        }

        protected override void OnAppearing()
        {
            // Reloads the results each time the page appears while both entries hold text, so
            // coming back to this page refreshes the list for the current pair.
            if (entryWinner.Text != "" && entryWinner.Text != null && entryLoser.Text != "" && entryLoser.Text != null)
            {
                getOldResult();
            }
        }

        private async void editClicked(object sender, EventArgs e)
        {
            var sendingButton = (Button)sender;
            // The tapped button sits in a list row, so its parent's BindingContext is that row's
            // MatchResultItem.
            var chosenMatch = sendingButton.Parent.BindingContext as MatchResultItem;

            var data = await ServiceManager.shared.GetMatchDetailResultList(chosenMatch.MatchNo);
            if (data != null)
            {
                // The first two entries of the returned MatchList are passed on, along with the
                // names from the current picks.
                await Navigation.PushAsync(new CreateMatchResult(data.MatchList[0], data.MatchList[1], null, null, winName, loseName));
            }
        }

        private void selectWinner(object sender, EventArgs e)
        {
            DropDownList ddl = new DropDownList(false, 1, false);
            // A fresh dropdown list is built from the loaded users on every open, so users that
            // arrived after an earlier open are included.
            userList = selectedUsersTournamentList.Select(o => new DropDownField
            {
                CustomFieldID = o.UserID,
                Name = o.Username,
                IsShow = false
            }).ToList();
            ddl.dropDownFieldsUsers = userList;
            ddl.populateUsersList();

            //To Remove dropDown it call disappering method
            ddl.Disappearing += (sender2, e2) =>
            {
                // Only the first selected item is used; closing the picker without a choice leaves
                // the previous winner as it was.
                if (ddl.selectedItems.Count > 0)
                {
                    selectedUsers = ddl.selectedItems[0];
                    winID = selectedUsers.CustomFieldID;
                    winName = selectedUsers.Name;
                    entryWinner.Text = selectedUsers.Name;
                }
            };

            Navigation.PushAsync(ddl);
        }

        private void selectLoser(object sender, EventArgs e)
        {
            DropDownList ddl = new DropDownList(false, 1, false);
            userList = selectedUsersTournamentList.Select(o => new DropDownField
            {
                CustomFieldID = o.UserID,
                Name = o.Username,
                IsShow = false
            }).ToList();
            ddl.dropDownFieldsUsers = userList;
            ddl.populateUsersList();

            //To Remove dropDown it call disappering method
            ddl.Disappearing += (sender2, e2) =>
            {
                // Same rule as the winner picker: with no selection, the loser fields keep their
                // old values.
                if (ddl.selectedItems.Count > 0)
                {
                    selectedUsers = ddl.selectedItems[0];
                    loseID = selectedUsers.CustomFieldID;
                    loseName = selectedUsers.Name;
                    entryLoser.Text = selectedUsers.Name;
                }
            };

            Navigation.PushAsync(ddl);
        }

        private void createMatchResult(object sender, EventArgs e)
        {
            if (checkValid())
            {
                // Null match items together with the picked IDs open the result screen for a new
                // entry, not an edit.
                Navigation.PushAsync(new CreateMatchResult(null, null, winID, loseID, winName, loseName));
            }
        }


        private async void getOldResult()
        {
            if (checkValid())
            {
                // The list is cleared before the await, so old rows are gone while the new request
                // runs.
                matchResList.Clear();
                var data = await ServiceManager.shared.GetMatchResultList(winID, loseID, tournament.TournamentID);
                if (data != null)
                {
                    foreach (var match in data.MatchList)
                    {
                        matchResList.Add(match);
                    }
                }
                lstOldResult.ItemsSource = matchResList;
                // For example, three returned matches show "No of Matches Played: 3".
                lblMatchesPlayed.Text = "No of Matches Played: " + Convert.ToString(matchResList.Count);
            }
        }

        /// <summary>
        /// Only null counts as empty here, so an empty string passes. Same-player checks compare
        /// the display names, not the IDs.
        /// </summary>
        private bool checkValid()
        {
            if (entryWinner.Text == null)
            {
                Utilities.showToast("Winner can't be empty");
                return false;
            }
            else if (entryLoser.Text == null)
            {
                Utilities.showToast("Loser can't be empty");
                return false;
            }
            else if (entryLoser.Text == entryWinner.Text)
            {
                Utilities.showToast("Enter different teams");
                return false;
            }
            else { return true; }
        }

    }
}
