/*
 * Best-of video feed reply: the ApiResponse status fields plus a list of MediaData videos.
 */
using System.Net.Http;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using WelveRel.BusinessLogic;
using Plugin.Share;
using WelveRel.BusinessData;

namespace WelveRel.Network {
	public class VHSVideoFeedResponse : ApiResponse {
		public List<MediaData> Videos;
	}
}
