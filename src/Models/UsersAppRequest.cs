/*
 * Request body for the user list call, carrying the API key and the UserList name.
 */
namespace TelneNo.Models
{
    public class UsersAppRequest
    {
        public UsersAppRequest()
        {
            APIKey = Constants.apiKey;
            APIName = "UserList";
        }

        public string APIKey { get; set; }
        public string APIName { get; set; }
    }
}
