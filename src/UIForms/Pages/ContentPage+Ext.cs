/*
 * Turns exceptions from business-logic calls into alert dialogs on any page, with the title and
 * text chosen by exception type. When a login is required or the backend rejects credentials, it
 * rebuilds the main page's tabs with the account tab selected. Unrecognised exceptions are
 * reported to Xamarin.Insights before their message is shown. Logout clears the session through
 * BusinessFacade and rebuilds the tabs on the current MainPage.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using WelveRel.Resources;
using WelveRel.BusinessLogic;

using WelveRel.UIForms.Views;

namespace WelveRel.UIForms.Pages
{
    public static class ContentPageExtensions
    {

        /// <summary>
        /// Returns true for every exception type, including ones it doesn't recognise.
        /// </summary>
        public static async Task<Boolean> ShowGeneralUserExceptionMessage(this Page contentPage, Exception e)
        {
            if (e is TimeoutException)
            {
                await contentPage.DisplayAlert(AppTextResources.MISC_DIALOG_CONNECTION_ERR_TITLE,
                                                AppTextResources.MISC_DIALOG_CONNECTION_TEXT,
                                                AppTextResources.MISC_OK);
                return true;
            }
            else if (e is ResponseParsingException)
            {
                await contentPage.DisplayAlert(AppTextResources.MISC_DIALOG_GEN_ERROR_TEXT,
                                                 AppTextResources.MISC_DIALOG_PARSE_ERROR_TEXT,
                                                 AppTextResources.MISC_OK);
                return true;
            }
            else if (e is UserNeedsToLoginException)
            {
                // The alert and tab rebuild are queued to the main thread from a background task.
                // The await only waits for the queuing, so true is returned before the user
                // dismisses the alert.
                await Task.Run(() =>
				               {
					Device.BeginInvokeOnMainThread(async () =>
					                               {
						await contentPage.DisplayAlert(AppTextResources.LOGIN_DIALOG_ERROR_TITLE,
						                               AppTextResources.LOGIN_DIALOG_ERROR_TEXT,
						                               AppTextResources.MISC_OK);
						var app = Application.Current as App;
						// Requires the running application to be App with a MainPage as its main
						// page.
						var mainPage = app.MainPage as MainPage;
						mainPage.BuildTabsContent(false, TabBarView.TabId.Account);
						app.MainPage = mainPage;
					});
				});
                return true;
            }
            else
            {
                // Only this fallback branch reports to Insights; timeouts, parse errors and
                // login-required cases are shown without reporting.
                Xamarin.Insights.Report(e, Xamarin.Insights.Severity.Error);
                await contentPage.DisplayAlert(AppTextResources.MISC_ERROR,
                                               AppTextResources.MISC_DIALOG_GEN_ERROR_TEXT + "\n" + e.Message,
                                               AppTextResources.MISC_OK);
				// In case of invalid login
				if (e is BackendResponseException)
				{
					var errcode = ((BackendResponseException)e).ErrorCode;
					// After the generic alert, these three backend codes also log the user out;
					// other backend errors only show the message.
					if (errcode == BackendResponseException.BackendErrorCode.LOGIN_CREDENTIALS_INVALID 
						|| errcode == BackendResponseException.BackendErrorCode.LOGIN_CREDENTIAL_MISSING
						|| errcode == BackendResponseException.BackendErrorCode.USER_NOT_FOUND)
					{
						// Nulls are acceptable because Logout ignores both event-handler
						// arguments.
						Logout(null, null);
					}
				}
                return true;
            }

        }

        /// <summary>
        /// Shaped as an event handler so it can be subscribed directly.
        /// </summary>
        public static void Logout(object sender, EventArgs e)
        {
            BusinessFacade.Instance.Logout();
            var mainPage = (MainPage)Application.Current.MainPage;
            mainPage.BuildTabsContent(false, TabBarView.TabId.Account);
        }
    }
}
