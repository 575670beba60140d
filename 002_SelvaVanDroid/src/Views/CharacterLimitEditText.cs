/*
 * An edit text, built on FontEditText, that can limit both which characters are accepted and how
 * many. Each of the two properties records that it was set and then rebuilds the whole input
 * filter array, so the two limits combine in whichever order they are assigned. Until either
 * property is set, this class installs no filters.
 */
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

        /// <summary>
        /// Uses the platform's EditText default style attribute, so the view keeps the standard
        /// edit-text look when no style is given.
        /// </summary>
        public CharacterLimitEditText(Context context, IAttributeSet attrs) : this(context, attrs, global::Android.Resource.Attribute.EditTextStyle)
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
                _HasAllowedCharacters = true;
                // The character filter is applied together with any length limit already set.
                ApplyFilters();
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
                _HasMaxLength = true;
                // The length limit is applied together with any character filter already set.
                ApplyFilters();
            }
        }

        /// <summary>
        /// Once set, a flag stays true, so a later rebuild never drops that limit.
        /// </summary>
        bool _HasAllowedCharacters;
        bool _HasMaxLength;

        /// <summary>
        /// The list is rebuilt from scratch, and SetFilters replaces the view's whole filter array,
        /// so filters set elsewhere are lost. Example: setting MaxLength = 4 after
        /// AllowedCharacters yields [character filter, length filter of 4].
        /// </summary>
        private void ApplyFilters()
        {
            var filters = new System.Collections.Generic.List<IInputFilter>();
            if (_HasAllowedCharacters)
                filters.Add(new SelvaVan.Droid.UI.AllowedCharactersFilter(_AllowedCharacters));
            if (_HasMaxLength)
                filters.Add(new InputFilterLengthFilter(_MaxLength));
            this.SetFilters(filters.ToArray());
        }


    }
}
