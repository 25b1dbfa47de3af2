/*
 * Holds the signed-in user's details in one shared instance and keeps the username and password in
 * Application.Current.Properties. saveUserState swaps the shared instance for the user returned by
 * the server and persists the credentials. isUserLoggedIn restores them into the current instance,
 * and signOut removes them.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace TelneNo.Models
{
    public class User
    {
        private static User inst;

        public static User shared
        {
            get
            {
                if (inst == null)
                {
                    inst = new User();
                }
                return inst;
            }
        }

        private User()
        {

        }

        public int UserID { get; set; }

        public String Username { get; set; }

        public String Password { get; set; }

        public String Email { get; set; }

        public String FirstName { get; set; }
        public String LastName { get; set; }


        public String IMEI { get; set; }
        public String IMSI { get; set; }
        public String GameID { get; set; }

        public String ImagePath { get; set; }

        public int UserTypeID { get; set; }

        public int Credits { get; set; }

        public DateTime CreatedDate { get; set; }

        public bool IsActive { get; set; }

        public String FaceID { get; set; }

        public bool IsFaceIDCheck { get; set; }

        public void saveUserState(User u)
        {
            // The shared instance becomes the passed user, so earlier references to the old
            // instance no longer see updates.
            inst = u;
            Application.Current.Properties[Constants.UserPrefs] = u.Username;
            Application.Current.Properties[Constants.PasswordPrefs] = u.Password;
            // The save is started but not awaited, so the call returns before the properties reach
            // storage.
            Application.Current.SavePropertiesAsync();

        }

        public bool isUserLoggedIn()
        {

            if (Application.Current.Properties.ContainsKey(Constants.UserPrefs) && Application.Current.Properties.ContainsKey(Constants.PasswordPrefs))
            {
                // Only username and password are restored; the other fields keep whatever the
                // current instance holds.
                Username = (string)Application.Current.Properties[Constants.UserPrefs];
                Password = (string)Application.Current.Properties[Constants.PasswordPrefs];
                return true;
            }

            return false;
        }

        public void signOut()
        {
            // Removes only the stored credentials and saves without awaiting; the shared instance
            // keeps its values.
            Application.Current.Properties.Remove(Constants.UserPrefs);
            Application.Current.Properties.Remove(Constants.PasswordPrefs);
            Application.Current.SavePropertiesAsync();
        }


    }
}
