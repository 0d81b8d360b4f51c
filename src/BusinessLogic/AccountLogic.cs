/*
 * Keeps the signed-in account in memory and coordinates account requests with the server. Most
 * request methods send their call through the facade's retry helper with this instance's retry
 * counts. On success they store fresh account data. On UNAUTHORIZED they clear the login token,
 * and any other failure goes to the facade's standard evaluation before they return false or null.
 * Credentials are cached in a field and saved through a Persistency store, or in two plain string
 * fields when persistency was turned off at construction. Login reuses the cached account while
 * its token is valid, so only token expiry or SetTokenInvalid forces a new server login.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelveRel.BusinessData;
using WelveRel.Network;
using Xamarin.Forms;
using WelveRel.BusinessLogic.Security;

namespace WelveRel.BusinessLogic
{
    public class AccountLogic
    {



        private BusinessFacade BusinessF;
        private int TimeoutRetry;
        private int InvalidLoginRetry = 1;


        private IApiRequests NetworkF;
        private IKeyService KeyService;
        private Persistency _Persistency;

        /// <summary>
        /// Ticket codes are stored under this prefix followed by a zero-based index, e.g.
        /// account_ticket_code_0, account_ticket_code_1.
        /// </summary>
        private const string PROPERTY_KEY_TICKET_CODE = "account_ticket_code_"; //[int]
        private const string PROPERTY_KEY_LOGIN_TOKEN = "account_auth_token"; //string


		/// <summary>
		/// Filled on first read of LocalTicketCodes and not re-read from the application properties
		/// afterwards.
		/// </summary>
		private int[] _ticketCodes;
		public int[] LocalTicketCodes
		{
			get
			{
				
				// Reads consecutive indexed keys until the first missing one, so a gap ends the
				// list: with keys 0, 1 and 3 present, only codes 0 and 1 are returned. Each stored
				// value is cast to int.
				if (_ticketCodes == null) {
					List<int> ticketcodes = new List<int> ();


					int i = 0;
					while (true) {
						string key = PROPERTY_KEY_TICKET_CODE + i.ToString ();

						if (!Application.Current.Properties.ContainsKey (key)) {
							break;
						}						
							
						ticketcodes.Add ((int)Application.Current.Properties [key]);

						i++;
					}



					_ticketCodes = ticketcodes.ToArray ();
				}

				return _ticketCodes;
			}
		}


        private AccountData _AccountData;
        public AccountData AccountData {
            get { return _AccountData; }
            private set { _AccountData = value; }
        }
        private bool _IsTokenValid; //even if the token has not expired it can be invalidated at the server (e.g. password change)
        /// <summary>
        /// True only while AccountData exists, its expiry time has not passed and the server has
        /// not rejected the token.
        /// </summary>
        public bool IsTokenValid { get{ return !HasTokenExpired ()&& _IsTokenValid; } }

        /// <summary>
        /// When ignorePersistency is true, _Persistency stays null and credentials are kept only in
        /// the in-memory fields. The two retry counts are passed to every retryable request.
        /// </summary>
        public AccountLogic(BusinessFacade businessF,IApiRequests networkF,IKeyService keyService, bool ignorePersistency = false, int timeoutRetry = 0,int invalidLoginRetry = 1) {
            BusinessF = businessF;
            NetworkF = networkF;
            KeyService = keyService;
            if(!ignorePersistency){
                _Persistency = new WelveRel.BusinessData.Persistency(KeyService);
            }

            TimeoutRetry = timeoutRetry;
            InvalidLoginRetry = invalidLoginRetry;



        }


        public async Task<bool> CreateAccount(string firstName, string lastName, string email, string password, string language, string ticketCode = "") {
            ApiResponse response = await BusinessF.RetryableNetworkCall (() => NetworkF.CreateAccount (firstName, lastName, email, password, language,ticketCode), TimeoutRetry, InvalidLoginRetry);

			//registration only valid if ok but ignore authinfo, we request it with the login

            if (response.Code == ResponseCode.OK || response.Code == ResponseCode.CREATED) {
                // Stores the submitted details with an empty token and DateTime.MinValue expiry,
                // so IsTokenValid stays false until Login fetches a real token.
                StoreAccountData (firstName, lastName, email, password, language,"",DateTime.MinValue);


                return true;
            }

            if (response.Code == ResponseCode.UNAUTHORIZED)
            {
                SetTokenInvalid();
            }

            BusinessFacade.StandardResponseEvaluation (response, "CreateAccount Request");

            return false;

        }

        /// <summary>
        /// Calls LoginGetUserInfo directly, not through the retry helper, and returns null for any
        /// non-OK code once the standard evaluation returns.
        /// </summary>
        public async Task<AccountData> Login(LoginData data) {
            if (AccountData != null && IsTokenValid) {
                return AccountData;
            }
                

            AuthorisationResponse response = await NetworkF.LoginGetUserInfo (data.Email, data.Password);

            if (response.Code == ResponseCode.OK) {

                // With the server flag set, validity from here on depends only on the expiry time
                // the server returned.
                _IsTokenValid = true;

                StoreCredentials(data.Email, data.Password);

				AuthorisationUserInfo userinfo = response.AuthUserInfo;


                return StoreAccountData (userinfo.FirstName, userinfo.LastName, data.Email, data.Password, userinfo.Language, userinfo.access_token, userinfo.TokenExpireTime );
      
                
            }


			if (response.Code == ResponseCode.UNAUTHORIZED)
			{
				SetTokenInvalid();
			}

			BusinessFacade.StandardResponseEvaluation (response, "Login Request");



            return null;

        }

        /// <summary>
        /// Clears stored credentials in whichever storage is active, the cached credentials and the
        /// token. AccountData itself stays set, with an empty token.
        /// </summary>
        public void Logout() {
            DeletePersistentAccount ();
            Credentials = null;
            SetTokenInvalid ();
        }

        public async Task<bool> UpdateAccount (string firstName, string lastName, string language) {
			// Precondition: _AccountData and Credentials must both be set, since both are
			// dereferenced. The token and its expiry are carried over unchanged.
			ApiResponse response = await BusinessF.RetryableNetworkCall(() => NetworkF.UpdateAccount (_AccountData.LoginToken,  firstName,  lastName,  language), TimeoutRetry, InvalidLoginRetry);

            if (response.Code == ResponseCode.OK) {
                _IsTokenValid = true;
                StoreAccountData (firstName, lastName, Credentials.Email, Credentials.Password, language, _AccountData.LoginToken, _AccountData.TokenExpiresAt);


                return true;

            }


            if (response.Code == ResponseCode.UNAUTHORIZED)
            {
                SetTokenInvalid();
            }

            BusinessFacade.StandardResponseEvaluation (response, "UpdateAccount Request");


            return false;

        }


        public async Task<AccountData> GetUserInfo() {

            // Credentials are only set by GetCredentials or a successful login or password change,
            // so a fresh instance throws here until one of those has run.
            if (Credentials == null) {
                throw new UserNeedsToLoginException ("Login is needed to Get the Account Infos");
            }


            // Login returns the cached account without a network call while the token is still
            // valid.
            return await Login (Credentials);


        }

		/************************
		 * 
		 * utility functions
		 * 
		 * *********************/


        public async Task<bool> ChangePassword (string oldPassword, string newPassword) {
            // Same precondition as UpdateAccount: _AccountData and Credentials must be set.
            ApiResponse response = await BusinessF.RetryableNetworkCall(() => NetworkF.ChangePassword(_AccountData.LoginToken,Credentials.Email, oldPassword, newPassword), TimeoutRetry, InvalidLoginRetry);

            if (response.Code == ResponseCode.OK) {
                _IsTokenValid = true;


                // The new password is saved before AccountData is rebuilt, so a later GetUserInfo
                // logs in with it.
                StoreCredentials(AccountData.Email, newPassword);


				StoreAccountData(AccountData.FirstName,AccountData.LastName, AccountData.Email, newPassword, AccountData.Language, AccountData.LoginToken,AccountData.TokenExpiresAt);


                return true;

            }

            if (response.Code == ResponseCode.UNAUTHORIZED) {
                SetTokenInvalid();
            }

            BusinessFacade.StandardResponseEvaluation (response, "Change Password Request");


            return false;

        }

        public async Task<bool> RequestPasswordForgotten(string email) {

            // Needs no login token; only the email is sent.
            ApiResponse response = await BusinessF.RetryableNetworkCall(() => NetworkF.RequestPasswordForgotten(email), TimeoutRetry, InvalidLoginRetry);


            if (response.Code == ResponseCode.OK) {
                return true;
            }

            if (response.Code == ResponseCode.UNAUTHORIZED) {
                SetTokenInvalid();
            }

            BusinessFacade.StandardResponseEvaluation (response, "RequestPasswordForgotten Request");


            return false;

        }


        /// <summary>
        /// Clearing LoginToken on the existing AccountData means later requests built from it send
        /// an empty token.
        /// </summary>
        public void SetTokenInvalid() {
            _IsTokenValid = false;
            if (_AccountData != null) {
                _AccountData.LoginToken = string.Empty;
            }
        }

        bool HasTokenExpired() {
            if (AccountData == null) {
                return true;
            }
            // Compares local time with TokenExpiresAt; an account stored by CreateAccount has
            // MinValue and so always counts as expired.
            if (DateTime.Now > AccountData.TokenExpiresAt) {
                return true;
            }

            return false;
        }











        /// <summary>
        /// Null until loaded or stored; Logout resets it.
        /// </summary>
        LoginData Credentials;

        /// <summary>
        /// Gets the account credentials, loading them from storage if needed
        /// </summary>
        /// <returns>The credentials, or <c>null</c> if none are stored.</returns>
        public LoginData GetCredentials() {

            if(Credentials == null){
                Credentials = LoadCredentials();
            }


            return Credentials;

        }

        LoginData LoadCredentials(){
            string mail = "";
            string password = "";
            if (_Persistency == null) {

                mail = nonPersistentEmail;
                password = nonPersistentPassword;

            } else {
                mail = GetPersistentEmail();
                password = GetPersistentPassword();
            }

            // A pair with either value null, empty or whitespace counts as no credentials, e.g. a
            // stored email without a password gives null.
            if (!String.IsNullOrWhiteSpace(mail) && !String.IsNullOrWhiteSpace(password)) {
                
                return BusinessDataFactory.GetLoginData(mail, password);
            }

            return null;
        }

        /// <summary>
        /// The persistent path writes the email first and skips the password if that write fails; a
        /// failed password write leaves the new email in place.
        /// </summary>
        bool SaveCredentials(LoginData data) {
            if (_Persistency == null) {

                nonPersistentEmail = data.Email;
                nonPersistentPassword = data.Password;
                return true;

            }

            bool success =  SetPersistentEmail(data.Email);

            if(success){
                success = SetPersistentPassword(data.Password);
            }

            return success;
        }


        string nonPersistentEmail = "";
        string nonPersistentPassword = "";

        #region persistent email+password storing

        string GetPersistentEmail() {
            return _Persistency.GetValue(_Persistency.EmailKey);
        }

        bool SetPersistentEmail(string value) {

            return (_Persistency.SetValue(_Persistency.EmailKey, value));
        }

         
        string GetPersistentPassword() {
            return _Persistency.GetValue(_Persistency.PasswordKey);
        }

        bool SetPersistentPassword(string value) {

            return _Persistency.SetValue(_Persistency.PasswordKey, value);
        }

        void DeletePersistentAccount() {
            if (_Persistency == null) {
                nonPersistentEmail = "";
                nonPersistentPassword = "";
                return;
            }
            // Writes null to both keys, which LoadCredentials then treats as no stored
            // credentials.
            _Persistency.SetValue (_Persistency.EmailKey, null);
            _Persistency.SetValue (_Persistency.PasswordKey, null);
        }

		#endregion

		#region StoringHelpers

		/// <summary>
		/// Caches the credentials only when saving succeeded; on failure it returns whatever was
		/// cached before, possibly null.
		/// </summary>
		LoginData StoreCredentials(string email, string password)
		{
			LoginData credentials = BusinessDataFactory.GetLoginData(email, password);
			if (SaveCredentials(credentials)) {
				Credentials = credentials;
			}

			return Credentials;



		}


        public AccountData StoreAccountData(string firstName, string lastName, string email, string password, string language, string loginToken,DateTime tokenExpireTime) {

            // Replaces AccountData with a new object rather than updating fields, and the culture
            // is reset from the language on every store.
            AccountData = BusinessDataFactory.GetAccountData(firstName, lastName, email, password, language, loginToken,tokenExpireTime);

            GlobalizationHelper.SetCurrentCulture(language); //When the language changes
			return AccountData;

        }



		#endregion




    }
}
