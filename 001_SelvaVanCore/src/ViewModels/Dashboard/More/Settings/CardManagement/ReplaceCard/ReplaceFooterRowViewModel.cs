/*
 * Footer row for card replacement holding a submit warning, a disclaimer and one visibility flag
 * for each.
 */
using SelvaVan.Core.Extensions;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Core.Services;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard
{
    public class ReplaceFooterRowViewModel : RowViewModel
    {
        public ReplaceFooterRowViewModel() : base(false, false)
        {
        }

        /// <summary>
        /// Both texts are looked up again from StringServices on every read and have no backing
        /// field.
        /// </summary>
        public string SubmitWarning
        {
            get
            {
                return StringServices.LocalizedString("CardReplacementSubmitWarningFooter");
            }
        }

        public string Disclaimer
        {
            get
            {
                return StringServices.LocalizedString("CardReplacementDisclaimerFooter");
            }
        }

        /// <summary>
        /// The flags start false and change only when set from outside this class.
        /// </summary>
        private bool shouldShowDisclaimer;
        public bool ShouldShowDisclaimer
        {
            get => shouldShowDisclaimer;
            set => SetProperty(ref shouldShowDisclaimer, value);
        }

        private bool shouldShowWarning;
        public bool ShouldShowWarning
        {
            get => shouldShowWarning;
            set => SetProperty(ref shouldShowWarning, value);
        }

    }
}
