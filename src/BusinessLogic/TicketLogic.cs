/*
 * Sends ticket requests through the facade's retry helper with the retry counts given at
 * construction. Methods return true only on success, and every other response is passed to the
 * standard evaluation before false is returned.
 */
using System;
using System.Threading.Tasks;
using WelveRel.Network;

namespace WelveRel.BusinessLogic
{
	public class TicketLogic
	{
        private BusinessFacade BusinessF;
        private int TimeoutRetry;
        private int InvalidLoginRetry;


        private IApiRequests NetworkF;


        public TicketLogic(BusinessFacade businessF, IApiRequests networkF, int timeoutRetry = 0, int invalidLoginRetry = 1)
        {
            BusinessF = businessF;
            NetworkF = networkF;
            TimeoutRetry = timeoutRetry;
            InvalidLoginRetry = invalidLoginRetry;

        }


        /// <summary>
        /// Adds the ticket to the account.
        /// </summary>
        /// <returns><c>true</c>, if ticket was added, <c>false</c> otherwise.</returns>
        /// <param name="loginToken">Login token.</param>
        /// <param name="ticketCode">Ticket code.</param>
        public async Task<bool> AddTicket(string loginToken, string ticketCode) {
			// Only OK counts as success; CREATED also goes to the standard evaluation.
			ApiResponse response = await BusinessF.RetryableNetworkCall(() => NetworkF.AddTicket(loginToken,ticketCode), TimeoutRetry, InvalidLoginRetry);

            if (response.Code == ResponseCode.OK) {
                return true;
            }


            BusinessFacade.StandardResponseEvaluation (response, "AddTicket Request");

            return false;

        }

        public async Task<bool> DoesTicketBelongToAccount(string ticketCode) {
            // Sends only the ticket code, no login token.
            TicketResponse response = await BusinessF.RetryableNetworkCall (() => NetworkF.CheckTicketOwnership (ticketCode),TimeoutRetry, InvalidLoginRetry);

            // OK alone is not enough: an OK reply with any ownership status other than personal
            // also goes to the standard evaluation and returns false.
            if (response.Code == ResponseCode.OK && response.TicketOwnershipStatus == TicketResponse.TicketAccountStatusEnum.personal) {
                return true;
            }

            BusinessFacade.StandardResponseEvaluation (response, "ValidateTicket Request");

            return false;
        }
	}
}
