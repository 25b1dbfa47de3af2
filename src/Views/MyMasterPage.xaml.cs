using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelneNo.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MyMasterPage : MasterDetailPage
	{
        private Dictionary<int, NavigationPage> MenuPages = new Dictionary<int, NavigationPage>();
        public MyMasterPage()
		{
			InitializeComponent();
            this.MasterBehavior = MasterBehavior.SplitOnLandscape;

            // The Detail from XAML already shows List, so registering it as id 1 keeps case 1 from
            // building a second one.
            MenuPages.Add(1, (NavigationPage)Detail);
		}

        public void NavigateFromMenu(int id)
        {

            if (!MenuPages.ContainsKey(id))
            {
                switch (id)
                {
                    case 1:
                        MenuPages.Add(id, new NavigationPage(new List()));
                        break;
                    case 2:
                        MenuPages.Add(id, new NavigationPage(new StandingsTabPage()));
                        break;
                    case 4:
                        MenuPages.Add(id, new NavigationPage(new AddPlayer()));
                        break;
                    case 5:
                        MenuPages.Add(id, new NavigationPage(new ApprovePlayer()));
                        break;

                }
            }



            // Sign-out replaces the main page, discarding this menu and its cached pages.
            if (id == 6)
            {
                Models.User.shared.signOut();
                Application.Current.MainPage = new MainPage();

            }
            else
            {

                // Only ids 1, 2, 4 and 5 have entries here; any other id throws
                // KeyNotFoundException.
                var newPage = MenuPages[id];

                if (newPage != null && Detail != newPage)
                {
                    Detail = newPage;

                    IsPresented = false;
                }

            }
        }
    }
}
