using TelneNo.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelneNo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Dashboard : ContentPage
    {
        StandingsViewModel vm;
        readonly int TID;
        public Dashboard(int tournamentID)
        {
            InitializeComponent();
            TID = tournamentID;
            vm = new StandingsViewModel(Navigation);
            BindingContext = vm;
        }

        /// <summary>
        /// Fetched again each time the tab shows, so a result saved meanwhile is counted.
        /// </summary>
        protected override void OnAppearing()
        {
            vm.fetchStadings(TID);
        }
    }
}
