/*
 * Writes JSON data as text for the debug log, indented unless compact is asked for.
 */
using System.Collections;
using System.Text.Json;

public class PrettyPrint
{
	public static string printJSON(IDictionary json, bool compact)
	{
		return JsonSerializer.Serialize(json, new JsonSerializerOptions { WriteIndented = !compact });
	}
}
