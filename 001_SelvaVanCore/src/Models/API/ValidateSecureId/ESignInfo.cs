/*
 * E-sign status: whether signing is required, whether it can be skipped, and the date to accept
 * by.
 */
using System;
using SelvaVan.Core.Models.API.ValidateSecureId;

namespace SelvaVan.Core.Models.API.ValidateSecureId
{
    public class ESignInfo
    {
        public bool ESignRequired;
        public bool CanSkipESign;
        public DateTime AcceptBeforeDate;
    }
}
