/*
 * Shows a modal popup with a title, a description and up to three buttons. Every button click goes
 * through one handler, which first raises buttonEvent and then removes the page from the popup
 * navigation stack.
 */
using System;

using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Xaml;

namespace TelneNo.CustomViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Popup : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Subscribers receive the clicked button as sender. It stays null until someone
        /// subscribes.
        /// </summary>
        public event EventHandler buttonEvent = null;

        public Popup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This title-and-description form shows only the centre button, labelled OK.
        /// </summary>
        public Popup(string strTitle, string strDescription)
        {
            InitializeComponent();

            labelTitle.Text = strTitle;
            labelDescription.Text = strDescription;

            btnLeft.IsVisible = false;
            btnRight.IsVisible = false;
            btnCenter.IsVisible = true;
            btnCenter.Text = "OK";
        }

        private void dismissPopup(object sender, EventArgs e)
        {
            // Skips raising the event when no handler is attached.
            if (buttonEvent != null)
            {
                buttonEvent(sender, e);
            }
            // Removes this popup without awaiting, even when a toast is shown above it.
            PopupNavigation.Instance.RemovePageAsync(this);
        }

        void Left_Clicked(object sender, EventArgs e)
        {
            dismissPopup(sender, e);
        }

        void Center_Clicked(object sender, EventArgs e)
        {
            dismissPopup(sender, e);
        }

        void Right_Clicked(object sender, EventArgs e)
        {
            dismissPopup(sender, e);
        }
    }
}
