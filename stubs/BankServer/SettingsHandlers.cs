// Stand-in for the bank's mobile API server (SelvaVan): ISettingsService (profile: addresses, phone numbers,
// email addresses; member number; the total-deposit balance switch).
using System;
using System.Linq;
using System.Text.RegularExpressions;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Settings;

namespace SelvaVan.BankServer
{
	public static class SettingsHandlers
	{
		public static BaseAPIResponse PersonalData(Call c) =>
			R.Ok(new SelvaVan.Core.Models.API.Settings.PersonalData.Response { Info = c.Member.Personal });

		public static BaseAPIResponse SettingsInfo(Call c) =>
			R.Ok(new SelvaVan.Core.Models.API.Settings.SettingsInfo.Response
			{
				Info = new SelvaVan.Core.Models.API.Settings.SettingsInfo.SettingsInfo
				{
					TotalDepositBalanceFlag = c.Member.BalanceDepositFlag,
					SettingsFooter = c.State.Config.SettingsFooter,
					LegalUrl = c.State.Config.Links?.LEGAL,
					AccessibilityUrl = c.State.Config.Links?.ACCESSIBILITY,
					MembershipNumber = "xxxx" + c.Member.MemberNumber.Substring(Math.Max(0, c.Member.MemberNumber.Length - 4))
				}
			});

		public static BaseAPIResponse BalanceDepositFlag(Call c) => R.Bool(c.Member.BalanceDepositFlag);

		public static BaseAPIResponse ViewAccountNumber(Call c) => R.Str(c.Member.MemberNumber);

		public static BaseAPIResponse UpdateEmail(Call c)
		{
			var request = c.Read<SelvaVan.Core.Models.API.Settings.UpdateEmail.Request>();
			var address = request.EmailAddress?.Trim();
			if (string.IsNullOrEmpty(address) || !Regex.IsMatch(address, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
				return R.Fail<BooleanResponse>(R.InvalidRequest, "The email address is not valid.");
			var list = c.Member.Personal.EmailAddresses;
			var email = list.FirstOrDefault(e => e.EmailAddressType == request.EmailAddressType);
			if (email == null)
				list.Add(email = new EmailInfo { EmailAddressType = request.EmailAddressType });
			email.EmailAddress = address;
			email.IsEmailVerified = false;
			if (request.EmailAddressType == EmailAddressType.Primary)
				c.Member.MaskedEmail = address.Substring(0, 1) + "***" + address.Substring(address.IndexOf('@'));
			return R.Bool(true);
		}

		public static BaseAPIResponse UpdatePhoneNumber(Call c)
		{
			var request = c.Read<SelvaVan.Core.Models.API.Settings.UpdatePhoneNumber.Request>();
			var digits = new string((request.PhoneNumber ?? "").Where(char.IsDigit).ToArray());
			if (request.LocationType == AddressType.Domestic ? digits.Length != 10 : digits.Length < 7 || digits.Length > 15)
				return R.Fail<BooleanResponse>(R.InvalidRequest, "The phone number is not valid.");
			var list = c.Member.Personal.PhoneNumbers;
			var phone = list.FirstOrDefault(p => p.PhoneType == request.PhoneType);
			if (phone == null)
				list.Add(phone = new PhoneInfo { PhoneType = request.PhoneType });
			phone.PhoneNumber = digits;
			phone.Extension = request.Extension;
			phone.LocationType = request.LocationType;
			if (request.PhoneType == PhoneType.Mobile)
				c.Member.MaskedMobile = "xxx-xxx-" + digits.Substring(digits.Length - 4);
			return R.Bool(true);
		}

		public static BaseAPIResponse UpdateAddress(Call c)
		{
			var request = c.Read<SelvaVan.Core.Models.API.Settings.UpdateAddress.Request>();
			if (string.IsNullOrWhiteSpace(request.Address1) || string.IsNullOrWhiteSpace(request.City)
				|| request.AddressType == AddressType.Domestic && (string.IsNullOrWhiteSpace(request.State) || !Regex.IsMatch(request.ZipCode ?? "", @"^\d{5}(-?\d{4})?$")))
				return R.Fail<BooleanResponse>(R.InvalidRequest, "Please enter a complete address.");
			if (request.AddressType == AddressType.Domestic && !c.State.States.ContainsKey(request.State.Trim().ToUpperInvariant()))
				return R.Fail<BooleanResponse>(R.InvalidRequest, "The state is not valid.");
			var list = c.Member.Personal.Addresses;
			var address = list.FirstOrDefault(a => !string.IsNullOrEmpty(request.AddressId) && a.AddressId == request.AddressId)
				?? list.FirstOrDefault(a => a.MailingAddressType == request.MailingAddressType);
			if (address == null)
				list.Add(address = new AddressInfo { AddressId = c.State.NextId() });
			address.MailingAddressType = request.MailingAddressType;
			address.AddressType = request.AddressType;
			address.Address1 = request.Address1.Trim();
			address.Address2 = request.Address2;
			address.City = request.City.Trim();
			address.State = request.State?.Trim().ToUpperInvariant();
			address.ZipCode = request.ZipCode;
			address.CountryCode = request.CountryCode ?? "US";
			address.Country = request.Country ?? "United States";
			address.IsMailingAddress = request.IsMailingAddress;
			address.IsChanged = true;
			var response = R.Bool(true);
			if (address.MailingAddressType == MailingAddressType.Primary)
				response.WithMessage("DCMsg0039", "Your primary address was changed.");
			return response;
		}

		public static BaseAPIResponse UpdateBalanceDepositFlag(Call c)
		{
			c.Member.BalanceDepositFlag = c.Read<SelvaVan.Core.Models.API.Settings.UpdateBalanceFlag.Request>().UpdateValue;
			return R.Bool(true);
		}
	}
}
