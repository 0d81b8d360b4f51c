/*
 * Single entry point the app calls for account, ticket, media and upload work. It hands each
 * request to one of four logic objects, which all share one network layer and a back-reference to
 * this facade. Initialize must run before any other member, because it creates those objects and
 * every method dereferences them. Token-dependent calls read the login token from the account
 * logic; when a UserNeedsToLoginException surfaces, they mark the token invalid and rethrow, so
 * the next Login signs in for real. StandardResponseEvaluation turns non-OK response codes into
 * exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using WelveRel.Network;
using WelveRel.BusinessLogic;
using WelveRel.BusinessLogic.Security;
using WelveRel.BusinessLogic.UploadQueue;
using WelveRel.BusinessData;

namespace WelveRel {
    public class BusinessFacade : IBusinessFacade {
        private static BusinessFacade _instance;

        private AccountLogic _AccountLogic;
        private MediaLogic _MediaLogic;
        private TicketLogic _TicketLogic;
        private UploadLogic _UploadLogic;
        /// <summary>
        /// Taken from NetworkFacade.Instance in Initialize and passed to every logic object, so
        /// they all issue requests through the same implementation.
        /// </summary>
        private IApiRequests NetworkF;

        /// <summary>
        /// Lazily creates one shared facade on first access; calling Initialize is a separate step
        /// the caller still has to perform.
        /// </summary>
        public static BusinessFacade Instance {
            get {
                if (_instance == null)
                {
                    _instance = new BusinessFacade();
                }

                return _instance;
            }
        }

        public void Initialize(IKeyService keyService, bool ignorePersistency = false) {
            NetworkF = NetworkFacade.Instance;
            // ignorePersistency is passed straight to AccountLogic. The media logic must exist
            // before the upload logic, because UploadLogic receives that instance.
            _AccountLogic = new AccountLogic(this, NetworkF, keyService, ignorePersistency);
            _MediaLogic = new MediaLogic(this, NetworkF);
            _TicketLogic = new TicketLogic(this, NetworkF);
            _UploadLogic = new UploadLogic(this, NetworkF, _MediaLogic);
        }

        public async Task<bool> AddTicket(String ticketCode) {
            try {
                // Reads AccountData.LoginToken directly, so account data must already be loaded;
                // unlike the list methods, this does not fetch user info first.
                return await _TicketLogic.AddTicket(_AccountLogic.AccountData.LoginToken, ticketCode);
            } catch (UserNeedsToLoginException e) {
                _AccountLogic.SetTokenInvalid();
                throw e;
            }
        }

        public async Task<List<TicketData>> GetTicketList() {
            List<TicketData> tickets = new List<TicketData>();

            // Loads user info first so that AccountData, and the token read below, are present.
            if (_AccountLogic.AccountData == null)
            {
                await _AccountLogic.GetUserInfo();
            }

            // Fetches user info again through RetryableNetworkCall with its default retry counts,
            // so a rejected token can trigger ReLogin before the response is evaluated.
            UserInfoResponse userinfoResponse = await RetryableNetworkCall(() => NetworkF.GetUserInfo(_AccountLogic.AccountData.LoginToken));
            if (userinfoResponse.Code == ResponseCode.OK) {				
                foreach (Ticket t in userinfoResponse.UserInfoObject.Tickets) {					
                    tickets.Add(BusinessDataFactory.GetTicketData(t.Code, t.DateAdded));
                }
            }

            // An UNAUTHORIZED answer only invalidates the token and returns the empty list. Any
            // other code goes to StandardResponseEvaluation, which returns normally on OK and
            // throws otherwise.
            if (userinfoResponse.Code == ResponseCode.UNAUTHORIZED) {
                _AccountLogic.SetTokenInvalid();
            } else {
                StandardResponseEvaluation(userinfoResponse, "GetTicketList direct GetUserInfo Request");
            }

            return tickets;
        }

        public async Task<bool> ChangePassword(String oldPassword, String newPassword) {
            return await _AccountLogic.ChangePassword(oldPassword, newPassword);
        }

        public async Task<bool> CreateAccount(String firstName, String lastName, String email, String password, String language, String ticketCode) {
            // A successful creation is followed by a login with the same email and password, so
            // the result reflects that login; a failed creation returns false without attempting
            // one.
            bool accountCreated = await _AccountLogic.CreateAccount(firstName, lastName, email, password, language, ticketCode);
            if (accountCreated == true) {
                return await Login(email, password);
            }

            return false;
        }

        public async Task<bool> DeleteFootage(String mediaId) {
            try {
                return await _MediaLogic.DeleteFootage(_AccountLogic.AccountData.LoginToken, mediaId);
            } catch (UserNeedsToLoginException e) {
                _AccountLogic.SetTokenInvalid();
                throw e;
            }
        }

        public async Task<AccountData> GetAccountInfos() {
            return await _AccountLogic.GetUserInfo();
        }

        public async Task<List<MediaData>> GetClipsList() {
            try {
                // Same pattern as the other media lists: make sure account data exists, then pass
                // its login token.
                if (_AccountLogic.AccountData == null) {
                    await _AccountLogic.GetUserInfo();
                }

                return await _MediaLogic.GetClipsList(_AccountLogic.AccountData.LoginToken);
            } catch (UserNeedsToLoginException e) {
                _AccountLogic.SetTokenInvalid();
                throw e;
            }
        }

        public async Task<List<MediaData>> GetFootageList() {
            try {
                if (_AccountLogic.AccountData == null) {
                    await _AccountLogic.GetUserInfo();
                }

                return await _MediaLogic.GetFootageList(_AccountLogic.AccountData.LoginToken);
            } catch (UserNeedsToLoginException e) {
                _AccountLogic.SetTokenInvalid();
                throw e;
            }
        }

        public async Task<List<MediaData>> GetFullMediaList() {
            try {
                if (_AccountLogic.AccountData == null) {
                    await _AccountLogic.GetUserInfo();
                }

                return await _MediaLogic.GetFullMediaList(_AccountLogic.AccountData.LoginToken);
            } catch (UserNeedsToLoginException e) {
                _AccountLogic.SetTokenInvalid();
                throw e;
            }
        }

        public async Task<List<VHSEventData>> GetEventFeed(String language) {
            return await _MediaLogic.GetEventFeed(language);
        }

        public async Task<List<MediaData>> GetVHSBestOfFeed() {
            return await _MediaLogic.GetVHSBestOfFeed();
        }

        public async Task<List<RBFeedVideoData>> GetBrireRoMediaHouseVideoFeed() {
            return await _MediaLogic.GetBrireRoMediaHouseVideoFeed();
        }

        /// <summary>
        /// Delegate handed to RetryableNetworkCall: signs in again with the email and password kept
        /// in AccountData. The token is marked invalid first, and true means AccountLogic.Login
        /// returned account data.
        /// </summary>
        private async Task<bool> ReLogin()
        {
            LoginData loginData = BusinessDataFactory.GetLoginData(_AccountLogic.AccountData.Email, _AccountLogic.AccountData.Password);


            //new login 
            _AccountLogic.SetTokenInvalid();
            AccountData data = await (_AccountLogic.Login(loginData));

            //relogin successful 
            return data != null;
        }

        public async Task<bool> Login(String email, String password) {			
            LoginData loginData = BusinessDataFactory.GetLoginData(email, password);

            // Returns true at once while the current token is valid; the given email and password
            // are then not used at all.
            if (_AccountLogic.IsTokenValid) {
                return true;
            }

            AccountData data = await (_AccountLogic.Login(loginData));
            
            return data != null;
        }

        public async void Logout() {
            _AccountLogic.Logout();
        }

        public async Task<bool> PublishClip(String mediaId) {
            try {
                return await _MediaLogic.PublishClip(_AccountLogic.AccountData.LoginToken, mediaId);
            } catch (UserNeedsToLoginException e) {
                _AccountLogic.SetTokenInvalid();
                throw e;
            }
        }

        public async Task<bool> RequestPasswordForgotten(String email) {
            return await _AccountLogic.RequestPasswordForgotten(email);
        }

        public async Task<bool> UpdateAccount(String firstName, String lastName, String language) {
            // Throws without invalidating the token when no account data has been loaded yet.
            if (_AccountLogic.AccountData == null) {
                throw new UserNeedsToLoginException("Context: UpdateAccount. No AccountData found.");
            }

            return await _AccountLogic.UpdateAccount(firstName, lastName, language);
        }

        public void UploadFootage(MediaData data, Stream uploadStream, Stream thumbnailStream, Action<Exception> callback) {
            try {
                // Not awaited here; only a UserNeedsToLoginException thrown while starting the
                // upload is caught by this block.
                _UploadLogic.UploadFootage(_AccountLogic.AccountData.LoginToken, data, uploadStream, thumbnailStream, callback);
            } catch (UserNeedsToLoginException e) {
                _AccountLogic.SetTokenInvalid();
                throw e;
            }
        }

        public int GetUploadQueueCount() {
            return _UploadLogic.CurrentUploads;
        }

        public void CancelUpload() {
            _UploadLogic.Cancel();
        }

        public async Task<bool> ValidateTicket(String ticketCode) {
            try {
                return await _TicketLogic.DoesTicketBelongToAccount(ticketCode);
            } catch (UserNeedsToLoginException e) {
                _AccountLogic.SetTokenInvalid();
                throw e;
            }
        }

        /// <summary>
        /// Creates a new retry helper for each call, pairing the request delegate with ReLogin, and
        /// forwards both retry counts to TryWithRelogin.
        /// </summary>
        public async Task<T> RetryableNetworkCall<T>(Func<Task<T>> networkCall, int timeoutRetry = 1, int invalidLoginRetry = 1) where T : ApiResponse {
            RetryableNetworkCall<T> retry = new RetryableNetworkCall<T>(ReLogin, networkCall);			
            return await retry.TryWithRelogin(timeoutRetry, invalidLoginRetry);
        }

        public LoginData GetCredentials() {
            return _AccountLogic.GetCredentials();
        }

        public bool HasValidToken() {
            return _AccountLogic.IsTokenValid;
        }

        public bool ValidateEmailFormat(String email) {
            if (!String.IsNullOrEmpty(email)) {
                String[] splitted = email.Split('@');
                if (splitted.Length > 1) {
                    String[] splitSecond = splitted[1].Split('.');
                    if (splitSecond.Length > 1) {
                        return true;
                    }
                }
            }

            return false;
        }

        public bool ValidatePasswordFormat(String password) {
            // At least six characters of any kind: "abcde" fails and "abcdef" passes.
            if (String.IsNullOrEmpty(password) || password.Length < 6) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Maps each non-OK response code to an exception type and returns normally only for OK;
        /// callers rely on it throwing to stop processing.
        /// </summary>
        public static void StandardResponseEvaluation(ApiResponse response, string causingAction) {

            switch (response.Code) {
            case ResponseCode.UNAUTHORIZED:
                throw new UnauthorizedAccessException();
            case ResponseCode.BAD_REQUEST:
                string apiErrorMessage = "";
                // Known backend error codes get localized text via the resource key "ERROR_" plus
                // the number, which falls back to the key itself when untranslated; UNKNOWN_ERROR
                // uses the server's own message.
                if (response.ErrorCode != BackendResponseException.BackendErrorCode.UNKNOWN_ERROR) {
                    apiErrorMessage = TranslateExtension.ProvideValueForErrorCode((int) response.ErrorCode);
                } else {
                    apiErrorMessage = response.ErrorMessage;
                }
                throw new BackendResponseException(apiErrorMessage, response.ErrorCode);                
            case ResponseCode.NETWORK_FAILURE:
                throw new TimeoutException(causingAction);
            case ResponseCode.RESPONSE_PARSING_FAILED:
                throw new ResponseParsingException(causingAction);				
            case ResponseCode.INTERNAL_ERROR:
                throw new System.Exception("Internal Error: " + causingAction);
            case ResponseCode.OK:
                break;
            default:
                throw new System.Exception(causingAction + " - Response Code: " + response.Code);
            }

        }

    }
}
