/*
 * Carries no data beyond its sender, so subscribers learn only that it was published.
 */
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.ViewModels.Dashboard.Settings
{
    public sealed class PersonalInfoUpdatedMessage : MvxMessage
    {
        public PersonalInfoUpdatedMessage(object sender) : base(sender) { }
    }
}
