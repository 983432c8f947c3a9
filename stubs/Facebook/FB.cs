// Stand-in for the Facebook sign-in service (not the real SDK, no network): signs in one stand-in
// user whose id and token come from its settings, the environment variables FB_STANDIN_USER_ID
// and FB_STANDIN_TOKEN, and reports the result to the caller's callback. With either setting unset
// the sign-in is refused.
using System;

namespace Facebook
{
	public static class FB
	{
		public static bool IsLoggedIn;
		public static string UserId = "";
		public static string AccessToken = "";

		public static void Login(Action<bool> callback)
		{
			UserId = Environment.GetEnvironmentVariable("FB_STANDIN_USER_ID") ?? "";
			AccessToken = Environment.GetEnvironmentVariable("FB_STANDIN_TOKEN") ?? "";
			IsLoggedIn = UserId != "" && AccessToken != "";
			callback(IsLoggedIn);
		}
	}
}
