/*
 * A view model that loads a tournament's top-scorer list from ServiceManager and shows it ranked.
 * fetchTopScorer clears the bound list, awaits the service, and sorts the entries by RunsScored,
 * highest first. It numbers them from 1 and adds them to the observable list. A null reply sets
 * IsData to false; any other reply sets it to true.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using TelneNo.DataHandlers;
using TelneNo.Models;
using Xamarin.Forms;

namespace TelneNo.ViewModels
{
    public class TopScorerViewModel : INotifyPropertyChanged
    {

        #region Comman Property
        private string lastDate;
        private ObservableCollection<TopScorerList> listTopScorer;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// This field is public, so writing it directly skips the change notification that the
        /// IsData setter raises.
        /// </summary>
        public bool isData;

        private void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public INavigation Navigation { get; set; }

      

      



        #endregion
        #region Constructor
        public TopScorerViewModel(INavigation navigation)
        {
            Navigation = navigation;
            IsData = true;
            listTopScorer = new ObservableCollection<TopScorerList>();

        }
        #endregion

        #region TopScorerViewModel Method implimentation

        /// <summary>
        /// The method is async void, so callers cannot await it. The list is emptied before the
        /// request, so old entries disappear at once.
        /// </summary>
        public async void fetchTopScorer(int tournamentID)
        {
            listTopScorer.Clear();
            var result = await ServiceManager.shared.GetTopScorerList(tournamentID);
            if (result != null)
            {
                IsData = true;
                // LINQ ordering is stable, so entries with equal RunsScored keep the order the
                // service returned them in.
                var arrangeData = from item in result.TopScorerList
                                  orderby item.RunsScored descending
                                  select item;

                // SrNo follows the sorted order, so with runs 90, 75 and 75 the rows get 1, 2 and
                // 3.
                int i = 0;
                foreach (var item in arrangeData)
                {
                    i++;
                    item.SrNo = i;
                    listTopScorer.Add(item);
                    // Each entry overwrites LastDate, so it ends up showing the last row's date.
                    // An empty reply leaves it unchanged.
                    LastDate = "Last Updated: " + item.LastUpdatedDate;

                }
            }
            else
            {
                IsData = false;
            }
        }
        #endregion

      
        public string LastDate
        {
            get { return lastDate; }
            set
            {
                lastDate = value;
                OnPropertyChanged("LastDate");
            }
        }

        public bool IsData
        {
            get { return isData; }
            set
            {
                isData = value;
                OnPropertyChanged("IsData");
            }
        }

        /// <summary>
        /// Assigning a new collection raises no PropertyChanged, so bound views keep watching the
        /// earlier instance.
        /// </summary>
        public ObservableCollection<TopScorerList> ListTopScorer
        {
            get { return listTopScorer; }
            set
            {
                listTopScorer = value;

            }
        }
    }
}
