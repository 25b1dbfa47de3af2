using TelneNo.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelneNo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TopScorer : ContentPage
    {
        TopScorerViewModel vm;
        readonly int TID;
        public TopScorer(int tournamentID)
        {
            InitializeComponent();
            TID = tournamentID;
            vm = new TopScorerViewModel(Navigation);
            BindingContext = vm;
        }

        /// <summary>
        /// Fetched again each time the tab shows, so a result saved meanwhile is counted.
        /// </summary>
        protected override void OnAppearing()
        {
            vm.fetchTopScorer(TID);
        }
    }
}
