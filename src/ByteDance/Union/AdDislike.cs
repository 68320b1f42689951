/*
 * Wraps a Java ad object and forwards dislike-dialog calls to it by method name through JNI.
 */
using UnityEngine;

namespace ByteDance.Union
{
    public sealed class AdDislike
    {
        readonly AndroidJavaObject ad;

        internal AdDislike(AndroidJavaObject ad)
        {
            this.ad = ad;
        }

        public void ShowDislikeDialog()
        {
            ad.Call("showDislikeDialog");
        }

        public void SetDislikeInteractionCallback(IDislikeInteractionListener listener)
        {
            // The listener is wrapped so the Java side receives a callback object.
            var dislikeInteractionCallback = new DislikeInteractionCallback(listener);
            ad.Call("setDislikeInteractionCallback", dislikeInteractionCallback);
        }
    }
}
