/*
 * Login request body that stamps the API key and the "Login" operation name. It carries the
 * credentials, a Base64 image and coordinates, and adds the device IP address found through the
 * platform service.
 */
using TelneNo.HelperClasses;
using TelneNo.Interfaces;
using Xamarin.Forms;

namespace TelneNo.Models
{
    public  class SignInRequest
    {
        public SignInRequest(string userName , string password,string imgBase64,string lat, string lon)
        {
            APIKey = Constants.apiKey;

            APIName = "Login";

            
            UserName = userName;
            Password = password;
            ImgBase64 = imgBase64;
            Latitude = lat;
            Longitude = lon;

            // Needs a platform implementation of IIpAddressManager registered with
            // DependencyService. A null address becomes an empty string, so IPAdress is never
            // null.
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

        
        public string UserName { get; set; }
        public string Password { get; set; }
        public string ImgBase64 { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string IPAdress { get; set; }
    }
}
