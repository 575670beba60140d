/*
 * Holds the choices made across the steps of ordering a new card, and exposes the most recently
 * created container through a static Current. Create builds a fresh container, makes it Current
 * and returns a token for it. Most setters store the value and then publish a message carrying
 * this container and the new value, so listeners can react. The collections, TempDeliveryAddress
 * and InitTransferFlow change without any message.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Cheesebaron.MvxPlugins.Settings.Interfaces;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard;
using SelvaVan.Core.Models.API.CardManagement;
using SelvaVan.Core.Models.API.CardManagement.MemberNames;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.NewCard;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer;
using SelvaVan.Core.Models.API.CardManagement.NewCardTypes;
using SelvaVan.Core.Models.API.CardManagement.NewCardAccounts;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.NewCard
{
	public class NewCardContainer : WorkflowContainer
	{
		/// <summary>
		/// Held weakly, so this static field alone does not keep a container alive; Current is null
		/// before the first Create.
		/// </summary>
		private static System.WeakReference<NewCardContainer> currentReference;

		/// <summary>
		/// Each call starts a new workflow: the new container replaces any earlier one as Current,
		/// and nothing from the earlier one is carried over.
		/// </summary>
		public static WorkflowContainerToken Create()
		{
			var _ = Current;

			var container = new NewCardContainer();

			Current = container;

			return WorkflowContainerToken.For(container);
		}

		/// <summary>
		/// Private, so outside code must go through Create to get a container.
		/// </summary>
		private NewCardContainer()
		{

		}

		public static NewCardContainer Current
		{
			get { 
				var myWeakReference = currentReference;
				// Reads the field once into a local so that a Create running in between cannot
				// change it between the null check and its use.
				return (myWeakReference != null) ? WeakReferenceExtensions.Get<NewCardContainer>(myWeakReference) : null;
			}
			private set { currentReference = new System.WeakReference<NewCardContainer>(value); }
		}

		private OrderNewCardAccountInfo account;
		public OrderNewCardAccountInfo Account
		{
			get { return account; }
			set {
				account = value;
				// Published on every assignment, even when the value is unchanged or null, with
				// this container as the message sender.
				Messenger.Publish<NewCardAccountMessage>(new NewCardAccountMessage(this, value));
			}
		}

		private CardHolderNameInfo member;
		public CardHolderNameInfo Member
		{
			get { return member; }
			set {
				member = value;
				Messenger.Publish<NewCardMemberMessage>(new NewCardMemberMessage(this, value));
			}
		}

		/// <summary>
		/// Starts empty rather than null; replacing it publishes no message, and item changes are
		/// raised only by the collection itself.
		/// </summary>
		private ObservableCollection<CardHolderRowViewModel> members = new ObservableCollection<CardHolderRowViewModel>();
		public ObservableCollection<CardHolderRowViewModel> Members
		{
			get { return members; }
			set { members = value; }
		}

		private DeliveryOptionViewModel deliveryInfo;
		public DeliveryOptionViewModel DeliveryInfo
		{
			get { return deliveryInfo; }
			set {
				deliveryInfo = value;
				Messenger.Publish<DeliveryInfoMessage>(new DeliveryInfoMessage(this, value));
			}
		}

		/// <summary>
		/// Both option lists start empty and are replaced without any message.
		/// </summary>
		private IList<DeliveryOptionViewModel> otherShippingOptions = new List<DeliveryOptionViewModel>();
		public IList<DeliveryOptionViewModel> OtherShippingOptions
		{
			get { return otherShippingOptions; }
			set { otherShippingOptions = value; }
		}

		private IList<DeliveryOptionViewModel> shippingOptions = new List<DeliveryOptionViewModel>();
		public IList<DeliveryOptionViewModel> ShippingOptions
		{
			get { return shippingOptions; }
			set { shippingOptions = value; }
		}

		private CardTypeInfo cardInfo;
		public CardTypeInfo CardInfo
		{
			get { return cardInfo; }
			set {
				cardInfo = value;
				Messenger.Publish<NewCardInfoMessage>(new NewCardInfoMessage(this, value));
			}
		}

		private string deliveryAddress;
		public string DeliveryAddress
		{
			get { return deliveryAddress; }
			set {
				deliveryAddress = value;
				Messenger.Publish<AddressInfoMessage>(new AddressInfoMessage(this, value));
			}
		}

		/// <summary>
		/// Unlike DeliveryAddress, setting this sends no AddressInfoMessage, so it can hold an
		/// address without notifying listeners.
		/// </summary>
		private string tempDeliveryAddress;
		public string TempDeliveryAddress
		{
			get { return tempDeliveryAddress; }
			set { tempDeliveryAddress = value; }
		}

		private TransferAccountInfoViewModel transferAccount;
		public TransferAccountInfoViewModel TransferAccount
		{
			get { return transferAccount; }
			set {
				transferAccount = value;
				Messenger.Publish<TransferAccountMessage>(new TransferAccountMessage(this, value));
			}
		}

		private bool initTransferFlow = false;
		public bool InitTransferFlow
		{
			get { return initTransferFlow; }
			set
			{
				initTransferFlow = value;
			}
		}
	}
}
