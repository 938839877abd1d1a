/*
 * Keeps process-wide proxy settings in static fields behind plain get/set properties, and reports
 * the name and version of the executing assembly. Because the fields are static, every caller in
 * the process shares one set of values, and no locking guards them.
 */
using System;

namespace ValroNix.NetAgent.LiveUpdate
{
	/// <summary>
	/// Summary description for GlobalsParameter.
	/// </summary>
	public class GlobalsParameter
	{
		private static bool _ProxyEnable = false;
		private static string _ProxyServer = "";
		/// <summary>
		/// Port starts at 8080 until a caller sets it; no setter checks its range or value.
		/// </summary>
		private static int _ProxyPort = 8080;
		private static string _ProxyUsername = "";
		private static string _ProxyPassword = "";
		private static ProxyAuthenType _AuthenType = ProxyAuthenType.Default;

		public static bool ProxyEnable
		{
			get 
			{
				return _ProxyEnable;
			} 
			set
			{
				_ProxyEnable = value;
			}
		}

		public static string ProxyServer
		{
			get 
			{
				return _ProxyServer;
			} 
			set 
			{
				_ProxyServer = value;
			}
		}

		public static int ProxyPort
		{
			get 
			{
				return _ProxyPort;
			} 
			set 
			{
				_ProxyPort = value;
			}
		}

		public static string ProxyUsername
		{
			get 
			{
				return _ProxyUsername;
			} 
			set 
			{
				_ProxyUsername = value;
			}
		}

		public static string ProxyPassword
		{
			get 
			{
				return _ProxyPassword;
			} 
			set 
			{
				_ProxyPassword = value;
			}
		}

		public static ProxyAuthenType AuthenType
		{
			get 
			{
				return _AuthenType;
			} 
			set 
			{
				_AuthenType = value;
			}
		}

		public static string AssemblyVersion
		{
			get 
			{
				// GetExecutingAssembly yields the assembly holding this code, read anew on each
				// get; ToString gives four parts, such as 1.2.0.0.
				return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
			}
		}

		public static string AssemblyFilename
		{
			get 
			{
				// Name is the assembly's simple name, without path or file extension.
				return System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
			}
		}
	}
}
