using System;

namespace CookieSpy.Client.Model
{
	public class Cookie
	{
		bool _isReadonly;

		public Cookie()
		{
		}

		public Cookie(
			string name,
			string value,
			string path,
			string domain)
		{
			Name = name;
			Value = value;
			Path = path;
			Domain = domain;
		}

		public string Path { get; set; }

		public string Name { get; set; }

		public string Value { get; set; }

		public DateTime? Expires { get; set; }

		public bool Secure { get; set; }

		public bool HttpOnly { get; set; }

		public string Domain { get; set; }

		public bool IsReadonly
		{
			get { return IsProtected ? true : _isReadonly; }
			set { _isReadonly = value; }
		}

		public bool IsProtected { get; set; }

		/// <summary>
		/// Arbitrary data. Can be used to store an implementation-dependent identifier for this cookie.
		/// </summary>
		public object RawData { get; set; }
	}
}
