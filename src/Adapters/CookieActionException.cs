/*
 * Exception for a failed action on a cookie, keeping the underlying exception as its inner
 * exception.
 */
using System;

namespace CookieSpy.Client.Adapters
{
	/// <summary>
	/// Exception thrown if an action on a cookie failed.
	/// </summary>
	public class CookieActionException : Exception
	{
		public CookieActionException(string message, Exception originalException)
			: base(message, originalException) 
		{ }
	}
}
