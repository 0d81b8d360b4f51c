/*
 * Carries a login's access token and reports its expiry as the local construction time plus
 * expiresIn seconds.
 */
using System;
using Newtonsoft.Json;

namespace WelveRel.Network
{
	public class AuthorisationUserInfo : UserInfo
	{
		public String access_token;
		public int expiresIn;
		private DateTime objectCreationTime;
		public DateTime TokenExpireTime
		{
			get{ return objectCreationTime + TimeSpan.FromSeconds(expiresIn); }
		}
		public AuthorisationUserInfo()
		{
			objectCreationTime = DateTime.Now;
		}
	}
}
