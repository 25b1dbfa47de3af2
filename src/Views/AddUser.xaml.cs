/*
 * Lets the user choose which app users belong to a league, and with what credits, and saves that
 * choice. The constructor starts a fetch that is not awaited; when it returns, the league's
 * selected and other users become DropDownFields and the selected names are shown in a label.
 * Tapping select opens a DropDownList filled with both lists, and the picks are copied back when
 * that page disappears. Saving needs a credits value, sends the selected ids as one
 * comma-separated string, and on success shows a toast and pops the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelneNo.DataHandlers;
using TelneNo.HelperClasses;
using TelneNo.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelneNo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddUser : ContentPage
    {
        TournamentList tournament;
        /// <summary>
        /// Both lists stay empty until the fetch returns data, and a null reply leaves them empty,
        /// so the picker would open with no users.
        /// </summary>
        List<DropDownField> selectedUsers = new List<DropDownField>();
        List<DropDownField> otherUsers = new List<DropDownField>();

        public AddUser(TournamentList tourn)
        {
            InitializeComponent();
            Title = "Add User";
            tournament = tourn;
            // Not awaited: the picker shows the league's members once this call finishes.
            fetchTournamentUsersList(tournament.TournamentID);
        }

        private async void fetchTournamentUsersList(int TID)
        {
            var data = await ServiceManager.shared.GetTournamentUsersList(TID);
            if (data != null)
            {
                selectedUsers = toFields(data.SelectedUserList);
                otherUsers = toFields(data.UserList);
                updateUI();
            }
        }

        List<DropDownField> toFields(List<TournamentUserList> users)
        {
            return users.Select(o => new DropDownField
            {
                CustomFieldID = o.UserID,
                Name = o.Username,
                IsShow = true
            }).ToList();
        }

        void updateUI()
        {
            lblSelectedUsers.Text = string.Join(", ", selectedUsers.Select(o => o.Name));
        }

        private void selectUsersClicked(object sender, EventArgs e)
        {
            DropDownList ddl = new DropDownList(false, selectedUsers.Count + otherUsers.Count, true);
            ddl.dropDownFieldsSelectedUsers = selectedUsers;
            ddl.dropDownFieldsUsers = otherUsers;
            ddl.populateUsersList();

            //To keep the picked users it call disappering method
            ddl.Disappearing += (sender2, e2) =>
            {
                // ToList copies the picker's selection, so later changes to the picker's list
                // don't reach this page; the remaining users are taken over as the same list.
                selectedUsers = ddl.selectedUsers.ToList();
                otherUsers = ddl.dropDownFieldsUsers;
                updateUI();
            };

            Navigation.PushAsync(ddl);
        }

        async void saveUsersClicked(object sender, EventArgs e)
        {
            // Credits that are blank or only whitespace show the required label, and nothing is
            // sent.
            if (entryCredits.Text == null || entryCredits.Text.Trim() == "")
            {
                labelCreditsRequired.IsVisible = true;
                return;
            }
            labelCreditsRequired.IsVisible = false;

            // The league's members become exactly the selected users.
            string userIds = string.Join(",", selectedUsers.Select(o => o.CustomFieldID));
            // With users 3 and 7 selected, userIds is "3,7". The page pops only when SaveUser
            // returns true; otherwise it stays open and keeps its inputs.
            if (await ServiceManager.shared.SaveUser(tournament.TournamentID, Convert.ToInt32(entryCredits.Text), userIds))
            {
                Utilities.showToast("Users saved successfully");
                await Navigation.PopAsync();
            }
        }
    }
}
