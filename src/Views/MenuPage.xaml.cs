/*
 * Builds the side menu from five fixed entries. On a tap it passes the entry's Id to
 * NavigateFromMenu on the app's main page, and the cast there holds only while that main page is a
 * MyMasterPage.
 */
using System.Collections.Generic;
using TelneNo.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelneNo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuPage : ContentPage
    {
        List<HomeMenuItem> menuItems;
        public MenuPage()
        {
            InitializeComponent();

            // The ids are the ones MyMasterPage.NavigateFromMenu knows.
            menuItems = new List<HomeMenuItem>
            {
                new HomeMenuItem { Id = MenuItemType.Leagues, Title = "Leagues" },
                new HomeMenuItem { Id = MenuItemType.StandingsTabPage, Title = "Standings" },
                new HomeMenuItem { Id = MenuItemType.AddPlayer, Title = "Add Player" },
                new HomeMenuItem { Id = MenuItemType.ApprovePlayer, Title = "Approve Player" },
                new HomeMenuItem { Id = MenuItemType.Signout, Title = "Sign out" }
            };
            ListViewMenu.ItemsSource = menuItems;
        }

        void MenuItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The item comes from ItemTapped, which fires on every tap, so tapping the entry
            // already selected still navigates.
            var item = e.Item as HomeMenuItem;
            ((MyMasterPage)Application.Current.MainPage).NavigateFromMenu(item.Id);
        }
    }
}
