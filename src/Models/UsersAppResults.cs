/*
 * Holds the user list reply. UsersAppResults wraps a list of UserList records, each a flat copy of
 * one account's fields, with the image given as a file name.
 */
using System;
using System.Collections.Generic;

namespace TelneNo.Models
{
    public class UserList
    {
        public Int32 UserID { get; set; }
        public String Username { get; set; }
        public String Password { get; set; }
        public String Email { get; set; }
        public String FirstName { get; set; }
        public String LastName { get; set; }
        public String IMEI { get; set; }
        public String IMSI { get; set; }
        public String GameID { get; set; }
        public String ImgFileName { get; set; }
        public Int32 UserTypeID { get; set; }
        public Int32 Credits { get; set; }
        public DateTime CreatedDate { get; set; }
        public Boolean IsActive { get; set; }
    }

    public class UsersAppResults
    {
        /// <summary>
        /// A public field rather than a property; Json.NET fills public fields too, so it is
        /// populated on deserialization.
        /// </summary>
        public List<UserList> UserList;
    }


}
