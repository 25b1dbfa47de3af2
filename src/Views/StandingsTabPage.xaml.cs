/*
 * Builds a tabbed page of standings, top scorers and top wicket-takers for the tournament saved in
 * the application properties. The saved tournament name becomes the page title, and the saved
 * tournament id is passed to each child page.
 */
using TelneNo.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelneNo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StandingsTabPage : TabbedPage
    {
        /// <summary>
        /// Tournament id, or 0 when no id is saved.
        /// </summary>
        int TID;
        public StandingsTabPage()
        {
            InitializeComponent();

            // A missing key and an empty saved name both fall back to the title "Standings".
            if(Application.Current.Properties.ContainsKey(Constants.TournamentNamePrefs)
               && (string)Application.Current.Properties[Constants.TournamentNamePrefs] != "")
            {
                this.Title = (string)Application.Current.Properties[Constants.TournamentNamePrefs];
            }
            else
                this.Title = "Standings";

            if (Application.Current.Properties.ContainsKey(Constants.TournamentIDPrefs))
                this.TID = (int)Application.Current.Properties[Constants.TournamentIDPrefs];
            else
                this.TID = 0;

            Dashboard dashboard = new Dashboard(TID);
            TopScorer topScorer = new TopScorer(TID);
            TopWicket topWicket = new TopWicket(TID);

            dashboard.Title = "Standings";
            topScorer.Title = "Top Scorer";
            topWicket.Title = "Top Wickets";

            // Tab icons are assigned only when running on iOS.
            if (Device.RuntimePlatform == Device.iOS)
            {
                dashboard.Icon = "standings.png";
                topScorer.Icon = "topScore.png";
                topWicket.Icon = "topWicket.png";
            }

            // The order of these additions sets the tab order: Standings, Top Scorer, Top Wickets.
            Children.Add(dashboard);
            Children.Add(topScorer);
            Children.Add(topWicket);
        }
    }
}
