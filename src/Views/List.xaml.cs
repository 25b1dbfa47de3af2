/*
 * Shows a "Leagues" page of tournaments bound to a TournamentListViewModel, alongside simple data
 * shapes for custom fields and dropdown entries. The list is refetched whenever the page appears,
 * tapping an item opens its detail page, and some user types also get a Create button.
 */
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TelneNo.Models;
using TelneNo.ViewModels;
using TelneNo.Views;

namespace TelneNo.Views
{
    public class CustomField_GetList_ResponseClass
    {
        public int CustomFieldID { get; set; }
        public int CustomFieldTypeID { get; set; }
        public string CustomFieldTypeDescription { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int? SortOrder { get; set; }
        public bool IsDefault { get; set; }
    }

    public class DropDownField
    {
        public int CustomFieldID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Controls that render the object as text show its Name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
        public bool IsShow { get; set; }
    }

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class List : ContentPage
    {
        TournamentListViewModel vm;
        public List()
        {
            InitializeComponent();
            Title = "Leagues";
            Icon = (FileImageSource)ImageSource.FromFile("tabfeed.png");
            // Only user types 1 and 4 get the Create toolbar item.
            if (TelneNo.Models.User.shared.UserTypeID == 1 || TelneNo.Models.User.shared.UserTypeID == 4)
            {
                ToolbarItems.Add(new ToolbarItem("Create", "", async () =>
                {
                    createTournament();
                }));
            }
            vm = new TournamentListViewModel(Navigation);

            BindingContext = vm;
        }
        
        protected override void OnAppearing()
        {
            // Runs on every appearance, so returning from detail or creation pages reloads the
            // list.
            vm.fetchTournamentList();
        }

        void TournamentListItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The selected item is cast with as, so a non-TournamentList item passes null.
            Navigation.PushAsync(new TournamentDetail((sender as ListView).SelectedItem as TournamentList));
        }
        void createTournament()
        {
            Navigation.PushAsync(new NewTournament(null));
        }
    }




}
