using System;
using System.Collections.Generic;
using TelneNo.DataHandlers;
using TelneNo.HelperClasses;
using TelneNo.Models;
using TelneNo.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace TelneNo.Views
{
    public partial class CreateMatchResult : ContentPage
    {
        private MatchResultDetailItem winner = new MatchResultDetailItem();
        private MatchResultDetailItem loser = new MatchResultDetailItem();
        private List<MatchResultDetailItem> MatchRes = new List<MatchResultDetailItem>();
        private CreateMatchResultViewModel vm;
        private int winID, loseID;

        public CreateMatchResult(MatchResultDetailItem win, MatchResultDetailItem lose, int? wID, int? lID, string winName, string loseName)
        {
            InitializeComponent();

            // Initializing the viewmodel instance and setting the context
            vm = new CreateMatchResultViewModel(Navigation);
            this.BindingContext = vm;
            this.Title = "Match Result";

            //Enabling enter next click
            entryWinRunsScored.ReturnCommand = new Command(() => { entryWinOversPlayed.Focus(); });
            entryWinOversPlayed.ReturnCommand = new Command(() => { entryWinWktsFall.Focus(); });
            entryWinWktsFall.ReturnCommand = new Command(() => { entryWinRunsGiven.Focus(); });
            entryWinRunsGiven.ReturnCommand = new Command(() => { entryWinOverBowled.Focus(); });
            entryWinOverBowled.ReturnCommand = new Command(() => { entryWinWktTaken.Focus(); });
            entryWinWktTaken.ReturnCommand = new Command(() => { entryWin5W.Focus(); });
            entryWin5W.ReturnCommand = new Command(() => { entryWin50.Focus(); });
            entryWin50.ReturnCommand =  new Command(() => { entryWin5WGiven.Focus(); });
            entryWin5WGiven.ReturnCommand = new Command(() => { entryWin50Given.Focus(); });
            // Either argument being non-null takes the edit path, which reads UserID from both. So
            // both items are needed here, and UserID must have a value for the int cast to
            // succeed.
            if (win != null || lose != null)
            {
                winner = win;
                loser = lose;
                winID = (int)winner.UserID;
                loseID = (int)loser.UserID;
                updateUI();
            }
            else
            {
                // In create mode both wID and lID must have a value; casting a null int? throws.
                winID = (int)wID;
                loseID = (int)lID;
            }
            lblWinner.Text = winName;
            lblLoser.Text = loseName;

            
        }

        /// <summary>
        /// setValues runs before validation and appends both sides to MatchRes, so every failing
        /// check below clears the list again. Without that, the next attempt would send four
        /// entries instead of two.
        /// </summary>
        void SaveMatchResult(object sender, EventArgs e)
        {
            setValues();
            if (checkValidation())
            {
                callSaveApi();
            }       
        }
        /// <summary>
        /// Checks run in order and stop at the first failure, so only one error label changes per
        /// tap. The losing side's fields only have emptiness checks and no label is shown for them.
        /// </summary>
        bool checkValidation()
        {
            // Every failure path clears MatchRes before returning false, because setValues has
            // already added this attempt's winner and loser.
            if (entryMatchSummary.Text == null || entryMatchSummary.Text.Trim() == "")
            {
                lblSummaryReq.IsVisible = true;
                MatchRes.Clear();
                return false;
            }
            else
            {
                lblSummaryReq.IsVisible = false;
            }
            if (entryWinRunsScored.Text == null || entryWinRunsScored.Text.Trim() == "")
            {
                lblWinRunsScoredReq.IsVisible = true;
                MatchRes.Clear();
                return false;
            }
            else
            {
                lblWinRunsScoredReq.IsVisible = false;
            }
            if (entryWinOversPlayed.Text == null || entryWinOversPlayed.Text.Trim() == "")
            {
                lblWinOversPlayedReq.Text = "Please enter overs played";
                lblWinOversPlayedReq.IsVisible = true;
                MatchRes.Clear();
                return false;
            }
            // Overs are entered as "overs.balls", so the fractional part is the ball count: 12.4
            // means 12 overs and 4 balls and passes, while 12.7 fails. The test uses floating
            // point, so the fraction of 12.6 may not come out at exactly 0.6.
            if (Convert.ToDouble(entryWinOversPlayed.Text) - Math.Truncate(Convert.ToDouble(entryWinOversPlayed.Text)) > 0.6)
            {
                lblWinOversPlayedReq.Text = "Balls can't be more than 6 in an over";
                lblWinOversPlayedReq.IsVisible = true;
                MatchRes.Clear();
                return false;
            }
            else
            {
                lblWinOversPlayedReq.IsVisible = false;
            }
            if (entryWinWktsFall.Text == null || entryWinWktsFall.Text.Trim() == "")
            {
                lblWinWktsFallenReq.Text = "Please enter wickets fallen";
                lblWinWktsFallenReq.IsVisible = true;
                MatchRes.Clear();
                return false;
            }
            // Convert.ToInt32 is called here and in setValues on the raw text, so text that is not
            // a whole number throws a FormatException.
            if (Convert.ToInt32(entryWinWktsFall.Text) > 10)
            {
                lblWinWktsFallenReq.Text = "Wickets fallen can't be more than 10 in an inning";
                lblWinWktsFallenReq.IsVisible = true;
                MatchRes.Clear();
                return false;
            }
            else
            {
                lblWinWktsFallenReq.IsVisible = false;
            }
            if (entryWinRunsGiven.Text == null || entryWinRunsGiven.Text.Trim() == "")
            {
                lblWinRunsGivenReq.IsVisible = true;
                MatchRes.Clear();
                return false;
            }
            else
            {
                lblWinRunsGivenReq.IsVisible = false;
            }
            if (entryWinOverBowled.Text == null || entryWinOverBowled.Text.Trim() == "")
            {
                lblWinOverBowledReq.Text = "Please enter overs bowled";
                lblWinOverBowledReq.IsVisible = true;
                MatchRes.Clear();
                return false;
            }
            if (Convert.ToDouble(entryWinOverBowled.Text) - Math.Truncate(Convert.ToDouble(entryWinOverBowled.Text)) > 0.6)
            {
                lblWinOverBowledReq.Text = "Balls can't be more than 6 in an over";
                lblWinOverBowledReq.IsVisible = true;
                MatchRes.Clear();
                return false;
            }
            else
            {
                lblWinOverBowledReq.IsVisible = false;
            }
            if (entryWinWktTaken.Text == null || entryWinWktTaken.Text.Trim() == "")
            {
                lblWinWktTakenReq.Text = "Please enter wickets taken";
                lblWinWktTakenReq.IsVisible = true;
                MatchRes.Clear();
                return false;
            }
            if (Convert.ToInt32(entryWinWktTaken.Text) > 10)
            {
                lblWinWktTakenReq.Text = "Wickets taken can't be more than 10 in an inning";
                lblWinWktTakenReq.IsVisible = true;
                MatchRes.Clear();
                return false;
            }
            else
            {
                lblWinWktTakenReq.IsVisible = false;
            }
            // Convert.ToInt32 returns 0 for null, so an empty five-wicket field counts as zero and
            // is allowed.
            if (Convert.ToInt32(entryWin5W.Text) > 2)
            {
                lblWin5WktTakenReq.Text = "5 Wickets taken can't be more than 2 in an inning";
                lblWin5WktTakenReq.IsVisible = true;
                MatchRes.Clear();
                return false;
            }
            else
            {
                lblWin5WktTakenReq.IsVisible = false;
            }
            if (entryLoseRunsScored.Text == null || entryLoseRunsScored.Text.Trim() == "")
            {
                MatchRes.Clear();
                return false;
            }
            if (Convert.ToInt32(entryWin5WGiven.Text) > 2)
            {
                lblWin5WktGivenReq.Text = "5 Wickets given can't be more than 2 in an inning";
                lblWin5WktGivenReq.IsVisible = true;
                MatchRes.Clear();
                return false;
            }
            else
            {
                lblWin5WktGivenReq.IsVisible = false;
            }
            if (entryLoseOversPlayed.Text == null || entryLoseOversPlayed.Text.Trim() == "")
            {
                MatchRes.Clear();
                return false;
            }
            if (entryLosWktsFall.Text == null || entryLosWktsFall.Text.Trim() == "")
            {
                MatchRes.Clear();
                return false;
            }
            if (entryLosRunsGiven.Text == null || entryLosRunsGiven.Text.Trim() == "")
            {
                MatchRes.Clear();
                return false;
            }
            if (entryLosOverBowled.Text == null || entryLosOverBowled.Text.Trim() == "")
            {
                MatchRes.Clear();
                return false;
            }
            if (entryLosWktTaken.Text == null || entryLosWktTaken.Text.Trim() == "")
            {
                MatchRes.Clear();
                return false;
            }
            return true;
        }

        /// <summary>
        /// The list is cleared whether or not the save succeeded, so a failed save can be retried
        /// without sending duplicate entries. The page is only popped after a success.
        /// </summary>
        async void callSaveApi()
        {
            // TournamentID and MatchNo come from the winner item. When creating a new result,
            // winner is the default instance, so these come from its defaults unless setValues set
            // TournamentID from the stored preferences.
            bool isSuccess = await ServiceManager.shared.SaveMatchResult(MatchRes, winID, loseID, winner.TournamentID, winner.MatchNo);
            if (isSuccess)
            {
                Utilities.showToast("Result saved successfully");
                await Navigation.PopAsync();
            }
            MatchRes.Clear();
        }
        void setValues()
        {
            // This null check has the same result as Convert.ToInt32(null), which is 0.
            winner.RunsScored = entryWinRunsScored.Text == null ? 0 : Convert.ToInt32(entryWinRunsScored.Text);
            loser.RunsScored = Convert.ToInt32(entryLoseRunsScored.Text);
            winner.OversPlayed = Convert.ToDouble(entryWinOversPlayed.Text);
            loser.OversPlayed = Convert.ToDouble(entryLoseOversPlayed.Text);
            winner.WktsFall = Convert.ToInt32(entryWinWktsFall.Text);
            loser.WktsFall = Convert.ToInt32(entryLosWktsFall.Text);
            winner.RunsGiven = Convert.ToInt32(entryWinRunsGiven.Text);
            loser.RunsGiven = Convert.ToInt32(entryLosRunsGiven.Text);
            winner.OversBowled = Convert.ToDouble(entryWinOverBowled.Text);
            loser.OversBowled = Convert.ToDouble(entryLosOverBowled.Text);
            winner.WktsTaken = Convert.ToInt32(entryWinWktTaken.Text);
            loser.WktsTaken = Convert.ToInt32(entryLosWktTaken.Text);
            winner.FiveWktTaken = Convert.ToInt32(entryWin5W.Text);
            loser.FiveWktTaken = Convert.ToInt32(entryLos5W.Text);
            winner.FiftiesScored = Convert.ToInt32(entryWin50.Text);
            loser.FiftiesScored = Convert.ToInt32(entryLos50.Text);
            winner.FiveWktGiven = Convert.ToInt32(entryWin5WGiven.Text);
            loser.FiveWktGiven = Convert.ToInt32(entryLos5WGiven.Text);
            winner.FiftiesGiven = Convert.ToInt32(entryWin50Given.Text);
            loser.FiftiesGiven = Convert.ToInt32(entryLos50Given.Text);
            winner.MatchSummary = entryMatchSummary.Text;
            loser.MatchSummary = entryMatchSummary.Text;
            winner.UserID = winID;
            loser.UserID = loseID;
            winner.IsWin = true;
            loser.IsWin = false;
            // A tournament ID saved in the application properties overrides the one carried by the
            // items passed in when editing. The cast assumes the stored value is an int.
            if (Application.Current.Properties.ContainsKey(Constants.TournamentIDPrefs))
            {
                winner.TournamentID = (int)Application.Current.Properties[Constants.TournamentIDPrefs];
                loser.TournamentID = (int)Application.Current.Properties[Constants.TournamentIDPrefs];
            }
            MatchRes.Add(winner);
            MatchRes.Add(loser);
        }

        /// <summary>
        /// This runs only on the edit path, so the coins fields keep their XAML visibility when a
        /// new result is created. A UserTypeID of 1 shows them.
        /// </summary>
        private void updateUI()
        {
            if (User.shared.UserTypeID == 1)
            {
                entryWinNoOfCoins.IsVisible = true;
                entryLosNoOfCoins.IsVisible = true;
                lblWinNoOfCoins.IsVisible = true;
                lblLosNoOfCoins.IsVisible = true;
            }
            else
            {
                entryWinNoOfCoins.IsVisible = false;
                entryLosNoOfCoins.IsVisible = false;
                lblWinNoOfCoins.IsVisible = false;
                lblLosNoOfCoins.IsVisible = false;
            }
            // Values are written back with Convert.ToString, so the text uses the current
            // culture's format, and setValues parses it back under that same culture.
            entryWinRunsScored.Text = Convert.ToString(winner.RunsScored);
            entryLoseRunsScored.Text = Convert.ToString(loser.RunsScored);
            entryWinOversPlayed.Text = Convert.ToString(winner.OversPlayed);
            entryLoseOversPlayed.Text = Convert.ToString(loser.OversPlayed);
            entryWinWktsFall.Text = Convert.ToString(winner.WktsFall);
            entryLosWktsFall.Text = Convert.ToString(loser.WktsFall);
            entryWinRunsGiven.Text = Convert.ToString(winner.RunsGiven);
            entryLosRunsGiven.Text = Convert.ToString(loser.RunsGiven);
            entryWinOverBowled.Text = Convert.ToString(winner.OversBowled);
            entryLosOverBowled.Text = Convert.ToString(loser.OversBowled);
            entryWinWktTaken.Text = Convert.ToString(winner.WktsTaken);
            entryLosWktTaken.Text = Convert.ToString(loser.WktsTaken);
            entryWin5W.Text = Convert.ToString(winner.FiveWktTaken);
            entryLos5W.Text = Convert.ToString(loser.FiveWktTaken);
            entryWin50.Text = Convert.ToString(winner.FiftiesScored);
            entryLos50.Text = Convert.ToString(loser.FiftiesScored);
            entryWin5WGiven.Text = Convert.ToString(winner.FiveWktGiven);
            entryLos5WGiven.Text = Convert.ToString(loser.FiveWktGiven);
            entryWin50Given.Text = Convert.ToString(winner.FiftiesGiven);
            entryLos50Given.Text = Convert.ToString(loser.FiftiesGiven);
            entryMatchSummary.Text = Convert.ToString(winner.MatchSummary);           
        }
    }
}
