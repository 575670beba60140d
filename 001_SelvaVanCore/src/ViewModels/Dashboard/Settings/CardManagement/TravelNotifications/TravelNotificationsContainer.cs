/*
 * Holds the answers collected across the travel notification screens and republishes each change
 * as a message to ReviewTravelNotificationsViewModel. Create makes a new instance and exposes it
 * through the static Current property. Current goes through a weak reference, so the static field
 * alone does not keep the instance alive. Every setter except MyCards publishes a message through
 * the inherited Messenger.
 */
using System;
using System.Collections.Generic;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API.CardManagement.TravelNotification;

using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement.TravelNotifications {
    public class TravelNotificationsContainer : WorkflowContainer {

        private static WeakReference<TravelNotificationsContainer> _instance;

        public static TravelNotificationsContainer Current {
            get {
                // Returns null when Create has never run.
                if (_instance == null)
                    return default (TravelNotificationsContainer);

                return _instance.Get ();
            }
            private set { _instance = new WeakReference<TravelNotificationsContainer> (value); }
        }

        /// <summary>
        /// Replaces any earlier instance, so screens that read Current afterwards see the new,
        /// empty container.
        /// </summary>
        public static WorkflowContainerToken Create () {
            var _ = Current;
            var instance = new TravelNotificationsContainer ();
            Current = instance;
            return WorkflowContainerToken.For(instance);
        }

        List<CardInfo> myCards;
        public List<CardInfo> MyCards {
            get { return myCards; }
            set { myCards = value; }
        }

        Dictionary<string, List<CardInfo>> jointOwnersCards;
        public Dictionary<string, List<CardInfo>> JointOwnersCards {
            get { return jointOwnersCards; }
            set {
                jointOwnersCards = value;
                // Publishes a MyCardsMessage that carries the joint owners' dictionary.
                Messenger.Publish(new ReviewTravelNotificationsViewModel.MyCardsMessage(this, value));
            }
        }

        DateTime departureDate;
        public DateTime DepartureDate {
            get { return departureDate; }
            set {
                departureDate = value;
                // Each date setter publishes both dates, taking the other one from its current
                // value.
                Messenger.Publish(new ReviewTravelNotificationsViewModel.DepartureReturnDateMessage(this, value, ReturnDate));
            }
        }

        DateTime returnDate;
        public DateTime ReturnDate {
            get { return returnDate; }
            set {
                returnDate = value;
                Messenger.Publish(new ReviewTravelNotificationsViewModel.DepartureReturnDateMessage(this, DepartureDate, value));
            }
        }

        string destinations;
        public string Destinations {
            get { return destinations; }
            set {
                destinations = value;
                Messenger.Publish(new ReviewTravelNotificationsViewModel.DestinationsMessage(this, value));
            }
        }

        string comments;
        public string Comments {
            get { return comments; }
            set {
                comments = value;
                Messenger.Publish(new ReviewTravelNotificationsViewModel.CommentsMessage(this, value));
            }
        }

        /// <summary>
        /// Private, so instances come only from Create.
        /// </summary>
        private TravelNotificationsContainer () {
        }
    }
}
