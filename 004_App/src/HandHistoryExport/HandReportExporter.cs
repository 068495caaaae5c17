using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using AppSettings;
using MeasurementModels;
using Scoring;

namespace HandHistoryExport
{
	/// <summary>
	/// Builds tagged text reports from hand descriptions and saves them as RTF. Every public entry
	/// point goes through BuildHandReport, so the tag set it emits is what ColorSuits and
	/// InsertSuitImages work on.
	/// </summary>
	internal class HandReportExporter
	{
		private static string headerLine;

		private static string rtfPrefix;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string HighlightPlayer(ScoreCalculator e, string o)
		{
			if (e.IsComplete)
			{
				return "<highlight>" + o + "</highlight>";
			}
			return o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string MarkWinner(Measurement e, string o)
		{
			if (e.Source.IsComplete && (e.Kind == Measurement.MarkerKind.Bet || e.Kind == Measurement.MarkerKind.Call || e.Kind == Measurement.MarkerKind.Raise))
			{
				return "<winner>" + o + "</winner>";
			}
			return o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string FormatCard(string e)
		{
			string text = e[1].ToString();
			return e[0] + "<suit>" + text + "</suit>";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string BuildHandsText(List<HandRecord> allHands)
		{
			// The header is written once at the top and removed from each hand's report, so it
			// does not repeat per hand.
			string text = headerLine;
			for (int i = 0; i < allHands.Count; i++)
			{
				HandRecord hand = allHands[i];
				text += FormatHandWithComments(hand.HandDescription, hand.StreetComments).Replace(headerLine, "");
				text = text + Environment.NewLine + Environment.NewLine;
			}
			text = text.Trim();
			return text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string FormatHand(string decoded_hand_description)
		{
			SettingsStore value;
			return BuildHandReport(decoded_hand_description, null, out value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string FormatHandWithComments(string decoded_hand_description, List<string> streetComments)
		{
			SettingsStore value;
			return BuildHandReport(decoded_hand_description, streetComments, out value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string BuildHandReport(string decoded_hand_description, List<string> streetComments, out SettingsStore result_object)
		{
			// Pads the comments to four nulls so that streetComments[i] is valid for streets 0 to
			// 3.
			if (streetComments == null || streetComments.Count < 4)
			{
				streetComments = new List<string>(new string[4]);
			}
			result_object = new SettingsStore();
			try
			{
				HandHistory handHistory = HandHistory.Parse(decoded_hand_description);
				ScoreCalculator hero = null;
				List<string> list = new List<string>();
				list.Add(headerLine);
				list.Add("");
				string text = "<name>" + handHistory.Name + "</name>";
				list.Add(text);
				result_object.primaryValue = text;
				// If several actions have a locked source, the last one becomes hero.
				foreach (Measurement item in handHistory.Actions)
				{
					if (item.Source.IsLocked)
					{
						hero = item.Source;
					}
				}
				foreach (ScoreCalculator item2 in handHistory.Players)
				{
					string text2 = (item2.IsLocked ? "Player name unknown" : item2.GetDisplayName(handHistory));
					list.Add(HighlightPlayer(item2, text2 + ": <bb>" + item2.Amount.ToString() + "</bb>"));
					result_object.numericValues.Add(text2, item2.Amount);
				}
				list.Add("");
				list.Add("Hand: <card>" + FormatCard(hero.Notation.Substring(0, 2)) + "</card> <card>" + FormatCard(hero.Notation.Substring(2, 2)) + "</card>");
				result_object.pairValues[0] = hero.Notation.Substring(0, 2);
				result_object.pairValues[1] = hero.Notation.Substring(2, 2);
				list.Add("");
				// A running total of non-blind amounts over all streets. A street header shows the
				// total from earlier streets only; for example, 2 and 6 bet preflop give "Bet 8
				// BB" on the next street.
				double num = 0.0;
				for (int i = 0; i <= 3; i++)
				{
					List<Measurement> list2 = handHistory.GetStreetActions(i);
					// Street 0 never gets a board line. Streets 1, 2 and 3 need at least 3, at
					// least 4, and exactly 5 board cards.
					if (i > 0 && ((i == 1 && handHistory.BoardCards.Count >= 3) || (i == 2 && handHistory.BoardCards.Count >= 4) || (i == 3 && handHistory.BoardCards.Count == 5)))
					{
						string text3;
						switch (i)
						{
						case 2:
							text3 = "<street2><name>Turn: </name>";
							break;
						case 1:
							text3 = "<street1><name>Flop: </name>";
							break;
						default:
							text3 = "<street3><name>River: </name>";
							break;
						}
						string text4 = string.Concat(new object[4] { text3, " - Bet ", num, " BB, then " });
						// Appends the 4th card from street 2 on and the 5th from street 3 on, so
						// each line shows the whole board so far.
						text4 = text4 + "<card>" + FormatCard(handHistory.BoardCards[0]) + "</card> <card>" + FormatCard(handHistory.BoardCards[1]) + "</card> <card>" + FormatCard(handHistory.BoardCards[2]) + ((i >= 2) ? ("</card> <card>" + FormatCard(handHistory.BoardCards[3])) : "") + ((i >= 3) ? ("</card> <card>" + FormatCard(handHistory.BoardCards[4])) : "") + "</card>";
						list.Add(text4);
						if (i == 1)
						{
							result_object.valueList[0] = handHistory.BoardCards[0];
							result_object.valueList[1] = handHistory.BoardCards[1];
							result_object.valueList[2] = handHistory.BoardCards[2];
						}
						else if (i == 2)
						{
							result_object.valueList[3] = handHistory.BoardCards[3];
						}
						else if (i == 3)
						{
							result_object.valueList[4] = handHistory.BoardCards[4];
						}
					}
					if (list2.Count > 0)
					{
						string text5 = "";
						foreach (Measurement item3 in list2)
						{
							// Antes and blinds are left out of both the text and the running
							// total.
							if (item3.Kind != Measurement.MarkerKind.Ante && item3.Kind != Measurement.MarkerKind.SmallBlind && item3.Kind != Measurement.MarkerKind.BigBlind)
							{
								num += item3.Fallback;
								// A remaining stack of zero or less marks the action as all-in.
								bool flag = handHistory.GetRemainingStack(item3) <= 0.0;
								text5 += MarkWinner(item3, (item3.Source.IsLocked ? "Player name unknown" : item3.Source.GetDisplayName(handHistory)) + ": " + item3.Label + ((item3.Kind == Measurement.MarkerKind.Fold || item3.Kind == Measurement.MarkerKind.Check) ? "" : (" " + item3.Fallback)) + ((!flag) ? "" : " (allin)")) + ", ";
							}
						}
						if (text5.EndsWith(", "))
						{
							text5 = text5.Substring(0, text5.Length - 2);
						}
						// The stored per-street values drop the winner tags, while the report line
						// keeps them.
						string text6 = text5.Replace("<winner>", "").Replace("</winner>", "");
						switch (i)
						{
						case 0:
							result_object.secondaryValue = text6;
							break;
						case 1:
							result_object.tertiaryValue = text6;
							break;
						case 2:
							result_object.quaternaryValue = text6;
							break;
						default:
							result_object.fifthValue = text6;
							break;
						}
						list.Add(text5);
						if (streetComments[i] != null)
						{
							list.Add("");
							list.Add("<street_comments>" + streetComments[i]);
						}
					}
					// Ensures exactly one blank separator after each street, even when the street
					// had no actions.
					if (!list[list.Count - 1].Equals(""))
					{
						list.Add("");
					}
				}
				foreach (ScoreCalculator item4 in handHistory.Players)
				{
					// Only players who are not locked and have known cards get a showdown line.
					if (item4.Notation != null && !item4.IsLocked)
					{
						list.Add(item4.GetDisplayName(handHistory) + ": (Showdown) <card>" + FormatCard(item4.Notation.Substring(0, 2)) + "</card> <card>" + FormatCard(item4.Notation.Substring(2, 2)) + "</card>");
						list.Add("");
						result_object.groupedValues.Add(item4.GetDisplayName(handHistory), new string[2]
						{
							item4.Notation.Substring(0, 2),
							item4.Notation.Substring(2, 2)
						});
					}
				}
				foreach (Measurement item5 in handHistory.WinningActions)
				{
					list.Add((item5.Source.IsLocked ? "Player name unknown" : item5.Source.GetDisplayName(handHistory)) + " wins: <bb>" + item5.Fallback + "</bb>");
					result_object.itemList.Add((item5.Source.IsLocked ? "Player name unknown" : item5.Source.GetDisplayName(handHistory)) + " wins: <bb>" + item5.Fallback + "</bb>");
				}
				// The final Trim removes the trailing newline and any blank lines at the ends.
				string text7 = "";
				foreach (string item6 in list)
				{
					text7 = text7 + item6 + Environment.NewLine;
				}
				return text7.Trim();
			}
			catch (Exception)
			{
			}
			return "";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string FillPlayerTable(HandHistory ph_container, string html)
		{
			string text = "";
			foreach (ScoreCalculator item in ph_container.Players)
			{
				text = text + "<tr><td style=\"width:110px\">" + item.Title + "</td><td style=\"width:50px;\">" + item.metrics.EquityPercent.ToString() + "%</td><td style=\"width:50px;\">" + item.metrics.WinPercent.ToString() + "%</td><td style=\"width:50px;\">" + item.metrics.TiePercent.ToString() + "%</td><td style=\"width:50px;\">" + item.metrics.LosePercent.ToString() + "%</td></tr>";
			}
			// Every occurrence of the placeholder is replaced, and the rows are followed by
			// closing tbody and table tags.
			html = html.Replace("{RESULT_PLACEHOLDER}", text + "</tbody></table><br />");
			return html;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool SaveHandToRtf(string decoded_hand_description, List<string> streetComments, string output_file)
		{
			try
			{
				RichTextBox richTextBox = new RichTextBox();
				string text = FormatHandWithComments(decoded_hand_description, streetComments);
				richTextBox.Font = new Font(richTextBox.Font.FontFamily, 11f);
				// The RTF prefix is typed into the box as plain text in place of the header. Lines
				// 248 and 249 then bold exactly that many characters at the start.
				richTextBox.Text = rtfPrefix + text.Replace(headerLine, "");
				// Colouring must run before image insertion and while the tags are still present,
				// because Find locates text by its position.
				ColorSuits(richTextBox);
				InsertSuitImages(richTextBox);
				richTextBox.Select(0, rtfPrefix.Length);
				richTextBox.SelectionFont = new Font(richTextBox.SelectionFont, FontStyle.Bold);
				richTextBox.SaveFile(output_file);
				richTextBox.Dispose();
				return true;
			}
			catch (Exception ex)
			{
				ErrorLog.Write(ex.ToString());
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool SaveHandsToRtf(List<HandRecord> allHands, string output_file)
		{
			try
			{
				RichTextBox richTextBox = new RichTextBox();
				richTextBox.Font = new Font(richTextBox.Font.FontFamily, 11f);
				richTextBox.Text = rtfPrefix;
				foreach (HandRecord allHand in allHands)
				{
					RichTextBox box = richTextBox;
					// Text is reassigned each time through the loop, so formatting applied before
					// this point would not survive. Colouring and images are applied only after
					// the whole text is built.
					box.Text += FormatHandWithComments(allHand.HandDescription, allHand.StreetComments).Replace(headerLine, "");
					box = richTextBox;
					box.Text = box.Text + Environment.NewLine + Environment.NewLine;
				}
				ColorSuits(richTextBox);
				InsertSuitImages(richTextBox);
				richTextBox.Select(0, rtfPrefix.Length);
				richTextBox.SelectionFont = new Font(richTextBox.SelectionFont, FontStyle.Bold);
				richTextBox.SaveFile(output_file);
				richTextBox.Dispose();
				return true;
			}
			catch (Exception ex)
			{
				ErrorLog.Write(ex.ToString());
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void ColorSuits(RichTextBox rtb)
		{
			int num = 0;
			// Colours each span from "<suit>" onward red, then removes the tag strings from the
			// RTF. The colour stays on the letters.
			while ((num = rtb.Find("<suit>", num, RichTextBoxFinds.None)) != -1)
			{
				int num2 = rtb.Find("</suit>", num, RichTextBoxFinds.None) + 7;
				rtb.Select(num, num2 - num);
				rtb.SelectionColor = Color.Red;
				num = num2;
			}
			// The tags are stripped only after the loop, so the positions from Find stay valid
			// during colouring. Each suit letter is followed by the placeholder of its image, written
			// as the RTF source escapes it, for InsertSuitImages.
			string rtf = rtb.Rtf;
			foreach (string suit in new string[4] { "spade", "heart", "club", "diamond" })
			{
				rtf = rtf.Replace(suit[0] + "</suit>", suit[0] + "</suit>\\{\\\\pict" + suit + "\\}");
			}
			rtb.Rtf = rtf.Replace("<suit>", "").Replace("</suit>", "");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void InsertSuitImages(RichTextBox rtb)
		{
			foreach (string item in new string[4] { "spade", "heart", "club", "diamond" })
			{
				string text = "{\\pict" + item + "}";
				int num = 0;
				while ((num = rtb.Find(text, num, RichTextBoxFinds.None)) != -1)
				{
					Image image = ((!item.Equals("spade")) ? (item.Equals("heart") ? JaldaVio.Properties.Resources.rtf_heart : (item.Equals("club") ? JaldaVio.Properties.Resources.rtf_club : JaldaVio.Properties.Resources.rtf_diamond)) : JaldaVio.Properties.Resources.rtf_spade);
					InsertImage(rtb, image, num);
					// Steps past the pasted image so Find does not return the same placeholder
					// again. All placeholder texts are removed afterwards.
					num += 2;
				}
				// Removed through the control, as the RTF source may escape the braces or not.
				while ((num = rtb.Find(text, 0, RichTextBoxFinds.None)) != -1)
				{
					rtb.Select(num, text.Length);
					rtb.SelectedText = "";
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void InsertImage(RichTextBox rtb, Image img, int idx)
		{
			rtb.SelectionStart = idx;
			// Overwrites and then clears the user's clipboard. Clipboard access needs an STA
			// thread.
			Clipboard.SetImage(img);
			rtb.Paste();
			Clipboard.Clear();
		}

		static HandReportExporter()
		{
			headerLine = "Open Card Free EV Calc © 2014-2017 <url>http://www.equity-tools.example</url>" + Environment.NewLine;
			rtfPrefix = headerLine.Replace("<url>", "").Replace("</url>", "");
		}
	}
}
