/*
 * Exposes the running assembly's version and the instance id kept in settings, which stays empty
 * until App.EnsureInstanceId has run.
 */
using System;
using System.Deployment.Application;
using System.Reflection;
using CookieSpy.Client.Properties;

namespace CookieSpy.Client.Helpers
{
	internal static class AppUtils
	{
		public static Version Version
		{
			get
			{
				Assembly assembly = Assembly.GetExecutingAssembly();
				return assembly.GetName().Version;
			}
		}

		public static string InstanceId
		{
			get { return Settings.Default.InstanceID; }
		}
	}
}
