/*
 * Declares the handler signature for pin change events, with a sender and PinChangedEventArgs.
 */
namespace SelvaVan.Droid.Views
{
	public delegate void PinChangedEventHandler (object sender, PinChangedEventArgs args);
}
