/*
 * Reads and writes one section of an XML state document through XmlStateStore. With a stake the
 * section is that stake's game-type element; without one it is the first element with one of two
 * tag names, chosen by the revised flag. Readers swallow every exception and return null, an empty
 * list or a blank instance. Writers try twice: after a first failure they call
 * XmlStateStore.CreateDefaultFile, log the error and retry, and a second failure is rethrown.
 * SaveReport rebuilds one group element from a list of Step4Infos (one per position) plus advice
 * pairs, and LoadInfos, LoadLeaks and LoadSortedLabels read parts of that structure back.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Xml;
using DatabaseAccess;
using FilterDialogs;
using LeakBuster.BL;
using Licensing2;
using LocalText;
using Localization;
using PokerLeakReview;
using SavedStateXml;

namespace LeakBuster2._5
{
	/// <summary>
	/// One position's results within a group: its samples, its leaks, the group's display settings,
	/// and the stake and revised flag used to locate its section.
	/// </summary>
	public class Step4Infos
	{
		internal bool IsRevised;

		internal Stake SourceStake;

		internal string GroupId;

		internal List<LookupHelper> Samples;

		internal PositionType Position;

		internal DisplayOptions Metadata;

		internal List<LeakRecord> Leaks;

		/// <summary>
		/// Returns the value of the first attribute on the first matching child of the section, or
		/// null if the document, element or attribute cannot be found.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string ReadStoredValue(bool isRevised, Stake stake)
		{
			try
			{
				XmlDocument xmlDocument = XmlStateStore.LoadDocument();
				XmlElement xmlElement;
				if (stake == null)
				{
					// Only the first element with the chosen tag is used, so a duplicate tag later
					// in the document is ignored.
					xmlElement = (XmlElement)xmlDocument.GetElementsByTagName((isRevised ? StringTable.Get(727240) : StringTable.Get(727232)))[0];
				}
				else
				{
					xmlElement = XmlStateStore.FindGameTypeElement(xmlDocument, stake);
				}
				return ((XmlElement)xmlElement.GetElementsByTagName(StringTable.Get(727254))[0]).Attributes[0].Value;
			}
			catch (Exception)
			{
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void WriteStoredValue(bool isRevised, string value, Stake stake)
		{
			// Two attempts at most; the break after SaveDocument ends the loop on success.
			for (int i = 1; i <= 2; i++)
			{
				try
				{
					if (stake != null)
					{
						// The game-type element is added before loading, so FindGameTypeElement
						// can locate it in the freshly loaded document.
						XmlStateStore.AddGameType(stake);
					}
					XmlDocument xmlDocument = XmlStateStore.LoadDocument();
					XmlElement xmlElement;
					if (stake == null)
					{
						xmlElement = (XmlElement)xmlDocument.GetElementsByTagName((isRevised ? StringTable.Get(727276) : StringTable.Get(727268)))[0];
					}
					else
					{
						xmlElement = XmlStateStore.FindGameTypeElement(xmlDocument, stake);
					}
					((XmlElement)xmlElement.GetElementsByTagName(StringTable.Get(727290))[0]).Attributes[0].Value = value;
					XmlStateStore.SaveDocument(xmlDocument);
					break;
				}
				catch (Exception ex)
				{
					// On the second attempt the exception propagates to the caller. On the first
					// it falls through to reset the file and log, then loops again.
					if (i == 2)
					{
						throw ex;
					}
					XmlStateStore.CreateDefaultFile();
					Logger.Log(StringTable.Get(727304) + ex);
				}
			}
		}

		/// <summary>
		/// Walks from the section to its first container, then to the group element, then to the
		/// first element named elementName, and reads that element's settings and sample children
		/// into a new instance.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Step4Infos LoadInfos(string groupName, string elementName, bool isRevised, Stake stake)
		{
			try
			{
				Step4Infos step4Infos = new Step4Infos();
				step4Infos.IsRevised = isRevised;
				step4Infos.SourceStake = stake;
				XmlDocument xmlDocument = XmlStateStore.LoadDocument();
				XmlElement xmlElement;
				if (stake == null)
				{
					xmlElement = (XmlElement)xmlDocument.GetElementsByTagName((isRevised ? StringTable.Get(727372) : StringTable.Get(727364)))[0];
				}
				else
				{
					xmlElement = XmlStateStore.FindGameTypeElement(xmlDocument, stake);
				}
				// The group name passes through a string replacement before it is used as a tag
				// name, so callers pass the unreplaced name.
				XmlElement xmlElement2 = (XmlElement)((XmlElement)((XmlElement)xmlElement.GetElementsByTagName(StringTable.Get(727386))[0]).GetElementsByTagName(groupName.Replace(StringTable.Get(727400), StringTable.Get(727406)))[0]).GetElementsByTagName(elementName)[0];
				step4Infos.Metadata = XmlStateStore.ReadSettings(xmlElement2);
				foreach (object obj in xmlElement2.GetElementsByTagName(StringTable.Get(727412)))
				{
					XmlElement xmlElement3 = (XmlElement)obj;
					LookupHelper sample = new LookupHelper();
					sample.Value = xmlElement3.ChildNodes[0].InnerText;
					// Amount is rounded to two decimals (12.347 becomes 12.35). Factor comes from
					// the second child's first attribute, rounded to one decimal (33.36 becomes
					// 33.4). If that attribute is absent, Factor is not set.
					sample.Amount = Math.Round(double.Parse(xmlElement3.ChildNodes[1].InnerText), 2);
					if (xmlElement3.ChildNodes[1].Attributes.Count > 0)
					{
						sample.Factor = Math.Round(double.Parse(xmlElement3.ChildNodes[1].Attributes[0].Value), 1);
					}
					step4Infos.Samples.Add(sample);
				}
				return step4Infos;
			}
			catch (Exception)
			{
			}
			// Any failure, including a parse error partway through, drops the partial result and
			// returns a blank instance with empty lists, a null stake and IsRevised false.
			return new Step4Infos();
		}

		/// <summary>
		/// Flattens every group and every position inside it into one list of leaks. Each leak is
		/// tied to a Step4Infos that describes its group and position.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static List<LeakRecord> LoadLeaks(bool isRevised, Stake stake)
		{
			List<LeakRecord> result;
			try
			{
				XmlDocument xmlDocument = XmlStateStore.LoadDocument();
				XmlElement xmlElement;
				if (stake == null)
				{
					xmlElement = (XmlElement)xmlDocument.GetElementsByTagName((isRevised ? StringTable.Get(727432) : StringTable.Get(727424)))[0];
				}
				else
				{
					xmlElement = XmlStateStore.FindGameTypeElement(xmlDocument, stake);
				}
				XmlElement leaksElement = (XmlElement)xmlElement.GetElementsByTagName(StringTable.Get(727446))[0];
				List<LeakRecord> list = new List<LeakRecord>();
				foreach (object obj in leaksElement.GetElementsByTagName(StringTable.Get(727460)))
				{
					XmlElement xmlElement2 = (XmlElement)obj;
					foreach (object obj2 in xmlElement2.GetElementsByTagName(StringTable.Get(727480)))
					{
						XmlElement positionElement = (XmlElement)obj2;
						Step4Infos step4Infos = new Step4Infos();
						// Each position gets its own Step4Infos, which shares the group's id and
						// settings. The position comes from an integer attribute that is cast to
						// PositionType.
						step4Infos.GroupId = xmlElement2.GetAttribute(StringTable.Get(727500));
						step4Infos.Metadata = XmlStateStore.ReadSettings(xmlElement2);
						step4Infos.IsRevised = isRevised;
						step4Infos.SourceStake = stake;
						step4Infos.Position = (PositionType)int.Parse(positionElement.GetAttribute(StringTable.Get(727512)));
						List<LeakRecord> list2 = XmlStateStore.ReadLeaks(positionElement, step4Infos);
						foreach (LeakRecord leakRecord in list2)
						{
							// Leaks are verbose when the license is registered; otherwise only
							// early-position and middle-position leaks are.
							leakRecord.isVerbose = (LicenseState.Registered || step4Infos.Position == PositionType.EarlyPosition || step4Infos.Position == PositionType.MiddlePosition);
						}
						list.AddRange(list2);
					}
				}
				foreach (LeakRecord leakRecord2 in list)
				{
					// Variant is set to 4 only after every group has been read, so it applies to
					// the whole combined list.
					leakRecord2.variant = 4;
				}
				result = list;
			}
			catch (Exception)
			{
				result = new List<LeakRecord>();
			}
			return result;
		}

		/// <summary>
		/// Loads the leaks currently stored in the file, not in the document being edited. For each
		/// new leak with the same hand name, it copies the stored baseValue into cachedValue before
		/// writing, so each saved leak carries the previous baseline.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SaveLeaks(List<LeakRecord> allLeaks, bool isRevised, Stake stake, XmlDocument xmlDocument, XmlElement parentElement)
		{
			List<LeakRecord> list = Step4Infos.LoadLeaks(isRevised, stake);
			foreach (LeakRecord leakRecord in allLeaks)
			{
				LeakRecord storedLeak = XmlStateStore.FindLeakById(leakRecord.GetHandName(), list);
				if (storedLeak != null)
				{
					leakRecord.cachedValue = storedLeak.baseValue;
				}
			}
			XmlStateStore.WriteLeaks(allLeaks, xmlDocument, parentElement);
		}

		/// <summary>
		/// Returns the translated texts of a group's label elements, ordered by each element's
		/// first attribute parsed as a number, ascending. Any failure gives an empty list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static List<string> LoadSortedLabels(string groupName, bool isRevised, Stake stake)
		{
			List<string> result;
			try
			{
				List<object[]> list = new List<object[]>();
				XmlDocument xmlDocument = XmlStateStore.LoadDocument();
				XmlElement xmlElement;
				if (stake == null)
				{
					xmlElement = (XmlElement)xmlDocument.GetElementsByTagName((isRevised ? StringTable.Get(727532) : StringTable.Get(727524)))[0];
				}
				else
				{
					xmlElement = XmlStateStore.FindGameTypeElement(xmlDocument, stake);
				}
				foreach (object obj in ((XmlElement)((XmlElement)xmlElement.GetElementsByTagName(StringTable.Get(727546))[0]).GetElementsByTagName(groupName.Replace(StringTable.Get(727560), StringTable.Get(727566)))[0]).GetElementsByTagName(StringTable.Get(727572)))
				{
					XmlNode xmlNode = (XmlNode)obj;
					list.Add(new object[]
					{
						double.Parse(xmlNode.Attributes[0].Value),
						Localizer.Translate(xmlNode.InnerText)
					});
				}
				// A selection sort on the numeric key. Keys 3, 1, 2 produce the labels for 1, 2,
				// 3. It is not stable, so labels with equal keys may change order.
				for (int i = 0; i < list.Count - 1; i++)
				{
					int index = i;
					for (int j = i + 1; j < list.Count; j++)
					{
						if ((double)list[j][0] < (double)list[index][0])
						{
							index = j;
						}
					}
					if (index != i)
					{
						object[] value = list[index];
						list[index] = list[i];
						list[i] = value;
					}
				}
				List<string> list2 = new List<string>();
				foreach (object[] array in list)
				{
					list2.Add(array[1].ToString());
				}
				result = list2;
			}
			catch (Exception)
			{
				result = new List<string>();
			}
			return result;
		}

		/// <summary>
		/// Creates an attribute through the owning document and appends it, because XmlAttribute
		/// objects must come from the same document as the element.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddAttribute(XmlDocument xmlDocument, XmlElement element, string name, string value)
		{
			XmlAttribute xmlAttribute = xmlDocument.CreateAttribute(name);
			xmlAttribute.Value = value;
			element.Attributes.Append(xmlAttribute);
		}

		/// <summary>
		/// Writes a whole report for one group. Nothing is written unless IsSettingsMatch accepts
		/// the given filter, count, date range and flags.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SaveReport(List<Step4Infos> step4Infos, List<object[]> allAdvices, Stake stake, string filterName, bool filterFlag, int minimumCount, bool isRevised, bool useDateRange, DateTime fromDate, DateTime toDate)
		{
			if (!XmlStateStore.IsSettingsMatch(stake, filterName, filterFlag, minimumCount, isRevised, useDateRange, fromDate, toDate))
			{
				return;
			}
			for (int i = 1; i <= 2; i++)
			{
				try
				{
					if (stake != null)
					{
						XmlStateStore.AddGameType(stake);
					}
					XmlDocument xmlDocument = XmlStateStore.LoadDocument();
					XmlElement xmlElement;
					if (stake == null)
					{
						xmlElement = (XmlElement)xmlDocument.GetElementsByTagName((isRevised ? StringTable.Get(727596) : StringTable.Get(727588)))[0];
					}
					else
					{
						xmlElement = XmlStateStore.FindGameTypeElement(xmlDocument, stake);
					}
					XmlElement groupsElement = (XmlElement)xmlElement.GetElementsByTagName(StringTable.Get(727610))[0];
					// Only the first entry's GroupId is used, both for the container's first
					// attribute and for finding the group, so the list must contain at least one
					// entry.
					groupsElement.Attributes[0].Value = step4Infos[0].GroupId;
					XmlElement xmlElement2 = null;
					foreach (object obj in groupsElement.GetElementsByTagName(StringTable.Get(727624)))
					{
						XmlElement xmlElement3 = (XmlElement)obj;
						if (xmlElement3.GetAttribute(StringTable.Get(727644)).Equals(step4Infos[0].GroupId))
						{
							xmlElement2 = xmlElement3;
							break;
						}
					}
					// A group element with the matching id attribute is created if none exists.
					if (xmlElement2 == null)
					{
						xmlElement2 = xmlDocument.CreateElement(StringTable.Get(727656));
						Step4Infos.AddAttribute(xmlDocument, xmlElement2, StringTable.Get(727676), step4Infos[0].GroupId);
						groupsElement.AppendChild(xmlElement2);
					}
					// The existing children are discarded, so each save replaces the group's
					// settings, positions and advices entirely instead of merging them.
					xmlElement2.InnerXml = "";
					XmlStateStore.UpsertSettingsRecord(xmlDocument, xmlElement2, filterName, filterFlag, minimumCount, useDateRange, fromDate, toDate);
					foreach (Step4Infos infos in step4Infos)
					{
						XmlElement xmlElement4 = xmlDocument.CreateElement(StringTable.Get(727688));
						// Position is stored as its integer value, which LoadLeaks parses back and
						// casts to PositionType.
						Step4Infos.AddAttribute(xmlDocument, xmlElement4, StringTable.Get(727708), ((int)infos.Position).ToString());
						foreach (LookupHelper sample in infos.Samples)
						{
							XmlElement xmlElement5 = xmlDocument.CreateElement(StringTable.Get(727720));
							XmlElement xmlElement6 = xmlDocument.CreateElement(StringTable.Get(727732));
							xmlElement6.InnerText = sample.Value;
							xmlElement5.AppendChild(xmlElement6);
							XmlElement xmlElement7 = xmlDocument.CreateElement(StringTable.Get(727746));
							xmlElement7.InnerText = sample.Amount.ToString();
							xmlElement5.AppendChild(xmlElement7);
							XmlAttribute xmlAttribute = xmlDocument.CreateAttribute(StringTable.Get(727762));
							// The stored attribute is Ratio × 100 / Index; for example, Ratio 0.25
							// and Index 2 give 12.5. LoadInfos later reads this attribute back
							// into Factor.
							xmlAttribute.Value = (sample.Ratio * 100.0 / sample.Index).ToString();
							xmlElement7.Attributes.Append(xmlAttribute);
							xmlElement4.AppendChild(xmlElement5);
						}
						// Leaks go under the position element, and their cached values are first
						// refreshed from the previously saved file.
						Step4Infos.SaveLeaks(infos.Leaks, isRevised, stake, xmlDocument, xmlElement4);
						xmlElement2.AppendChild(xmlElement4);
					}
					// Each advice array supplies the attribute value at index 0 and the element
					// text at index 1.
					foreach (object[] array in allAdvices)
					{
						XmlElement xmlElement8 = xmlDocument.CreateElement(StringTable.Get(727776));
						XmlAttribute xmlAttribute2 = xmlDocument.CreateAttribute(StringTable.Get(727792));
						xmlAttribute2.Value = array[0].ToString();
						xmlElement8.Attributes.Append(xmlAttribute2);
						xmlElement8.InnerText = array[1].ToString();
						xmlElement2.AppendChild(xmlElement8);
					}
					XmlStateStore.SaveDocument(xmlDocument);
					break;
				}
				catch (Exception ex)
				{
					if (i == 2)
					{
						throw ex;
					}
					XmlStateStore.CreateDefaultFile();
					Logger.Log(StringTable.Get(727808) + ex);
				}
			}
		}

		/// <summary>
		/// Creates both lists, so a new instance never has null Samples or Leaks; this includes the
		/// blank one LoadInfos returns on failure.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Step4Infos()
		{
			this.Samples = new List<LookupHelper>();
			this.Leaks = new List<LeakRecord>();
		}
	}
}
