using System;
using System.Text;

namespace CookieSpy.Client.Helpers
{
	internal static class BigEndianBitUtils
	{
		public const uint MSB_VALUE = 0x80;

		/// <summary>
		///  Returns a 16-bit signed integer converted from 2 bytes
		/// at a specified position in a byte array.
		/// </summary>
		/// <param name="value">
		///  An array of bytes.
		/// </param>
		/// <param name="startIndex">
		///  The starting position within value.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// The value of value is null. </exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// startIndex is less than zero or startIndex is greater than or equal to the
		/// length of value minus 1, and is less than or equal to the length of value
		/// minus 1.</exception>
		/// <returns>
		/// A 16-bit signed integer formed by 2 bytes beginning at startIndex.</returns>
		public static short ToInt16(byte[] value, int startIndex)
		{
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}

			if (startIndex < 0 || startIndex >= value.Length - 1)
			{
				throw new ArgumentOutOfRangeException();
			}

			return (short)(value[startIndex + 1] |
							(value[startIndex]) << 8);
		}

		/// <summary>
		/// Returns a 16-bit unsigned integer converted from 2 bytes at a specified
		/// position in a byte array.
		/// </summary>
		/// <param name="value">
		/// An array of bytes.
		/// </param>
		/// <param name="startIndex">
		/// The starting position within value.
		/// </param>
		/// <returns>
		/// A 16-bit unsigned integer formed by two bytes beginning at startIndex.
		/// </returns>
		public static ushort ToUInt16(byte[] value, int startIndex)
		{
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}

			if (startIndex < 0 || startIndex >= value.Length - 1)
			{
				throw new ArgumentOutOfRangeException();
			}

			return (ushort)(value[startIndex + 1] |
							(value[startIndex]) << 8);
		}

		/// <summary>
		/// Returns a 32-bit signed integer converted from four bytes
		/// at a specified position in a byte array.
		/// </summary>
		/// <param name="value">
		/// An array of bytes.
		/// </param>
		/// <param name="startIndex">
		/// The starting position within value.
		/// </param>
		/// <returns>
		/// A 32-bit signed integer formed by four bytes beginning at startIndex.
		/// </returns>
		/// <exception cref="System.ArgumentNullException">
		/// The value of value is null. </exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// startIndex is less than zero or startIndex is greater than or equal to the
		/// length of value minus 3, and is less than or equal to the length of value
		/// minus 8.</exception>
		public static int ToInt32(byte[] value, int startIndex)
		{
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}

			if (startIndex < 0 || startIndex >= value.Length - 3)
			{
				throw new ArgumentOutOfRangeException();
			}

			return (value[startIndex + 3] |
					(value[startIndex + 2] << 8) |
					(value[startIndex + 1] << 16) |
					(value[startIndex] << 24));
		}

		/// <summary>
		/// Returns a 32-bit unsigned integer converted from four bytes
		/// at a specified position in a byte array.
		/// </summary>
		/// <param name="value">
		/// An array of bytes.
		/// </param>
		/// <param name="startIndex">
		/// The starting position within value.
		/// </param>
		/// <returns>
		/// A 32-bit unsigned integer formed by four bytes beginning at
		/// startIndex.
		/// </returns>
		public static uint ToUInt32(byte[] value, int startIndex)
		{
			return (uint)ToInt32(value, startIndex);
		}

		/// <summary>
		/// Returns a 8-bit unsigned integer converted from one byte
		/// at a specified position in a byte array.
		/// </summary>
		/// <param name="value">
		/// An array of bytes.
		/// </param>
		/// <param name="startIndex">
		/// The starting position within value.
		/// </param>
		/// <returns>
		/// An 8-bit signed integer interpreted from the byte at startindex bytes.
		/// </returns>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// If startIndex exceeds bounds.
		/// </exception>
		public static byte ToInt8(byte[] value, int startIndex)
		{
			return value[startIndex];
		}

		/// <summary>
		/// Returns a string converted from two-byte length, followed by bytes representing
		/// characters.
		/// </summary>
		/// <param name="value">
		/// An array of bytes.
		/// </param>
		/// <param name="startIndex">
		/// The starting position within value.
		/// </param>
		/// <returns>
		/// A string.</returns>
		public static string ToString(byte[] value, int startIndex)
		{
			uint length = BigEndianBitUtils.ToUInt16(value, startIndex);
			int nextIndex = startIndex + 2;
			char[] chars = Encoding.ASCII.GetChars(value, nextIndex, (int)length);
			return new String(chars);
		}

		/// <summary>
		/// Returns a 64-bit signed integer converted from eight bytes
		/// at a specified position in a byte array.
		/// </summary>
		/// <param name="value">
		/// An array of bytes.
		/// </param>
		/// <param name="startIndex">
		/// The starting position within value.
		/// </param>
		/// <returns>
		/// A 64-bit signed integer formed by eight bytes beginning at startIndex.
		/// </returns>
		/// <exception cref="System.ArgumentNullException">
		/// The value of value is null. </exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// startIndex is less than zero or startIndex is greater than or equal to the
		/// length of value minus 7, and is less than or equal to the length of value
		/// minus 8.</exception>
		public static Int64 ToInt64(byte[] value, int startIndex)
		{
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}

			if (startIndex < 0 || startIndex >= value.Length - 7)
			{
				throw new ArgumentOutOfRangeException();
			}

			return (value[startIndex + 7] |
					((Int64)value[startIndex + 6] << 8) |
					((Int64)value[startIndex + 5] << 16) |
					((Int64)value[startIndex + 4] << 24) |
					((Int64)value[startIndex + 3] << 32) |
					((Int64)value[startIndex + 2] << 40) |
					((Int64)value[startIndex + 1] << 48) |
					((Int64)value[startIndex] << 56));
		}

		/// <summary>
		/// Returns a 64-bit unsigned integer converted from eight bytes
		/// at a specified position in a byte array.
		/// </summary>
		/// <param name="value">
		/// An array of bytes.
		/// </param>
		/// <param name="startIndex">
		/// The starting position within value.
		/// </param>
		/// <returns>
		/// A 64-bit unsigned integer formed by eight bytes beginning at
		/// startIndex.
		/// </returns>
		/// <exception cref="System.ArgumentNullException">
		/// The value of value is null. </exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// startIndex is less than zero or startIndex is greater than or equal to the
		/// length of value minus 7, and is less than or equal to the length of value
		/// minus 8.</exception>
		public static UInt64 ToUInt64(byte[] value, int startIndex)
		{
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}

			if (startIndex < 0 || startIndex >= value.Length - 7)
			{
				throw new ArgumentOutOfRangeException();
			}

			return (value[startIndex + 7] |
					((UInt64)value[startIndex + 6] << 8) |
					((UInt64)value[startIndex + 5] << 16) |
					((UInt64)value[startIndex + 4] << 24) |
					((UInt64)value[startIndex + 3] << 32) |
					((UInt64)value[startIndex + 2] << 40) |
					((UInt64)value[startIndex + 1] << 48) |
					((UInt64)value[startIndex] << 56));
		}

		/// <summary>
		/// Validation helper to check is a value is flagged (MSB of the value is 1).
		/// </summary>
		/// <param name="value">
		/// Flagged value.
		/// </param>
		/// <returns>
		/// True if flag is on (MSB of the value is 1).
		/// </returns>
		public static bool IsFlag(UInt32 value)
		{
			return (value & MSB_VALUE) == MSB_VALUE;
		}

		/// <summary>
		/// Turns on the flag (MSB of the value) in a given value.
		/// </summary>
		/// <param name="value">
		/// A value to be flagged.
		/// </param>
		/// <returns>
		/// Flagged value.
		/// </returns>
		public static UInt32 GetFlag(UInt32 value)
		{
			return value | MSB_VALUE;
		}

		/// <summary>
		/// Get a byte array from an unsigned integer.
		/// </summary>
		/// <param name="value">
		/// Value to be get from.
		/// </param>
		/// <returns>
		/// An array of bytes.
		/// </returns>
		[CLSCompliant(false)]
		public static byte[] GetBytes(UInt32 value)
		{
			return new byte[] {
				(byte)(value >> 24),
				(byte)(value >> 16),
				(byte)(value >> 8),
				(byte)(value)
			};
		}

		/// <summary>
		/// Get the array of bytes from an unsigned short value, 16 bit.
		/// </summary>
		/// <param name="value">
		/// Value to get from.
		/// </param>
		/// <returns>
		/// A byte array.
		/// </returns>
		[CLSCompliant(false)]
		public static byte[] GetBytes(UInt16 value)
		{
			return new byte[] { (byte)(value >> 8), (byte)(value) };
		}

		/// <summary>
		/// Get an array of bytes from a byte value.
		/// </summary>
		/// <param name="value">
		/// Value to get from.
		/// </param>
		/// <returns>
		/// Byte array.
		/// </returns>
		[CLSCompliant(false)]
		public static byte[] GetBytes(byte value)
		{
			return new byte[] { value };
		}
	}

}
