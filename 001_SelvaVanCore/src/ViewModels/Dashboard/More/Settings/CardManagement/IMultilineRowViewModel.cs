/*
 * Describes a row that can be selected and toggled and carries four settable text properties.
 */
using SelvaVan.Core.Extensions;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement
{
    public interface IMultilineRowViewModel : ISelectable, ITogglable
    {
        string Header { get; set; }
        string Name { get; set; }
        string Value { get; set; }
        string Description { get; set; }
    }
}
