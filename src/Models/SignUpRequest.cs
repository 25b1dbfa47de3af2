/*
 * Registration request body with the API key, the "SignUp" operation name, the user's profile,
 * device identifiers, a Base64 image, coordinates, a face id string and the device IP address.
 */
using TelneNo.HelperClasses;
using TelneNo.Interfaces;
using Xamarin.Forms;

namespace TelneNo.Models
{
    public class SignUpRequest
    {
        /// <summary>
        /// All thirteen parameters are strings, so the compiler cannot catch arguments passed in
        /// the wrong order; callers must follow this exact sequence from firstName to fID.
        /// </summary>
        public SignUpRequest(string firstName, string lastName, string userName, string gid, string password, string email, string mobileNo, string imei, string imsi, string b64, string lat, string lon, string fID)
        {
            APIKey = Constants.apiKey;

            APIName = "SignUp";

            FirstName = firstName;
            LastName = lastName;
            UserName = userName;
            GameID = gid;
            Password = password;
            Email = email;
            MobileNo = mobileNo;
            IMEI = imei;
            IMSI = imsi;
            ImgBase64 = b64;
            Latitude = lat;
            Longitude = lon;
            FaceID = fID;

            // Resolved the same way as in SignInRequest: a null address is stored as an empty
            // string.
            var ip = DependencyService.Get<IIpAddressManager>().GetIpAddress();

            if (ip != null)
              {
                IPAdress = ip;

              }
              else
              {
                IPAdress = "";
              }
        }

        public string APIKey { get; set; }

        public string APIName { get; set; }


        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string UserName { get; set; }
        public string GameID { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
        public string MobileNo { get; set; }
        public string IMEI { get; set; }
        public string IMSI { get; set; }
        public string ImgBase64 { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string IPAdress { get; set; }
        public string FaceID { get; set; }
    }
}
