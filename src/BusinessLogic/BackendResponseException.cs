/*
 * Defines an exception that carries a numeric backend error code alongside its message, which a
 * catch site can read from ErrorCode instead of parsing text. Codes other than the unknown and
 * none cases are grouped in thousands by area.
 */
using System;

namespace WelveRel.BusinessLogic
{
    public class BackendResponseException : Exception
    {
        /// <summary>
        /// Minus one marks an unknown failure and zero marks no error. Other values start at 1000,
        /// and 7000 holds a single media case.
        /// </summary>
        public enum BackendErrorCode {
            UNKNOWN_ERROR = -1,
            NO_ERROR = 0,

            EMAIL_INVALID = 1000,
            PASSWORD_FORMAT_INVALID = 1001,
            EMAIL_TAKEN = 1002,
            FIRSTNAME_FORMAT_INVALID = 1003,
            LASTNAME_FORMAT_INVALID = 1004,
            LANGUAGE_UNSUPPORTED = 1005,
            REGISTER_ACCOUNT_SERVER_ERROR = 1010,

            PW_CHANGE_OLD_PW_INVALID = 2000,
            PW_CHANGE_PW_IS_SAME = 2001,

            TICKET_CODE_INVALID = 3000,
            TICKET_CODE_TAKEN = 3001,

            LOGIN_CREDENTIALS_INVALID = 4000,
            LOGIN_CREDENTIAL_MISSING = 4001,
            USER_NOT_FOUND = 4002,

            MEDIA_PROBLEM_DURING_UPLOAD = 5000,
            MEDIA_CONTENT_TYPE_NOT_SUPPORTED = 5001,
            MEDIA_NO_THUMBNAIL = 5002,

            MEDIA_PROBLEM_DURING_DELETE = 6000,
            MEDIA_CLIPS_CANNOT_BE_DELETED = 6001,
            MEDIA_PUBLISHING_FOOTAGE_NOT_ALLOWED = 7000
        }
        public BackendErrorCode ErrorCode;

        public BackendResponseException(string message, BackendErrorCode code) : base(message)
        {
            // The message goes to the base class, and only the code is kept here.
            this.ErrorCode = code;
        }
    }
}
