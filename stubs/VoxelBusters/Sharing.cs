// Stand-in for VoxelBusters Native Plugins (Sharing, ShareSheet): the share sheet prints its text, then closes.
using UnityEngine;
using VoxelBusters.NativePlugins;

public class Sharing
{
    public delegate void SharingCompletion(eShareResult _result);

    public void ShowView(ShareSheet _shareView, SharingCompletion _onCompletion)
    {
        Debug.Log("Share: " + _shareView.Text + (_shareView.Image != null ? " (image attached)" : ""));
        if (_onCompletion != null)
        {
            // No sheet is shown, and the result is always CLOSED, given at once.
            _onCompletion(eShareResult.CLOSED);
        }
    }
}

namespace VoxelBusters.NativePlugins
{
    public enum eShareResult
    {
        CLOSED
    }

    public class ShareSheet
    {
        public string Text { get; set; }
        public Texture2D Image { get; private set; }

        public void AttachImage(Texture2D _texture)
        {
            Image = _texture;
        }
    }
}

namespace VoxelBusters.NativePlugins.Sharing
{
    internal static class Nothing
    {
    }
}
