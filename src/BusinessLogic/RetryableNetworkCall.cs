/*
 * Runs a network call and retries it recursively. UNAUTHORIZED runs the login task and tries again
 * while login retries remain. A TimeoutException from the standard evaluation tries again while
 * timeout retries remain. OK, CREATED and any response the evaluation accepts are returned
 * unchanged.
 */
using System;
using System.Threading.Tasks;
using WelveRel.Network;

namespace WelveRel.BusinessLogic
{
	public class RetryableNetworkCall<T> where T : ApiResponse
    {
        private Func<Task<T>> NetworkCall;
        private Func<Task<bool>> LoginTask;


        public RetryableNetworkCall(Func<Task<bool>> loginTask, Func<Task<T>> networkCall ) {
            NetworkCall = networkCall;

            LoginTask = loginTask;

        }


        /// <summary>
        /// Example with timeoutRetry 1: the first timeout recurses with 0 and a second throws
        /// TimeoutException. With invalidLoginRetry 1, a failed login or a second UNAUTHORIZED
        /// throws UserNeedsToLoginException.
        /// </summary>
        public async Task<T> TryWithRelogin(int timeoutRetry =1, int invalidLoginRetry = 1)
        {



            T response = await NetworkCall();

            if (response.Code == ResponseCode.OK || response.Code == ResponseCode.CREATED) {
                return response;
            }


            if (response.Code == ResponseCode.UNAUTHORIZED)
            {
				if (invalidLoginRetry > 0)
				{
					var loginSuccessful = await LoginTask();

					if (loginSuccessful)
					{
						return await TryWithRelogin(timeoutRetry, --invalidLoginRetry);
					}
				}
                throw new UserNeedsToLoginException("Relogin didn't work");
                


                
            }


			try
			{
                BusinessFacade.StandardResponseEvaluation(response, "TryWithRelogin Call timeoutRetry: " + timeoutRetry + " invalidLoginRetry: "+ invalidLoginRetry);
			}
			catch (Exception exc)
			{
				if (exc is TimeoutException)
				{
					if (timeoutRetry > 0)
					{
						return await TryWithRelogin(--timeoutRetry, invalidLoginRetry);
					}
					else
					{
						throw new TimeoutException("Retried but still timeout");
					}
				}
				else
				{
					// Exceptions other than timeouts are rethrown without retrying.
					throw exc;
				}


			}

            return response;
           
        }
    }
}
