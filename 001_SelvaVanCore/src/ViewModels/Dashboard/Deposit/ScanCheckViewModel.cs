/*
 * Runs the check-capture step of a deposit workflow, moving the screen from the front side to the
 * back side and handing the images on. Assigning FrontImageBWData posts both front images, with
 * the account and amount from DepositContainer.Current, to the deposit service.
 * FrontImageCompleted then either resets to the front side on failure, or stores mapped warning
 * keys and the returned key and switches the overlay to the back side. Assigning BackImageData
 * copies the images into DepositContainer.Current and asks the presenter to finalize. Init loads
 * per-platform compression percentages and falls back to 90 when the load fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Configuration.Configuration;
using SelvaVan.Core.Models.API.Deposit.FrontImage;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Deposit;
using SelvaVan.Core.Utilities;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace SelvaVan.Core.ViewModels.Dashboard.Deposit
{
    /// <summary>
    /// Holds the capture state for the current deposit. DepositContainer.Current is where results
    /// are passed to later workflow steps.
    /// </summary>
    public class ScanCheckViewModel: DepositWorkflowViewModel, ILoadableViewModel
    {
        /// <summary>
        /// Static readonly fields are resolved once, when the type is initialized. The field
        /// initializers below and the IsFront, CornersWithinGuides and IsLoading setters all reuse
        /// these values.
        /// </summary>
        public static readonly string OverlayHeaderFront = StringServices.LocalizedString("Scan_Check_Overlay_Header_Front");
        public static readonly string OverlaySubheaderFront = StringServices.LocalizedString("Scan_Check_Overlay_Subheader_Front");
        public static readonly Image OverlayImageFront = Image.CheckFront;
        public static readonly string OverlayHeaderBack = StringServices.LocalizedString("Scan_Check_Overlay_Header_Back");
        public static readonly string OverlaySubheaderBack = StringServices.LocalizedString("Scan_Check_Overlay_Subheader_Back");
        public static readonly Image OverlayImageBack = Image.CheckBack;
        public static readonly string HintFront = StringServices.LocalizedString("Scan_Check_Hint_Front");
        public static readonly string HintBack = StringServices.LocalizedString("Scan_Check_Hint_Back");

        private readonly IDepositService depositService;
        /// <summary>
        /// The color and black-and-white front buffers are sent together in one request. The back
        /// image is only stored and forwarded.
        /// </summary>
        private byte[] frontImageColorData;
        private byte[] frontImageBWData;
        private byte[] backImageData;
        /// <summary>
        /// These initial values match the front-side constants, so the view starts in the front
        /// state before IsFront is ever assigned.
        /// </summary>
        private string hint = HintFront;
        private string overlayHeader = OverlayHeaderFront;
        private string overlaySubheader = OverlaySubheaderFront;
        private Image overlayImage = OverlayImageFront;
        private bool isFront = true;
        private bool cornersWithinGuides;
        private bool isLoading;
        /// <summary>
        /// These stay zero until the configuration load in Init finishes, and are then either the
        /// configured values or 90.
        /// </summary>
        private int imageCompressionPercentForColorIos;
        private int imageCompressionPercentForBandWIos;
        private int imageCompressionPercentForColorDroid;
        private int imageCompressionPercentForBandWDroid;
        /// <summary>
        /// Holds the default command until Init replaces it with one that runs DoPreviousAsync.
        /// </summary>
        private AsyncUserCommand handleErrorCommand = AsyncUserCommand.Default;

        public ScanCheckViewModel(IDepositService depositService)
        {
            this.depositService = depositService;
        }

        /// <summary>
        /// Reset to 0 at the end of Init, after the configuration load.
        /// </summary>
        public int LoopCounter { get; set; }

        /// <summary>
        /// Must be assigned before FrontImageBWData, because that setter reads this field to build
        /// the upload request.
        /// </summary>
        public byte[] FrontImageColorData
        {
            get
            {
                return frontImageColorData;
            }
            set
            {
                this.SetProperty(ref frontImageColorData, value);
            }
        }

        public byte[] FrontImageBWData
        {
            get
            {
                return frontImageBWData;
            }
            set
            {
                this.SetProperty(ref frontImageBWData, value);

                // The upload runs on every assignment, whether or not SetProperty saw a change. It
                // reads ToAccount and DepositAmount from DepositContainer.Current, so the earlier
                // steps must already have filled them in.
                Load.Post(new Request()
                {
                    ColorImage = FrontImageColorData,
                    BlackAndWhiteImage = FrontImageBWData,
                    AccountId = DepositContainer.Current.ToAccount.PrefixedAccountID,
                    Amount = DepositContainer.Current.DepositAmount 
                    , IsScaled = true
                }).WithOptions(new Load.ProxyOptions(true, this)).Call(depositService.FrontImage).ContinueWith<Task>(FrontImageCompleted);
            }
        }

        public byte[] BackImageData
        {
            get
            {
                return backImageData;
            }
            set
            {
                this.SetProperty(ref backImageData, value);

                // No server call is made for the back side here. The assignment goes straight to
                // DoNext, and the returned Task is not awaited.
                DoNext();
            }
        }

        public string Hint
        {
            get
            {
                return hint;
            }
            set
            {
                this.SetProperty(ref hint, value);
            }
        }

        public string OverlayHeader
        {
            get
            {
                return overlayHeader;
            }
            set
            {
                this.SetProperty(ref overlayHeader, value);
            }
        }

        public string OverlaySubheader
        {
            get
            {
                return overlaySubheader;
            }
            set
            {
                this.SetProperty(ref overlaySubheader, value);
            }
        }

        public Image OverlayImage
        {
            get
            {
                return overlayImage;
            }
            set
            {
                this.SetProperty(ref overlayImage, value);
            }
        }

        public bool IsFront
        {
            get
            {
                return isFront;
            }
            set
            {
                this.SetProperty(ref isFront, value);

                // The screen name is reported on every assignment, then the overlay header,
                // subheader and image are switched to match the side.
                TrackScreen(value);

                if (value)
                {
                    OverlayHeader = OverlayHeaderFront;
                    OverlaySubheader = OverlaySubheaderFront;
                    OverlayImage = OverlayImageFront;
                }
                else
                {
                    OverlayHeader = OverlayHeaderBack;
                    OverlaySubheader = OverlaySubheaderBack;
                    OverlayImage = OverlayImageBack;
                }
            }
        }

        public bool CornersWithinGuides
        {
            get
            {
                return cornersWithinGuides;
            }
            set
            {
                this.SetProperty(ref cornersWithinGuides, value);

                // True shows the Invalid_Image_Message text. False restores the hint for the
                // current side. IsLoading also writes Hint, so whichever setter runs last decides
                // the text.
                if (value)
                {
                    this.Hint = StringServices.LocalizedString("Invalid_Image_Message");
                    return;
                }

                this.Hint = this.IsFront ? ScanCheckViewModel.HintFront : ScanCheckViewModel.HintBack;
            }
        }

        public bool IsLoading
        {
            get
            {
                return isLoading;
            }
            set
            {
                this.SetProperty(ref isLoading, value);

                // True shows the Loading text. False picks the hint from IsFront, so IsFront must
                // already be correct before this is cleared.
                if (value)
                {
                    this.Hint = StringServices.LocalizedString("Loading");
                    return;
                }

                this.Hint = this.IsFront ? ScanCheckViewModel.HintFront : ScanCheckViewModel.HintBack;
            }
        }

        public int ImageCompressionPercentForColorIos
        {
            get
            {
                return imageCompressionPercentForColorIos;
            }
            set
            {
                this.SetProperty(ref imageCompressionPercentForColorIos, value);
            }
        }

        public int ImageCompressionPercentForBandWIos
        {
            get
            {
                return imageCompressionPercentForBandWIos;
            }
            set
            {
                this.SetProperty(ref imageCompressionPercentForBandWIos, value);
            }
        }

        public int ImageCompressionPercentForColorDroid
        {
            get
            {
                return imageCompressionPercentForColorDroid;
            }
            set
            {
                this.SetProperty(ref imageCompressionPercentForColorDroid, value);
            }
        }

        public int ImageCompressionPercentForBandWDroid
        {
            get
            {
                return imageCompressionPercentForBandWDroid;
            }
            set
            {
                this.SetProperty(ref imageCompressionPercentForBandWDroid, value);
            }
        }

        public AsyncUserCommand HandleErrorCommand
        {
            get
            {
                return handleErrorCommand;
            }
            set
            {
                this.SetProperty(ref handleErrorCommand, value);
            }
        }

        /// <summary>
        /// Makes one configuration request. Only a successful response with a non-null value copies
        /// the four settings. A failure or a null value sets all four to 90.
        /// </summary>
        private async Task GetImageCompressionPercentAsync()
        {
            var mobileConfiguration = Mvx.Resolve<IConfigurationRepository>();
            var response = await Load.Get().Call(mobileConfiguration.GetDepositImageCompressionPercent, false);
            if (response.IsSuccess == true && response.Value != null)
            {
                ImageCompressionPercentForColorIos = response.Value.ImageCompressionForColorIos;
                ImageCompressionPercentForBandWIos = response.Value.ImageCompressionForBandWIos;
                ImageCompressionPercentForColorDroid = response.Value.ImageCompressionForColorDroid;
                ImageCompressionPercentForBandWDroid = response.Value.ImageCompressionForBandWDroid;
            }
            else
            {
                ImageCompressionPercentForColorIos = 90;
                ImageCompressionPercentForBandWIos = 90;
                ImageCompressionPercentForColorDroid = 90;
                ImageCompressionPercentForBandWDroid = 90;
            }
        }

        /// <summary>
        /// Because this is async void, the caller does not wait. TrackScreen and the LoopCounter
        /// reset run only after the configuration load completes.
        /// </summary>
        public override async void Init()
        {
            base.Init();

            HandleErrorCommand = new AsyncUserCommand(DoPreviousAsync, null, true, false);

            await GetImageCompressionPercentAsync();

            TrackScreen(IsFront);

            LoopCounter = 0;
        }

        /// <summary>
        /// The platform is matched with an exact string compare. "iOS" goes back one workflow step
        /// through the base class. Any other platform jumps to the DepositToViewModel step, and
        /// ChangePresentation is called from a Task.Run worker.
        /// </summary>
        protected override async Task DoPreviousAsync()
        {
            var platformInfo = Mvx.Resolve<IPlatformInfoService>();
            if (platformInfo.Platform.Equals("iOS"))
            {
                await base.DoPreviousAsync();
            }
            else
            {
                await Task.Run(() => JumpToDepositTo());
            }
        }

        private void TrackScreen(bool front)
        {
            // Both sides report to the analytics service with the same "Resume" argument. Only the
            // screen name differs.
            _analyticsService.SendScreenName(
                front
                    ? Constants.AnalyticsKeys.DepositFrontCameraScreenName
                    : Constants.AnalyticsKeys.DepositBackCameraScreenName, "Resume");
        }

        public override void Resume()
        {
            base.Resume();

            TrackScreen(this.IsFront);
        }

        /// <summary>
        /// The task is already complete when this continuation runs, so the await only unwraps the
        /// result. On failure, FrontWarnings and SSOKey are left unchanged and the view returns to
        /// the front side.
        /// </summary>
        private async Task FrontImageCompleted(Task<Result<StringResponse>> task)
        {
            var result = await task;
            if (!result.IsSuccess)
            {
                this.InvokeOnMainThread(ResetToFront);
                return;
            }

            if (result.Value.Messages.Any())
            {
                // Keep only messages made of printable ASCII characters
                IEnumerable<string> warnings = result.Value.Messages
                    .Where(message => message.Type == MessageType.Warning)
                    .Select(message => message.Message)
                    .Where(text => text.All(c => c >= '\u0020' && c <= '\u007F'));

                // The keys are joined with no separator. For example, warnings "-2200" and "-3202"
                // become "WARN_DARKWARN_BLANK". If the response has no messages at all,
                // FrontWarnings keeps whatever value it had before.
                DepositContainer.Current.FrontWarnings = String.Join("", GetFriendlyMessages(warnings));

            }

            // IsFront is set to false only after GetFriendlyMessages runs, so side-dependent codes in
            // this response map to their front-side keys.
            this.IsFront = false;
            // IsFront is already false at this point, so this setter writes HintBack. The next
            // line then sets the same value explicitly.
            this.IsLoading = false;
            this.Hint = ScanCheckViewModel.HintBack;

            // The response string is stored only on success, after the screen has moved to the
            // back side.
            DepositContainer.Current.SSOKey = result.Value.Response;
        }

        protected override Task DoNext()
        {
            // Only the color front image goes forward. The black-and-white buffer is used only for
            // the front upload.
            DepositContainer.Current.FrontImage = this.FrontImageColorData;
            DepositContainer.Current.BackImage = this.BackImageData;

            // The hint carries the Loading_Check_Images text and this view model's type.
            this.ChangePresentation(new FinalizeWorkflowPresentationHint(StringServices.LocalizedString("Loading_Check_Images"), this.GetType()));

            return Task.CompletedTask;
        }

        /// <summary>
        /// Convert Warnings Codes returned from back end to user friendly messages
        /// </summary>
        /// <returns>The friendly messages.</returns>
        /// <param name="messageCodes">Message codes.</param>
        public List<String> GetFriendlyMessages(IEnumerable<string> messageCodes)
        {
            // A null or empty input returns an empty list. Counting the input and then looping
            // over it enumerates a lazy query twice.
            List<String> result = new List<String>();

            if (messageCodes != null && messageCodes.Count() > 0)
            {
                foreach (string code in messageCodes)
                {
                    // Each code is upper-cased before matching. The default branch adds the code
                    // in its original form, so unknown codes pass through unchanged.
                    // Side-dependent keys follow IsFront at call time. For example, with IsFront
                    // true, ["-2205","-9999"] gives ["WARN_SKEWED_IS_FRONT","-9999"].
                    switch (code.ToUpper())
                    {
                        case "-2300":
                            result.Add(IsFront ? "WARN_FLIP_IS_FRONT" : "WARN_FLIP_BACK");
                            break;
                        case "-2309":
                            result.Add(IsFront ? "WARN_FLIP_IS_FRONT" : "WARN_FLIP_BACK");
                            break;
                        case "-2200":
                            result.Add("WARN_DARK");
                            break;
                        case "-2206":
                            result.Add(IsFront ? "REJ_UNV_BADQUAL_FRONT" : "REJ_UNV_BADQUAL_BACK");
                            break;
                        case "-2205":
                            result.Add(IsFront ? "WARN_SKEWED_IS_FRONT" : "WARN_SKEWED_BACK");
                            break;
                        case "-2214":
                            result.Add(IsFront ? "REJ_IMG_NO_ACCT_NUM_YES_RT_FRONT" : "REJ_IMG_NO_ACCT_NUM_YES_RT_BACK");
                            break;
                        case "-2240":
                            result.Add(IsFront ? "REJ_IMG_NO_ACCT_NUM_NO_RT_FRONT" : "REJ_IMG_NO_ACCT_NUM_NO_RT_BACK");
                            break;
                        case "-2201":
                            result.Add(IsFront ? "REJ_IMG_NEAR_OBJ_FRONT" : "REJ_IMG_NEAR_OBJ_BACK");
                            break;
                        case "-2235":
                            result.Add(IsFront ? "WARN_ENDORSE_OBJ_NEAR_MICR_FRONT" : "WARN_ENDORSE_OBJ_NEAR_MICR_BACK");
                            break;
                        case "-2404":
                            result.Add("REJ_AMT_NO_MATCH_NUM");
                            break;
                        case "-2711":
                            // On the front side this adds an empty string, which adds no text when
                            // the list is joined.
                            result.Add(IsFront ? string.Empty : "WARN_BACK_ENDORSE_MISS");
                            break;
                        case "-3202":
                            result.Add("WARN_BLANK");
                            break;
                        default:
                            result.Add(code);
                            break;
                    }
                }
            }
            return result;
        }

        private void JumpToDepositTo()
        {
            // Builds a hint that targets the DepositToViewModel step, which the presenter acts on
            // through ChangePresentation.
            var hint = new JumpToWorkflowStepPresentationHint(typeof(DepositToViewModel), false, true);
            this.ChangePresentation(hint);
        }

        private void ResetToFront()
        {
            // Assigning true restores the front overlay and reports the front screen name.
            // Clearing IsLoading afterwards writes HintFront again.
            IsFront = true;
            Hint = HintFront;
            IsLoading = false;
            // SetProperty raises no notification when the value is unchanged. This call notifies
            // bindings of IsFront even if it was already true.
            RaisePropertyChanged(() => IsFront);
        }
    }
}
