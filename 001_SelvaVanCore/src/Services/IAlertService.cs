/*
 * Alert contract: Alert returns nothing and can close a parent through an optional command, while
 * AlertAsync yields a bool and allows soft dismissal by default.
 */
using System.Threading.Tasks;
using System.Windows.Input;

namespace SelvaVan.Core.Services
{
    public interface IAlertService
    {
        void Alert(string title, string message, bool closeParent = false, ICommand closeParentAction = null);

        Task<bool> AlertAsync(string title, string message, bool allowSoftDismiss = true);

        void DismissAlerts();
    }
}
