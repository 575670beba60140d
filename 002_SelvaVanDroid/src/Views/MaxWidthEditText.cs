/*
 * Edit field that enforces a maximum width during measurement. The cap comes from a maxWidth XML
 * attribute or from SetMaxWidth, and -1 means no cap.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace SelvaVan.Droid.Views
{
    [Register("selvavan.droid.views.MaxWidthEditText")]
	public class MaxWidthEditText : FontEditText 
	{
		/// <summary>
		/// -1 disables the cap, because OnMeasure applies it only when the value is zero or more.
		/// </summary>
		private int _maxWidth = -1;

		public MaxWidthEditText(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
		public MaxWidthEditText(Context context) : base(context) {}
		/// <summary>
		/// Supplies the platform edit-text style so the two-argument path looks like a standard
		/// EditText.
		/// </summary>
		public MaxWidthEditText(Context context, IAttributeSet attrs) : this(context, attrs, global::Android.Resource.Attribute.EditTextStyle) { }
		public MaxWidthEditText(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			if (attrs != null)
			{
				TypedArray styledAttrs = context.ObtainStyledAttributes(attrs, Resource.Styleable.MaxWidthEditText);
				// When the attribute is absent, the current value (-1) is kept as the default.
				_maxWidth = styledAttrs.GetDimensionPixelSize(Resource.Styleable.MaxWidthEditText_maxWidth, _maxWidth);
				styledAttrs.Recycle();
			}
		}
		/// <summary>
		/// Records the value so OnMeasure can enforce it, and still passes it to the base view.
		/// </summary>
		public override void SetMaxWidth(int maxpixels)
		{
			_maxWidth = maxpixels;
			base.SetMaxWidth(maxpixels);
		}

		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			if (_maxWidth >= 0)
			{
				// Keeps the parent's measure mode and lowers only the size. For example, AT_MOST
				// 500 with a cap of 300 becomes AT_MOST 300, while AT_MOST 200 stays 200.
				widthMeasureSpec = MeasureSpec.MakeMeasureSpec(Math.Min(MeasureSpec.GetSize(widthMeasureSpec), _maxWidth), MeasureSpec.GetMode(widthMeasureSpec));
			}

			base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
		}
	}
}
