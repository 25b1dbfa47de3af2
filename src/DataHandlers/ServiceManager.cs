/*
 * Sends every API call through one encrypted POST. Each public method builds a request model, and
 * PostRequest serializes it, encrypts it with the shared key, and posts it to the single base URL
 * tagged with an API name. It then decrypts and unwraps the reply. PostRequest returns the reply's
 * Body re-serialized as JSON, or null after alerting the user, so callers only test for null or
 * empty and deserialize into their own result type. SignUp and Login also store the signed-in user
 * through User.shared.
 */
using Newtonsoft.Json;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using TelneNo.HelperClasses;
using TelneNo.Models;
using Xamarin.Forms;

namespace TelneNo.DataHandlers
{
    public sealed class ServiceManager
    {
        /// <summary>
        /// Backing instance for shared; created on first access and not replaced afterwards.
        /// </summary>
        static ServiceManager inst;
        ServiceManager()
        {
        }

        public static ServiceManager shared
        {
            get
            {
                if (inst == null)
                {
                    inst = new ServiceManager();
                }
                return inst;
            }
        }


        /// <summary>
        /// Returns null when offline, on a non-success HTTP status, on a null reply, on a false
        /// Header.Status, or on any exception. In each case the user is told first, by alert or
        /// toast.
        /// </summary>
        async Task<String> PostRequest(String apiName, object req)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    // The indicator shown here is hidden after the POST; the catch hides it too,
                    // because serialization, encryption or the POST can throw before that Hide is
                    // reached.
                    DependencyService.Get<IProgressInterface>().Show("Loading");

                    string json = JsonConvert.SerializeObject(req);

                    // The plain request JSON is encrypted and wrapped in an EncryptValue whose
                    // APIName names the operation, since every call goes to the same URL.
                    string encryptedJson = JsonConvert.SerializeObject(new EncryptValue { EncryptedValues = EncDnsStrings.EncryptString(json, Constants.encDecKey), APIName = apiName });

                    var client = new HttpClient();

                    var response = await client.PostAsync(Constants.baseUrl, new StringContent(encryptedJson, Encoding.UTF8, "application/json"));

                    DependencyService.Get<IProgressInterface>().Hide();

                    if (response.IsSuccessStatusCode)
                    {
                        // The reply uses the same envelope: its EncryptedValues is Base64
                        // ciphertext that decrypts, with the same key, to a ServiceResults JSON
                        // document.
                        string rawJson = EncDnsStrings.DecryptString(JsonConvert.DeserializeObject<EncryptValue>(await response.Content.ReadAsStringAsync()).EncryptedValues, Constants.encDecKey);

                        ServiceResults results = JsonConvert.DeserializeObject<ServiceResults>(rawJson);

                        if (results != null)
                        {
                            if (results.Header.Status == true)
                            {
                                // Body is turned back into JSON so this method stays untyped. A
                                // true status with a null Body comes out as the text "null", which
                                // callers count as non-empty.
                                return JsonConvert.SerializeObject(results.Body);
                            }
                            else
                            {
                                // A false status shows the server's message as a toast, then falls
                                // through to return null.
                                Utilities.showToast(results.Header.Msg);
                            }
                        }
                        else
                        {
                            Utilities.showOKAlert("There was some error in " + apiName);
                        }

                    }
                    else
                    {
                        Utilities.showOKAlert("Ask Jordan for errors."+ response.RequestMessage);
                    }
                }
                catch (Exception ex)
                {
                    DependencyService.Get<IProgressInterface>().Hide();
                    Utilities.showOKAlert(ex.Message);
                }
            }
            else
            {
                Utilities.showOKAlert("No Internet Connection", "Sorry, No internet connectivity detected. Please reconnect and try again");
            }

            return null;
        }

        public async Task<Boolean> SignUp(string firstName, string lastName, string userName, string GID, string password, string email, string mobileNo, string imei, string imsi, string b64, string lat, string lon, string fID)
        {

            // Returns true only for a non-empty body. That body must hold a UserResult with at
            // least one UserInfo entry, or the indexing below throws outside PostRequest's catch.
            String result = await PostRequest("SignUp", new SignUpRequest(firstName, lastName, userName, GID, password, email, mobileNo, imei, imsi, b64, lat, lon, fID));

            if (result != null && result != "")
            {
                UserResult userResult = JsonConvert.DeserializeObject<UserResult>(result);

                // The password typed in is copied onto the returned user so saveUserState persists
                // it with the username, where isUserLoggedIn reads it back.
                userResult.UserInfo[0].Password = password;

                // Written before saveUserState so that method's SavePropertiesAsync call also
                // persists the tournament name.
                Application.Current.Properties[Constants.TournamentNamePrefs] = userResult.TournamentName;

                User.shared.saveUserState(userResult.UserInfo[0]);

                return true;
            }
            return false;
        }

        public async Task<bool> Login(string strUsername, string strPassword, string b64, string lat, string lon)
        {
            // Same flow as SignUp, using a SignInRequest. On success the first UserInfo entry,
            // with the entered password restored, becomes the shared user, and its credentials and
            // the tournament name are saved.
            String result = await PostRequest("Login", new SignInRequest(strUsername, strPassword, b64, lat, lon));

            if (result != null && result != "")
            {

                UserResult userResult = JsonConvert.DeserializeObject<UserResult>(result);

                userResult.UserInfo[0].Password = strPassword;

                Application.Current.Properties[Constants.TournamentNamePrefs] = userResult.TournamentName;

                User.shared.saveUserState(userResult.UserInfo[0]);

                return true;
            }
            return false;
        }

        /* Get Standings info ***************************************************/

        public async Task<StandingsInfoResults> GetStandingInfo(int tournamentID)
        {
            // Typed getters like this return null whenever PostRequest does; a body of "null" also
            // deserializes to null, so callers must check the result.
            String result = await PostRequest("StandingInfo", new StandingsInfoRequest(tournamentID));

            if (result != null && result != "")
            {

                return JsonConvert.DeserializeObject<StandingsInfoResults>(result);
            }
            return null;
        }

        /* Get Tournament list ***************************************************/

        public async Task<TournamentListResults> GetTournamentList()
        {
            // The request carries no arguments beyond what its model sets itself.
            String result = await PostRequest("TournamentList", new TournamentListRequest() );

            if (result != null && result != "")
            {

                return JsonConvert.DeserializeObject<TournamentListResults>(result);
            }
            return null;
        }

        public async Task<TopScorerListResults> GetTopScorerList(int tournamentID)
        {
            String result = await PostRequest("TopScorerList", new TopScorerListRequest(tournamentID));

            if (result != null && result != "")
            {

                return JsonConvert.DeserializeObject<TopScorerListResults>(result);
            }
            return null;
        }

        public async Task<TopWicketListResults> GetTopWicketList(int tournamentID)
        {
            // The server operation name differs from the method name here: TopWktsTaken.
            String result = await PostRequest("TopWktsTaken", new TopWicketListRequest(tournamentID));

            if (result != null && result != "")
            {

                return JsonConvert.DeserializeObject<TopWicketListResults>(result);
            }
            return null;
        }

        public async Task<UsersAppResults> GetAppUsersList()
        {
            String result = await PostRequest("UserList", new UsersAppRequest());

            if (result != null && result != "")
            {

                return JsonConvert.DeserializeObject<UsersAppResults>(result);
            }
            return null;
        }


        public async Task<TournamentUserListResults> GetTournamentUsersList(int TID)
        {
            // GetUsersByTournamentID lists a tournament's users, while GetTournamentUsersTeamList
            // below calls GetTournamentUserDetail with a different request type.
            String result = await PostRequest("GetUsersByTournamentID", new TournamentUsersRequest(TID));

            if (result != null && result != "")
            {

                return JsonConvert.DeserializeObject<TournamentUserListResults>(result);
            }
            return null;
        }

        public async Task<TournamentUserTeamListResults> GetTournamentUsersTeamList(int TID)
        {
            String result = await PostRequest("GetTournamentUserDetail", new TournamentUsersListRequest(TID));

            if (result != null && result != "")
            {

                return JsonConvert.DeserializeObject<TournamentUserTeamListResults>(result);
            }
            return null;
        }

        public async Task<MatchListResults> GetMatchResultList(int winID, int loseID, int TID)
        {
            // The winning ID, losing ID and tournament ID are passed through unchanged.
            String result = await PostRequest("GetResultSummary", new MatchResultRequest(winID, loseID, TID));

            if (result != null && result != "")
            {

                return JsonConvert.DeserializeObject<MatchListResults>(result);
            }
            return null;
        }

        public async Task<MatchListDetailResults> GetMatchDetailResultList(int mNo)
        {
            String result = await PostRequest("GetMatchDetail", new GetMatchDetailRequest(mNo));

            if (result != null && result != "")
            {

                return JsonConvert.DeserializeObject<MatchListDetailResults>(result);
            }
            return null;
        }

        public async Task<Boolean> SaveTournament(int TID, String name, String desc, String rules, int noOfMatches, Boolean isOD, Boolean isDup, Boolean isCoin, String b64)
        {
            // The outcome is reduced to whether a non-empty body came back; any returned content
            // is not read.
            String result = await PostRequest("CreateTournament", new TournamentAddEditRequest(TID, name, desc, rules, noOfMatches, isOD, isDup, isCoin, b64));

            if (result != null && result != "")
            {
                return true;
            }
            return false;
        }

        public async Task<Boolean> DeleteTournament(int TID)
        {
            // True only when PostRequest returned a non-empty body.
            String result = await PostRequest("DeleteTournament", new TournamentDeleteRequest(TID));

            if (result != null && result != "")
            {
                return true;
            }
            return false;
        }
        public async Task<Boolean> SaveMatchResult(List<MatchResultDetailItem> MatchRes, int winID, int loseID, int? TID, int? mNo)
        {
            // Convert.ToInt32 turns a null int? into 0, so TID = null with mNo = 7 sends 0 and 7.
            String result = await PostRequest("MatchResultEditSave", new MatchResultEditSaveRequest(MatchRes, winID, loseID, Convert.ToInt32(TID), Convert.ToInt32(mNo)));

            if (result != null && result != "")
            {
                return true;
            }
            return false;
        }

        public async Task<Boolean> SaveUser(int TID, int perUserCredit, String userIds)
        {
            // userIds is sent as one string, exactly as given by the caller.
            String result = await PostRequest("SaveUserInTournament", new SaveUserInTournamentRequest(TID, perUserCredit, userIds));

            if (result != null && result != "")
            {
                return true;
            }
            return false;
        }

        public async Task<Boolean> UpdateTeam(int TID, int UID, int TTID)
        {
            // Like the other save calls, success means only that a non-empty body was returned.
            String result = await PostRequest("UpdateTournamentUserTeam", new UpdateTournamentUserTeamRequest(TID, UID, TTID));

            if (result != null && result != "")
            {
                return true;
            }
            return false;
        }

        public async Task fetchData()
        {
            // Shows the progress indicator for two seconds and hides it; no request is made.
            DependencyService.Get<IProgressInterface>().Show("Loading");
            await Task.Delay(2000);
            DependencyService.Get<IProgressInterface>().Hide();

        }
    }
}
