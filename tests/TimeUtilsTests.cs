using System;
using System.IO;
using Common.Helpers;
using CookieSpy.Client.Adapters;
using Xunit;

namespace CookieSpy.Client.Tests
{
	public class TimeUtilsTests
	{
		[Fact]
		public void ReadDateTurnsOperaSecondsIntoLocalTime()
		{
			// 0x12 date payload: a 2-byte length, then 4 big-endian bytes of seconds since 1970.
			var stream = new MemoryStream(new byte[] { 0, 4, 0x50, 0x00, 0x00, 0x00 });

			DateTime date = stream.ReadDate();

			Assert.Equal(new DateTime(2012, 7, 13, 11, 1, 20, DateTimeKind.Utc), date.ToUniversalTime());
			Assert.Equal(DateTimeKind.Local, date.Kind);
			Assert.Equal(TimeUtils.FromUInt64(0x50000000), date);
		}
	}
}
