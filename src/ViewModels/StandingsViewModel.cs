/*
 * A view model that loads a tournament's standings from ServiceManager and ranks them for display.
 * fetchStadings empties the bound list, awaits the service, and sorts the rows by points and then
 * NR, both descending. It numbers the rows from 1 in that order and fills the observable list.
 * IsData and LastDate change through notifying setters, so the view can switch between the table
 * and a no-data state.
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
    public class StandingsViewModel : INotifyPropertyChanged
    {
        #region Comman Property
        private string lastDate;
        private ObservableCollection<StandingsInfo> listStandingsInfo;
        private string imagPath;
        private bool isData;

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public INavigation Navigation { get; set; }

   
        #endregion
        #region Constructor
        public StandingsViewModel(INavigation navigation)
        {
            Navigation = navigation;
            IsData = true;
            listStandingsInfo = new ObservableCollection<StandingsInfo>();
         
        }
        #endregion
        #region Standing Method implimentation

        /// <summary>
        /// The method is async void, so callers cannot await it, and an exception thrown after the
        /// await is not returned to them. The list is cleared before the await, so the view shows
        /// it empty while the request is pending.
        /// </summary>
        public async void fetchStadings(int tournamentID)
        {
            listStandingsInfo.Clear();
            var result = await ServiceManager.shared.GetStandingInfo(tournamentID);
            if (result != null)
            {
                IsData = true;
                // NR decides only between rows with equal PTS.
                var arrangeData = from item in result.StandingsInfo
                                  orderby item.PTS descending, item.NR descending
                                  select item;

                // Rows are numbered in sorted order from 1. For example, PTS 8/NR 1, PTS 8/NR 0
                // and PTS 6 get SrNo 1, 2 and 3.
                int i = 0;
                foreach (var item in arrangeData)
                {
                    i++;
                    item.SrNo = i;
                    listStandingsInfo.Add(item);
                    // The image path and date are overwritten on each pass, so both end up holding
                    // the last sorted row's values. If the list is empty, both keep their earlier
                    // values.
                    imagPath = item.imgPath;
                    LastDate = "Last Updated: " + item.LastUpdatedDate;

                }
            }
            else
            {
                // Only a null reply clears this; an empty list sets it true.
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
        /// The setter raises no change notification. A view sees new rows only through the
        /// collection events of the instance it is already bound to.
        /// </summary>
        public ObservableCollection<StandingsInfo> ListStandingsInfo
        {
            get { return listStandingsInfo; }
            set
            {
                listStandingsInfo = value;

            }
        }

      
    }
}
