using System;

namespace WelveRel.BusinessData
{
	/// <summary>
	/// A ticket code and the date it was added ("yyyy-MM-dd HH:mm").
	/// </summary>
	public class TicketData
	{
		public string TicketId { get; set; }
		public string DateAdded { get; set; }

		public TicketData(string ticketId)
		{
			TicketId = ticketId;
			DateAdded = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
		}
	}
}
