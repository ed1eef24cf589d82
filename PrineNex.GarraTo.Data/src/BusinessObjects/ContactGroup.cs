/*
 * Represents a contact that stands for a group of other contacts, exposed as a list of Outlook
 * contacts. When it is built with a contact list, Member wraps that list again on every read.
 * Otherwise it creates one empty list the first time and keeps it.
 */
using System;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Windows.Outlook;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	[Serializable()]
	public class ContactGroup : Contact, IOutlookContactGroup
	{
		private ObserverList<IOutlookContact> _member;

	    private BusinessObjectList<Contact> _contactMember;

		public ObserverList<IOutlookContact> Member
		{
			get 
			{
				if ( _contactMember != null )
				{
					// A new wrapper is returned on each get, so handlers attached to one returned
					// list do not carry over to the next read.
					return new ObserverList<IOutlookContact>( _contactMember );
				}
				if ( _member == null )
				{
					_member = new ObserverList<IOutlookContact>();
				}
				return _member;
			}
		}

		public ContactGroup( string displayName, BusinessObjectList<Contact> member )
            : this(displayName)
		{
			_contactMember = member;
		}

        public ContactGroup(string displayName)
        {
            DisplayName = displayName;
            // Name, EntryId and Address each get a fresh GUID string, so two groups with the same
            // display name still differ.
            Name = Guid.NewGuid().ToString();
            EntryId = Guid.NewGuid().ToString();
            Address = Guid.NewGuid().ToString();
        }
	}
}
