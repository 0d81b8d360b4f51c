// The start: the phone head's entry point on the console platform (stands in for the Android/iOS app head)
using System;
using System.IO;
using Xamarin.Forms.Platform;

namespace WelveRel.Console
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			// WELVEREL_API is read by the app's ApiImplementation itself
			string dataFolder = Environment.GetEnvironmentVariable("WELVEREL_DATA");
			if (string.IsNullOrEmpty(dataFolder))
				dataFolder = "welverel-data";
			dataFolder = Path.GetFullPath(dataFolder);
			Directory.CreateDirectory(dataFolder);

			var platform = new ConsolePlatform(dataFolder);
			Head.Setup(platform, dataFolder);
			platform.Start(() => new WelveRel.App());
			platform.Run(System.Console.In, System.Console.Out);
			return 0;
		}
	}
}
