/*
 * Provides a base class for workflow containers, whose messenger is looked up in the service
 * locator. Two disposable tokens each hold a reference to one container until they are disposed or
 * finalized.
 */
using System;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;
using SelvaVan.Core.ViewModels.Dashboard.BillPay;

namespace SelvaVan.Core.ViewModels
{
	public abstract class WorkflowContainer
	{
		/// <summary>
		/// The messenger is looked up again on every read, so the container never stores a
		/// reference to it.
		/// </summary>
		protected IMvxMessenger Messenger { get { return Mvx.Resolve<IMvxMessenger>(); } }

		~WorkflowContainer()
		{
		}
	}

    public class WorkflowContainerToken : IDisposable
    {
        WorkflowContainer _container;

        public static WorkflowContainerToken For(WorkflowContainer container)
        {
            return new WorkflowContainerToken { _container = container };
        }

        ~WorkflowContainerToken()
        {
            _container = null;
        }

        /// <summary>
        /// Disposing only clears the stored reference and leaves the container itself untouched, so
        /// calling it more than once does no harm.
        /// </summary>
        public void Dispose()
        {
            _container = null;
        }
    }

    public class ManageContainerToken : IDisposable
    {
        ManagePaymentContainer _container;

        public static ManageContainerToken For(ManagePaymentContainer container)
        {
            return new ManageContainerToken { _container = container };
        }

        ~ManageContainerToken()
        {
            _container = null;
        }

        /// <summary>
        /// This matches WorkflowContainerToken but holds a ManagePaymentContainer. Disposal only
        /// drops the reference.
        /// </summary>
        public void Dispose()
        {
            _container = null;
        }
    }
}
