/*
 * A form view model that holds ten match-result figures as strings. A page binds its controls to
 * these figures. Each setter stores the new text and raises PropertyChanged under the property's
 * own name, so bound controls refresh. The text is not parsed or checked here, so any input,
 * including empty or non-numeric text, is kept as it is. The navigation object is stored from the
 * constructor and is not used by the members shown.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace TelneNo.ViewModels
{
    public class CreateMatchResultViewModel : INotifyPropertyChanged
    {
        #region Class Properties

        #region INotifyProperty Implimentation
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling member's name only when no argument is passed. The
        /// setters below pass literals instead, so each literal must match its property name
        /// exactly, or bindings on that property will not update.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string name = "")
        {
            // The null-conditional call means nothing happens while no view has subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        #endregion
        #region Local Variables
        /// <summary>
        /// These backing fields start as null. Bindings read null until a setter runs for the first
        /// time.
        /// </summary>
        string runsScored;
        string oversPlayed;
        string wicketsFall;
        string runsGiven;
        string oversBowled;
        string wicketsTaken;
        string fiveWktTaken;
        string fiftiesScored;
        string fiveWGiven;
        string fiftiesGiven;

        #endregion


        public INavigation Navigation { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// The navigation object is stored as given; a null value is not checked here.
        /// </summary>
        public CreateMatchResultViewModel(INavigation navigation)
        {
            Navigation = navigation;
        }

        #endregion

        #region Get/Set methords

        /// <summary>
        /// Every assignment raises the event, even when the new text equals the old one.
        /// </summary>
        public string RunsScored
        {
            get { return runsScored; }
            set
            {
                runsScored = value;
                OnPropertyChanged("RunsScored");
            }
        }

      /// <summary>
      /// The field is returned unchanged; the getter does no formatting or conversion.
      /// </summary>
      public string OversPlayed
        {
            get
            {

                return oversPlayed;
            }
            set
            {
                oversPlayed = value;
                OnPropertyChanged("OversPlayed");
            }
        }
        public string WicketsFall
        {
            get { return wicketsFall; }
            set
            {
                wicketsFall = value;
                OnPropertyChanged("WicketsFall");
            }
        }

        public string RunsGiven
        {
            get { return runsGiven; }
            set
            {
                runsGiven = value;
                OnPropertyChanged("RunsGiven");
            }


        }
        public string OversBowled
        {
            get {
                
                return oversBowled; }
            set
            {
                oversBowled = value;
                OnPropertyChanged("OversBowled");
            }


        }
        public string WicketsTaken
        {
            get {
                
                return wicketsTaken; }
            set
            {
                wicketsTaken = value;
                OnPropertyChanged("WicketsTaken");
            }


        }
        /// <summary>
        /// The literal passed below has to change along with this property name if it is ever
        /// renamed.
        /// </summary>
        public string FiveWktTaken
        {
            get { return fiveWktTaken; }
            set
            {
                fiveWktTaken = value;
                OnPropertyChanged("FiveWktTaken");
            }


        }
        public string FiftiesScored
        {
            get { return fiftiesScored; }
            set
            {
                fiftiesScored = value;
                OnPropertyChanged("FiftiesScored");

            }


        }
        public string FiveWGiven
        {
            get { return fiveWGiven; }
            set
            {
                fiveWGiven = value;
                OnPropertyChanged("FiveWGiven");
            }


        }
        public string FiftiesGiven
        {
            get { return fiftiesGiven; }
            set
            {
                fiftiesGiven = value;
                OnPropertyChanged("FiftiesGiven");
            }


        }
        #endregion

    }
}
