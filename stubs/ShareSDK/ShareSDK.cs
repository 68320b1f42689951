// Stand-in for the ShareSDK Unity plugin (cn.sharesdk.unity3d): prints what would be shared and answers Success on a later frame.
using System.Collections;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType { SinaWeibo = 1, QZone = 6, WeChat = 22, WeChatMoments = 23, QQ = 24 }
    public enum ResponseState { Begin, Success, Fail, Cancel }

    public class ShareContent
    {
        internal string title, text, url, titleUrl, imageUrl;
        internal int shareType;
        public void SetTitle(string v) => title = v;
        public void SetText(string v) => text = v;
        public void SetUrl(string v) => url = v;
        public void SetTitleUrl(string v) => titleUrl = v;
        public void SetImageUrl(string v) => imageUrl = v;
        public void SetShareType(int v) => shareType = v;
    }

    public class ShareSDK : MonoBehaviour
    {
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);
        public EventHandler shareHandler;
        static int lastId;

        public int ShareContent(PlatformType platform, ShareContent content)
        {
            int id = ++lastId;
            string url = content.url ?? content.titleUrl;
            Engine.Out.WriteLine($"[share] {platform}: title=\"{content.title}\" text=\"{content.text}\" url=\"{url}\"");
            var data = new Hashtable { ["platform"] = platform.ToString(), ["title"] = content.title, ["text"] = content.text, ["url"] = url };
            // Every share reports Success, whereas the real plugin passes on the platform's
            // outcome, which can also be Fail or Cancel.
            Engine.Post(() =>
            {
                if (this != null && shareHandler != null) Engine.Invoke(() => shareHandler(id, ResponseState.Success, platform, data));
            });
            return id;
        }
    }
}
