/*
 * Loads the list of tournaments from ServiceManager into an observable collection for binding,
 * keeping the service's order. Each fetch clears the collection, awaits the service, then appends
 * every returned tournament.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Xamarin.Forms;
using TelneNo;
using TelneNo.Models;
using TelneNo.DataHandlers;

namespace TelneNo.ViewModels
{
    public class TournamentListViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Unlike TopWicketViewModel, there is no IsData property, so changes to this field raise
        /// no PropertyChanged.
        /// </summary>
        public bool isData = false;

        public event PropertyChangedEventHandler PropertyChanged;
        void OnPropertyChanged([CallerMemberName] string name = "")
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

        ObservableCollection<TournamentList> listTournament;

        public INavigation Navigation { get; set; }

        public TournamentListViewModel(INavigation navigation)
        {
            Navigation = navigation;
            ListTournament = new ObservableCollection<TournamentList>();
        }

        public async void fetchTournamentList()
        {
            // The collection is cleared before the await, so old tournaments disappear while the
            // request runs.
            listTournament.Clear();
            TournamentListResults res = await ServiceManager.shared.GetTournamentList();
            if (res != null)
            {
                isData = true;
                // Rows are appended as returned, with no sorting or numbering.
                foreach (var r in res.TournamentList)
                {
                    ListTournament.Add(r);
                }
            }
            else
            {
                isData = false;
            }
        }
        public ObservableCollection<TournamentList> ListTournament
        {
            get { return listTournament; }
            // Replacing the collection raises no notification, so views keep the instance set in
            // the constructor.
            set { listTournament = value; }
        }
    }
}
