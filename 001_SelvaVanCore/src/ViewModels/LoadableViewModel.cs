using SelvaVan.Core.Utilities;

namespace SelvaVan.Core.ViewModels
{
    /// <summary>
    /// ViewModel that supports being loaded from an API
    /// </summary>
    public abstract class LoadableViewModel : BaseViewModel, ILoadableViewModel
    {
        private bool _isLoading;
        /// <summary>
        /// Raises a change notification through SetProperty only when the value actually differs,
        /// so bound loading indicators refresh once per change.
        /// </summary>
        public bool IsLoading { get => _isLoading; set => SetProperty(ref _isLoading, value); }

        protected LoadableViewModel() : base()
        {
        }
    }
}
