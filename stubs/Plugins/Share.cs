// Stand-in for Plugin.Share: the phone's share sheet; the device reports `share <url> <message>`.
using System.Threading.Tasks;
using Plugin.Share.Abstractions;
using Xamarin.Forms.Platform;

namespace Plugin.Share.Abstractions
{
    public interface IShare
    {
        Task<bool> ShareLink(string url, string message = null, string title = null);
    }
}

namespace Plugin.Share
{
    public static class CrossShare
    {
        public static IShare Current { get; } = new DeviceShare();

        class DeviceShare : IShare
        {
            public Task<bool> ShareLink(string url, string message = null, string title = null)
            {
                // No share sheet opens and the title is dropped, unlike the plugin.
                DeviceRequests.Report("share " + url + " " + message);
                return Task.FromResult(true);
            }
        }
    }
}
