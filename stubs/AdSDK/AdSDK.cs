// Stand-in for the rewarded-video ad SDK (ByteDance.Union): loads at once, "plays" an ad for 2 s of game time, then rewards and closes.
using UnityEngine;

namespace ByteDance.Union
{
    public enum AdOrientation { Vertical = 1, Horizontal = 2 }

    public interface IRewardVideoAdListener
    {
        void OnError(int code, string message);
        void OnRewardVideoAdLoad(RewardVideoAd ad);
        void OnRewardVideoCached();
    }

    public interface IRewardAdInteractionListener
    {
        void OnAdShow();
        void OnAdVideoBarClick();
        void OnAdClose();
        void OnVideoComplete();
        void OnVideoError();
        void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName);
    }

    public interface IAppDownloadListener
    {
        void OnIdle();
        void OnDownloadActive(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadPaused(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadFailed(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadFinished(long totalBytes, string fileName, string appName);
        void OnInstalled(string fileName, string appName);
    }

    public interface IDislikeInteractionListener
    {
        void OnSelected(int position, string value);
        void OnCancel();
    }

    // What Java would call back on a dislike dialog; AdDislike hands it to the ad object (no Java here, so no calls).
    public sealed class DislikeInteractionCallback
    {
        public DislikeInteractionCallback(IDislikeInteractionListener listener) { }
    }

    public static class SDK
    {
        public static AdNative CreateAdNative() => new AdNative();
    }

    public sealed class AdSlot
    {
        // Only what the stand-in prints; the other settings are taken and dropped.
        internal string CodeId, RewardName;
        internal int RewardAmount;

        public sealed class Builder
        {
            readonly AdSlot s = new AdSlot();
            public Builder SetCodeId(string v) { s.CodeId = v; return this; }
            public Builder SetSupportDeepLink(bool v) => this;
            public Builder SetImageAcceptedSize(int w, int h) => this;
            public Builder SetRewardName(string v) { s.RewardName = v; return this; }
            public Builder SetRewardAmount(int v) { s.RewardAmount = v; return this; }
            public Builder SetUserID(string v) => this;
            public Builder SetMediaExtra(string v) => this;
            public Builder SetOrientation(AdOrientation v) => this;
            public AdSlot Build() => s;
        }
    }

    public sealed class AdNative
    {
        /// <summary>
        /// This stub's load always succeeds and never calls OnError, while the real SDK fetches the
        /// ad over the network and reports failures through OnError.
        /// </summary>
        public void LoadRewardVideoAd(AdSlot slot, IRewardVideoAdListener listener)
        {
            Engine.Out.WriteLine("[ad] load reward video " + slot.CodeId);
            Engine.Post(() =>
            {
                Engine.Out.WriteLine("[ad] loaded");
                Engine.Invoke(() => listener.OnRewardVideoAdLoad(new RewardVideoAd(slot)));
                Engine.Post(() => { Engine.Out.WriteLine("[ad] cached"); Engine.Invoke(listener.OnRewardVideoCached); });
            });
        }
    }

    public sealed class RewardVideoAd
    {
        const float PlaySeconds = 2f;
        readonly AdSlot slot;
        IRewardAdInteractionListener interaction;
        internal RewardVideoAd(AdSlot slot) => this.slot = slot;

        public void SetRewardAdInteractionListener(IRewardAdInteractionListener listener) => interaction = listener;
        /// <summary>
        /// The listener is ignored here, so no download callback ever fires, while the real SDK
        /// reports app-download progress to it.
        /// </summary>
        public void SetDownloadListener(IAppDownloadListener listener) { }

        public void ShowRewardVideoAd()
        {
            var l = interaction;
            Engine.Out.WriteLine("[ad] show");
            if (l == null) return;
            // The ad's own screen takes the focus, as on Android, and gives it back after the close.
            Engine.Post(() => { Engine.SetFocus(false); Engine.Invoke(l.OnAdShow); });
            Engine.After(PlaySeconds, () =>
            {
                Engine.Out.WriteLine($"[ad] complete, reward {slot.RewardAmount} {slot.RewardName}, close");
                Engine.Invoke(l.OnVideoComplete);
                Engine.Invoke(() => l.OnRewardVerify(true, slot.RewardAmount, slot.RewardName));
                Engine.Invoke(l.OnAdClose);
                Engine.SetFocus(true);
            });
        }
    }
}
