/*
 * Shapes a video feed reply: an ApiResponse holding a list of items, each wrapping a single
 * RBFeedVideoData clip.
 */
using System.Net.Http;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using WelveRel.BusinessLogic;
using Plugin.Share;
using WelveRel.BusinessData;

namespace WelveRel.Network
{
	public class RBVideoFeedResponse : ApiResponse
	{
        public List<RBVideoFeedJSONItem> items { get; set; }
	}

    public class RBVideoFeedJSONItem
	{
        public RBFeedVideoData clip { get; set; }
    }
}
