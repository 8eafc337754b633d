using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using System.Data.SQLite;
using System.Runtime.CompilerServices;
namespace DataProcessing
{
	internal partial class TextProcessor{
[MethodImpl(MethodImplOptions.NoInlining)]
public static  bool MatchesPattern(object e){
return IsRegexMatch(e,Resources.ResourceLookup.GetString(3236));
		} 

	[MethodImpl(MethodImplOptions.NoInlining)]
public static  bool MatchesExcludedPattern(object e){
return IsRegexMatch(e,Resources.ResourceLookup.GetString(3440));
		}

	[MethodImpl(MethodImplOptions.NoInlining)]
public string ExtractMatchedValue(string e){
string result=string.Empty;
// A null argument throws here, before any check on length.
string text=(string)TrimString(e.ToString());
if(GetStringLength(text)<1)
	return result;
StringBuilder matched=new StringBuilder();
string pattern=Resources.ResourceLookup.GetString(3470);
string separator=Resources.ResourceLookup.GetString(3562);
// Collection only runs when the first match of the pattern is non-empty. If it fails or matches
// empty text, nothing is appended and the result is an empty string.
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
// The collected text is split on ';' only. Duplicates are removed per ';'-separated piece,
// whatever the separator string is.
string[] parts=(string[])SplitByChars(TrimString(matched.ToString()),new char[]{';'});
ArrayList unique=new ArrayList();
for(int i=0;i<parts.Length;i++)
{
	// ArrayList.Contains uses Equals, so de-duplication is case-sensitive and exact after
	// trimming. The first occurrence keeps its position, so ["a", "b", "a"] becomes ["a", "b"].
	if(!ListContains(unique,TrimString(parts[i].ToString())))
		ListAdd(unique,TrimString(parts[i].ToString()));
}
string[] values=(string[])ListToArray(unique,typeof(string));
StringBuilder joined=new StringBuilder();
for(int i=0;i<values.Length;i++)
{
	string value=(string)TrimString(values[i].ToString());
	// Empty pieces, such as the one after a trailing ';', are skipped, so no separator is doubled
	// for them.
	if(GetStringLength(value)>0)
	{
		AppendText(joined,value);
		AppendText(joined,separator);
	}
}
// Trim removes only whitespace, so a non-whitespace separator still trails the last value.
result=(string)TrimString(joined.ToString());
return result;
		}

	[MethodImpl(MethodImplOptions.NoInlining)]
public static  bool IsDivisibleBy69(object e){
// int.Parse throws on null, non-numeric or out-of-range text. Zero and negative multiples count as
// divisible, since -138 % 69 == 0 and 0 % 69 == 0.
return ParseInt(e)%69==0;
		}

	[MethodImpl(MethodImplOptions.NoInlining)]
public static  string QueryFirstValue(){
string value=Resources.ResourceLookup.GetString(3568);
string sql=Resources.ResourceLookup.GetString(3636);
SQLiteDataReader reader=EDMPro.Common.SQLiteHelper.ExecuteDataReader(sql,new SQLiteParameter[0]);
// Every row overwrites value, so the last row wins. With no rows, the looked-up default is
// returned unchanged.
while(ReadRow(reader))
{
	// A DBNull column becomes an empty string through ToString.
	value=(string)TrimString(ReadValue(reader,0).ToString());
}
CloseReader(reader);
return value;
} 

	[MethodImpl(MethodImplOptions.NoInlining)]
public static  int ExecuteUpdate(object e){
string sql=Resources.ResourceLookup.GetString(3710);
SQLiteParameter[] parameters=new SQLiteParameter[1];
parameters[0]=new SQLiteParameter(Resources.ResourceLookup.GetString(3800));
// The value is always bound as its string form, and the parameter keeps it out of the SQL text.
SetParameterValue(parameters[0],e.ToString());
// Returns the number of affected rows as reported by the helper.
return EDMPro.Common.SQLiteHelper.ExecuteNonQuery(sql,parameters);
} 
	[MethodImpl(MethodImplOptions.NoInlining)]
public TextProcessor(){Initialize();
		InitializeInstance(this);}
[MethodImpl(MethodImplOptions.NoInlining)]
internal static bool IsRegexMatch(object e,object o){
// Both arguments must be strings; any other type throws InvalidCastException.
return  (bool)Regex.IsMatch((string)e,(string)o);
		}

	[MethodImpl(MethodImplOptions.NoInlining)]
internal static object TrimString(object e){
return (object)((string)e).Trim();
		}

	[MethodImpl(MethodImplOptions.NoInlining)]
internal static int GetStringLength(object e){
return (int)((string)e).Length;
		}

	[MethodImpl(MethodImplOptions.NoInlining)]
internal static object RegexMatch(object e,object o){
return  (Match)Regex.Match((string)e,(string)o);
		}

	[MethodImpl(MethodImplOptions.NoInlining)]
internal static object GetCaptureValue(object e){
return (object)((Capture)e).Value;
		}

	[MethodImpl(MethodImplOptions.NoInlining)]
internal static bool StringContains(object e,object o){
return  (bool)((string)e).Contains((string)o);
		}

	[MethodImpl(MethodImplOptions.NoInlining)]
internal static object RegexMatches(object e,object o){
return  (MatchCollection)Regex.Matches((string)e,(string)o);
		}

	[MethodImpl(MethodImplOptions.NoInlining)]
internal static object GetMatchAt(object e,int o){
return (object)((MatchCollection)e)[o];
		}

	[MethodImpl(MethodImplOptions.NoInlining)]
internal static object AppendText(object e,object o){
return  (StringBuilder)((StringBuilder)e).Append((string)o);
		}

	[MethodImpl(MethodImplOptions.NoInlining)]
internal static int GetMatchCount(object e){
return  (int)((MatchCollection)e).Count;
		}

	[MethodImpl(MethodImplOptions.NoInlining)]
internal static object SplitByChars(object e,object o){
return (object)((string)e).Split((char[])o);
		}

	[MethodImpl(MethodImplOptions.NoInlining)]
internal static bool ListContains(object e,object o){
return  (bool)((ArrayList)e).Contains(o);
		}

	[MethodImpl(MethodImplOptions.NoInlining)]
internal static int ListAdd(object e,object o){
return  (int)((ArrayList)e).Add(o);
		}

	[MethodImpl(MethodImplOptions.NoInlining)]
internal static object ListToArray(object e,Type o){
return (object)((ArrayList)e).ToArray(o);
		}

	[MethodImpl(MethodImplOptions.NoInlining)]
internal static int ParseInt(object e){
return  (int)int.Parse((string)e);}

	[MethodImpl(MethodImplOptions.NoInlining)]
internal static object ReadValue(object e,int o){
return (object)((System.Data.Common.DbDataReader)e).GetValue(o);
		}

	[MethodImpl(MethodImplOptions.NoInlining)]
internal static bool ReadRow(object e){
return  (bool)((System.Data.Common.DbDataReader)e).Read();
		}

	[MethodImpl(MethodImplOptions.NoInlining)]
internal static void CloseReader(object e){((System.Data.Common.DbDataReader)e).Close();
		}

	[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetParameterValue(object e,object o){((System.Data.Common.DbParameter)e).Value = o;
		}

	[MethodImpl(MethodImplOptions.NoInlining)]
internal static void Initialize(){Protector.StartupInitializer.Initialize();
		}
	}
}
