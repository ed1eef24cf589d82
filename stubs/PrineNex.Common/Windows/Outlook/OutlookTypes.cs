// Stands in for the maker's framework PrineNex.Common (not available): the Outlook host's
// contracts and plain data. Outlook itself is a host that is not here.
using System;
using System.Collections.Generic;

namespace PrineNex.Common.Windows.Outlook
{
	/// <summary>
	/// How a change is announced through Outlook, and the sync state of an item; values combine
	/// as flags.
	/// </summary>
	[Flags]
	public enum OutlookNotificationTypes
	{
		None = 0,
		Email = 1,
		Mail = Email,
		TaskRequest = 2,
		AppointmentRequest = 4,
		MilestoneReached = 8,
		New = 16,
		Modified = 32,
		Disabled = 64,
		Unknown = 128,
	}

	/// <summary>Processing state of a queued e-mail.</summary>
	public enum MessageStatusTypes
	{
		WaitingForProccess = 0,
		Processed = 1,
		Failed = 2,
	}

	/// <summary>
	/// A contact as the Outlook address book gives it: Type is the address type (SMTP, EX,
	/// WINDOWS, GARRATO), Sid the directory id when there is one.
	/// </summary>
	public interface IOutlookContact
	{
		string EntryId { get; set; }
		string Address { get; set; }
		string Email { get; set; }
		string Sid { get; set; }
		string Type { get; set; }
	}

	[Serializable]
	public class OutlookContact : IOutlookContact
	{
		public string EntryId { get; set; }
		public string Address { get; set; }
		public string Email { get; set; }
		public string Sid { get; set; }
		public string Type { get; set; }
	}

	/// <summary>A distribution list of contacts.</summary>
	public interface IOutlookContactGroup : IOutlookContact
	{
	}

	/// <summary>An address book.</summary>
	public interface IAddressList
	{
		IEnumerable<IOutlookContact> Contacts { get; }
	}

	/// <summary>Someone a message can be sent to.</summary>
	public interface IRecipient
	{
	}

	/// <summary>A message the host sends.</summary>
	public interface IMessage
	{
	}

	/// <summary>A file attached to a message.</summary>
	public interface IAttachment
	{
	}

	/// <summary>
	/// One entry of a free/busy schedule read from the mail server.
	/// </summary>
	[Serializable]
	public class FreeBusyEvent
	{
		public enum IQLegacyFreeBusyStatus
		{
			Free = 0,
			Tentative = 1,
			Busy = 2,
			OutOfOffice = 3,
			NoData = 4,
		}

		public FreeBusyEvent(DateTime startDateTime, DateTime endDateTime, IQLegacyFreeBusyStatus freeBusyState)
		{
			StartDateTime = startDateTime;
			EndDateTime = endDateTime;
			FreeBusyState = freeBusyState;
		}

		public DateTime StartDateTime { get; private set; }
		public DateTime EndDateTime { get; private set; }
		public IQLegacyFreeBusyStatus FreeBusyState { get; private set; }

		public TimeSpan Duration
		{
			get { return EndDateTime - StartDateTime; }
		}
	}
}
