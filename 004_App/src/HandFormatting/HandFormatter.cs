using System.Collections.Generic;

namespace HandFormatting
{
	/// <summary>
	/// Formats range text for display.
	/// </summary>
	internal static class HandFormatter
	{
		/// <summary>
		/// Writes a range list ("qq+,aks ,AhKh") the way it is shown: ranks in capitals, suits and the
		/// s/o marks in small letters, parts separated by ", " ("QQ+, AKs, AhKh").
		/// </summary>
		internal static string FormatRange(string range)
		{
			List<string> parts = new List<string>();
			foreach (string part in range.Split(','))
			{
				string p = part.Trim();
				if (p.Length == 0)
				{
					continue;
				}
				// A named set ("mira holt") is kept as it is written.
				if (p.IndexOf(' ') >= 0)
				{
					parts.Add(p);
					continue;
				}
				char[] c = p.ToCharArray();
				for (int i = 0; i < c.Length; i++)
				{
					c[i] = "23456789tjqka".IndexOf(char.ToLower(c[i])) >= 0 ? char.ToUpper(c[i]) : char.ToLower(c[i]);
				}
				parts.Add(new string(c));
			}
			return string.Join(", ", parts);
		}
	}
}
