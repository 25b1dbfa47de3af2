/*
 * Presents a page for picking entries from a list, in one of two modes chosen at construction:
 * plain items or users. In items mode, tapping a row in lst toggles it in selectedItems, or, when
 * only one pick is allowed, adds it and closes the page. In users mode, add and remove buttons
 * move entries between the available list dropDownFieldsUsers and selectedUsers, which
 * selectedList shows. Callers fill the public lists and then call populateList or
 * populateUsersList, which bind lst and wire the tap and Done handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelneNo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DropDownList : ContentPage
    {
        /// <summary>
        /// Source rows for items mode; lst binds to this list directly.
        /// </summary>
        public List<DropDownField> dropDownFields;
        public ObservableCollection<DropDownField> selectedItems;
        public List<DropDownField> dropDownFieldsUsers;
        /// <summary>
        /// Users already chosen before the page opens; populateUsersList copies them into
        /// selectedUsers.
        /// </summary>
        public List<DropDownField> dropDownFieldsSelectedUsers;
        public ObservableCollection<DropDownField> selectedUsers;
        /// <summary>
        /// A value above 1 means several picks are allowed: taps toggle, and Select All is shown.
        /// </summary>
        int  itemsSelectCount;
        bool isSearch;
        bool isSubscribedUsers;
        ToolbarItem doneItem;

        /// <summary>
        /// InitializeComponent must run before the named views such as selectedList and
        /// btnSelectAll are touched. selectedList binds to whichever observable collection belongs
        /// to the chosen mode, so adds and removes show up without rebinding.
        /// </summary>
        public DropDownList(bool isSearchBarVisible, int selectCount , bool isUsers)
        {
            dropDownFields = new List<DropDownField>();
            selectedItems = new ObservableCollection<DropDownField>();
            dropDownFieldsUsers = new List<DropDownField>();
            dropDownFieldsSelectedUsers = new List<DropDownField>();
            selectedUsers = new ObservableCollection<DropDownField>();
            doneItem = new ToolbarItem();
            doneItem.Text = "Done";
            InitializeComponent();

            BindingContext = this;
            isSearch = isSearchBarVisible;
            isSubscribedUsers = isUsers;
            itemsSelectCount = selectCount;
            ToolbarItems.Add(doneItem);
            if (isUsers)
            {
                selectedList.ItemsSource = selectedUsers;    
            }
            else
            {
                selectedList.ItemsSource = selectedItems;
            }

            if (selectCount > 1)
            {
                btnSelectAll.IsVisible = true;
            }
            else
            {
                btnSelectAll.IsVisible = false;
            }

        }
        private void selectAll(object sender, EventArgs e)
        {
            // In items mode every item stays in the list, and each one not yet chosen is added.
            if (!isSubscribedUsers)
            {
                foreach (DropDownField f in dropDownFields.Where(o => !selectedItems.Contains(o)))
                {
                    selectedItems.Add(f);
                }
                // Each selected row gets 40 units, so three selections give a HeightRequest of
                // 120.
                selectedList.HeightRequest = 40 * selectedItems.Count;
                return;
            }
            // Moves every available user into the selection, then empties the available list by
            // removing those same entries.
            foreach (DropDownField f in dropDownFieldsUsers)
            {
                selectedUsers.Add(f);
            }
            selectedList.HeightRequest = 40 * selectedUsers.Count;

            foreach (DropDownField f in selectedUsers)
            {
                dropDownFieldsUsers.Remove(f);   
            }
            // A plain List raises no change events, so ItemsSource is cleared and set again to
            // make lst redraw.
            lst.ItemsSource = null;
            lst.ItemsSource = dropDownFieldsUsers;
        }
        public void populateList()
        {
            lst.ItemsSource = dropDownFields;
            lst.ItemTapped += DropDownList_ItemTapped;
            searchBarTop.IsVisible = isSearch;
            lblSelectedTitle.Text = "SELECTED ITEMS";
            doneItem.Clicked += (sender, e) =>
            {
                Navigation.PopAsync();
            };
        }
        
        /// <summary>
        /// Seeds the selection from dropDownFieldsSelectedUsers before binding lst to the users
        /// still available.
        /// </summary>
        public void populateUsersList()
        {
            foreach (DropDownField f in dropDownFieldsSelectedUsers)
            {
                selectedUsers.Add(f);
            }

            lst.ItemsSource = dropDownFieldsUsers;
            lst.ItemTapped += DropDownList_ItemTapped;
            searchBarTop.IsVisible = isSearch;
            lblSelectedTitle.Text = "SELECTED USERS";
            doneItem.Clicked += (sender, e) =>
            {
                Navigation.PopAsync();
            };
        }

        private void DropDownList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            
            // In users mode a tap does nothing; users move only through the add and remove
            // buttons.
            if (!isSubscribedUsers)
            {
                var item = e.Item as DropDownField;

                if (itemsSelectCount > 1)
                {
                    if (!selectedItems.Contains(item))
                    {
                        selectedItems.Add(item);
                        selectedList.HeightRequest = 40 * selectedItems.Count;
                        Console.WriteLine(selectedList.ItemsSource);
                    }
                    else
                    {
                        selectedItems.Remove(item);
                        selectedList.HeightRequest = 40 * selectedItems.Count;
                    }
                }
                else
                {
                    // Single pick: the item is added with no duplicate check, and the page closes
                    // at once.
                    selectedItems.Add(item);
                    Navigation.PopAsync();
                }
             }
            
        }

        private void removeClicked(object sender, EventArgs e)
        {
            Button bt = sender as Button;
            // The button's parent StackLayout carries the row's DropDownField as its
            // BindingContext.
            var field = (bt.Parent as StackLayout).BindingContext as DropDownField;
            if (!dropDownFieldsUsers.Contains(field))
            {
                selectedUsers.Remove(field);
                // Shrinks the list by one 40-unit row, measured from its current rendered Height.
                selectedList.HeightRequest = selectedList.Height - 40;
                // The returned user goes back to the top of the available list.
                dropDownFieldsUsers.Insert(0, field);
                lst.ItemsSource = null;
                lst.ItemsSource = dropDownFieldsUsers;
            }
            
        }
        private void addClicked(object sender, EventArgs e)
        {
            Button bt = sender as Button;
            var field = (bt.Parent as StackLayout).BindingContext as DropDownField;
            if (!selectedUsers.Contains(field))
            {
                selectedUsers.Add(field);
                selectedList.HeightRequest = 40 * selectedUsers.Count;
                dropDownFieldsUsers.Remove(field);
                lst.ItemsSource = null;
                lst.ItemsSource = dropDownFieldsUsers;
            }

        }
    }
}
