/*
 * Runs one parameterized statement per call on EDMPro.db in the program's base directory, each
 * time on a new connection that CreateCommand opens. ExecuteNonQuery and ExecuteDataSet close the
 * command and connection before they return. ExecuteDataReader leaves the connection open inside
 * the reader, so the caller must dispose the reader to close it.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace EDMPro.Common
{
	/// <summary>
	/// Runs statements on the program's SQLite file beside the program; SQLite creates the file
	/// when it is absent.
	/// </summary>
	internal static class SQLiteHelper
	{
		private static readonly string ConnectionString = new SQLiteConnectionStringBuilder
		{
			DataSource = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EDMPro.db")
		}.ConnectionString;

		private static SQLiteCommand CreateCommand(string commandText, SQLiteParameter[] parameters)
		{
			// The opened connection is reachable only through command.Connection, so every caller
			// must close it through the command.
			SQLiteConnection connection = new SQLiteConnection(ConnectionString);
			connection.Open();
			SQLiteCommand command = new SQLiteCommand(commandText, connection);
			command.Parameters.AddRange(parameters);
			return command;
		}

		public static int ExecuteNonQuery(string commandText, SQLiteParameter[] parameters)
		{
			// The second using closes the connection that CreateCommand opened. Disposing the
			// command alone is not relied on to do that.
			using (SQLiteCommand command = CreateCommand(commandText, parameters))
			using (command.Connection)
				return command.ExecuteNonQuery();
		}

		/// <summary>
		/// The connection closes with the reader.
		/// </summary>
		public static SQLiteDataReader ExecuteDataReader(string commandText, SQLiteParameter[] parameters)
		{
			return CreateCommand(commandText, parameters).ExecuteReader(CommandBehavior.CloseConnection);
		}

		public static DataSet ExecuteDataSet(string commandText, SQLiteParameter[] parameters)
		{
			// The DataSet is created outside the usings so it stays filled after the connection
			// closes. Fill adds one table per result set.
			DataSet result = new DataSet();
			using (SQLiteCommand command = CreateCommand(commandText, parameters))
			using (command.Connection)
			using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
				adapter.Fill(result);
			return result;
		}
	}
}
