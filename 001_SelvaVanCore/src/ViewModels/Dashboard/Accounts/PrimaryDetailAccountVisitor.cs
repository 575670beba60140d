/*
 * Builds the main amount string shown for an account by visiting its concrete info type and
 * formatting a balance as US-English currency. Loading and investment accounts yield null, so
 * callers must handle a missing value. One shared instance serves all callers.
 */
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.Constants;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
	public class PrimaryDetailAccountVisitor : AccountVisitor<string>
	{
		static readonly PrimaryDetailAccountVisitor instance = new PrimaryDetailAccountVisitor();

		public static PrimaryDetailAccountVisitor Instance { 
			get {
				return instance;
			}
		}

		public string Visit(LoadingAccountInfo info)
		{
            return null;
		}

		public string Visit(InvestmentInfo info)
		{
            return null;
		}

		public string Visit(MortgageInfo info)
		{
			return info.CurrentPrincipalBalance.ToString("c", Culture.USEnglish);
		}

		public string Visit(CreditCardInfo info)
		{
			return info.Balance.ToString("c", Culture.USEnglish);
		}

		public string Visit(LoanInfo info)
		{
			return info.Balance.ToString("c", Culture.USEnglish);
		}

		public string Visit(ShareInfo info)
		{
			// HSA, certificate and retirement shares show the full Balance; any other share shows
			// AvailableBalance instead.
			if (info.IsHSA || info.IsCertificate || info.IsRetirement || info.IsRetirementCertificate)
			{
				return info.Balance.ToString("c", Culture.USEnglish);
			}

			return info.AvailableBalance.ToString("c", Culture.USEnglish);
		}
	}
}
