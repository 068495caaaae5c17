/*
 * Saves the current leak analysis as XML under a stake's leak_info element and reads it back.
 * ExportReport first checks XmlStateStore.IsSettingsMatch, then rewrites the element with a
 * date_updated stamp, the settings and four Bound groups of leak elements; most values are
 * name/value attribute pairs written by AppendElement. Before writing the groups it calls
 * BuildLeaks, which loads the document again and reads leaks through LoadFilterGroups, so a losing
 * leak found under the same name lends its stored total to the new leak's Monty value.
 * LoadFilterGroups parses the groups back, either for one stake or for the leak_info whose
 * date_updated is newest. Failures are swallowed: an export skips the save, and reads yield null
 * or what was gathered so far.
 */
using System;
using System.Collections.Generic;
using PokerStrategy;
using FilterDialogs;
using PokerLeakReview;
using LeakBuster2._5;
using Licensing2;
using SavedStateXml;
using System.Xml;
using HandHistoryAnalysis;


namespace ReportExport
{
    /// <summary>
    /// In this file an instance is made only in BuildLeaks, as the context attached to the records
    /// it builds.
    /// </summary>
    internal class LeakReportExporter
    {
		/// <summary>
		/// Settings read back from the report's leak_info element by XmlStateStore.ReadSettings.
		/// </summary>
		internal DisplayOptions Header;
		/// <summary>
		/// Index of the Bound group (0 to 3) set while that group's leaks are turned into records.
		/// </summary>
		internal int GroupIndex;

		/// <summary>
		/// filtersData must hold at least four groups, indexed by Bound 0 to 3; with fewer, an
		/// exception is thrown inside the try and nothing is saved.
		/// </summary>
		internal static void ExportReport(List<List<ActionCandidate>> filtersData, bool isRegular, bool fieldType, Boolean sixMax, Stake stake, bool ringOnly, int count, DateTime startDate, DateTime endDate, string userName)
		{
			
			// When the stored settings differ from these arguments, nothing is written.
			if (!XmlStateStore.IsSettingsMatch(stake, userName, ringOnly, count, isRegular, fieldType, startDate, endDate))
			{
				return;
			}

			try 
			{
				XmlDocument doc = XmlStateStore.LoadDocument();
				
				// create is true, so a missing leak_info is added; if no element comes back, the
				// null makes the next line throw and the export is dropped.
				XmlElement stake_el = GetReportRoot(doc, isRegular, stake, true);

				XmlAttribute attr_update;
				if (stake_el.Attributes["date_updated"] == null)
				{
					attr_update = doc.CreateAttribute("date_updated");
					stake_el.Attributes.Append(attr_update);
				}
				else
				{
					attr_update = stake_el.Attributes["date_updated"];
				}
				// Stored at minute precision in the current culture's format; FindLatestReport
				// parses it back with DateTime.Parse, so two exports in the same minute compare
				// equal.
				attr_update.Value = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();
				
				// Clearing the children drops the previous report, so each export replaces it
				// rather than appending to it.
				stake_el.InnerXml = "";

				AppendElement(doc, stake_el, "id_prefix", "EmailId", isRegular.ToString());
				AppendElement(doc, stake_el, "field_type", "Field_Type", fieldType.ToString());
				AppendElement(doc, stake_el, "ring_only", "Ring_Only", ringOnly.ToString());
				AppendElement(doc, stake_el, "six_max", "Six_Max", sixMax.ToString());
				AppendElement(doc, stake_el, "start_date", "Start_Date", startDate.ToString());
				AppendElement(doc, stake_el, "end_date", "End_Date", endDate.ToString());
				AppendElement(doc, stake_el, "username", "Username", userName);

				XmlStateStore.UpsertSettingsRecord(doc, stake_el, userName, ringOnly, count, fieldType, startDate, endDate);

				XmlElement leaks_el = XmlStateStore.AppendChildElement(doc, stake_el, "leaks");
				
				
				// Holds only leaks whose stored total is below zero; an empty list leaves every
				// Rank as the caller gave it.
				List<LeakRecord> otherLeaks = BuildLeaks(isRegular, stake);

				// The four Bound groups are written 0 to 3; LoadFilterGroups rejects the report if
				// any of them is missing.
				for (int i1 = 0; i1 <= 3; i1++)
				{
					XmlElement boundEl = AppendElement(doc, leaks_el, "filter", "Bound", i1);
					
					foreach (ActionCandidate leak in filtersData[i1])
					{
						XmlElement leakEl = XmlStateStore.AppendChildElement(doc, boundEl, "leak");

						XmlElement filtersEl = XmlStateStore.AppendChildElement(doc, leakEl, "filters");
						
						foreach (KeyValuePair<string, string[]> filter in leak.Messages)
						{
							XmlElement filterEl = XmlStateStore.AppendChildElement(doc, filtersEl, "filter");

							XmlStateStore.AddAttribute(doc, filterEl ,"class_name", filter.Key);
							XmlElement valuesEl = XmlStateStore.AppendChildElement(doc, filterEl ,"values");

							foreach (string value in filter.Value)
							{
								XmlStateStore.AppendChildElement(doc, valuesEl ,"value").InnerText = value;
							}
						}

						// Field names and XML keys differ: AverageEquity is stored as Leak_Id and
						// BlindsWonPercent as Total_Mbbs, and LoadFilterGroups reads them back
						// into the same fields.
						AppendElement(doc, leakEl, "leak_id", "Leak_Id", leak.AverageEquity);
						AppendElement(doc, leakEl, "no_of_hands", "No_of_Hands", leak.Actions.Count);
						AppendElement(doc, leakEl, "total_mbbs", "Total_Mbbs", leak.BlindsWonPercent);

						if (otherLeaks != null)
						{
							LeakRecord monty = FindLeak(otherLeaks, leak.Label);
							if (monty != null)
							{
								// The caller's ActionCandidate is changed in place: Rank takes the
								// earlier total for the same name (for example -35.2), which is
								// then written as Monty.
								leak.Rank = monty.baseValue;
							}
						}

						AppendElement(doc, leakEl, "monty", "Monty", leak.Rank);
						AppendElement(doc, leakEl, "with_hero", "With_Hero", leak.EquityCount);
						AppendElement(doc, leakEl, "name", "Name", leak.Label);
						AppendElement(doc, leakEl, "ev_per_hand_asked", "Ev_Per_Hand_Asked", leak.ExpectedValue);
						AppendElement(doc, leakEl, "mbbs_per_100_hands_asked", "Mbbs_Per_100_Hands_Asked", leak.TotalEquity);
						AppendElement(doc, leakEl, "bet_size_percent", "Bet_Size_Percent", leak.Category);

						string handIdString = "";
						foreach (PlayerHandStats handKey in leak.Actions)
						{
							handIdString += handKey.PokerHand_ID + ", ";
						}

						// The trailing separator is cut: "12, 34, " becomes "12, 34".
						if (handIdString.EndsWith(", "))
							handIdString = handIdString.Substring(0, handIdString.Length-2);

						// Element name Hand_Ids with key Hand_ids; LoadFilterGroups splits this
						// string back on commas.
						AppendElement(doc, leakEl, "Hand_Ids", "Hand_ids", handIdString);
					}
				}
			
				// Reached only if every step above succeeded; any exception skips the save.
				XmlStateStore.SaveDocument(doc);
			
			}
			catch (Exception)
			{
			}
			
		}

		/// <summary>
		/// Linear scan returning the first record whose GetHandName equals leak_name, or null when
		/// none does.
		/// </summary>
		internal static LeakRecord FindLeak(List<LeakRecord> allLeaks, string leak_name)
		{
			foreach (LeakRecord leak in allLeaks)
			{
				if (leak.GetHandName().Equals(leak_name))
					return leak;
			}

			return null;
		}

		/// <summary>
		/// Turns the stored report for the stake into LeakRecords, keeping only leaks whose
		/// BlindsWonPercent is below zero. A missing report gives an empty list, and an exception
		/// part way returns the records built so far.
		/// </summary>
		internal static List<LeakRecord> BuildLeaks(bool isRegular, Stake stake)
		{
			List<LeakRecord> leaks = new List<LeakRecord>();

			try
			{
				XmlElement ileak_el = GetReportRoot(XmlStateStore.LoadDocument(), isRegular, stake, false);
				LeakReportExporter tuple = new LeakReportExporter();
				tuple.Header = XmlStateStore.ReadSettings(ileak_el);

				// latest is false, so the report for this stake is read rather than the newest
				// one.
				List<List<ActionCandidate>> filtersDatalist = LoadFilterGroups(isRegular, stake, false);

				if (filtersDatalist == null)
					return leaks;

				for (int i = 0; i < filtersDatalist.Count; i++)
				{
					foreach (ActionCandidate leakdata in filtersDatalist[i])
					{
						if (leakdata.BlindsWonPercent < 0)
						{
							LeakRecord leak = new LeakRecord(LicenseState.Registered);
							leak.SetHandName(leakdata.Label);
							leak.stake = stake;
							leak.isSuited = leak.isSuited = stake == null ? isRegular : stake.Is6Max;
							tuple.GroupIndex = i;
							leak.context = tuple;

							foreach (KeyValuePair<string, string[]> pair in leakdata.Messages)
							{
								// Each translated key is used as a format string filled from the
								// filter's values, so a text with {0} and values ["3"] gets 3 in
								// place of {0}.
								leak.adviceNotes.Add(string.Format(Localization.Localizer.LookupTranslation(pair.Key, true), pair.Value));
							}

							leak.violations = leakdata.Messages;
							// An empty Category becomes null.
							leak.description = leakdata.Category.Equals("") ? null : leakdata.Category;
							leak.title = null;
							leak.baseValue = leakdata.BlindsWonPercent;
							leak.cachedValue = leakdata.Rank;
							// frequency is the number of hand ids parsed from Hand_ids.
							leak.frequency = leakdata.HandIds.Count;
							leak.variant = 8;
							leaks.Add(leak);
						}
					}
				}
			}
			catch
			{
			}

			return leaks;
		}

		/// <summary>
		/// Returns four groups indexed by Bound, or null when any group is missing or any value
		/// fails to parse. With latest true, stake and isRegular are ignored and the leak_info with
		/// the newest date_updated is read.
		/// </summary>
		internal static List<List<ActionCandidate>> LoadFilterGroups(bool isRegular, Stake stake, bool latest)
		{

			List<List<ActionCandidate>> outerList = new List<List<ActionCandidate>>();
			outerList.Add(new List<ActionCandidate>());
			outerList.Add(new List<ActionCandidate>());
			outerList.Add(new List<ActionCandidate>());
			outerList.Add(new List<ActionCandidate>());

			try 
			{
				XmlDocument doc = XmlStateStore.LoadDocument();
				XmlElement leak = XmlStateStore.FindFirstElement(latest ? FindLatestReport() : GetReportRoot(doc, isRegular, stake, false), "leaks");

				for (int i1 = 0; i1 <= 3; i1 ++)
				{
					XmlElement boundEl = XmlStateStore.FindElementByAttributes(leak, "filter", "Bound", i1);
					if (boundEl == null)
						return null;
					foreach (XmlElement leakEl in boundEl.ChildNodes)
					{
						ActionCandidate leakdata = new ActionCandidate();
						leakdata.Messages = new List<KeyValuePair<string,string[]>>();
						foreach (XmlElement filter in XmlStateStore.FindFirstElement(leakEl, "filters").ChildNodes)
						{
							string className = filter.GetAttribute("class_name");
							List<string> values = new List<string>();
							foreach (XmlElement value in filter.GetElementsByTagName("values")[0].ChildNodes)
							{
								values.Add(value.InnerText);
							}
							leakdata.Messages.Add(new KeyValuePair<string, string[]>(className, values.ToArray()));
						}

						// Double.Parse uses the current culture, as does the ToString that
						// AppendElement used when writing.
						leakdata.AverageEquity = Double.Parse(XmlStateStore.GetAttributeValueByKey(leakEl, "leak_id", "Leak_Id"));
						leakdata.BlindsWonPercent = Double.Parse(XmlStateStore.GetAttributeValueByKey(leakEl, "total_mbbs", "Total_Mbbs"));
						leakdata.Rank = Double.Parse(XmlStateStore.GetAttributeValueByKey(leakEl, "monty", "Monty"));
						leakdata.EquityCount = Int32.Parse(XmlStateStore.GetAttributeValueByKey(leakEl, "with_hero", "With_Hero"));
						leakdata.Label = XmlStateStore.GetAttributeValueByKey(leakEl, "name", "Name");
						leakdata.ExpectedValue = Double.Parse(XmlStateStore.GetAttributeValueByKey(leakEl, "ev_per_hand_asked", "Ev_Per_Hand_Asked"));
						leakdata.TotalEquity = Double.Parse(XmlStateStore.GetAttributeValueByKey(leakEl, "mbbs_per_100_hands_asked", "Mbbs_Per_100_Hands_Asked"));
						leakdata.Category = XmlStateStore.GetAttributeValueByKey(leakEl, "bet_size_percent", "Bet_Size_Percent");
						
						leakdata.HandIds = new List<string>();
						// "12, 34" gives "12" and "34"; an empty list gives no id.
						foreach (string handId in XmlStateStore.GetAttributeValueByKey(leakEl, "Hand_Ids", "Hand_ids").Split(new char[] {','}, StringSplitOptions.RemoveEmptyEntries))
						{
							leakdata.HandIds.Add(handId.Trim());
						}
						
						outerList[i1].Add(leakdata);
					}
				}
				
			}
			catch (Exception)
			{	
				return null;
			}
			
			return outerList;
		}

		/// <summary>
		/// Writes an element carrying name=attr_name and value=the value's ToString form, so true
		/// is stored as "True" and a null value as an empty string.
		/// </summary>
		internal static XmlElement AppendElement(XmlDocument doc, XmlElement parent_el, string element_name, string attr_name, object value)
		{
			XmlElement el = doc.CreateElement(element_name);
			parent_el.AppendChild(el);

			XmlAttribute value_attr = doc.CreateAttribute("name");
			el.Attributes.Append(value_attr);
			value_attr.Value = attr_name;
   
			XmlAttribute updated = doc.CreateAttribute("value");
			el.Attributes.Append(updated);
			updated.Value = value == null ? "" : value.ToString();

			return el;
		}

		/// <summary>
		/// With no stake, the first reg_stake or poker_stake element is used, chosen by isRegular;
		/// otherwise XmlStateStore.FindGameTypeElement picks it.
		/// </summary>
		internal static XmlElement GetReportRoot(XmlDocument doc, bool isRegular, Stake stake, bool create)
		{
			try 
			{
				XmlElement stake_el;
				if (stake == null)
				{
					stake_el = (XmlElement)doc.GetElementsByTagName(isRegular ? "reg_stake" : "poker_stake")[0];
				}
				else
				{
					stake_el = XmlStateStore.FindGameTypeElement(doc, stake);
				}

				// A write gets or creates the leak_info child, while a read only looks up an
				// existing one. On any failure, null is returned.
				if(create)
					return XmlStateStore.GetOrCreateChild(doc, stake_el, "leak_info", false);
				else
					return (XmlElement)stake_el.GetElementsByTagName("leak_info")[0];
			}
			catch (Exception)
			{
			}

			return null;
		}

		/// <summary>
		/// Scans every leak_info in the document and skips one without a parseable date_updated. On
		/// a tie the earlier element in document order is kept, since only a strictly later date
		/// replaces it. Returns null when no element qualifies.
		/// </summary>
		internal static XmlElement FindLatestReport()
		{
			XmlNodeList leak_infos = XmlStateStore.LoadDocument().GetElementsByTagName("leak_info");
			
			XmlElement latest = null;
			DateTime latest_date = DateTime.MinValue;

			foreach (XmlElement x in leak_infos)
			{
				try 
				{
					DateTime current_date = DateTime.Parse(x.Attributes["date_updated"].Value.ToString());
					
					if (latest == null || current_date > latest_date)
					{
						latest = x;
						latest_date = current_date;
					}
				}
				catch
				{
				}
			}

			return latest;
		}
	}
}
