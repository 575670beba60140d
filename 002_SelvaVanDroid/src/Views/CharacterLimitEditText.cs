using Android.Runtime;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Text;

namespace SelvaVan.Droid.Views
{
    [Android.Runtime.Register("selvavan.droid.views.CharacterLimitEditText")]
    public class CharacterLimitEditText
        : FontEditText
    {
        public CharacterLimitEditText(Context context) : this(context, null)
        {
        }

        public CharacterLimitEditText(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        private string _AllowedCharacters = string.Empty;
        public string AllowedCharacters
        {
            get
            {
                return _AllowedCharacters;
            }
            set
            {
                _AllowedCharacters = value;
                // SetFilters replaces all filters, so this drops any length limit set before, and
                // the reverse.
                this.SetFilters(new IInputFilter[]{ new SelvaVan.Droid.UI.AllowedCharactersFilter(value)});
            }
        }

        public CharacterLimitEditText(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            
        }

        int _MaxLength = 0;
        public int MaxLength
        {
            get { return _MaxLength; }
            set
            {
                _MaxLength = value;
                // A length limit set after AllowedCharacters removes the character filter; only
                // the last assigned property has effect.
                this.SetFilters(new IInputFilter[]{ new InputFilterLengthFilter(value)});
            }
        }


    }
}
