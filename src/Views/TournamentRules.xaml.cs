/*
 * Displays the rules text it is given on a page titled Rules.
 */
using Xamarin.Forms;

namespace TelneNo.Views
{
	public partial class TournamentRules : ContentPage
    {
        public TournamentRules(string rules)
        {
            InitializeComponent();
            Title = "Rules";
            lblRules.Text = rules;
        }
    }
}
