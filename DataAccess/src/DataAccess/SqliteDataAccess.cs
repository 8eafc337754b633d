/*
 * Wraps a set of fixed SQLite statements behind small methods that bind parameters and pass each
 * command to SQLiteHelper. Both the command text and the parameter names are fetched by index from
 * ResourceLookup. Writes return the integer from SQLiteHelper.ExecuteNonQuery, and whole-result
 * reads return a DataSet. Single-row reads loop over a SQLiteDataReader, keep the trimmed columns
 * of the last row, and close the reader. The class holds no fields; calls link only where
 * ExecuteUpdate checks RecordExists first and GetFirstValue passes what it read on to
 * ExecuteWithParameter.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Runtime.CompilerServices;
using EDMPro.Common;
using Resources;

namespace DataAccess
{
	/// <summary>
	/// Stateless, so static and instance members behave alike; instance methods need an object only
	/// to be called.
	/// </summary>
	internal class SqliteDataAccess
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int ExecuteUpdate(string value)
		{
			int result=0;
			// The write runs only when RecordExists finds no row for the same value, so an
			// existing value makes this return 0 without executing anything.
			if (!RecordExists(value))
			{
				string commandText=ResourceLookup.GetString(36);
				// Resource 184 is the parameter name shared by RecordExists, GetStringPair and
				// ExecuteWithParameter, so all of them bind their single value under one name.
				SQLiteParameter[] parameters=new SQLiteParameter[1]{new SQLiteParameter(ResourceLookup.GetString(184))};
				parameters[0].Value=value;
				result=SQLiteHelper.ExecuteNonQuery(commandText,parameters);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool RecordExists(object value)
		{
			bool result=false;
			string commandText=ResourceLookup.GetString(210);
			SQLiteParameter[] parameters=new SQLiteParameter[1]{new SQLiteParameter(ResourceLookup.GetString(184))};
			parameters[0].Value=value;
			SQLiteDataReader reader=SQLiteHelper.ExecuteDataReader(commandText,parameters);
			// Any row at all sets the flag; the loop still drains every row before the reader is
			// closed.
			while (reader.Read())
			{
				result=true;
			}
			reader.Close();
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int SaveEntry(string value, char code, string text)
		{
			string commandText=ResourceLookup.GetString(322);
			SQLiteParameter[] parameters=new SQLiteParameter[3]
			{
				new SQLiteParameter(ResourceLookup.GetString(546)),
				new SQLiteParameter(ResourceLookup.GetString(184)),
				new SQLiteParameter(ResourceLookup.GetString(578))
			};
			// The char is bound as a one-character string, e.g. 'A' becomes "A"; DeleteByCode
			// binds its code the same way under the same name.
			parameters[0].Value=code.ToString();
			parameters[1].Value=value;
			parameters[2].Value=text;
			int result=SQLiteHelper.ExecuteNonQuery(commandText,parameters);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int ExecuteStatement()
		{
			string commandText=ResourceLookup.GetString(612);
			return SQLiteHelper.ExecuteNonQuery(commandText,new SQLiteParameter[0]);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetFirstValue()
		{
			string result=string.Empty;
			string commandText=ResourceLookup.GetString(742);
			SQLiteDataReader reader=SQLiteHelper.ExecuteDataReader(commandText,new SQLiteParameter[0]);
			// Each row overwrites the result, so with several rows the last one wins; with no rows
			// the result stays empty.
			while (reader.Read())
			{
				result=reader.GetString(0).Trim();
			}
			reader.Close();
			// Runs after the reader is closed and always fires, passing the trimmed value read, or
			// the empty string if no row came back.
			ExecuteWithParameter(result);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int ExecuteWithParameter(object value)
		{
			string commandText=ResourceLookup.GetString(904);
			SQLiteParameter[] parameters=new SQLiteParameter[1]{new SQLiteParameter(ResourceLookup.GetString(184))};
			parameters[0].Value=value;
			int result=SQLiteHelper.ExecuteNonQuery(commandText,parameters);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int RunWithoutParameters()
		{
			string commandText=ResourceLookup.GetString(1044);
			int result=SQLiteHelper.ExecuteNonQuery(commandText,new SQLiteParameter[0]);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetFirstInt()
		{
			int result=0;
			string commandText=ResourceLookup.GetString(1162);
			SQLiteDataReader reader=SQLiteHelper.ExecuteDataReader(commandText,new SQLiteParameter[0]);
			// With no rows the method returns 0; with several, the last row's first column.
			while (reader.Read())
			{
				result=reader.GetInt32(0);
			}
			reader.Close();
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string[] GetStringPair(object id)
		{
			// Both slots start as empty strings, so a missing row yields two empty strings rather
			// than nulls.
			string[] array=new string[2];
			array[0]=string.Empty;
			array[1]=string.Empty;
			string commandText=ResourceLookup.GetString(1278);
			SQLiteParameter[] parameters=new SQLiteParameter[1]{new SQLiteParameter(ResourceLookup.GetString(184))};
			parameters[0].Value=id;
			SQLiteDataReader reader=SQLiteHelper.ExecuteDataReader(commandText,parameters);
			while (reader.Read())
			{
				array[0]=reader.GetString(0).Trim();
				array[1]=reader.GetString(1).Trim();
			}
			reader.Close();
			return array;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int[] GetIntPair()
		{
			// A fresh int array is zeroed, so no row gives {0, 0}.
			int[] array=new int[2];
			string commandText=ResourceLookup.GetString(1442);
			SQLiteDataReader reader=SQLiteHelper.ExecuteDataReader(commandText,new SQLiteParameter[0]);
			while (reader.Read())
			{
				array[0]=reader.GetInt32(0);
				array[1]=reader.GetInt32(1);
			}
			reader.Close();
			return array;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int ExecuteWithTwoIds(int firstId, int secondId)
		{
			string commandText=ResourceLookup.GetString(1548);
			SQLiteParameter[] parameters=new SQLiteParameter[2]
			{
				new SQLiteParameter(ResourceLookup.GetString(1704)),
				new SQLiteParameter(ResourceLookup.GetString(1734))
			};
			// Values bind by position: firstId to the name from resource 1704, secondId to the one
			// from 1734.
			parameters[0].Value=firstId;
			parameters[1].Value=secondId;
			int result=SQLiteHelper.ExecuteNonQuery(commandText,parameters);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataSet GetDataSetByCode(char code)
		{
			string commandText=string.Empty;
			// Only '1', '2' and '3' pick a command text; each runs without parameters.
			if (code=='1')
			{
				commandText=ResourceLookup.GetString(1760);
			}
			else if (code=='2')
			{
				commandText=ResourceLookup.GetString(1878);
			}
			else if (code=='3')
			{
				commandText=ResourceLookup.GetString(1996);
			}
			return SQLiteHelper.ExecuteDataSet(commandText,new SQLiteParameter[0]);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int DeleteByCode(char code)
		{
			string commandText=ResourceLookup.GetString(2156);
			SQLiteParameter[] parameters=new SQLiteParameter[1]{new SQLiteParameter(ResourceLookup.GetString(546))};
			parameters[0].Value=code.ToString();
			int result=SQLiteHelper.ExecuteNonQuery(commandText,parameters);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataSet LoadDataSet()
		{
			string commandText=ResourceLookup.GetString(2274);
			DataSet result=SQLiteHelper.ExecuteDataSet(commandText,new SQLiteParameter[0]);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int ExecuteFixedCommand()
		{
			string commandText=ResourceLookup.GetString(2348);
			int result=SQLiteHelper.ExecuteNonQuery(commandText,new SQLiteParameter[0]);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int ExecuteByName(string name)
		{
			string commandText=ResourceLookup.GetString(2396);
			SQLiteParameter[] parameters=new SQLiteParameter[1]{new SQLiteParameter(ResourceLookup.GetString(2516))};
			parameters[0].Value=name;
			int result=SQLiteHelper.ExecuteNonQuery(commandText,parameters);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int InsertThreeFields(string first, string second, string third)
		{
			string commandText=ResourceLookup.GetString(2546);
			SQLiteParameter[] parameters=new SQLiteParameter[3]
			{
				new SQLiteParameter(ResourceLookup.GetString(2738)),
				new SQLiteParameter(ResourceLookup.GetString(2768)),
				new SQLiteParameter(ResourceLookup.GetString(2792))
			};
			// Arguments map in order to the names from resources 2738, 2768 and 2792.
			parameters[0].Value=first;
			parameters[1].Value=second;
			parameters[2].Value=third;
			int result=SQLiteHelper.ExecuteNonQuery(commandText,parameters);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string[] GetTripleValues()
		{
			// Unlike GetStringPair, the slots are not preset, so with no row all three entries are
			// null.
			string[] array=new string[3];
			string commandText=ResourceLookup.GetString(2818);
			SQLiteDataReader reader=SQLiteHelper.ExecuteDataReader(commandText,new SQLiteParameter[0]);
			while (reader.Read())
			{
				array[0]=reader.GetString(0).Trim();
				array[1]=reader.GetString(1).Trim();
				array[2]=reader.GetString(2).Trim();
			}
			reader.Close();
			return array;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static DataSet LoadFixedDataSet()
		{
			string commandText=ResourceLookup.GetString(2874);
			return SQLiteHelper.ExecuteDataSet(commandText,new SQLiteParameter[0]);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetFirstString()
		{
			// The default comes from resource 3076 and is returned unchanged when the query yields
			// no row.
			string result=ResourceLookup.GetString(3076);
			string commandText=ResourceLookup.GetString(3084);
			SQLiteDataReader reader=SQLiteHelper.ExecuteDataReader(commandText,new SQLiteParameter[0]);
			while (reader.Read())
			{
				result=reader.GetString(0).Trim();
			}
			reader.Close();
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int ExecuteNamedCommand(string name)
		{
			string commandText=ResourceLookup.GetString(3150);
			// Same pattern as ExecuteByName, but with its own command text and parameter name.
			SQLiteParameter[] parameters=new SQLiteParameter[1]{new SQLiteParameter(ResourceLookup.GetString(3224))};
			parameters[0].Value=name;
			int result=SQLiteHelper.ExecuteNonQuery(commandText,parameters);
			return result;
		}
	}
}
