/*
 * A view model that gives a page one command bound to a private handler, plus the navigation
 * object it was built with. The command is created once, in the constructor, and runs
 * openWinnerList each time it executes.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace TelneNo.ViewModels
{
    public class MatchResultViewModel : INotifyPropertyChanged
    {
        #region Comman Property
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public INavigation Navigation { get; set; }

        /// <summary>
        /// The property is get-only, so it is assigned only in the constructor. It has no
        /// canExecute check, so it can always run.
        /// </summary>
        public Command openWinnerListCommand { get; }
        #endregion
        #region Constructor
        public MatchResultViewModel(INavigation navigation)
        {
            Navigation = navigation;
            openWinnerListCommand = new Command(openWinnerList);
        }
        #endregion

        #region OpenWinnerList Method implimentation

        private void openWinnerList()
        {

        }
        #endregion

    }
}
