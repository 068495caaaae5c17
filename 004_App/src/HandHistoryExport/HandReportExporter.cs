/*
 * Turns decoded hand-history text into a tagged plain-text report, and reports into RTF files.
 * BuildHandReport parses the text and walks the players, the hero's hole cards, up to four streets
 * of actions with optional per-street comments, the showdown hands and the winnings. As it goes,
 * it copies the same pieces into a SettingsStore. BuildHandsText and the two RTF savers join
 * several reports and strip each report's header, so the shared header appears once at the top.
 * For RTF, ColorSuits must run before InsertSuitImages, because it writes the placeholders that
 * InsertSuitImages turns into images.
 */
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
	internal class HandReportExporter
	{
		/// <summary>
		/// Starts every report. It ends with a newline, so Replace(headerLine, "") removes the
		/// header's line break along with it.
		/// </summary>
		private static string headerLine;

		/// <summary>
		/// The header without its url tags. The RTF savers put it first and make that span bold by
		/// selecting its length.
		/// </summary>
		private static string rtfPrefix;

		/// <summary>
		/// Wraps the line in highlight tags only when the player's IsComplete flag is set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string HighlightPlayer(ScoreCalculator e, string o)
		{
			if (e.IsComplete)
			{
				return "<highlight>" + o + "</highlight>";
			}
			return o;
		}

		/// <summary>
		/// Tags an action as winner only when its source is complete and the action is a bet, call
		/// or raise; every other kind passes through untagged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string MarkWinner(Measurement e, string o)
		{
			if (e.Source.IsComplete && (e.Kind == Measurement.MarkerKind.Bet || e.Kind == Measurement.MarkerKind.Call || e.Kind == Measurement.MarkerKind.Raise))
			{
				return "<winner>" + o + "</winner>";
			}
			return o;
		}

		/// <summary>
		/// Takes a two-character card and tags its second character: "Ah" gives
		/// "A&lt;suit&gt;h&lt;/suit&gt;". Shorter strings throw.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string FormatCard(string e)
		{
			string text = e[1].ToString();
			return e[0] + "<suit>" + text + "</suit>";
		}

		/// <summary>
		/// Starts with one header, then appends each hand's report with its own header removed,
		/// followed by a blank line. The final Trim drops the trailing newlines.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string BuildHandsText(List<HandRecord> allHands)
		{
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
			// The SettingsStore filled alongside the report is discarded here.
			SettingsStore value;
			return BuildHandReport(decoded_hand_description, null, out value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string FormatHandWithComments(string decoded_hand_description, List<string> streetComments)
		{
			SettingsStore value;
			return BuildHandReport(decoded_hand_description, streetComments, out value);
		}

		/// <summary>
		/// Builds the report line by line and fills result_object with the same values.
		/// result_object is created before the try, so it is assigned even when the report fails.
		/// Any exception inside the try surfaces as a FormatException that carries the original as
		/// its inner exception.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string BuildHandReport(string decoded_hand_description, List<string> streetComments, out SettingsStore result_object)
		{
			// A null list, or one shorter than four, is replaced by four nulls so that
			// streetComments[i] for i from 0 to 3 stays in range. A three-entry list therefore
			// loses all its comments.
			if (streetComments == null || streetComments.Count < 4)
			{
				streetComments = new List<string>(new string[4]);
			}
			result_object = new SettingsStore();
			try
			{
				HandHistory handHistory = HandHistory.Parse(decoded_hand_description);
				ScoreCalculator hero = null;
				List<string> lines = new List<string>();
				lines.Add(headerLine);
				lines.Add("");
				string nameLine = "<name>" + handHistory.Name + "</name>";
				lines.Add(nameLine);
				result_object.primaryValue = nameLine;
				// The last action with a locked source decides the hero. If no source is locked,
				// hero stays null, and reading its Notation throws, which ends in the
				// FormatException.
				foreach (Measurement lockedAction in handHistory.Actions)
				{
					if (lockedAction.Source.IsLocked)
					{
						hero = lockedAction.Source;
					}
				}
				foreach (ScoreCalculator player in handHistory.Players)
				{
					// Locked players, the hero among them, are shown under a fixed placeholder
					// name. That name is also their key in numericValues.
					string playerName = (player.IsLocked ? "Player name unknown" : player.GetDisplayName(handHistory));
					lines.Add(HighlightPlayer(player, playerName + ": <bb>" + player.Amount.ToString() + "</bb>"));
					result_object.numericValues.Add(playerName, player.Amount);
				}
				lines.Add("");
				// Notation holds the hole cards as four characters, two per card: "AhKd" gives
				// "Ah" and "Kd".
				lines.Add("Hand: <card>" + FormatCard(hero.Notation.Substring(0, 2)) + "</card> <card>" + FormatCard(hero.Notation.Substring(2, 2)) + "</card>");
				result_object.pairValues[0] = hero.Notation.Substring(0, 2);
				result_object.pairValues[1] = hero.Notation.Substring(2, 2);
				lines.Add("");
				// Sum of the non-blind action amounts from earlier streets, printed on each board
				// line.
				double betTotal = 0.0;
				for (int i = 0; i <= 3; i++)
				{
					List<Measurement> streetActions = handHistory.GetStreetActions(i);
					// The board line needs three board cards for the flop (i=1), four for the
					// turn, and exactly five for the river; preflop never gets one. A street's
					// actions are still listed when its board line is skipped.
					if (i > 0 && ((i == 1 && handHistory.BoardCards.Count >= 3) || (i == 2 && handHistory.BoardCards.Count >= 4) || (i == 3 && handHistory.BoardCards.Count == 5)))
					{
						string streetTitle;
						switch (i)
						{
						case 2:
							streetTitle = "<street2><name>Turn: </name>";
							break;
						case 1:
							streetTitle = "<street1><name>Flop: </name>";
							break;
						default:
							streetTitle = "<street3><name>River: </name>";
							break;
						}
						// With betTotal 12.5 on the flop, the line begins "<street1><name>Flop:
						// </name> - Bet 12.5 BB, then ", followed by the cards dealt so far.
						string boardLine = string.Concat(new object[4] { streetTitle, " - Bet ", betTotal, " BB, then " });
						boardLine = boardLine + "<card>" + FormatCard(handHistory.BoardCards[0]) + "</card> <card>" + FormatCard(handHistory.BoardCards[1]) + "</card> <card>" + FormatCard(handHistory.BoardCards[2]) + ((i >= 2) ? ("</card> <card>" + FormatCard(handHistory.BoardCards[3])) : "") + ((i >= 3) ? ("</card> <card>" + FormatCard(handHistory.BoardCards[4])) : "") + "</card>";
						lines.Add(boardLine);
						// Board cards land in valueList in deal order: slots 0 to 2 on the flop, 3
						// on the turn and 4 on the river.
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
					if (streetActions.Count > 0)
					{
						string actionsLine = "";
						foreach (Measurement streetAction in streetActions)
						{
							// Antes and blinds are left out of both the nameLine and the running
							// total.
							if (streetAction.Kind != Measurement.MarkerKind.Ante && streetAction.Kind != Measurement.MarkerKind.SmallBlind && streetAction.Kind != Measurement.MarkerKind.BigBlind)
							{
								betTotal += streetAction.Fallback;
								// A remaining stack of zero or less after this action marks it as
								// all-in.
								bool allIn = handHistory.GetRemainingStack(streetAction) <= 0.0;
								// Folds and checks show only the name and label. Other kinds add
								// the amount, plus " (allin)" when the stack is used up.
								actionsLine += MarkWinner(streetAction, (streetAction.Source.IsLocked ? "Player name unknown" : streetAction.Source.GetDisplayName(handHistory)) + ": " + streetAction.Label + ((streetAction.Kind == Measurement.MarkerKind.Fold || streetAction.Kind == Measurement.MarkerKind.Check) ? "" : (" " + streetAction.Fallback)) + ((!allIn) ? "" : " (allin)")) + ", ";
							}
						}
						// Drops the separator after the last action. A street holding only blinds
						// and antes leaves an empty line, which is still added.
						if (actionsLine.EndsWith(", "))
						{
							actionsLine = actionsLine.Substring(0, actionsLine.Length - 2);
						}
						// The store keeps the street's actions without winner tags, while the
						// report keeps them. Street 0 goes to secondaryValue, 1 to tertiaryValue,
						// 2 to quaternaryValue and 3 to fifthValue.
						string plainActions = actionsLine.Replace("<winner>", "").Replace("</winner>", "");
						switch (i)
						{
						case 0:
							result_object.secondaryValue = plainActions;
							break;
						case 1:
							result_object.tertiaryValue = plainActions;
							break;
						case 2:
							result_object.quaternaryValue = plainActions;
							break;
						default:
							result_object.fifthValue = plainActions;
							break;
						}
						lines.Add(actionsLine);
						// Comments appear only on streets that have actions; a comment for a
						// street without actions is dropped.
						if (streetComments[i] != null)
						{
							lines.Add("");
							lines.Add("<street_comments>" + streetComments[i]);
						}
					}
					// Adds a blank line after each street block unless it already ends with one,
					// so blocks never get two blank lines between them.
					if (!lines[lines.Count - 1].Equals(""))
					{
						lines.Add("");
					}
				}
				foreach (ScoreCalculator showdownPlayer in handHistory.Players)
				{
					// The hero is locked, so the hero is left out of the showdown list.
					if (showdownPlayer.Notation != null && !showdownPlayer.IsLocked)
					{
						lines.Add(showdownPlayer.GetDisplayName(handHistory) + ": (Showdown) <card>" + FormatCard(showdownPlayer.Notation.Substring(0, 2)) + "</card> <card>" + FormatCard(showdownPlayer.Notation.Substring(2, 2)) + "</card>");
						lines.Add("");
						result_object.groupedValues.Add(showdownPlayer.GetDisplayName(handHistory), new string[2]
						{
							showdownPlayer.Notation.Substring(0, 2),
							showdownPlayer.Notation.Substring(2, 2)
						});
					}
				}
				// The report and itemList receive identical lines for each winning action.
				foreach (Measurement win in handHistory.WinningActions)
				{
					lines.Add((win.Source.IsLocked ? "Player name unknown" : win.Source.GetDisplayName(handHistory)) + " wins: <bb>" + win.Fallback + "</bb>");
					result_object.itemList.Add((win.Source.IsLocked ? "Player name unknown" : win.Source.GetDisplayName(handHistory)) + " wins: <bb>" + win.Fallback + "</bb>");
				}
				// Joins the lines with newlines; Trim removes the trailing blank line.
				string report = "";
				foreach (string line in lines)
				{
					report = report + line + Environment.NewLine;
				}
				return report.Trim();
			}
			catch (Exception ex)
			{
				throw new FormatException("The text is no hand history the export can read.", ex);
			}
		}

		/// <summary>
		/// Builds one table row per player with title and equity, win, tie and lose percentages.
		/// The rows and closing tags replace every placeholder occurrence; without a placeholder,
		/// html comes back unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string FillPlayerTable(HandHistory ph_container, string html)
		{
			string text = "";
			foreach (ScoreCalculator item in ph_container.Players)
			{
				text = text + "<tr><td style=\"width:110px\">" + item.Title + "</td><td style=\"width:50px;\">" + item.metrics.EquityPercent.ToString() + "%</td><td style=\"width:50px;\">" + item.metrics.WinPercent.ToString() + "%</td><td style=\"width:50px;\">" + item.metrics.TiePercent.ToString() + "%</td><td style=\"width:50px;\">" + item.metrics.LosePercent.ToString() + "%</td></tr>";
			}
			html = html.Replace("{RESULT_PLACEHOLDER}", text + "</tbody></table><br />");
			return html;
		}

		/// <summary>
		/// Writes one report as RTF and returns true; otherwise it logs the exception, including a
		/// FormatException from the report, and returns false. The header is swapped for the plain
		/// prefix, the suits are coloured and given images, and the prefix is made bold before
		/// saving.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool SaveHandToRtf(string decoded_hand_description, List<string> streetComments, string output_file)
		{
			try
			{
				RichTextBox richTextBox = new RichTextBox();
				string text = FormatHandWithComments(decoded_hand_description, streetComments);
				richTextBox.Font = new Font(richTextBox.Font.FontFamily, 11f);
				richTextBox.Text = rtfPrefix + text.Replace(headerLine, "");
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

		/// <summary>
		/// Like SaveHandToRtf, but appends several reports after the prefix, each followed by a
		/// blank line. Unlike BuildHandsText, the result is not trimmed.
		/// </summary>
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

		/// <summary>
		/// Colours every tagged suit red, tags included.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void ColorSuits(RichTextBox rtb)
		{
			int start = 0;
			while ((start = rtb.Find("<suit>", start, RichTextBoxFinds.None)) != -1)
			{
				// Adding 7, the length of "</suit>", extends the selection over the closing tag.
				int end = rtb.Find("</suit>", start, RichTextBoxFinds.None) + 7;
				rtb.Select(start, end - start);
				rtb.SelectionColor = Color.Red;
				start = end;
			}
			// The tags are stripped only after the loop, so the positions from Find stay valid
			// during colouring. Each suit letter is followed by the placeholder of its image, written
			// as the RTF source escapes it, for InsertSuitImages.
			string rtf = rtb.Rtf;
			foreach (string suit in new string[4] { "spade", "heart", "club", "diamond" })
			{
				// The placeholder is chosen by the suit name's first letter, so "h</suit>" gets
				// the heart placeholder. Suit letters outside these four get no image.
				rtf = rtf.Replace(suit[0] + "</suit>", suit[0] + "</suit>\\{\\\\pict" + suit + "\\}");
			}
			rtb.Rtf = rtf.Replace("<suit>", "").Replace("</suit>", "");
		}

		/// <summary>
		/// For each suit, pastes the matching image at every placeholder and then deletes the
		/// placeholder text. The control shows the escaped placeholder from ColorSuits as plain
		/// "{\pictheart}"-style text, which is what Find matches.
		/// </summary>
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
					// Pasting puts one character before the placeholder, so it now starts at
					// num+1. Searching from num+2 skips it and avoids pasting twice.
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

		/// <summary>
		/// Pastes through the system clipboard, which overwrites and then clears whatever it held.
		/// Clipboard calls need an STA thread.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void InsertImage(RichTextBox rtb, Image img, int idx)
		{
			rtb.SelectionStart = idx;
			Clipboard.SetImage(img);
			rtb.Paste();
			Clipboard.Clear();
		}

		/// <summary>
		/// The RTF prefix keeps the header's link text but drops its tags.
		/// </summary>
		static HandReportExporter()
		{
			headerLine = "Open Card Free EV Calc © 2014-2017 <url>http://www.equity-tools.example</url>" + Environment.NewLine;
			rtfPrefix = headerLine.Replace("<url>", "").Replace("</url>", "");
		}
	}
}
