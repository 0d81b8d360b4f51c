namespace WelveRel.Resources {
    using System;
    using System.Reflection;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AppTextResources {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppTextResources() {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.Equals(null, resourceMan)) {
                    resourceMan = new System.Resources.ResourceManager("WelveRel.Resources.AppTextResources", typeof(AppTextResources).GetTypeInfo().Assembly);
                }
                return resourceMan;
            }
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ACCOUNTSTART_USAGE_TEXT {
            get {
                return ResourceManager.GetString("ACCOUNTSTART_USAGE_TEXT", resourceCulture);
            }
        }
        
        internal static string ACCOUNTSTART_AGBS_BUTTON {
            get {
                return ResourceManager.GetString("ACCOUNTSTART_AGBS_BUTTON", resourceCulture);
            }
        }
        
        internal static string ACCOUNTSTART_FACEBOOK_BUTTON {
            get {
                return ResourceManager.GetString("ACCOUNTSTART_FACEBOOK_BUTTON", resourceCulture);
            }
        }
        
        internal static string ACCOUNTSTART_LOGIN_BUTTON {
            get {
                return ResourceManager.GetString("ACCOUNTSTART_LOGIN_BUTTON", resourceCulture);
            }
        }
        
        internal static string ACCOUNTSTART_REGISTER_BUTTON {
            get {
                return ResourceManager.GetString("ACCOUNTSTART_REGISTER_BUTTON", resourceCulture);
            }
        }
        
        internal static string ACCOUNTSTART_SCANTEXT {
            get {
                return ResourceManager.GetString("ACCOUNTSTART_SCANTEXT", resourceCulture);
            }
        }
        
        internal static string ACCOUNTSTART_SCANTITLE {
            get {
                return ResourceManager.GetString("ACCOUNTSTART_SCANTITLE", resourceCulture);
            }
        }
        
        internal static string ACCOUNTSTART_TITLE {
            get {
                return ResourceManager.GetString("ACCOUNTSTART_TITLE", resourceCulture);
            }
        }
        
        internal static string ACCOUNT_NAME_PLACEHOLDER {
            get {
                return ResourceManager.GetString("ACCOUNT_NAME_PLACEHOLDER", resourceCulture);
            }
        }
        
        internal static string ACCOUNT_NEEDED_PAGE_TITLE {
            get {
                return ResourceManager.GetString("ACCOUNT_NEEDED_PAGE_TITLE", resourceCulture);
            }
        }
        
        internal static string ACCOUNT_NEEDED_TEXT {
            get {
                return ResourceManager.GetString("ACCOUNT_NEEDED_TEXT", resourceCulture);
            }
        }
        
        internal static string ACCOUNT_PW_PLACEHOLER {
            get {
                return ResourceManager.GetString("ACCOUNT_PW_PLACEHOLER", resourceCulture);
            }
        }
        
        internal static string ACCOUNT_FIRSTNAME_PLACEHOLDER {
            get {
                return ResourceManager.GetString("ACCOUNT_FIRSTNAME_PLACEHOLDER", resourceCulture);
            }
        }
        
        internal static string AGBS_SUBTITLE_1 {
            get {
                return ResourceManager.GetString("AGBS_SUBTITLE_1", resourceCulture);
            }
        }

        internal static string AGBS_SUBTITLE_2 {
            get {
                return ResourceManager.GetString("AGBS_SUBTITLE_2", resourceCulture);
            }
        }
        
        internal static string AGBS_TITLE {
            get {
                return ResourceManager.GetString("AGBS_TITLE", resourceCulture);
            }
        }
        
        internal static string APP_NAME {
            get {
                return ResourceManager.GetString("APP_NAME", resourceCulture);
            }
        }
        
        internal static string BEST_OF_NO_CONTENT {
            get {
                return ResourceManager.GetString("BEST_OF_NO_CONTENT", resourceCulture);
            }
        }
        
        internal static string BEST_OF_NO_CONTENT_ERROR {
            get {
                return ResourceManager.GetString("BEST_OF_NO_CONTENT_ERROR", resourceCulture);
            }
        }
        
        internal static string BEST_OF_TITLE {
            get {
                return ResourceManager.GetString("BEST_OF_TITLE", resourceCulture);
            }
        }
        
        internal static string CHANGE_ACC_DIALOG_CONNECTION_TEXT {
            get {
                return ResourceManager.GetString("CHANGE_ACC_DIALOG_CONNECTION_TEXT", resourceCulture);
            }
        }
        
        internal static string CHANGE_ACC_DIALOG_CONNECTION_TITLE {
            get {
                return ResourceManager.GetString("CHANGE_ACC_DIALOG_CONNECTION_TITLE", resourceCulture);
            }
        }
        
        internal static string CHANGE_ACC_DIALOG_ERROR_TEXT {
            get {
                return ResourceManager.GetString("CHANGE_ACC_DIALOG_ERROR_TEXT", resourceCulture);
            }
        }
        
        internal static string CHANGE_ACC_DIALOG_ERROR_TITLE {
            get {
                return ResourceManager.GetString("CHANGE_ACC_DIALOG_ERROR_TITLE", resourceCulture);
            }
        }
        
        internal static string CHANGE_ACC_DIALOG_FORM_TEXT {
            get {
                return ResourceManager.GetString("CHANGE_ACC_DIALOG_FORM_TEXT", resourceCulture);
            }
        }
        
        internal static string CHANGE_ACC_DIALOG_FORM_TITLE {
            get {
                return ResourceManager.GetString("CHANGE_ACC_DIALOG_FORM_TITLE", resourceCulture);
            }
        }
        
        internal static string CHANGE_PASSWORD_CONFIRMATION {
            get {
                return ResourceManager.GetString("CHANGE_PASSWORD_CONFIRMATION", resourceCulture);
            }
        }
        
        internal static string CHANGE_PASSWORD_CURRENT {
            get {
                return ResourceManager.GetString("CHANGE_PASSWORD_CURRENT", resourceCulture);
            }
        }
        
        internal static string CHANGE_PASSWORD_OK_BUTTON {
            get {
                return ResourceManager.GetString("CHANGE_PASSWORD_OK_BUTTON", resourceCulture);
            }
        }
        
        internal static string CHANGE_PASSWORD_TITLE {
            get {
                return ResourceManager.GetString("CHANGE_PASSWORD_TITLE", resourceCulture);
            }
        }
        
        internal static string CHANGE_PASSWORT_NEW {
            get {
                return ResourceManager.GetString("CHANGE_PASSWORT_NEW", resourceCulture);
            }
        }
        
        internal static string CHANGE_PW_DIALOG_REJECTED_TEXT {
            get {
                return ResourceManager.GetString("CHANGE_PW_DIALOG_REJECTED_TEXT", resourceCulture);
            }
        }
        
        internal static string CHANGE_PW_DIALOG_REJECTED_TITLE {
            get {
                return ResourceManager.GetString("CHANGE_PW_DIALOG_REJECTED_TITLE", resourceCulture);
            }
        }
        
        internal static string CLIPS_NO_CONTENT {
            get {
                return ResourceManager.GetString("CLIPS_NO_CONTENT", resourceCulture);
            }
        }
        
        internal static string CLIPS_NO_CONTENT_ERROR {
            get {
                return ResourceManager.GetString("CLIPS_NO_CONTENT_ERROR", resourceCulture);
            }
        }
        
        internal static string CLIPS_TITLE {
            get {
                return ResourceManager.GetString("CLIPS_TITLE", resourceCulture);
            }
        }
        
        internal static string CLIP_PUBLISH_DIALOG_TEXT {
            get {
                return ResourceManager.GetString("CLIP_PUBLISH_DIALOG_TEXT", resourceCulture);
            }
        }
        
        internal static string DIALOG_PASSWORD_FORMAT_TEXT {
            get {
                return ResourceManager.GetString("DIALOG_PASSWORD_FORMAT_TEXT", resourceCulture);
            }
        }
        
        internal static string DIALOG_PASSWORD_FORMAT_TITLE {
            get {
                return ResourceManager.GetString("DIALOG_PASSWORD_FORMAT_TITLE", resourceCulture);
            }
        }
        
        internal static string EDIT_ACCOUNT_AGB_BUTTON {
            get {
                return ResourceManager.GetString("EDIT_ACCOUNT_AGB_BUTTON", resourceCulture);
            }
        }
        
        internal static string EDIT_ACCOUNT_CHANGE_PW_BUTTON {
            get {
                return ResourceManager.GetString("EDIT_ACCOUNT_CHANGE_PW_BUTTON", resourceCulture);
            }
        }
        
        internal static string EDIT_ACCOUNT_EDIT_BUTTON {
            get {
                return ResourceManager.GetString("EDIT_ACCOUNT_EDIT_BUTTON", resourceCulture);
            }
        }
        
        internal static string EDIT_ACCOUNT_EDIT_CONFIRMATION {
            get {
                return ResourceManager.GetString("EDIT_ACCOUNT_EDIT_CONFIRMATION", resourceCulture);
            }
        }
        
        internal static string EDIT_ACCOUNT_TITLE {
            get {
                return ResourceManager.GetString("EDIT_ACCOUNT_TITLE", resourceCulture);
            }
        }
        
        internal static string EVENTS_NO_CONTENT {
            get {
                return ResourceManager.GetString("EVENTS_NO_CONTENT", resourceCulture);
            }
        }
        
        internal static string EVENTS_NO_CONTENT_ERROR {
            get {
                return ResourceManager.GetString("EVENTS_NO_CONTENT_ERROR", resourceCulture);
            }
        }
        
        internal static string EVENTS_TITLE {
            get {
                return ResourceManager.GetString("EVENTS_TITLE", resourceCulture);
            }
        }
        
        internal static string EXHIBITION_SUBTITLE_1 {
            get {
                return ResourceManager.GetString("EXHIBITION_SUBTITLE_1", resourceCulture);
            }
        }
        
        internal static string EXHIBITION_TITLE {
            get {
                return ResourceManager.GetString("EXHIBITION_TITLE", resourceCulture);
            }
        }
        
        internal static string EXTRAS_AR_STUDIO_BUTTON {
            get {
                return ResourceManager.GetString("EXTRAS_AR_STUDIO_BUTTON", resourceCulture);
            }
        }
        
        internal static string EXTRAS_AR_STUDIO_TEXT {
            get {
                return ResourceManager.GetString("EXTRAS_AR_STUDIO_TEXT", resourceCulture);
            }
        }
        
        internal static string EXTRAS_TITLE {
            get {
                return ResourceManager.GetString("EXTRAS_TITLE", resourceCulture);
            }
        }
        
        internal static string EXTRAS_URL_SCAN_BUTTON {
            get {
                return ResourceManager.GetString("EXTRAS_URL_SCAN_BUTTON", resourceCulture);
            }
        }
        
        internal static string EXTRAS_URL_SCAN_TEXT {
            get {
                return ResourceManager.GetString("EXTRAS_URL_SCAN_TEXT", resourceCulture);
            }
        }
        
        internal static string FOOTAGE_NO_CONTENT {
            get {
                return ResourceManager.GetString("FOOTAGE_NO_CONTENT", resourceCulture);
            }
        }
        
        internal static string FOOTAGE_NO_CONTENT_ERROR {
            get {
                return ResourceManager.GetString("FOOTAGE_NO_CONTENT_ERROR", resourceCulture);
            }
        }
        
        internal static string FOOTAGE_TITLE {
            get {
                return ResourceManager.GetString("FOOTAGE_TITLE", resourceCulture);
            }
        }
        
        internal static string HOME_BESTOF_SUBTITLE {
            get {
                return ResourceManager.GetString("HOME_BESTOF_SUBTITLE", resourceCulture);
            }
        }
        
        internal static string HOME_BESTOF_TITLE {
            get {
                return ResourceManager.GetString("HOME_BESTOF_TITLE", resourceCulture);
            }
        }
        
        internal static string HOME_EVENTS_SUBTITLE {
            get {
                return ResourceManager.GetString("HOME_EVENTS_SUBTITLE", resourceCulture);
            }
        }
        
        internal static string HOME_EVENTS_TITLE {
            get {
                return ResourceManager.GetString("HOME_EVENTS_TITLE", resourceCulture);
            }
        }
        
        internal static string HOME_EXHIBITION_SUBTITLE {
            get {
                return ResourceManager.GetString("HOME_EXHIBITION_SUBTITLE", resourceCulture);
            }
        }
        
        internal static string HOME_EXHIBITION_TITLE {
            get {
                return ResourceManager.GetString("HOME_EXHIBITION_TITLE", resourceCulture);
            }
        }
        
        internal static string HOME_LOCATION_SUBTITLE {
            get {
                return ResourceManager.GetString("HOME_LOCATION_SUBTITLE", resourceCulture);
            }
        }
        
        internal static string HOME_LOCATION_TITLE {
            get {
                return ResourceManager.GetString("HOME_LOCATION_TITLE", resourceCulture);
            }
        }
        
        internal static string HOME_BRIRERO_SUBTITLE {
            get {
                return ResourceManager.GetString("HOME_BRIRERO_SUBTITLE", resourceCulture);
            }
        }
        
        internal static string HOME_BRIRERO_TITLE {
            get {
                return ResourceManager.GetString("HOME_BRIRERO_TITLE", resourceCulture);
            }
        }
        
        internal static string HOME_TITLE {
            get {
                return ResourceManager.GetString("HOME_TITLE", resourceCulture);
            }
        }
        
        internal static string LANGUAGE_0 {
            get {
                return ResourceManager.GetString("LANGUAGE_0", resourceCulture);
            }
        }
        
        internal static string LANGUAGE_1 {
            get {
                return ResourceManager.GetString("LANGUAGE_1", resourceCulture);
            }
        }
        
        internal static string LANGUAGE_2 {
            get {
                return ResourceManager.GetString("LANGUAGE_2", resourceCulture);
            }
        }
        
        internal static string LANGUAGE_3 {
            get {
                return ResourceManager.GetString("LANGUAGE_3", resourceCulture);
            }
        }
        
        internal static string LANGUAGE_NAME_CULTURE {
            get {
                return ResourceManager.GetString("LANGUAGE_NAME_CULTURE", resourceCulture);
            }
        }
        
        internal static string LANGUAGE_NAME_FULL {
            get {
                return ResourceManager.GetString("LANGUAGE_NAME_FULL", resourceCulture);
            }
        }
        
        internal static string LANGUAGE_NAME_SHORT {
            get {
                return ResourceManager.GetString("LANGUAGE_NAME_SHORT", resourceCulture);
            }
        }
        
        internal static string LOCATION_OPENING_TIMES_TITLE {
            get {
                return ResourceManager.GetString("LOCATION_OPENING_TIMES_TITLE", resourceCulture);
            }
        }
        
        internal static string LOCATION_TITLE {
            get {
                return ResourceManager.GetString("LOCATION_TITLE", resourceCulture);
            }
        }
        
        internal static string LOCATION_TRAVEL_TEXT {
            get {
                return ResourceManager.GetString("LOCATION_TRAVEL_TEXT", resourceCulture);
            }
        }
        
        internal static string LOCATION_TRAVEL_TITLE {
            get {
                return ResourceManager.GetString("LOCATION_TRAVEL_TITLE", resourceCulture);
            }
        }
        
        internal static string LOGIN_DIALOG_CONNECTION_TEXT {
            get {
                return ResourceManager.GetString("LOGIN_DIALOG_CONNECTION_TEXT", resourceCulture);
            }
        }
        
        internal static string LOGIN_DIALOG_CONNECTION_TITLE {
            get {
                return ResourceManager.GetString("LOGIN_DIALOG_CONNECTION_TITLE", resourceCulture);
            }
        }
        
        internal static string LOGIN_DIALOG_ERROR_TEXT {
            get {
                return ResourceManager.GetString("LOGIN_DIALOG_ERROR_TEXT", resourceCulture);
            }
        }
        
        internal static string LOGIN_DIALOG_ERROR_TITLE {
            get {
                return ResourceManager.GetString("LOGIN_DIALOG_ERROR_TITLE", resourceCulture);
            }
        }
        
        internal static string LOGIN_DIALOG_FORM_TEXT {
            get {
                return ResourceManager.GetString("LOGIN_DIALOG_FORM_TEXT", resourceCulture);
            }
        }
        
        internal static string LOGIN_DIALOG_FORM_TITLE {
            get {
                return ResourceManager.GetString("LOGIN_DIALOG_FORM_TITLE", resourceCulture);
            }
        }
        
        internal static string LOGIN_DIALOG_REJECTED_TEXT {
            get {
                return ResourceManager.GetString("LOGIN_DIALOG_REJECTED_TEXT", resourceCulture);
            }
        }
        
        internal static string LOGIN_DIALOG_REJECTED_TITLE {
            get {
                return ResourceManager.GetString("LOGIN_DIALOG_REJECTED_TITLE", resourceCulture);
            }
        }
        
        internal static string LOGIN_FORGOT_PASSWORD_BUTTON {
            get {
                return ResourceManager.GetString("LOGIN_FORGOT_PASSWORD_BUTTON", resourceCulture);
            }
        }
        
        internal static string LOGIN_LOGIN_BUTTON {
            get {
                return ResourceManager.GetString("LOGIN_LOGIN_BUTTON", resourceCulture);
            }
        }
        
        internal static string LOGIN_PW_PLACEHOLDER {
            get {
                return ResourceManager.GetString("LOGIN_PW_PLACEHOLDER", resourceCulture);
            }
        }
        
        internal static string LOGIN_TITLE {
            get {
                return ResourceManager.GetString("LOGIN_TITLE", resourceCulture);
            }
        }
        
        internal static string MISC_CREATE_ACCOUNT {
            get {
                return ResourceManager.GetString("MISC_CREATE_ACCOUNT", resourceCulture);
            }
        }
        
        internal static string MISC_EMAIL_DUMMY {
            get {
                return ResourceManager.GetString("MISC_EMAIL_DUMMY", resourceCulture);
            }
        }
        
        internal static string MISC_LOGIN {
            get {
                return ResourceManager.GetString("MISC_LOGIN", resourceCulture);
            }
        }
        
        internal static string MISC_NO {
            get {
                return ResourceManager.GetString("MISC_NO", resourceCulture);
            }
        }
        
        internal static string MISC_OK {
            get {
                return ResourceManager.GetString("MISC_OK", resourceCulture);
            }
        }
        
        internal static string MYMEDIA_CLIPS_SUBTITLE {
            get {
                return ResourceManager.GetString("MYMEDIA_CLIPS_SUBTITLE", resourceCulture);
            }
        }
        
        internal static string MYMEDIA_CLIPS_TITLE {
            get {
                return ResourceManager.GetString("MYMEDIA_CLIPS_TITLE", resourceCulture);
            }
        }
        
        internal static string MYMEDIA_FOOTAGE_SUBTITLE {
            get {
                return ResourceManager.GetString("MYMEDIA_FOOTAGE_SUBTITLE", resourceCulture);
            }
        }
        
        internal static string MYMEDIA_FOOTAGE_TITLE {
            get {
                return ResourceManager.GetString("MYMEDIA_FOOTAGE_TITLE", resourceCulture);
            }
        }
        
        internal static string MYMEDIA_TITLE {
            get {
                return ResourceManager.GetString("MYMEDIA_TITLE", resourceCulture);
            }
        }
        
        internal static string BRIRERO_VIDEOS_NO_CONTENT {
            get {
                return ResourceManager.GetString("BRIRERO_VIDEOS_NO_CONTENT", resourceCulture);
            }
        }
        
        internal static string BRIRERO_VIDEOS_NO_CONTENT_ERROR {
            get {
                return ResourceManager.GetString("BRIRERO_VIDEOS_NO_CONTENT_ERROR", resourceCulture);
            }
        }
        
        internal static string BRIRERO_VIDEOS_TITLE {
            get {
                return ResourceManager.GetString("BRIRERO_VIDEOS_TITLE", resourceCulture);
            }
        }
        
        internal static string REGISTER_DIALOG_CONNECTION_TEXT {
            get {
                return ResourceManager.GetString("REGISTER_DIALOG_CONNECTION_TEXT", resourceCulture);
            }
        }
        
        internal static string REGISTER_DIALOG_CONNECTION_TITLE {
            get {
                return ResourceManager.GetString("REGISTER_DIALOG_CONNECTION_TITLE", resourceCulture);
            }
        }
        
        internal static string REGISTER_DIALOG_ERROR_TEXT {
            get {
                return ResourceManager.GetString("REGISTER_DIALOG_ERROR_TEXT", resourceCulture);
            }
        }
        
        internal static string REGISTER_DIALOG_ERROR_TITLE {
            get {
                return ResourceManager.GetString("REGISTER_DIALOG_ERROR_TITLE", resourceCulture);
            }
        }
        
        internal static string REGISTER_DIALOG_FORM_TEXT {
            get {
                return ResourceManager.GetString("REGISTER_DIALOG_FORM_TEXT", resourceCulture);
            }
        }
        
        internal static string REGISTER_DIALOG_FORM_TITLE {
            get {
                return ResourceManager.GetString("REGISTER_DIALOG_FORM_TITLE", resourceCulture);
            }
        }
        
        internal static string REGISTER_FACEBOOK_BUTTON {
            get {
                return ResourceManager.GetString("REGISTER_FACEBOOK_BUTTON", resourceCulture);
            }
        }
        
        internal static string REGISTER_OK_BUTTON {
            get {
                return ResourceManager.GetString("REGISTER_OK_BUTTON", resourceCulture);
            }
        }
        
        internal static string REGISTER_TITLE {
            get {
                return ResourceManager.GetString("REGISTER_TITLE", resourceCulture);
            }
        }
        
        internal static string RESET_PASSWORD_BUTTON {
            get {
                return ResourceManager.GetString("RESET_PASSWORD_BUTTON", resourceCulture);
            }
        }
        
        internal static string RESET_PASSWORD_CONFIRMATION_TEXT {
            get {
                return ResourceManager.GetString("RESET_PASSWORD_CONFIRMATION_TEXT", resourceCulture);
            }
        }
        
        internal static string RESET_PASSWORD_TEXT {
            get {
                return ResourceManager.GetString("RESET_PASSWORD_TEXT", resourceCulture);
            }
        }
        
        internal static string RESET_PASSWORD_TITLE {
            get {
                return ResourceManager.GetString("RESET_PASSWORD_TITLE", resourceCulture);
            }
        }
        
        internal static string TABNAME_ACCOUNT {
            get {
                return ResourceManager.GetString("TABNAME_ACCOUNT", resourceCulture);
            }
        }
        
        internal static string TABNAME_EXTRAS {
            get {
                return ResourceManager.GetString("TABNAME_EXTRAS", resourceCulture);
            }
        }
        
        internal static string TABNAME_HOME {
            get {
                return ResourceManager.GetString("TABNAME_HOME", resourceCulture);
            }
        }
        
        internal static string TABNAME_MYMEDIA {
            get {
                return ResourceManager.GetString("TABNAME_MYMEDIA", resourceCulture);
            }
        }
        
        internal static string TABNAME_TICKET {
            get {
                return ResourceManager.GetString("TABNAME_TICKET", resourceCulture);
            }
        }
        
        internal static string TICKETSCAN_DIALOG_TEXT {
            get {
                return ResourceManager.GetString("TICKETSCAN_DIALOG_TEXT", resourceCulture);
            }
        }
        
        internal static string TICKETSCAN_DIALOG_TITLE {
            get {
                return ResourceManager.GetString("TICKETSCAN_DIALOG_TITLE", resourceCulture);
            }
        }
        
        internal static string TICKET_NO_CONTENT {
            get {
                return ResourceManager.GetString("TICKET_NO_CONTENT", resourceCulture);
            }
        }
        
        internal static string TICKET_NO_CONTENT_ERROR {
            get {
                return ResourceManager.GetString("TICKET_NO_CONTENT_ERROR", resourceCulture);
            }
        }
        
        internal static string TICKET_SCAN_TEXT {
            get {
                return ResourceManager.GetString("TICKET_SCAN_TEXT", resourceCulture);
            }
        }
        
        internal static string TICKET_SCAN_TITLE {
            get {
                return ResourceManager.GetString("TICKET_SCAN_TITLE", resourceCulture);
            }
        }
        
        internal static string TICKET_TITLE {
            get {
                return ResourceManager.GetString("TICKET_TITLE", resourceCulture);
            }
        }
        
        internal static string WELCOME_NOACCOUNT {
            get {
                return ResourceManager.GetString("WELCOME_NOACCOUNT", resourceCulture);
            }
        }
        
        internal static string WELCOME_TEXT {
            get {
                return ResourceManager.GetString("WELCOME_TEXT", resourceCulture);
            }
        }
        
        internal static string WELCOME_TITLE_PART1 {
            get {
                return ResourceManager.GetString("WELCOME_TITLE_PART1", resourceCulture);
            }
        }
        
        internal static string ACCOUNT_LANGUAGE_LABEL {
            get {
                return ResourceManager.GetString("ACCOUNT_LANGUAGE_LABEL", resourceCulture);
            }
        }
        
        internal static string EDIT_ACCOUNT_NOTLOADED {
            get {
                return ResourceManager.GetString("EDIT_ACCOUNT_NOTLOADED", resourceCulture);
            }
        }
        
        internal static string FOOTAGE_UPLOAD_BUTTON {
            get {
                return ResourceManager.GetString("FOOTAGE_UPLOAD_BUTTON", resourceCulture);
            }
        }
        
        internal static string FOOTAGE_DELETE_BUTTON {
            get {
                return ResourceManager.GetString("FOOTAGE_DELETE_BUTTON", resourceCulture);
            }
        }
        
        internal static string LOGIN_TEXT {
            get {
                return ResourceManager.GetString("LOGIN_TEXT", resourceCulture);
            }
        }
        
        internal static string LOGOUT_BUTTON {
            get {
                return ResourceManager.GetString("LOGOUT_BUTTON", resourceCulture);
            }
        }
        
        internal static string WELCOME_TITLE_PART2 {
            get {
                return ResourceManager.GetString("WELCOME_TITLE_PART2", resourceCulture);
            }
        }
        
        internal static string ACCOUNT_NEEDED_LOGIN_BUTTON {
            get {
                return ResourceManager.GetString("ACCOUNT_NEEDED_LOGIN_BUTTON", resourceCulture);
            }
        }
        
        internal static string REGISTER_AGB_BUTTON {
            get {
                return ResourceManager.GetString("REGISTER_AGB_BUTTON", resourceCulture);
            }
        }
        
        internal static string LOCATION_OPENING_TIMES_TEXT1 {
            get {
                return ResourceManager.GetString("LOCATION_OPENING_TIMES_TEXT1", resourceCulture);
            }
        }
        
        internal static string REGISTER_LOGIN_BUTTON {
            get {
                return ResourceManager.GetString("REGISTER_LOGIN_BUTTON", resourceCulture);
            }
        }
        
        internal static string MISC_ERROR {
            get {
                return ResourceManager.GetString("MISC_ERROR", resourceCulture);
            }
        }
        
        internal static string MISC_DIALOG_GEN_ERROR_TEXT {
            get {
                return ResourceManager.GetString("MISC_DIALOG_GEN_ERROR_TEXT", resourceCulture);
            }
        }
        
        internal static string MISC_DIALOG_CONNECTION_ERR_TITLE {
            get {
                return ResourceManager.GetString("MISC_DIALOG_CONNECTION_ERR_TITLE", resourceCulture);
            }
        }
        
        internal static string MISC_DIALOG_CONNECTION_TEXT {
            get {
                return ResourceManager.GetString("MISC_DIALOG_CONNECTION_TEXT", resourceCulture);
            }
        }
        
        internal static string MISC_DIALOG_PARSE_ERROR_TEXT {
            get {
                return ResourceManager.GetString("MISC_DIALOG_PARSE_ERROR_TEXT", resourceCulture);
            }
        }
        
        internal static string RESET_PASSWORD_EMAIL_DIALOG_TEXT {
            get {
                return ResourceManager.GetString("RESET_PASSWORD_EMAIL_DIALOG_TEXT", resourceCulture);
            }
        }
        
        internal static string CLIPS_VIEW_NO_STREAM_DIALOG_TITLE {
            get {
                return ResourceManager.GetString("CLIPS_VIEW_NO_STREAM_DIALOG_TITLE", resourceCulture);
            }
        }
        
        internal static string CLIPS_VIEW_NO_STREAM_DIALOG_TEXT {
            get {
                return ResourceManager.GetString("CLIPS_VIEW_NO_STREAM_DIALOG_TEXT", resourceCulture);
            }
        }
        
        internal static string FOOTAGE_DELETE_FAILED_DIALOG_TEXT {
            get {
                return ResourceManager.GetString("FOOTAGE_DELETE_FAILED_DIALOG_TEXT", resourceCulture);
            }
        }
        
        internal static string FOOTAGE_UPLOAD_FAILED_DIALOG_TEXT {
            get {
                return ResourceManager.GetString("FOOTAGE_UPLOAD_FAILED_DIALOG_TEXT", resourceCulture);
            }
        }
        
        internal static string FOOTAGE_UPLOAD_FAILED_DIALOG_UNSUPPORTED_TYPE {
            get {
                return ResourceManager.GetString("FOOTAGE_UPLOAD_FAILED_DIALOG_UNSUPPORTED_TYPE", resourceCulture);
            }
        }
        
        internal static string CLIP_PUBLISH_FAILED_DIALOG_TEXT {
            get {
                return ResourceManager.GetString("CLIP_PUBLISH_FAILED_DIALOG_TEXT", resourceCulture);
            }
        }
        
        internal static string CLIP_PUBLISH_DIALOG_TITLE {
            get {
                return ResourceManager.GetString("CLIP_PUBLISH_DIALOG_TITLE", resourceCulture);
            }
        }
        
        internal static string MISC_YES {
            get {
                return ResourceManager.GetString("MISC_YES", resourceCulture);
            }
        }
        
        internal static string FOOTAGE_DELETE_CONFIRMATION_DIALOG {
            get {
                return ResourceManager.GetString("FOOTAGE_DELETE_CONFIRMATION_DIALOG", resourceCulture);
            }
        }
        
        internal static string CLIP_SHARE_TEXT {
            get {
                return ResourceManager.GetString("CLIP_SHARE_TEXT", resourceCulture);
            }
        }
        
        internal static string CLIP_SHARE_DIALOG_URL_MISSING {
            get {
                return ResourceManager.GetString("CLIP_SHARE_DIALOG_URL_MISSING", resourceCulture);
            }
        }
        
        internal static string REGISTER_GOOGLE_BUTTON {
            get {
                return ResourceManager.GetString("REGISTER_GOOGLE_BUTTON", resourceCulture);
            }
        }
        
        internal static string PASSWORT_RESET_TITLE {
            get {
                return ResourceManager.GetString("PASSWORT_RESET_TITLE", resourceCulture);
            }
        }
        
        internal static string PASSWORT_RESET_SUBTITLE {
            get {
                return ResourceManager.GetString("PASSWORT_RESET_SUBTITLE", resourceCulture);
            }
        }
        
        internal static string PASSWORT_RESET_NEU1 {
            get {
                return ResourceManager.GetString("PASSWORT_RESET_NEU1", resourceCulture);
            }
        }
        
        internal static string PASSWORT_RESET_NEU2 {
            get {
                return ResourceManager.GetString("PASSWORT_RESET_NEU2", resourceCulture);
            }
        }
        
        internal static string PASSWORT_RESET_BUTTON {
            get {
                return ResourceManager.GetString("PASSWORT_RESET_BUTTON", resourceCulture);
            }
        }
        
        internal static string LOCATION_TICKETS_TITLE {
            get {
                return ResourceManager.GetString("LOCATION_TICKETS_TITLE", resourceCulture);
            }
        }
        
        internal static string LOCATION_TICKETS_BUY_BUTTON {
            get {
                return ResourceManager.GetString("LOCATION_TICKETS_BUY_BUTTON", resourceCulture);
            }
        }
        
        internal static string LOCATION_TICKETS_BUY_URL {
            get {
                return ResourceManager.GetString("LOCATION_TICKETS_BUY_URL", resourceCulture);
            }
        }
        
        internal static string ERROR_4002 {
            get {
                return ResourceManager.GetString("ERROR_4002", resourceCulture);
            }
        }
        
        internal static string ERROR_3000 {
            get {
                return ResourceManager.GetString("ERROR_3000", resourceCulture);
            }
        }
        
        internal static string ERROR_3001 {
            get {
                return ResourceManager.GetString("ERROR_3001", resourceCulture);
            }
        }
        
        internal static string ERROR_2000 {
            get {
                return ResourceManager.GetString("ERROR_2000", resourceCulture);
            }
        }
        
        internal static string ERROR_2001 {
            get {
                return ResourceManager.GetString("ERROR_2001", resourceCulture);
            }
        }
        
        internal static string ERROR_1001 {
            get {
                return ResourceManager.GetString("ERROR_1001", resourceCulture);
            }
        }
        
        internal static string ERROR_1003 {
            get {
                return ResourceManager.GetString("ERROR_1003", resourceCulture);
            }
        }
        
        internal static string ERROR_1004 {
            get {
                return ResourceManager.GetString("ERROR_1004", resourceCulture);
            }
        }
        
        internal static string ERROR_1005 {
            get {
                return ResourceManager.GetString("ERROR_1005", resourceCulture);
            }
        }
        
        internal static string ERROR_1000 {
            get {
                return ResourceManager.GetString("ERROR_1000", resourceCulture);
            }
        }
        
        internal static string ERROR_1002 {
            get {
                return ResourceManager.GetString("ERROR_1002", resourceCulture);
            }
        }
        
        internal static string ERROR_1010 {
            get {
                return ResourceManager.GetString("ERROR_1010", resourceCulture);
            }
        }
        
        internal static string ERROR_4000 {
            get {
                return ResourceManager.GetString("ERROR_4000", resourceCulture);
            }
        }
        
        internal static string ERROR_4001 {
            get {
                return ResourceManager.GetString("ERROR_4001", resourceCulture);
            }
        }
        
        internal static string ERROR_5000 {
            get {
                return ResourceManager.GetString("ERROR_5000", resourceCulture);
            }
        }
        
        internal static string ERROR_5001 {
            get {
                return ResourceManager.GetString("ERROR_5001", resourceCulture);
            }
        }
        
        internal static string ERROR_5002 {
            get {
                return ResourceManager.GetString("ERROR_5002", resourceCulture);
            }
        }
        
        internal static string ERROR_6000 {
            get {
                return ResourceManager.GetString("ERROR_6000", resourceCulture);
            }
        }
        
        internal static string ERROR_6001 {
            get {
                return ResourceManager.GetString("ERROR_6001", resourceCulture);
            }
        }
        
        internal static string ERROR_7000 {
            get {
                return ResourceManager.GetString("ERROR_7000", resourceCulture);
            }
        }
        
        internal static string EXHIBITION_GENERAL_TITLE {
            get {
                return ResourceManager.GetString("EXHIBITION_GENERAL_TITLE", resourceCulture);
            }
        }
        
        internal static string EXHIBITION_GENERAL_TEXT {
            get {
                return ResourceManager.GetString("EXHIBITION_GENERAL_TEXT", resourceCulture);
            }
        }
        
        internal static string EXTRAS_AR_STUDIO_COMING_SOON_DETAILS {
            get {
                return ResourceManager.GetString("EXTRAS_AR_STUDIO_COMING_SOON_DETAILS", resourceCulture);
            }
        }
        
        internal static string MY_MEDIA_UPLOAD_STATUS_TEXT {
            get {
                return ResourceManager.GetString("MY_MEDIA_UPLOAD_STATUS_TEXT", resourceCulture);
            }
        }
        
        internal static string VIEDO_STREAM_ERROR {
            get {
                return ResourceManager.GetString("VIEDO_STREAM_ERROR", resourceCulture);
            }
        }
        
        internal static string VIEDO_STREAM_ERROR_TITLE {
            get {
                return ResourceManager.GetString("VIEDO_STREAM_ERROR_TITLE", resourceCulture);
            }
        }
        
        internal static string EXTRAS_AR_STUDIO_COMING_SOON {
            get {
                return ResourceManager.GetString("EXTRAS_AR_STUDIO_COMING_SOON", resourceCulture);
            }
        }
        
        internal static string HOME_TEXT {
            get {
                return ResourceManager.GetString("HOME_TEXT", resourceCulture);
            }
        }
        
        internal static string ACCOUNTSTART_TEXT {
            get {
                return ResourceManager.GetString("ACCOUNTSTART_TEXT", resourceCulture);
            }
        }
        
        internal static string MYMEDIA_TEXT {
            get {
                return ResourceManager.GetString("MYMEDIA_TEXT", resourceCulture);
            }
        }
        
        internal static string CHANGE_PASSWORD_TEXT {
            get {
                return ResourceManager.GetString("CHANGE_PASSWORD_TEXT", resourceCulture);
            }
        }
        
        internal static string EDIT_ACCOUNT_TEXT {
            get {
                return ResourceManager.GetString("EDIT_ACCOUNT_TEXT", resourceCulture);
            }
        }
        
        internal static string TICKET_TEXT {
            get {
                return ResourceManager.GetString("TICKET_TEXT", resourceCulture);
            }
        }
        
        internal static string FOOTAGE_UPLOAD_TO_BIG_DIALOG_TEXT {
            get {
                return ResourceManager.GetString("FOOTAGE_UPLOAD_TO_BIG_DIALOG_TEXT", resourceCulture);
            }
        }
        
        internal static string FOOTAGE_DOWNLOAD_FAILED_TEXT {
            get {
                return ResourceManager.GetString("FOOTAGE_DOWNLOAD_FAILED_TEXT", resourceCulture);
            }
        }
        
        internal static string FOOTAGE_DOWNLOAD_OK_TEXT {
            get {
                return ResourceManager.GetString("FOOTAGE_DOWNLOAD_OK_TEXT", resourceCulture);
            }
        }
        
        internal static string FOOTAGE_DOWNLOAD_ANDROID_OK_TEXT {
            get {
                return ResourceManager.GetString("FOOTAGE_DOWNLOAD_ANDROID_OK_TEXT", resourceCulture);
            }
        }
        
        internal static string EXHIBITION_ENGAGEMENT_TITLE {
            get {
                return ResourceManager.GetString("EXHIBITION_ENGAGEMENT_TITLE", resourceCulture);
            }
        }
        
        internal static string EXHIBITION_ENGAGEMENT_TEXT {
            get {
                return ResourceManager.GetString("EXHIBITION_ENGAGEMENT_TEXT", resourceCulture);
            }
        }
        
        internal static string EXHIBITION_MEDIAGLOBE_TITLE {
            get {
                return ResourceManager.GetString("EXHIBITION_MEDIAGLOBE_TITLE", resourceCulture);
            }
        }
        
        internal static string EXHIBITION_MEDIAGLOBE_TEXT {
            get {
                return ResourceManager.GetString("EXHIBITION_MEDIAGLOBE_TEXT", resourceCulture);
            }
        }
        
        internal static string EXHIBITION_PREQUEL_TITLE {
            get {
                return ResourceManager.GetString("EXHIBITION_PREQUEL_TITLE", resourceCulture);
            }
        }
        
        internal static string EXHIBITION_PREQUEL_TEXT {
            get {
                return ResourceManager.GetString("EXHIBITION_PREQUEL_TEXT", resourceCulture);
            }
        }

        internal static string EXHIBITION_EVOLUTION_TITLE {
            get {
                return ResourceManager.GetString("EXHIBITION_EVOLUTION_TITLE", resourceCulture);
            }
        }
        
        internal static string EXHIBITION_EVOLUTION_TEXT {
            get {
                return ResourceManager.GetString("EXHIBITION_EVOLUTION_TEXT", resourceCulture);
            }
        }
        
        internal static string EXHIBITION_STUDIO_TITLE {
            get {
                return ResourceManager.GetString("EXHIBITION_STUDIO_TITLE", resourceCulture);
            }
        }
        
        internal static string EXHIBITION_STUDIO_TEXT {
            get {
                return ResourceManager.GetString("EXHIBITION_STUDIO_TEXT", resourceCulture);
            }
        }
        
        internal static string EXHIBITION_POSTPRODUCTION_TITLE {
            get {
                return ResourceManager.GetString("EXHIBITION_POSTPRODUCTION_TITLE", resourceCulture);
            }
        }
        
        internal static string EXHIBITION_POSTPRODUCTION_TEXT {
            get {
                return ResourceManager.GetString("EXHIBITION_POSTPRODUCTION_TEXT", resourceCulture);
            }
        }
        
        internal static string EXHIBITION_GREENBOX_TITLE {
            get {
                return ResourceManager.GetString("EXHIBITION_GREENBOX_TITLE", resourceCulture);
            }
        }
        
        internal static string EXHIBITION_GREENBOX_TEXT {
            get {
                return ResourceManager.GetString("EXHIBITION_GREENBOX_TEXT", resourceCulture);
            }
        }
        
        internal static string EXHIBITION_BOOTH_TITLE {
            get {
                return ResourceManager.GetString("EXHIBITION_BOOTH_TITLE", resourceCulture);
            }
        }
        
        internal static string EXHIBITION_BOOTH_TEXT {
            get {
                return ResourceManager.GetString("EXHIBITION_BOOTH_TEXT", resourceCulture);
            }
        }
        
        internal static string EXHIBITION_FUTURELOUNGE_TITLE {
            get {
                return ResourceManager.GetString("EXHIBITION_FUTURELOUNGE_TITLE", resourceCulture);
            }
        }
        
        internal static string EXHIBITION_FUTURELOUNGE_TEXT {
            get {
                return ResourceManager.GetString("EXHIBITION_FUTURELOUNGE_TEXT", resourceCulture);
            }
        }
        
        internal static string EXHIBITION_LEARNINGSPACE_TITLE {
            get {
                return ResourceManager.GetString("EXHIBITION_LEARNINGSPACE_TITLE", resourceCulture);
            }
        }
        
        internal static string EXHIBITION_LEARNINGSPACE_TEXT {
            get {
                return ResourceManager.GetString("EXHIBITION_LEARNINGSPACE_TEXT", resourceCulture);
            }
        }
        
        internal static string EXHIBITION_REFLECTIONTUNNEL_TITLE {
            get {
                return ResourceManager.GetString("EXHIBITION_REFLECTIONTUNNEL_TITLE", resourceCulture);
            }
        }
        
        internal static string EXHIBITION_REFLECTIONTUNNEL_TEXT {
            get {
                return ResourceManager.GetString("EXHIBITION_REFLECTIONTUNNEL_TEXT", resourceCulture);
            }
        }
        
        internal static string TICKET_SCAN_INVALID_CODE_TITLE {
            get {
                return ResourceManager.GetString("TICKET_SCAN_INVALID_CODE_TITLE", resourceCulture);
            }
        }
        
        internal static string TICKET_SCAN_INVALID_CODE_TEXT {
            get {
                return ResourceManager.GetString("TICKET_SCAN_INVALID_CODE_TEXT", resourceCulture);
            }
        }
        
        internal static string ACCOUNT_HOME_NAME_LABEL {
            get {
                return ResourceManager.GetString("ACCOUNT_HOME_NAME_LABEL", resourceCulture);
            }
        }
        
        internal static string ACCOUNT_HOME_ACTION {
            get {
                return ResourceManager.GetString("ACCOUNT_HOME_ACTION", resourceCulture);
            }
        }
        
        internal static string ACCOUNT_HOME_EDIT_BUTTON {
            get {
                return ResourceManager.GetString("ACCOUNT_HOME_EDIT_BUTTON", resourceCulture);
            }
        }
        
        internal static string ACCOUNT_HOME_SCAN_BUTTON {
            get {
                return ResourceManager.GetString("ACCOUNT_HOME_SCAN_BUTTON", resourceCulture);
            }
        }
        
        internal static string ACCOUNT_HOME_LOGOUT_BUTTON {
            get {
                return ResourceManager.GetString("ACCOUNT_HOME_LOGOUT_BUTTON", resourceCulture);
            }
        }
        
        internal static string REGISTER_INFOTEXT {
            get {
                return ResourceManager.GetString("REGISTER_INFOTEXT", resourceCulture);
            }
        }
        
        internal static string EXHIBITION_LAB_TITLE {
            get {
                return ResourceManager.GetString("EXHIBITION_LAB_TITLE", resourceCulture);
            }
        }
        
        internal static string EXHIBITION_LAB_TEXT {
            get {
                return ResourceManager.GetString("EXHIBITION_LAB_TEXT", resourceCulture);
            }
        }
        
        internal static string QR_SCAN_TITLE {
            get {
                return ResourceManager.GetString("QR_SCAN_TITLE", resourceCulture);
            }
        }
        
        internal static string QR_SCAN_TEXT {
            get {
                return ResourceManager.GetString("QR_SCAN_TEXT", resourceCulture);
            }
        }
        
        internal static string WELCOME_LOGIN {
            get {
                return ResourceManager.GetString("WELCOME_LOGIN", resourceCulture);
            }
        }
        
        internal static string AGB_TEXT_TITLE_1 {
            get {
                return ResourceManager.GetString("AGB_TEXT_TITLE_1", resourceCulture);
            }
        }
        
        internal static string AGB_TEXT_PARAGRAPH_1 {
            get {
                return ResourceManager.GetString("AGB_TEXT_PARAGRAPH_1", resourceCulture);
            }
        }
        
        internal static string AGB_TEXT_TITLE_2 {
            get {
                return ResourceManager.GetString("AGB_TEXT_TITLE_2", resourceCulture);
            }
        }
        
        internal static string AGB_TEXT_PARAGRAPH_2 {
            get {
                return ResourceManager.GetString("AGB_TEXT_PARAGRAPH_2", resourceCulture);
            }
        }
        
        internal static string AGB_TEXT_TITLE_3 {
            get {
                return ResourceManager.GetString("AGB_TEXT_TITLE_3", resourceCulture);
            }
        }
        
        internal static string AGB_TEXT_PARAGRAPH_3 {
            get {
                return ResourceManager.GetString("AGB_TEXT_PARAGRAPH_3", resourceCulture);
            }
        }
        
        internal static string AGB_TEXT_TITLE_4 {
            get {
                return ResourceManager.GetString("AGB_TEXT_TITLE_4", resourceCulture);
            }
        }
        
        internal static string AGB_TEXT_PARAGRAPH_4 {
            get {
                return ResourceManager.GetString("AGB_TEXT_PARAGRAPH_4", resourceCulture);
            }
        }
        
        internal static string AGB_TEXT_TITLE_5 {
            get {
                return ResourceManager.GetString("AGB_TEXT_TITLE_5", resourceCulture);
            }
        }
        
        internal static string AGB_TEXT_PARAGRAPH_5 {
            get {
                return ResourceManager.GetString("AGB_TEXT_PARAGRAPH_5", resourceCulture);
            }
        }
        
        internal static string LOCATION_GENERAL_INFO_TEXT {
            get {
                return ResourceManager.GetString("LOCATION_GENERAL_INFO_TEXT", resourceCulture);
            }
        }
        
        internal static string LOCATION_OPENING_TIMES_SUBTITLE2 {
            get {
                return ResourceManager.GetString("LOCATION_OPENING_TIMES_SUBTITLE2", resourceCulture);
            }
        }
        
        internal static string LOCATION_OPENING_TIMES_SUBTEXT2 {
            get {
                return ResourceManager.GetString("LOCATION_OPENING_TIMES_SUBTEXT2", resourceCulture);
            }
        }
        
        internal static string LOCATION_OPENING_TIMES_SUBTITLE3 {
            get {
                return ResourceManager.GetString("LOCATION_OPENING_TIMES_SUBTITLE3", resourceCulture);
            }
        }
        
        internal static string LOCATION_OPENING_TIMES_SUBTEXT3 {
            get {
                return ResourceManager.GetString("LOCATION_OPENING_TIMES_SUBTEXT3", resourceCulture);
            }
        }
        
        internal static string LOCATION_TRAVEL_TITLE1 {
            get {
                return ResourceManager.GetString("LOCATION_TRAVEL_TITLE1", resourceCulture);
            }
        }
        
        internal static string LOCATION_TRAVEL_TEXT1 {
            get {
                return ResourceManager.GetString("LOCATION_TRAVEL_TEXT1", resourceCulture);
            }
        }
        
        internal static string LOCATION_TRAVEL_TITLE2 {
            get {
                return ResourceManager.GetString("LOCATION_TRAVEL_TITLE2", resourceCulture);
            }
        }
        
        internal static string LOCATION_TRAVEL_TEXT2 {
            get {
                return ResourceManager.GetString("LOCATION_TRAVEL_TEXT2", resourceCulture);
            }
        }
        
        internal static string LOCATION_TRAVEL_TITLE3 {
            get {
                return ResourceManager.GetString("LOCATION_TRAVEL_TITLE3", resourceCulture);
            }
        }
        
        internal static string LOCATION_TRAVEL_TEXT3 {
            get {
                return ResourceManager.GetString("LOCATION_TRAVEL_TEXT3", resourceCulture);
            }
        }
        
        internal static string LOCATION_TRAVEL_TITLE4 {
            get {
                return ResourceManager.GetString("LOCATION_TRAVEL_TITLE4", resourceCulture);
            }
        }
        
        internal static string LOCATION_TRAVEL_TEXT4 {
            get {
                return ResourceManager.GetString("LOCATION_TRAVEL_TEXT4", resourceCulture);
            }
        }

        internal static string ACCOUNTSTART_SCAN_BUTTON {
            get {
                return ResourceManager.GetString("ACCOUNTSTART_SCAN_BUTTON", resourceCulture);
            }
        }
        
        internal static string LOCATION_TICKETS_TEXT_PARAGRAPH_1 {
            get {
                return ResourceManager.GetString("LOCATION_TICKETS_TEXT_PARAGRAPH_1", resourceCulture);
            }
        }
        
        internal static string LOCATION_TICKETS_TEXT_TITLE_1 {
            get {
                return ResourceManager.GetString("LOCATION_TICKETS_TEXT_TITLE_1", resourceCulture);
            }
        }
        
        internal static string LOCATION_TICKETS_TEXT_PARAGRAPH_2 {
            get {
                return ResourceManager.GetString("LOCATION_TICKETS_TEXT_PARAGRAPH_2", resourceCulture);
            }
        }
        
        internal static string LOCATION_TICKETS_TEXT_TITLE_2 {
            get {
                return ResourceManager.GetString("LOCATION_TICKETS_TEXT_TITLE_2", resourceCulture);
            }
        }
        
        internal static string LOCATION_TICKETS_TEXT_TITLE_3 {
            get {
                return ResourceManager.GetString("LOCATION_TICKETS_TEXT_TITLE_3", resourceCulture);
            }
        }
        
        internal static string LOCATION_TICKETS_TEXT_TITLE_4 {
            get {
                return ResourceManager.GetString("LOCATION_TICKETS_TEXT_TITLE_4", resourceCulture);
            }
        }
        
        internal static string LOCATION_TICKETS_TEXT_TITLE_5 {
            get {
                return ResourceManager.GetString("LOCATION_TICKETS_TEXT_TITLE_5", resourceCulture);
            }
        }
        
        internal static string MISC_NONET_ERROR_TITLE {
            get {
                return ResourceManager.GetString("MISC_NONET_ERROR_TITLE", resourceCulture);
            }
        }
        
        internal static string MISC_NONET_ERROR_TEXT {
            get {
                return ResourceManager.GetString("MISC_NONET_ERROR_TEXT", resourceCulture);
            }
        }
        
        internal static string LOGIN_INVALID_ERROR_TITLE {
            get {
                return ResourceManager.GetString("LOGIN_INVALID_ERROR_TITLE", resourceCulture);
            }
        }
        
        internal static string LOGIN_INVALID_ERROR_TEXT {
            get {
                return ResourceManager.GetString("LOGIN_INVALID_ERROR_TEXT", resourceCulture);
            }
        }
        
        internal static string RESET_PASSWORD_CONFIRMATION_TITLE {
            get {
                return ResourceManager.GetString("RESET_PASSWORD_CONFIRMATION_TITLE", resourceCulture);
            }
        }
        
        internal static string EXTRAS_TEXT {
            get {
                return ResourceManager.GetString("EXTRAS_TEXT", resourceCulture);
            }
        }
        
        internal static string IMPRESSUM_SUBTITLE_1 {
            get {
                return ResourceManager.GetString("IMPRESSUM_SUBTITLE_1", resourceCulture);
            }
        }
        
        internal static string IMPRESSUM_SUBTITLE_2 {
            get {
                return ResourceManager.GetString("IMPRESSUM_SUBTITLE_2", resourceCulture);
            }
        }
        
        internal static string IMPRESSUM_SUBTITLE_3 {
            get {
                return ResourceManager.GetString("IMPRESSUM_SUBTITLE_3", resourceCulture);
            }
        }
        
        internal static string IMPRESSUM_PARAGRAPH_1 {
            get {
                return ResourceManager.GetString("IMPRESSUM_PARAGRAPH_1", resourceCulture);
            }
        }
        
        internal static string IMPRESSUM_PARAGRAPH_2 {
            get {
                return ResourceManager.GetString("IMPRESSUM_PARAGRAPH_2", resourceCulture);
            }
        }
        
        internal static string IMPRESSUM_PARAGRAPH_3 {
            get {
                return ResourceManager.GetString("IMPRESSUM_PARAGRAPH_3", resourceCulture);
            }
        }
        
        internal static string IMPRESSUM_PARAGRAPH_4 {
            get {
                return ResourceManager.GetString("IMPRESSUM_PARAGRAPH_4", resourceCulture);
            }
        }

        internal static string BRIRERO_VIDEOS_INFO_TEXT {
            get {
                return ResourceManager.GetString("BRIRERO_VIDEOS_INFO_TEXT", resourceCulture);
            }
        }
        
        internal static string EXHIBITION_REGIE_TITLE {
            get {
                return ResourceManager.GetString("EXHIBITION_REGIE_TITLE", resourceCulture);
            }
        }
        
        internal static string EXHIBITION_REGIE_TEXT {
            get {
                return ResourceManager.GetString("EXHIBITION_REGIE_TEXT", resourceCulture);
            }
        }
        
        internal static string LANGUAGE_NAME_SHORT_DE {
            get {
                return ResourceManager.GetString("LANGUAGE_NAME_SHORT_DE", resourceCulture);
            }
        }
        
        internal static string LANGUAGE_NAME_SHORT_EN {
            get {
                return ResourceManager.GetString("LANGUAGE_NAME_SHORT_EN", resourceCulture);
            }
        }
        
        internal static string LANGUAGE_NAME_SHORT_FR {
            get {
                return ResourceManager.GetString("LANGUAGE_NAME_SHORT_FR", resourceCulture);
            }
        }
        
        internal static string LANGUAGE_NAME_SHORT_IT {
            get {
                return ResourceManager.GetString("LANGUAGE_NAME_SHORT_IT", resourceCulture);
            }
        }
        
        internal static string LOCATION_TRAVEL_PRETEXT {
            get {
                return ResourceManager.GetString("LOCATION_TRAVEL_PRETEXT", resourceCulture);
            }
        }
        
        internal static string LOCATION_TRAVEL_URL1 {
            get {
                return ResourceManager.GetString("LOCATION_TRAVEL_URL1", resourceCulture);
            }
        }
        
        internal static string LOCATION_TRAVEL_URL2 {
            get {
                return ResourceManager.GetString("LOCATION_TRAVEL_URL2", resourceCulture);
            }
        }
        
        internal static string LOCATION_TRAVEL_URL3 {
            get {
                return ResourceManager.GetString("LOCATION_TRAVEL_URL3", resourceCulture);
            }
        }
        
        internal static string ABORT_DOWNLOAD_TITLE {
            get {
                return ResourceManager.GetString("ABORT_DOWNLOAD_TITLE", resourceCulture);
            }
        }
        
        internal static string ABORT_DOWNLOAD_TEXT {
            get {
                return ResourceManager.GetString("ABORT_DOWNLOAD_TEXT", resourceCulture);
            }
        }
        
        internal static string ABORT_DOWNLOAD_BUTTON {
            get {
                return ResourceManager.GetString("ABORT_DOWNLOAD_BUTTON", resourceCulture);
            }
        }
    }
}
