/*
 * Receives a camera preview frame's raw bytes together with the camera that produced it.
 */
using Android.Hardware;

namespace SelvaVan.Droid.Views
{
    public interface IPreviewListener
    {
        void OnPreviewFrame(byte[] data, Camera camera);
    }
}
