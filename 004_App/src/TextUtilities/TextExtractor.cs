/*
 * Static helpers for pulling text out of larger content. One cuts the trimmed span between a start
 * marker and an end marker, and the other finds an XML node through a formatted XPath and returns
 * one of its attributes. Both return an empty string when the target is missing.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using DevComponents.DotNetBar;
using System.ServiceModel;
using Bootstrap;
using SwhgXoAbe4fFDBcub5V;
using System.Runtime.CompilerServices;

namespace TextUtilities
{
	internal class TextExtractor
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string ExtractBetween(string text, string startMarker, string endMarker, bool fromLast)
		{
			string result;
			try
			{
				bool useLast = fromLast;
				if (useLast)
				{
					bool missingStart = !text.Contains(startMarker);
					if (missingStart)
					{
						result = "";
						return result;
					}
					// The end marker is searched for only after the last start marker: for text
					// "a[x]b[y]" with "[" and "]", the start is 6, the end is 7 and the result is
					// "y".
					int startIndex = text.LastIndexOf(startMarker) + startMarker.Length;
					int endIndex;
					bool noEndMarker = endMarker == "";
					if (noEndMarker)
					{
						// An empty end marker takes everything up to the end of the text.
						endIndex = text.Length;
					}
					else
					{
						endIndex = text.IndexOf(endMarker, startIndex);
					}
					// If no end marker follows the start, IndexOf gives -1, the length goes
					// negative and Substring throws, which the catch turns into an empty result.
					result = text.Substring(startIndex, endIndex - startIndex).Trim();
				}
				else
				{
					bool missingFirst = !text.Contains(startMarker);
					if (missingFirst)
					{
						result = "";
						return result;
					}
					// Anchored at the first start marker instead, so the earlier example yields
					// "x".
					int firstStart = text.IndexOf(startMarker) + startMarker.Length;
					int firstEnd;
					bool noEnd = endMarker == "";
					if (noEnd)
					{
						firstEnd = text.Length;
					}
					else
					{
						firstEnd = text.IndexOf(endMarker, firstStart);
					}
					result = text.Substring(firstStart, firstEnd - firstStart).Trim();
				}
			}
			catch
			{
				// Any exception, including a null text or marker, becomes an empty string, so
				// callers cannot tell a failure from an empty match.
				result = "";
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetXmlAttribute(XmlDocument document, string nodeName, string key)
		{
			string result;
			string xpath = string.Format(StringTable.YRbBRh3si7(264156), nodeName, key);
			// The query runs relative to the root element, and only the first matching node is
			// used.
			XmlNode xmlNode = document.DocumentElement.SelectSingleNode(xpath);
			bool nodeMissing = xmlNode == null;
			if (nodeMissing)
			{
				result = "";
			}
			else
			{
				// The attribute name comes from the string table, not from key, and a missing
				// attribute gives an empty string just as a missing node does.
				XmlAttribute xmlAttribute = xmlNode.Attributes[StringTable.YRbBRh3si7(264246)];
				bool attributeMissing = xmlAttribute == null;
				if (attributeMissing)
				{
					result = "";
				}
				else
				{
					result = xmlAttribute.Value;
				}
			}
			return result;
		}
	}
}
