/*
 * Runs SQL text against PostgreSQL through one NpgsqlConnection per instance, whose connection
 * string is built from string-table pieces and Licensing2.LicenseState fields. FillDataSet opens
 * and closes the connection on each call. ExecuteReader leaves it open and records its command in
 * static fields so CancelActiveCommand can abort it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Npgsql;

namespace Database
{
	internal class DatabaseClient
	{
		public NpgsqlConnection Connection;

		/// <summary>
		/// Set by ExecuteReader; CancelActiveCommand throws if no reader has run yet.
		/// </summary>
		internal static NpgsqlCommand ActiveCommand;

		public static bool IsInitialized;

		public static NpgsqlCommand ReaderCommand;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DatabaseClient()
		{
			// Rewrites the static aWj3STwCRJ in place before it is spliced into the connection
			// string, so the change persists for every later reader of that field.
			Licensing2.LicenseState.aWj3STwCRJ = Licensing2.LicenseState.aWj3STwCRJ.Replace(LocalText.StringTable.jJvQsjMKLXY(0), LocalText.StringTable.jJvQsjMKLXY(16));
			string text = LocalText.StringTable.jJvQsjMKLXY(22) + Licensing2.LicenseState.zkV39MHl9U + LocalText.StringTable.jJvQsjMKLXY(40) + Licensing2.LicenseState.Dby33OB0FK + LocalText.StringTable.jJvQsjMKLXY(56) + Licensing2.LicenseState.w3Y3wryqGg + LocalText.StringTable.jJvQsjMKLXY(70) + Licensing2.LicenseState.poQ3xm6AmG + LocalText.StringTable.jJvQsjMKLXY(84) + Licensing2.LicenseState.aWj3STwCRJ + LocalText.StringTable.jJvQsjMKLXY(108);
			// Only builds the connection object; nothing is opened until a query method runs.
			Connection = new NpgsqlConnection(text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataSet FillDataSet(string sql)
		{
			DataSet dataSet = new DataSet();
			// Any failure is passed to the caller, and the connection is closed afterwards.
			try
			{
				// Opens only when the connection is not already open.
				if (Connection.State != ConnectionState.Open)
				{
					Connection.Open();
				}
				// Each result set the query returns becomes one table in dataSet.
				new NpgsqlDataAdapter(sql, Connection).Fill(dataSet);
			}
			finally
			{
				Connection.Close();
			}
			return dataSet;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RunCommand(string sql)
		{
			try
			{
				// Opens without checking State, unlike FillDataSet and ExecuteReader.
				Connection.Open();
				DbCommand dbCommand = Connection.CreateCommand();
				dbCommand.CommandText = sql;
				dbCommand.CommandType = CommandType.Text;
				dbCommand.CommandTimeout = 0;
				dbCommand.ExecuteNonQuery();
				Connection.Close();
				Connection.Dispose();
			}
			catch (OleDbException)
			{
				if (Connection.State == ConnectionState.Closed)
				{
					Connection.Close();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CloseConnection()
		{
			Connection.Close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CancelActiveCommand()
		{
			// Clears the pool before and after Cancel, then disposes the command's connection and
			// swaps in a new one that has no connection string.
			NpgsqlConnection.ClearPool(ActiveCommand.Connection);
			ActiveCommand.Cancel();
			NpgsqlConnection.ClearPool(ActiveCommand.Connection);
			ActiveCommand.Connection.Dispose();
			ActiveCommand.Connection = new NpgsqlConnection();
			try
			{
				Process.GetProcessById(ActiveCommand.Connection.ProcessID).Close();
			}
			catch (Exception)
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public NpgsqlDataReader ExecuteReader(string sql)
		{
			if (Connection.State != ConnectionState.Open)
			{
				Connection.Open();
			}
			// Stored in both static fields so CancelActiveCommand can stop the query while the
			// caller is still reading.
			ReaderCommand = new NpgsqlCommand(sql, Connection);
			ReaderCommand.CommandTimeout = 0;
			ActiveCommand = ReaderCommand;
			// The connection stays open for the reader until CloseConnection or a later
			// FillDataSet closes it.
			return ReaderCommand.ExecuteReader();
		}
	}
}
