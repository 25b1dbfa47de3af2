/*
 * Loads a tournament's top wicket-takers from ServiceManager into an observable list for binding,
 * ranked by wickets. Each fetch clears the list, awaits the service, then ranks and appends the
 * rows. IsData and LastDate raise PropertyChanged.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Xamarin.Forms;
using TelneNo;
using TelneNo.Models;
using TelneNo.DataHandlers;

namespace TelneNo.ViewModels
{
    public class TopWicketViewModel : INotifyPropertyChanged
    {
        string lastDate;
        ObservableCollection<TopWktsTakenList> listTopWicket;
        public bool isData = false;

        public event PropertyChangedEventHandler PropertyChanged;
        void OnPropertyChanged([CallerMemberName] string name = "")
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

        public INavigation Navigation { get; set; }

        public TopWicketViewModel(INavigation navigation)
        {
            Navigation = navigation;
            // IsData starts true, so views bound to it behave as if data exists until a fetch
            // returns null.
            IsData = true;
            ListTopWicket = new ObservableCollection<TopWktsTakenList>();
        }

        public async void fetchTopWicket(int tournamentID)
        {
            // Clearing before the await empties the bound list while the request is pending.
            listTopWicket.Clear();
            TopWicketListResults res = await ServiceManager.shared.GetTopWicketList(tournamentID);
            if (res != null)
            {
                IsData = true;
                // OrderByDescending is a stable sort, so bowlers with equal Wkts keep the
                // service's order.
                var sorted = res.TopWktsTakenList.OrderByDescending(item => item.Wkts);
                int i = 0;
                foreach (var r in sorted)
                {
                    // The counter rises before it is assigned, so ranks start at 1: three bowlers
                    // get SrNo 1, 2 and 3.
                    i += 1;
                    r.SrNo = i;
                    ListTopWicket.Add(r);
                    // Overwritten on each pass, so LastDate ends as the last-ranked row's date. An
                    // empty list leaves it unchanged.
                    LastDate = "Last Updated: " + r.LastUpdatedDate;
                }
            }
            else
            {
                // Only a null result clears IsData. An empty list sets it true.
                IsData = false;
            }
        }

        #region setter_and_getter
        public string LastDate
        {
            set
            {
                lastDate = value;
                OnPropertyChanged("LastDate");
            }
            get
            {
                return lastDate;
            }
        }
        public bool IsData
        {
            set
            {
                isData = value;
                OnPropertyChanged("IsData");
            }
            get
            {
                return isData;
            }
        }
        public ObservableCollection<TopWktsTakenList> ListTopWicket
        {
            get { return listTopWicket; }
            // The setter raises no PropertyChanged. Views see changes through the collection's own
            // events on the instance set in the constructor.
            set { listTopWicket = value; }
        }
        #endregion
    }
}
