/*
 * MvvmCross presentation hint that hands a presenter a target view-model type plus two flags:
 * reload data, on by default, and dismiss a modal controller, off by default.
 */
using MvvmCross.Core.ViewModels;
using System;

namespace SelvaVan.Core.ViewModels
{
    public class JumpToWorkflowStepPresentationHint: MvxPresentationHint
    {
        public Type ViewModelType;
        public bool ReloadData;
        public bool ShouldDismissModalVC;

        public JumpToWorkflowStepPresentationHint(Type viewModelType, bool reloadData = true, bool shouldDismissModalVC = false)
        {
            ViewModelType = viewModelType;
            ReloadData = reloadData;
            ShouldDismissModalVC = shouldDismissModalVC;
        }
    }
}
