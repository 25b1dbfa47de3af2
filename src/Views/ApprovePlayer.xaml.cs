/*
 * Lists the app's users in an observable collection that the XAML binds to through the page itself
 * as BindingContext. Each time the page appears, the collection is cleared and refilled from
 * GetAppUsersList.
 */
using System.Collections.ObjectModel;
using TelneNo.DataHandlers;
using TelneNo.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelneNo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ApprovePlayer : ContentPage
    {
        public ObservableCollection<UserList> ListPlayers { get; } = new ObservableCollection<UserList>();

        public ApprovePlayer()
        {
            InitializeComponent();
            Title = "Approve Player";
            BindingContext = this;
        }

        /// <summary>
        /// The players are fetched again each time the page shows.
        /// </summary>
        protected override async void OnAppearing()
        {
            // The list is cleared before the await, so it stays empty when the service returns
            // null.
            ListPlayers.Clear();
            var result = await ServiceManager.shared.GetAppUsersList();
            if (result != null)
            {
                foreach (var player in result.UserList)
                {
                    ListPlayers.Add(player);
                }
            }
        }
    }
}
