using SelvaVan.Core.Services;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Login
{
    public sealed class LoginOptionParameters
    {
		public bool CheckEnableFingerprint { get; set; }

		public bool CheckEnablePIN { get; set; }

		public bool CheckEnableBalancePreview { get; set; }

		/// <summary>
		/// Stays false from Full; only assigned by callers.
		/// </summary>
		public bool DidEnableFingerprint { get; set; }

		public string ElevationToken { get; set; }

		public string PIN { get; set; }

		/// <summary>
		/// Turns on all three offers, except fingerprint, which is offered only when the service
		/// reports a biometric type other than None.
		/// </summary>
		public static LoginOptionParameters Full(IFingerprintService fingerprintService)
        {
            return new LoginOptionParameters()
            {
				CheckEnableFingerprint = fingerprintService.SupportedBiometricType != BiometricType.None && true,
				CheckEnablePIN = true,
				CheckEnableBalancePreview = true
            };
        }
    }
}
