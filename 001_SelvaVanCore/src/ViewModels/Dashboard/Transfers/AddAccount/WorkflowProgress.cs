namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount
{
    /// <summary>
    /// Progress bar positions, as fractions of the bar, for a workflow counted in steps.
    /// </summary>
    public static class WorkflowProgress
    {
        public const float Step2Of2 = 0.5f;
    }
}
