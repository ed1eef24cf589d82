/*
 * Wraps a business object found by a search, together with the search pattern and the matched
 * text, and derives display values from that object. The icon and the localized type name are
 * computed on first read and then cached. The display name is recomputed on every read. Sorting
 * compares the localized type names.
 */
using System;
using System.Drawing;
using PrineNex.Common.Data.BusinessObjects;
using EntityObject = PrineNex.Common.Data.BusinessObjects.BusinessObject;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	public class SearchResult : BusinessObjectBase, IComparable
	{
		#region Fields 

		/// <summary>
		/// A null value means not yet computed, so a lookup that yields null is tried again on the
		/// next read.
		/// </summary>
		private Image _objectIcon = null;
		private string _objectName = null;

		#region Constants 

		public const string SEARCHRESULT_DISPLAYNAME = "DisplayName";
		public const string SEARCHRESULT_RESULTSTRING = "FoundText";
		public const string SEARCHRESULT_SEARCHPATTERN = "SearchPattern";
		public const string SEARCHRESULT_OBJECTICON = "ObjectIcon";
		public const string SEARCHRESULT_BUSINESSOBJECTTYPE = "BusinessObjectType";

		#endregion

		#endregion

		#region Properties 

		public EntityObject InnerObject { get; set; }

		[PromptName(SEARCHRESULT_SEARCHPATTERN)]
		public string SearchPattern { get; set; }

		[PromptName(SEARCHRESULT_RESULTSTRING)]
		public string FoundText { get; set; }

		[PromptName(SEARCHRESULT_OBJECTICON)]
		public Image ObjectIcon
		{
			get
			{
				// The icon is cached from the first non-null InnerObject; assigning a different
				// InnerObject later keeps the old icon.
				if ( _objectIcon == null && InnerObject != null )
				{
					_objectIcon = InnerObject.GetMemberIcon( new Size( 16, 16 ) );
				}
				return _objectIcon;
			}
		}

		[PromptName(SEARCHRESULT_BUSINESSOBJECTTYPE)]
		public string BusinessObjectType
		{
			get
			{
				if ( _objectName == null && InnerObject != null )
				{
					// For example, an inner object of class Task gives the resource key TYPE_TASK.
					var resObjName = "TYPE_" + InnerObject.GetType().Name.ToUpper();
					_objectName = ResourceManager.GetString( resObjName );
				}
				return _objectName;
			}
		}

		[PromptName(SEARCHRESULT_DISPLAYNAME)]
		public string DisplayName
		{
			get
			{
				if ( InnerObject != null )
				{
					return InnerObject.ToString();
				}
				return string.Empty;
			}
		}

		#endregion

		#region Interfaces 

		#region IComparable 

		public int CompareTo( object obj )
		{
			// Any argument that is not a SearchResult, null included, reaches the
			// ArgumentException below.
			if ( obj is SearchResult && obj != null )
			{
				var item = ( SearchResult )obj;
				return BusinessObjectType.ToString().CompareTo( item.BusinessObjectType.ToString() );
			}
			throw new ArgumentException( "object is not a SearchResult" );
		}

		#endregion

		#endregion
	}
}
