/*
 * Code-behind for the "My Leagues" page, whose button handlers push further pages onto the current
 * navigation stack: one opens a List page, another a NewTournament page created with a null
 * argument.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelneNo.Views
{
    public partial class MyLeagues : ContentPage
    {
        public MyLeagues()
        {
            InitializeComponent();
            // Setting Title here, after InitializeComponent, replaces any title the XAML assigned.
            this.Title = "My Leagues";
        }
        private void odiClicked(object sender, EventArgs e) 
        {
            Navigation.PushAsync(new List());
        }

        private void testClicked(object sender, EventArgs e)
        {

        }

        private void t20Clicked(object sender, EventArgs e)
        {

        }

        private void newLeagueClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new NewTournament(null));
        }
    }
}
