/*
 * Wraps one boolean, which the constructor sets and the public setter can change afterwards.
 */
namespace SelvaVan.Core.ViewModels
{
    public class AddPayeeDisclaimerViewParameters
    {
		public bool NeedsEnroll { get; set; }
        public AddPayeeDisclaimerViewParameters(bool needsEnroll)
        {
			NeedsEnroll = needsEnroll; 
        }
    }
}
