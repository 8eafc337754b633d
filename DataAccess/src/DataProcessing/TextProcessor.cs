/*
 * Provides regex checks, a deduplicating match extractor and two SQLite calls, and takes every
 * pattern, SQL text, separator, default value and parameter name from Resources.ResourceLookup by
 * integer key. The public methods send each string, regex, list, reader and parameter operation
 * through small internal static helpers that take object arguments and cast them. A wrong runtime
 * type therefore fails with an InvalidCastException inside the helper rather than at the caller.
 * The constructor runs the startup initializer before any per-instance setup.
 */
using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using System.Data.SQLite;
using System.Runtime.CompilerServices;
namespace DataProcessing
{
	internal partial class TextProcessor
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool MatchesPattern(object text)
		{
			// Passing null gives a null string to Regex.IsMatch, which throws
			// ArgumentNullException rather than returning false.
			return IsRegexMatch(text,Resources.ResourceLookup.GetString(3236));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool MatchesExcludedPattern(object text)
		{
			return IsRegexMatch(text,Resources.ResourceLookup.GetString(3440));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ExtractMatchedValue(string input)
		{
			string result=string.Empty;
			// A null input throws on ToString; trimmed text of length zero returns the empty
			// result at once.
			string text=(string)TrimString(input.ToString());
			if(GetStringLength(text)<1)
				return result;
			StringBuilder matched=new StringBuilder();
			string pattern=Resources.ResourceLookup.GetString(3470);
			string separator=Resources.ResourceLookup.GetString(3562);
			// A found match always lies inside text, and a failed Match has an empty Value, so
			// this test in effect passes only when the first match is non-empty.
			if(StringContains(text,GetCaptureValue(RegexMatch(text,pattern)))
				&& GetStringLength(GetCaptureValue(RegexMatch(text,pattern)).ToString())>0)
			{
				MatchCollection matches=(MatchCollection)RegexMatches(text,pattern);
				for(int i=0;i<GetMatchCount(matches);i++)
				{
					string item=(string)TrimString(GetMatchAt(matches,i).ToString());
					if(GetStringLength(item)>0)
					{
						AppendText(matched,item);
						AppendText(matched,separator);
					}
				}
			}
			// Only ';' splits the collected text, so items are broken apart only where the items
			// or the resource separator contain ';'.
			string[] parts=(string[])SplitByChars(TrimString(matched.ToString()),new char[]{';'});
			ArrayList unique=new ArrayList();
			// Example: parts "a", " a", "b", "" trim to "a", "a", "b", "" and keep "a", "b", "" in
			// first-seen order; ArrayList.Contains uses string equality, so "A" and "a" both
			// survive.
			for(int i=0;i<parts.Length;i++)
			{
				if(!ListContains(unique,TrimString(parts[i].ToString())))
					ListAdd(unique,TrimString(parts[i].ToString()));
			}
			string[] values=(string[])ListToArray(unique,typeof(string));
			StringBuilder joined=new StringBuilder();
			for(int i=0;i<values.Length;i++)
			{
				string value=(string)TrimString(values[i].ToString());
				// Skips the empty entry a trailing ';' leaves behind, so it never produces a
				// doubled separator.
				if(GetStringLength(value)>0)
				{
					AppendText(joined,value);
					AppendText(joined,separator);
				}
			}
			// Trim strips only whitespace, so a trailing separator that is not whitespace stays on
			// the result.
			result=(string)TrimString(joined.ToString());
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsDivisibleBy69(object value)
		{
			// int.Parse throws FormatException on non-numeric text and OverflowException past
			// Int32; "0" and "-138" both return true.
			return ParseInt(value)%69==0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string QueryFirstValue()
		{
			// This resource value is returned unchanged when the query yields no rows.
			string value=Resources.ResourceLookup.GetString(3568);
			string sql=Resources.ResourceLookup.GetString(3636);
			SQLiteDataReader reader=EDMPro.Common.SQLiteHelper.ExecuteDataReader(sql,new SQLiteParameter[0]);
			// Each row overwrites value, so the result is column 0 of the last row read.
			while(ReadRow(reader))
			{
				// A NULL column comes back as DBNull, whose ToString is empty, so the result is
				// then an empty string.
				value=(string)TrimString(ReadValue(reader,0).ToString());
			}
			CloseReader(reader);
			return value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int ExecuteUpdate(object value)
		{
			string sql=Resources.ResourceLookup.GetString(3710);
			SQLiteParameter[] parameters=new SQLiteParameter[1];
			// The resource name must match the placeholder in the SQL from key 3710; the value is
			// always bound as its ToString text, and the count from ExecuteNonQuery is returned as
			// is.
			parameters[0]=new SQLiteParameter(Resources.ResourceLookup.GetString(3800));
			SetParameterValue(parameters[0],value.ToString());
			return EDMPro.Common.SQLiteHelper.ExecuteNonQuery(sql,parameters);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TextProcessor()
		{
			// Initialize runs before InitializeInstance receives this instance.
			Initialize();
			InitializeInstance(this);
		}

		/// <summary>
		/// Helpers from here down only cast their object arguments and make one framework call, so
		/// callers must pass exactly the types cast here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsRegexMatch(object input,object pattern)
		{
			return Regex.IsMatch((string)input,(string)pattern);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object TrimString(object text)
		{
			return ((string)text).Trim();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetStringLength(object text)
		{
			return ((string)text).Length;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object RegexMatch(object input,object pattern)
		{
			return Regex.Match((string)input,(string)pattern);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCaptureValue(object capture)
		{
			return ((Capture)capture).Value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool StringContains(object text,object value)
		{
			return ((string)text).Contains((string)value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object RegexMatches(object input,object pattern)
		{
			return Regex.Matches((string)input,(string)pattern);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMatchAt(object matches,int index)
		{
			return ((MatchCollection)matches)[index];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object AppendText(object builder,object text)
		{
			return ((StringBuilder)builder).Append((string)text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetMatchCount(object matches)
		{
			return ((MatchCollection)matches).Count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object SplitByChars(object text,object separators)
		{
			return ((string)text).Split((char[])separators);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ListContains(object list,object item)
		{
			return ((ArrayList)list).Contains(item);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ListAdd(object list,object item)
		{
			return ((ArrayList)list).Add(item);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ListToArray(object list,Type type)
		{
			return ((ArrayList)list).ToArray(type);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ParseInt(object text)
		{
			return int.Parse((string)text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ReadValue(object reader,int index)
		{
			return ((System.Data.Common.DbDataReader)reader).GetValue(index);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ReadRow(object reader)
		{
			return ((System.Data.Common.DbDataReader)reader).Read();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CloseReader(object reader)
		{
			((System.Data.Common.DbDataReader)reader).Close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetParameterValue(object parameter,object value)
		{
			((System.Data.Common.DbParameter)parameter).Value = value;
		}

		/// <summary>
		/// Called first by the constructor, so each new instance triggers
		/// StartupInitializer.Initialize.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Initialize()
		{
			Protector.StartupInitializer.Initialize();
		}
	}
}
