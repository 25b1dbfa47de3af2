/*
 * Hosts the side menu and swaps the detail pane between one page per menu item. NavigateFromMenu
 * builds each item's NavigationPage on first use and caches it in MenuPages, so later selections
 * reuse the same page and its back stack. The sign-out item calls signOut on the shared User and
 * replaces the whole application root with a new MainPage.
 */
using System.Collections.Generic;
using TelneNo.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelneNo.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MyMasterPage : MasterDetailPage
	{
        private Dictionary<MenuItemType, NavigationPage> MenuPages = new Dictionary<MenuItemType, NavigationPage>();
        public MyMasterPage()
		{
			InitializeComponent();
            // SplitOnLandscape shows the menu beside the detail in landscape and as a flyout in
            // portrait.
            this.MasterBehavior = MasterBehavior.SplitOnLandscape;

            // The Detail from XAML already shows List, so registering it as Leagues keeps that case
            // from building a second one.
            MenuPages.Add(MenuItemType.Leagues, (NavigationPage)Detail);
		}

        public void NavigateFromMenu(MenuItemType id)
        {

            if (!MenuPages.ContainsKey(id))
            {
                switch (id)
                {
                    case MenuItemType.Leagues:
                        MenuPages.Add(id, new NavigationPage(new List()));
                        break;
                    case MenuItemType.StandingsTabPage:
                        MenuPages.Add(id, new NavigationPage(new StandingsTabPage()));
                        break;
                    case MenuItemType.AddPlayer:
                        MenuPages.Add(id, new NavigationPage(new AddPlayer()));
                        break;
                    case MenuItemType.ApprovePlayer:
                        MenuPages.Add(id, new NavigationPage(new ApprovePlayer()));
                        break;

                }
            }



            if (id == MenuItemType.Signout)
            {
                Models.User.shared.signOut();
                Application.Current.MainPage = new MainPage();

            }
            else
            {

                // Only Leagues, StandingsTabPage, AddPlayer and ApprovePlayer have entries here; any
                // other id throws KeyNotFoundException.
                var newPage = MenuPages[id];

                // Selecting the item already shown skips the assignment, so the menu stays open in
                // that case and closes only when the detail actually changes.
                if (newPage != null && Detail != newPage)
                {
                    Detail = newPage;

                    IsPresented = false;
                }

            }
        }
    }
}
