/*
 * A read observer that discards every read notification; it holds no state, so the private
 * constructor limits it to the one shared Instance.
 */
using Galbemex.Wfm.Mvvm.Interfaces;

namespace Galbemex.Wfm.Mvvm.PropertyObservation
{
	internal class IgnoreReadPropertyObserver : IPropertyReadObserver
	{
		private IgnoreReadPropertyObserver()
		{
		}

		public void OnRead(IProperty property)
		{
		}

		public static readonly IgnoreReadPropertyObserver Instance = new IgnoreReadPropertyObserver();
	}
}
