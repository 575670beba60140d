/*
 * Messenger message naming a row and a step, with the step left at -1 when the caller gives none.
 */
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.ViewModels
{
    public class ClearReviewMessage: MvxMessage
    {
        public int Row { get; private set;}
        public int StepNumber;

        public ClearReviewMessage(object sender, int row, int step = -1) : base(sender)
        {
            Row = row;
            StepNumber = step;
        }
    }
}
