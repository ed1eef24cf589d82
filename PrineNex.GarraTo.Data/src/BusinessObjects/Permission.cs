/*
 * Holds one named permission with a display text and an allow flag. All three are set by the
 * three-argument constructor, and only the flag can change afterwards. The PropertyName and
 * PromptName attributes bind the text and flag to the "Text" and "Allow" names.
 */
using PrineNex.Common.Data.BusinessObjects;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    [ExcludeTableName(true)]
    public class Permission : BusinessObjectBase
    {
        private string _name;

        public const string TEXT_PROPERTYNAME = "Text";
		[PropertyName(TEXT_PROPERTYNAME)]
		private string _text;

        public const string ALLOW_PROPERTYNAME = "Allow";
        [PropertyName(ALLOW_PROPERTYNAME)]
        private bool _allow;

        public Permission(string name, string text, bool allow)
        {
            _name = name;
            _text = text;
            _allow = allow;
        }

        public Permission()
        {
        }

        public virtual string Name
        {
            get { return _name; }
        }

		[PromptName(TEXT_PROPERTYNAME, null, false, false)]
        public virtual string Text
        {
            get { return _text; }
        }

		[PromptName(ALLOW_PROPERTYNAME, null, false, false)]
        public virtual bool Allow
        {
            get { return _allow; }
            set { _allow = value; }
        }
    }
}
