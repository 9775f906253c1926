using System.Collections.Generic;

namespace CookieSpy.Client.Model
{
	/// <summary>
	/// The cookies that an adapter reads from a browser's store.
	/// </summary>
	public class CookieCollection : List<Cookie>
	{
	}
}
