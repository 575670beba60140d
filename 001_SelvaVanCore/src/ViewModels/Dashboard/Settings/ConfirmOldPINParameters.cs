/*
 * Holds whether the old-PIN confirmation is part of enabling fingerprint login.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.Settings
{
    public class ConfirmOldPINParameters
    {
        public bool EnablingFingerprint;

        public ConfirmOldPINParameters(bool enablingFingerprint)
        {
            EnablingFingerprint = enablingFingerprint;
        }
    }
}
