/*
 * TrimSpace maps null or empty to empty; ReplaceUnsafeChars escapes three characters as XML
 * entities.
 */
using UnityEngine;

public static class UtilStrings
{

	public static string TrimSpace(string untrimmed)
	{
		if (string.IsNullOrEmpty(untrimmed)) {
			return string.Empty;
		}
		return untrimmed.Trim();
	}

	public static string ReplaceUnsafeChars(string source)
	{
		// The ampersand goes first, so the entities added after it are not escaped again.
		source = source.Replace("&", "&amp;");
		source = source.Replace("'", "&apos;");
		source = source.Replace("\"", "&quot;");
		return source;
	}
}
