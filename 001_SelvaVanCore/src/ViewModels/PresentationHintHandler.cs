using System;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace SelvaVan.Core.ViewModels
{
    /// <summary>
    /// Calls the type to handle handle the loaded request
    /// </summary>
    public class PresentationHintHandler : MvxPresentationHint
    {
        public Type HandlerType;

        /// <summary>
        /// The hint carries only the type; whatever handles presentation hints decides what that
        /// type does.
        /// </summary>
        public PresentationHintHandler(Type handlerType)
        {
            HandlerType = handlerType;
        }
    }
}
