/*
 * Collects a cricket match result for a winning and a losing side, either blank or prefilled from
 * two existing result items, and sends both items as one list to the save service. Each save tap
 * runs setValues to copy every entry into the two items and append them to MatchRes, then
 * checkValidation, then callSaveApi. MatchRes is the shared state: it holds items only while a
 * save is being validated or awaited, and each failure path and the end of each save reply empty
 * it again. Blank numeric fields count as zero, while text that is not a number stops the save
 * with a toast before validation runs.
 */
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
        /// <summary>
        /// Both start as fresh items so a new result has objects to fill. The constructor replaces
        /// them with the passed items when editing.
        /// </summary>
        private MatchResultDetailItem winner = new MatchResultDetailItem();
        private MatchResultDetailItem loser = new MatchResultDetailItem();
        /// <summary>
        /// Holds the two items handed to the save service. Its count also works as the in-progress
        /// flag checked at the top of SaveMatchResult.
        /// </summary>
        private List<MatchResultDetailItem> MatchRes = new List<MatchResultDetailItem>();
        private CreateMatchResultViewModel vm;
        /// <summary>
        /// setValues writes these user IDs into both items, and callSaveApi passes them to the
        /// service.
        /// </summary>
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
            // When editing, the IDs come from the passed items and updateUI fills the form from
            // them. Otherwise the separately passed IDs are used, and casting a null int? there
            // throws InvalidOperationException.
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
                winID = (int)wID;
                loseID = (int)lID;
            }
            // The side names are shown on both paths, whether the form is new or prefilled.
            lblWinner.Text = winName;
            lblLoser.Text = loseName;

            
        }

        void SaveMatchResult(object sender, EventArgs e)
        {
            // A save still waiting for its reply holds its two rows, so a second tap sends nothing.
            if (MatchRes.Count > 0)
            {
                return;
            }
            // setValues appends to MatchRes only as its last step. A FormatException from any
            // entry therefore leaves the list empty, and the guard above stays open for the next
            // tap.
            try
            {
                setValues();
            }
            catch (FormatException)
            {
                Utilities.showToast("Please enter valid numbers");
                return;
            }
            // At this point MatchRes already holds both items. checkValidation empties it on any
            // failure, and callSaveApi empties it once the reply arrives.
            if (checkValidation())
            {
                callSaveApi();
            }       
        }
        /// <summary>
        /// Checks run in order and stop at the first failure, so only one error label changes per
        /// tap. The losing side's fields only have emptiness checks, told by a toast.
        /// </summary>
        bool checkValidation()
        {
            // Every failure branch clears MatchRes, which setValues filled just before. Without
            // that, the guard in SaveMatchResult would block the corrected retry.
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
            // means 12 overs and 4 balls and passes, while 12.7 fails. The fraction is rounded,
            // as floating point leaves that of 1.6 a little above 0.6.
            if (Math.Round(Convert.ToDouble(entryWinOversPlayed.Text) - Math.Truncate(Convert.ToDouble(entryWinOversPlayed.Text)), 2) > 0.6)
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
            // setValues has already read this text as a whole number, so the conversion holds.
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
            // This applies the same overs.balls rule as overs played. For example, 8.6 passes as
            // eight overs and six balls, while 8.8 fails.
            if (Math.Round(Convert.ToDouble(entryWinOverBowled.Text) - Math.Truncate(Convert.ToDouble(entryWinOverBowled.Text)), 2) > 0.6)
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
            // A value of 10 passes here, while 11 shows the limit message and stops the checks.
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
            // An empty five-wicket field counts as zero and is allowed.
            if (toInt(entryWin5W.Text) > 2)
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
            // The losing side has no error labels, so its missing fields are reported by toast.
            // This check sits between the winner's two five-wicket limits, so a missing loser
            // score is reported before an over-limit five-wickets-given value.
            if (entryLoseRunsScored.Text == null || entryLoseRunsScored.Text.Trim() == "")
            {
                Utilities.showToast("Please enter the loser's runs scored");
                MatchRes.Clear();
                return false;
            }
            // An empty field counts as zero here, as it does for five wickets taken. A value of 3
            // or more fails.
            if (toInt(entryWin5WGiven.Text) > 2)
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
                Utilities.showToast("Please enter the loser's overs played");
                MatchRes.Clear();
                return false;
            }
            if (entryLosWktsFall.Text == null || entryLosWktsFall.Text.Trim() == "")
            {
                Utilities.showToast("Please enter the loser's wickets fallen");
                MatchRes.Clear();
                return false;
            }
            if (entryLosRunsGiven.Text == null || entryLosRunsGiven.Text.Trim() == "")
            {
                Utilities.showToast("Please enter the loser's runs given");
                MatchRes.Clear();
                return false;
            }
            if (entryLosOverBowled.Text == null || entryLosOverBowled.Text.Trim() == "")
            {
                Utilities.showToast("Please enter the loser's overs bowled");
                MatchRes.Clear();
                return false;
            }
            if (entryLosWktTaken.Text == null || entryLosWktTaken.Text.Trim() == "")
            {
                Utilities.showToast("Please enter the loser's wickets taken");
                MatchRes.Clear();
                return false;
            }
            return true;
        }

        async void callSaveApi()
        {
            // The tournament ID is whatever setValues left on the winner: the stored app property
            // when that key exists, and otherwise the value the item already had. The match number
            // comes only from the winner item, so a new result sends the default of a fresh item.
            bool isSuccess = await ServiceManager.shared.SaveMatchResult(MatchRes, winID, loseID, winner.TournamentID, winner.MatchNo);
            if (isSuccess)
            {
                Utilities.showToast("Result saved successfully");
                await Navigation.PopAsync();
            }
            // This runs after both success and failure, which reopens the save guard. On success
            // the page has already been popped by this point.
            MatchRes.Clear();
        }
        /// <summary>
        /// Copies every entry into the two items, with the same summary for both and IsWin set true
        /// for the winner and false for the loser. The same two objects are added on each save, so
        /// MatchRes holds references to winner and loser rather than snapshots.
        /// </summary>
        void setValues()
        {
            winner.RunsScored = toInt(entryWinRunsScored.Text);
            loser.RunsScored = toInt(entryLoseRunsScored.Text);
            winner.OversPlayed = toDouble(entryWinOversPlayed.Text);
            loser.OversPlayed = toDouble(entryLoseOversPlayed.Text);
            winner.WktsFall = toInt(entryWinWktsFall.Text);
            loser.WktsFall = toInt(entryLosWktsFall.Text);
            winner.RunsGiven = toInt(entryWinRunsGiven.Text);
            loser.RunsGiven = toInt(entryLosRunsGiven.Text);
            winner.OversBowled = toDouble(entryWinOverBowled.Text);
            loser.OversBowled = toDouble(entryLosOverBowled.Text);
            winner.WktsTaken = toInt(entryWinWktTaken.Text);
            loser.WktsTaken = toInt(entryLosWktTaken.Text);
            winner.FiveWktTaken = toInt(entryWin5W.Text);
            loser.FiveWktTaken = toInt(entryLos5W.Text);
            winner.FiftiesScored = toInt(entryWin50.Text);
            loser.FiftiesScored = toInt(entryLos50.Text);
            winner.FiveWktGiven = toInt(entryWin5WGiven.Text);
            loser.FiveWktGiven = toInt(entryLos5WGiven.Text);
            winner.FiftiesGiven = toInt(entryWin50Given.Text);
            loser.FiftiesGiven = toInt(entryLos50Given.Text);
            winner.MatchSummary = entryMatchSummary.Text;
            loser.MatchSummary = entryMatchSummary.Text;
            winner.UserID = winID;
            loser.UserID = loseID;
            winner.IsWin = true;
            loser.IsWin = false;
            // The tournament ID is only overwritten when the app property exists. Otherwise both
            // items keep what they held, which is the passed values when editing.
            if (Application.Current.Properties.ContainsKey(Constants.TournamentIDPrefs))
            {
                winner.TournamentID = (int)Application.Current.Properties[Constants.TournamentIDPrefs];
                loser.TournamentID = (int)Application.Current.Properties[Constants.TournamentIDPrefs];
            }
            // The winner is always added first and the loser second.
            MatchRes.Add(winner);
            MatchRes.Add(loser);
        }

        /// <summary>
        /// A cleared entry holds "" where an untouched one holds null, and both count as 0. Other
        /// text that is not a number throws a FormatException.
        /// </summary>
        int toInt(string text)
        {
            return text == null || text.Trim() == "" ? 0 : Convert.ToInt32(text);
        }

        /// <summary>
        /// Follows the same empty-text rule as toInt. Any other non-number throws a
        /// FormatException, which SaveMatchResult catches.
        /// </summary>
        double toDouble(string text)
        {
            return text == null || text.Trim() == "" ? 0 : Convert.ToDouble(text);
        }

        private void updateUI()
        {
            // The coin fields are visible only for user type 1. Because updateUI runs only on the
            // edit path, a new form keeps whatever visibility the layout sets.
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
            // The summary is read from the winner alone, since setValues writes the same text to
            // both items.
            entryMatchSummary.Text = winner.MatchSummary;           
        }
    }
}
