/*
 * Shows one side of a check as a bound string: navigation passes an id and a side, and Prepare
 * looks the image up in the injected cache.
 */
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dashboard.Deposit
{
    using Services;

    public class CheckImageParameters
    {
        public readonly string Id;
        public readonly CheckSide Side;
        public CheckImageParameters(string id, CheckSide side)
        {
            this.Id = id;
            this.Side = side;
        }
    }
    public class CheckImageViewModel : BaseViewModel, IMvxViewModel<CheckImageParameters>
    {
        private readonly ICheckImageCache cache;

        public CheckImageViewModel(ICheckImageCache imageCache)
        {
            this.cache = imageCache;
        }

        private string image;
        public string Image
        {
            get { return this.image; }
            set { this.SetProperty(ref this.image, value); }
        }

        public void Prepare(CheckImageParameters parameter)
        {
            // MvvmCross calls this with the navigation parameter, so Image is set before the view
            // binds to it; a null parameter throws here.
            this.Image = this.cache.GetImage(parameter.Id, parameter.Side);
        }
    }
}
