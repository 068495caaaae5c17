/*
 * Provides two static text helpers that return an empty string instead of failing in the usual
 * miss cases. ExtractBetween returns the trimmed text between a begin marker and an end marker.
 * GetXmlAttributeValue reads the value attribute of the first add element under a named node whose
 * key attribute matches.
 */
using System;
using System.Linq;
using System.Xml;

namespace TextUtilities2
{
    internal class StringExtractor
    {
        /// <param name="withSearchAll">nearest search or defalt search</param>
        public static string ExtractBetween(string target, string begin, string end, bool withSearchAll)
        {
            string Result;
            try
            {
                int num;
                // When true, extraction starts after the last begin; otherwise after the first.
                // For example, with target "a[x]b[y]", begin "[" and end "]", true gives "y" and
                // false gives "x".
                if (withSearchAll)
                {
                    if (!target.Contains(begin))
                    {
                        Result = "";
                        return Result;
                    }
                    num = target.LastIndexOf(begin) + begin.Length;
                }
                else
                {
                    if (!target.Contains(begin))
                    {
                        Result = "";
                        return Result;
                    }
                    num = target.IndexOf(begin) + begin.Length;
                }
                int num2;
                // An empty end means take everything up to the end of the string.
                if (end == "")
                {
                    num2 = target.Length;
                }
                else
                {
                    // The end marker is searched for only after begin. If it is missing, IndexOf
                    // gives -1, Substring throws on the negative length, and the catch returns "".
                    // Null arguments also end in that catch.
                    num2 = target.IndexOf(end, num);
                }
                Result = target.Substring(num, num2 - num).Trim();
            }
            catch
            {
                Result = "";
            }
            return Result;
        }


        public static string GetXmlAttributeValue(XmlDocument xmlDoc, string MainNode, string key)
        {
            string Result;
            // The leading // matches MainNode at any depth in the document, and only its direct
            // add children are examined.
            string xpath = string.Format("//{0}/add", MainNode);
            XmlNode node = null;
            foreach (XmlNode candidate in xmlDoc.DocumentElement.SelectNodes(xpath))
            {
                XmlAttribute candidateKey = candidate.Attributes == null ? null : candidate.Attributes["key"];
                // A null key is compared as "", so it matches an add element whose key attribute
                // is empty.
                if (candidateKey != null && candidateKey.Value == (key ?? ""))
                {
                    node = candidate;
                    break;
                }
            }
            // Neither a missing match nor a missing value attribute can be told apart from an
            // empty value, because all three return "".
            if (node == null)
            {
                Result = "";
            }
            else
            {
                XmlAttribute keyAttr = node.Attributes["value"];
                if (keyAttr == null)
                {
                    Result = "";
                }
                else
                {
                    Result = keyAttr.Value;
                }
            }

            return Result;
        }
    }
}
