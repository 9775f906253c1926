/*
 * Reads, deletes and updates the cookies of a store kept in one SQLite table. A cookie's row is
 * found by its host, path and name; the derived class names the table, its columns and how the
 * expiry is stored. Every failure reaches the caller as a BrowserAdapterException.
 */
using System;
using System.IO;
using CookieSpy.Client.Model;
using CookieSpy.Client.Properties;
using CookieSpy.Client.ViewModels;
using Microsoft.Data.Sqlite;

namespace CookieSpy.Client.Adapters
{
	public abstract class SqLiteAdapterBase : BrowserAdapterBase
	{
		readonly string table;
		readonly string hostColumn;
		readonly string expiresColumn;
		readonly string secureColumn;
		readonly string httpOnlyColumn;

		static SqLiteAdapterBase()
		{
			SQLitePCL.raw.SetProvider(new SQLitePCL.SQLite3Provider_e_sqlite3());
		}

		protected SqLiteAdapterBase(string name, string processName, string table, string hostColumn,
			string expiresColumn, string secureColumn, string httpOnlyColumn)
			: base(name, processName)
		{
			this.table = table;
			this.hostColumn = hostColumn;
			this.expiresColumn = expiresColumn;
			this.secureColumn = secureColumn;
			this.httpOnlyColumn = httpOnlyColumn;
		}

		/// <summary>
		/// Read each time the store is opened.
		/// </summary>
		protected abstract string CookiesFilePath { get; }

		protected abstract DateTime? ToExpires(long storedValue);

		protected abstract long FromExpires(DateTime? expires);

		public override bool IsInstalled
		{
			get
			{
				try
				{
					return File.Exists(CookiesFilePath);
				}
				catch (Exception)
				{
					return false;
				}
			}
		}

		public override bool IsUpdateSupported { get { return true; } }

		public override CookieCollection GetCookies()
		{
			try
			{
				var cookies = new CookieCollection();
				using (SqliteConnection connection = Open())
				using (SqliteCommand command = connection.CreateCommand())
				{
					command.CommandText = string.Format("SELECT {0}, path, name, value, {1}, {2}, {3} FROM {4}",
						hostColumn, expiresColumn, secureColumn, httpOnlyColumn, table);
					using (SqliteDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							Cookie cookie = CreateCookieSafe(
								reader.IsDBNull(0) ? null : reader.GetString(0),
								reader.IsDBNull(1) ? null : reader.GetString(1),
								reader.IsDBNull(2) ? null : reader.GetString(2),
								reader.IsDBNull(3) ? null : reader.GetString(3),
								expires: ToExpires(reader.IsDBNull(4) ? 0 : reader.GetInt64(4)),
								secure: !reader.IsDBNull(5) && reader.GetInt64(5) != 0,
								httpOnly: !reader.IsDBNull(6) && reader.GetInt64(6) != 0);

							if (cookie != null) cookies.Add(cookie);
						}
					}
				}
				return cookies;
			}
			catch (Exception ex)
			{
				throw new BrowserAdapterException(string.Format(Resources.SqLiteAdapterBase_CantLoadCookies, ex.Message), ex);
			}
		}

		protected override bool DeleteCookiesCore(Cookie[] cookies)
		{
			try
			{
				using (SqliteConnection connection = Open())
				using (SqliteTransaction transaction = connection.BeginTransaction())
				{
					foreach (Cookie cookie in cookies)
					{
						using (SqliteCommand command = connection.CreateCommand())
						{
							command.Transaction = transaction;
							command.CommandText = string.Format("DELETE FROM {0} WHERE {1} = $host AND path = $path AND name = $name",
								table, hostColumn);
							AddKey(command, cookie.Domain, cookie.Path, cookie.Name);
							command.ExecuteNonQuery();
						}
					}
					transaction.Commit();
				}
				return true;
			}
			catch (Exception ex)
			{
				throw new BrowserAdapterException(string.Format(Resources.SqLiteAdapterBase_CantDeleteCookies, ex.Message), ex);
			}
		}

		/// <summary>
		/// Writes the new cookie's values to the row of the old cookie's host, path and name.
		/// </summary>
		public override bool UpdateCookies(CookieViewModel oldCookie, CookieViewModel newCookie)
		{
			try
			{
				using (SqliteConnection connection = Open())
				using (SqliteCommand command = connection.CreateCommand())
				{
					command.CommandText = string.Format(
						"UPDATE {0} SET {1} = $newHost, path = $newPath, name = $newName, value = $value, {2} = $expires, {3} = $secure, {4} = $httpOnly " +
						"WHERE {1} = $host AND path = $path AND name = $name",
						table, hostColumn, expiresColumn, secureColumn, httpOnlyColumn);
					AddKey(command, oldCookie.Host, oldCookie.Path, oldCookie.Name);
					command.Parameters.AddWithValue("$newHost", newCookie.Host ?? string.Empty);
					command.Parameters.AddWithValue("$newPath", newCookie.Path ?? string.Empty);
					command.Parameters.AddWithValue("$newName", newCookie.Name ?? string.Empty);
					command.Parameters.AddWithValue("$value", newCookie.Value ?? string.Empty);
					command.Parameters.AddWithValue("$expires", FromExpires(newCookie.Expires));
					command.Parameters.AddWithValue("$secure", newCookie.Secure ? 1 : 0);
					command.Parameters.AddWithValue("$httpOnly", newCookie.HttpOnly ? 1 : 0);
					return command.ExecuteNonQuery() > 0;
				}
			}
			catch (Exception ex)
			{
				throw new BrowserAdapterException(string.Format(Resources.SqLiteAdapterBase_CantUpdateCookies, ex.Message), ex);
			}
		}

		SqliteConnection Open()
		{
			var builder = new SqliteConnectionStringBuilder
			{
				DataSource = CookiesFilePath,
				Mode = SqliteOpenMode.ReadWrite,
				Pooling = false
			};
			var connection = new SqliteConnection(builder.ToString());
			connection.Open();
			return connection;
		}

		static void AddKey(SqliteCommand command, string host, string path, string name)
		{
			command.Parameters.AddWithValue("$host", host ?? string.Empty);
			command.Parameters.AddWithValue("$path", path ?? string.Empty);
			command.Parameters.AddWithValue("$name", name ?? string.Empty);
		}
	}
}
