/*
 * Walks a hand's actions in list order, keeps a per-player contribution table and a discount
 * factor up to date from each action, and for every hero action builds an ItemRecord holding
 * display figures, a verdict and a RetryCount change. Stage and early/late counters, advanced only
 * after each action is handled, decide whether ComputeDecision or EvaluateAgainstRanges scores an
 * action and which verdict tree runs. The verdict trees compare the scored Pot, Bet and Equity
 * with three per-hand reference thresholds. A series of override rules may then replace the
 * verdict and reset the step's RetryCount change to the snapshot taken at the start of the step.
 * Each hero step appends its final verdict to RowLabels[0], its RetryCount change to
 * ChunkIndices[0] and GroupIndices[0], and its record to e.Results, and the contribution table is
 * returned at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace App.Localization
{
    internal partial class HandAdvisor
    {
        /// <summary>
        /// Takes a hand context whose Players maps each name to a PlayerState and whose Actions are
        /// read in list order, and returns a Hashtable from each player name to that player's final
        /// contribution value. Besides the return value it changes RetryCount, the three
        /// list-of-lists fields and e.Results, so calling it twice on the same context appends a
        /// second set of records to e.Results. NoInlining stops the JIT from inlining the method
        /// into its callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Hashtable ComputeEquities(Game.HandContext e)
        {
            // The four-slot lists are rebuilt on every call, so results never carry over from an
            // earlier hand. This method writes only to slot 0 of each list.
            ApplyChange(StringTable.YRbBRh3si7(40714));
            // Clearing first keeps each outer list at exactly four entries. Without it, each call
            // would append four more empty lists while index 0 would keep pointing at the oldest
            // list and its entries from earlier calls.
            ChunkIndices.Clear();
            GroupIndices.Clear();
            ChunkIndices.Add(new List<int>());
            ChunkIndices.Add(new List<int>());
            ChunkIndices.Add(new List<int>());
            ChunkIndices.Add(new List<int>());
            GroupIndices.Add(new List<int>());
            GroupIndices.Add(new List<int>());
            GroupIndices.Add(new List<int>());
            GroupIndices.Add(new List<int>());
            // RowLabels follows the same clear-then-four-slots pattern, here holding strings
            // instead of ints, and its slot 0 is filled with verdicts.
            RowLabels.Clear();
            RowLabels.Add(new List<string>());
            RowLabels.Add(new List<string>());
            RowLabels.Add(new List<string>());
            RowLabels.Add(new List<string>());
            // The hero must be a key in Players that holds a PlayerState. Otherwise the `as`
            // cast yields null and the later card reads throw.
            PlayerModels.PlayerState heroState = e.Players[e.HeroName] as PlayerModels.PlayerState;
            // HasPlayerStats is never called for the hero, because the name test short-circuits
            // the &&. This whole pass completes before the first action is scored.
            foreach (string name in e.Players.Keys)
            {
                // Opponents who pass HasPlayerStats are processed with LoadPlayerStats before any action is
                // evaluated, so their state is ready for the per-action calculations.
                if (name != e.HeroName && HasPlayerStats(e, name))
                {
                    LoadPlayerStats(e, name);
                }
            }
            Hashtable contributions = new Hashtable();
            foreach (string name in e.Players.Keys)
            {
                // A player who never acts under one of the updating codes keeps this 1 in the
                // returned table. The names come from Players' own keys, so Add never meets a
                // duplicate.
                contributions.Add(name, 1);
            }
            // discount is a running multiplier passed only to EvaluateAgainstRanges. It starts at
            // 1, is reset to 1 by the first pair of updating codes and is shrunk by the single
            // third code. In the first stage it is updated but not read by any scorer.
            float discount = 1f;
            // earlyCount and lateCount count the same action code, split by whether a
            // stage-advancing action has been seen yet, while stageCount counts the
            // stage-advancing actions. Only the tests stageCount == 0, == 1 and > 0 appear, so all
            // stages beyond the second are handled alike.
            int earlyCount = 0;
            int stageCount = 0;
            int lateCount = 0;
            // Everything below depends on list order, because the counters, the contribution
            // table, discount and RetryCount all carry over from one action to the next.
            for (int i = 0; i < e.Actions.Count; i++)
            {
                // Snapshot of RetryCount before this step. Later overrides (the two-card rule, the
                // covering rule, the shortfall rule, the range rule) set RetryCount back to this
                // value and then apply only their own adjustment, so that adjustment replaces the
                // branch result instead of adding to it.
                int baseRetry = RetryCount;
                // verdict stays empty when Cards matches none of the three choices and no override
                // assigns one. RowLabels[0] then receives the empty string.
                string verdict = "";
                ActionModels.ActionRecord action = e.Actions[i];
                // ComputeMetrics runs for every action, including skipped ones and other players'
                // actions. Only its Ties field is read, and only in the hero branch.
                HandCountResults.HandCountData counts = ComputeMetrics(e, action);
                // Actions with this code are not scored at all. They produce no record and no
                // contribution or discount change, but they still fall through to the counter
                // updates at the bottom of the loop.
                if (!action.ActionType.Equals(StringTable.YRbBRh3si7(40746)))
                {
                    // PlayerName is matched against HeroName by exact string equality, so a hero
                    // action must carry the identical name to be graded.
                    if (action.PlayerName == e.HeroName)
                    {
                        // Only hero actions create a record. ActionIndex copies the action's Index
                        // so that a later step can compare it when it inspects the last entry of
                        // e.Results.
                        ItemClassification.ItemRecord record = new ItemClassification.ItemRecord();
                        record.ActionIndex = action.Index;
                        // heroSeat is fetched from the same Players entry as heroState, so both
                        // names refer to the hero. The pair test below reads one card from each.
                        PlayerModels.PlayerState heroSeat = e.Players[e.HeroName] as PlayerModels.PlayerState;

                        // At most one of the three shape flags can be set. A rank match blocks the
                        // suited tests, and the connector and gapper tests are joined by else-if.
                        // All three stay false for any other card string.
                        bool isPair = false;
                        bool isSuitedConnector = false;
                        bool isSuitedGapper = false;
                        // Card strings are read by position: characters 0 and 2 are compared as
                        // ranks, and characters 1 and 3 decide the suited cases. A connector needs
                        // a rank gap of 1 and a gapper a gap of 2, in either order.
                        if (heroState.HoleCards[0] == heroSeat.HoleCards[2])
                        {
                            isPair = true;
                        }
                        else if (heroState.HoleCards[1] == heroState.HoleCards[3])
                        {
                            // Both rank characters must be keys of TR9l7wLTab. A missing key
                            // unboxes null and throws.
                            int firstRank = (int)CardTables.RankTables.RankValues[heroState.HoleCards[0].ToString()];
                            // Example: rank values 9 and 10 differ by one in either order and set
                            // isSuitedConnector, 9 and 11 differ by two and set isSuitedGapper,
                            // and 9 and 12 set neither.
                            int secondRank = (int)CardTables.RankTables.RankValues[heroState.HoleCards[2].ToString()];
                            if (firstRank == secondRank + 1 || secondRank == firstRank + 1)
                            {
                                isSuitedConnector = true;
                            }
                            else if (firstRank == secondRank + 2 || secondRank == firstRank + 2)
                            {
                                isSuitedGapper = true;
                            }
                        }

                        // handRecord supplies every figure the grading uses: Pot, Bet, Stack and
                        // Seat for amounts, Equity and Cards for the choice of reference, and the
                        // three boolean flags used by drawBonus.
                        HandRecords.HandRecord handRecord;
                        // The first stage uses ComputeDecision. Later stages use EvaluateAgainstRanges, which also
                        // takes the running contributions and discount.
                        if (stageCount == 0)
                        {
                            // The first-stage scorer receives neither the contribution table nor
                            // discount, so their values only start to affect scoring once a
                            // stage-advancing action has been seen.
                            handRecord = ComputeDecision(e, action);
                        }
                        else
                        {
                            handRecord = EvaluateAgainstRanges(e, action, contributions, discount);
                        }
                        // Level-based scaling is applied only in the second stage, and before any
                        // coverage flags are computed, so the scaled Bet, Stack and Pot feed every
                        // comparison that follows.
                        if (stageCount == 1)
                        {
                            // The scan below covers the whole hand, including actions after the
                            // current one, so the level can depend on an action the hero has not
                            // reached yet.
                            PlayerModels.PlayerState stackerState = null;
                            // This finds the first action in the hand with the given code. If
                            // there is none, stackerState stays null and is passed on as null.
                            foreach (ActionModels.ActionRecord item in e.Actions)
                            {
                                if (item.ActionType.Equals(StringTable.YRbBRh3si7(41018)))
                                {
                                    stackerState = e.Players[item.PlayerName] as PlayerModels.PlayerState;
                                    break;
                                }
                            }
                            // The player type is lowercased before the comparisons below, so it is
                            // matched in lowercase form. A level matching none of the five codes
                            // leaves the record unscaled and adds no tag.
                            string level = PlayerModels.PlayerState.GetPlayerType(e.PlayerDatabase, stackerState).ToLower();
                            // LabelTexts is indexed by player count and the hero's Position, so
                            // both must be within the table's bounds.
                            string heroLabel = Tables.ValueTables.LabelTexts[e.Players.Count, (e.Players[e.HeroName] as PlayerModels.PlayerState).Position];
                            // Within a level, heroLabel selects the factor: two label codes give
                            // the smaller factor and all other labels give the larger one. The
                            // message passed to ApplyChange picks its middle text through its own
                            // pair of label tests, evaluated separately from the factor.
                            if (level.Equals(StringTable.YRbBRh3si7(41034)))
                            {
                                // Only Bet is scaled here. Example: a Bet of 0.40 times 1.45 gives
                                // 0.58, which can push it past Pot and change the bet-coverage
                                // flags below.
                                double factor = heroLabel.Equals(StringTable.YRbBRh3si7(41046))
                                             || heroLabel.Equals(StringTable.YRbBRh3si7(41054)) ? 1.4 : 1.45;
                                // Only Bet changes here while Pot and Stack keep their values, so
                                // this scaling can flip the bet-based flags without touching the
                                // pot-based ones.
                                handRecord.Bet *= (float)factor;
                                ApplyChange(StringTable.YRbBRh3si7(41062)
                                      + (heroLabel.Equals(StringTable.YRbBRh3si7(41170)) || heroLabel.Equals(StringTable.YRbBRh3si7(41178)) ? StringTable.YRbBRh3si7(41212) : StringTable.YRbBRh3si7(41186))
                                      + StringTable.YRbBRh3si7(41248) + factor);
                                // Tags records which upward scaling was applied. The two reduction
                                // levels below add no tag.
                                record.Tags.Add(StringTable.YRbBRh3si7(41312));
                            }
                            else if (level.Equals(StringTable.YRbBRh3si7(41826)))
                            {
                                // Example: for a hero label outside the first pair, a Bet of 0.40
                                // times 1.55 gives 0.62. For a label inside that pair, 0.40 times
                                // 1.45 gives 0.58.
                                double factor = heroLabel.Equals(StringTable.YRbBRh3si7(41840))
                                             || heroLabel.Equals(StringTable.YRbBRh3si7(41848)) ? 1.45 : 1.55;
                                handRecord.Bet *= (float)factor;
                                ApplyChange(StringTable.YRbBRh3si7(41856)
                                      + (heroLabel.Equals(StringTable.YRbBRh3si7(41966)) || heroLabel.Equals(StringTable.YRbBRh3si7(41974)) ? StringTable.YRbBRh3si7(42008) : StringTable.YRbBRh3si7(41982))
                                      + StringTable.YRbBRh3si7(42044) + factor);
                                record.Tags.Add(StringTable.YRbBRh3si7(42108));
                            }
                            else if (level.Equals(StringTable.YRbBRh3si7(42622)))
                            {
                                // The 1.2 factor applies to every hero label except the two
                                // excluded ones. For those two labels, the Bet change, the message
                                // and the tag are all skipped.
                                if (!heroLabel.Equals(StringTable.YRbBRh3si7(42640))
                                    && !heroLabel.Equals(StringTable.YRbBRh3si7(42648)))
                                {
                                    handRecord.Bet *= 1.2f;
                                    ApplyChange(StringTable.YRbBRh3si7(42656));
                                    record.Tags.Add(StringTable.YRbBRh3si7(42858));
                                }
                            }
                            else if (level.Equals(StringTable.YRbBRh3si7(43372)))
                            {
                                // For these two levels, Bet, Stack and Pot are all reduced by the
                                // same 20 percent, so their ratios to each other are unchanged.
                                handRecord.Bet *= 0.8f;
                                handRecord.Stack *= 0.8f;
                                handRecord.Pot *= 0.8f;
                                ApplyChange(StringTable.YRbBRh3si7(43394));
                            }
                            else if (level.Equals(StringTable.YRbBRh3si7(43528)))
                            {
                                // This level repeats the previous 20 percent reduction exactly. It
                                // differs only in the string passed to ApplyChange.
                                handRecord.Bet *= 0.8f;
                                handRecord.Stack *= 0.8f;
                                handRecord.Pot *= 0.8f;
                                ApplyChange(StringTable.YRbBRh3si7(43538));
                            }
                        }

                        // TryFindOpener fills both out values, and only its boolean result decides
                        // whether the Pot adjustment below is considered.
                        bool hasShortcut = false;
                        int shortcutValue = 0;
                        // The extra 0.06 on Pot applies only when TryFindOpener reports false. It is
                        // triggered by the first matching earlier action whose amount is exactly
                        // twice BigBlind. The scan stops at the hero's first action.
                        if (!TryFindOpener(e, action, out hasShortcut, out shortcutValue))
                        {
                            foreach (ActionModels.ActionRecord earlier in e.Actions)
                            {
                                if (earlier.PlayerName.Equals(e.HeroName))
                                {
                                    break;
                                }
                                // Amount is compared with BigBlind times 2 by exact double
                                // equality. Example: with BigBlind 50, only an Amount of exactly
                                // 100 matches, and 99 or 101 does not.
                                if (earlier.ActionType.Equals(StringTable.YRbBRh3si7(43692)) && earlier.Amount == e.BigBlind * 2d)
                                {
                                    // The bump happens before Height and Notes are filled, so a
                                    // Pot of 0.36 becomes 0.42 and shows as 42. It also feeds
                                    // every pot-coverage flag computed below.
                                    handRecord.Pot += 0.06f;
                                    ApplyChange(StringTable.YRbBRh3si7(43708));
                                    break;
                                }
                            }
                        }

                        // Pot and Bet are fractions shown as whole percentages (0.42 becomes 42).
                        // Seat is divided by 100 and shown with two decimals (350 becomes 3.50).
                        record.Height = handRecord.Pot * 100f;
                        // Depth uses a float division and the Notes text a double division of the
                        // same integer Seat. FormatNumber is given null as its third argument
                        // here, where the verdict descriptions pass e.
                        record.Depth = handRecord.Seat / 100f;
                        record.Notes = string.Format(StringTable.YRbBRh3si7(44664), FormatNumber(handRecord.Pot * 100f, 0, null), FormatNumber(handRecord.Seat / 100d, 2, null));
                        // Width and Source are set only when Bet exceeds Pot. Otherwise they keep
                        // their default values.
                        if (handRecord.Bet > handRecord.Pot)
                        {
                            // Width uses the same percentage scale as Height, so a Bet of 0.55
                            // over a Pot of 0.42 gives a Width of 55 beside a Height of 42.
                            record.Width = handRecord.Bet * 100f;
                            record.Source = string.Format(StringTable.YRbBRh3si7(44840), FormatNumber(handRecord.Bet * 100f, 0, null));
                        }

                        // All three reference tables are looked up with the same key built from
                        // the hero's cards. A missing key unboxes null and throws.
                        float floorValue = (float)Game.HandContext.TopThresholds[e.NormalizeHand(heroState.HoleCards)];
                        float secondaryValue = (float)Game.HandContext.WideThresholds[e.NormalizeHand(heroState.HoleCards)];
                        float primaryValue = (float)Game.HandContext.TightThresholds[e.NormalizeHand(heroState.HoleCards)];
                        // The blended reference is the mean of the other two. Example: 0.30 and
                        // 0.50 give 0.40.
                        float blendedValue = (secondaryValue + primaryValue) / 2f;
                        // Each flag treats equality as covered. Example: a primary reference of
                        // 0.40 and a Pot of 0.40 set potCoversPrimary, while a Pot of 0.39 does
                        // not. The floor reference has only a pot flag and no bet flag.
                        bool potCoversPrimary = primaryValue <= handRecord.Pot;
                        bool betCoversPrimary = primaryValue <= handRecord.Bet;
                        bool potCoversFloor = floorValue <= handRecord.Pot;
                        bool potCoversSecondary = secondaryValue <= handRecord.Pot;
                        bool betCoversSecondary = secondaryValue <= handRecord.Bet;
                        bool potCoversBlended = blendedValue <= handRecord.Pot;
                        bool betCoversBlended = blendedValue <= handRecord.Bet;

                        // Each hand shape counts only together with its own flag from handRecord:
                        // a pair with IsFolded, a suited connector with IsAllIn and a suited
                        // gapper with IsWinner. A pair with only IsAllIn set, for example, gives
                        // no bonus.
                        bool drawBonus = (isPair && handRecord.IsFolded)
                            || (isSuitedConnector && handRecord.IsAllIn)
                            || (isSuitedGapper && handRecord.IsWinner);

                        // These stay false in the first stage, and only the later-stage verdict
                        // trees read them.
                        bool primaryWithinEquity = false;
                        bool blendedWithinEquity = false;
                        bool secondaryWithinEquity = false;
                        // The equity tests are made only after the first stage. Each reference is
                        // divided by the acting player's contribution. Example: a reference of
                        // 0.50 and a contribution of 2 give 0.25, which is compared with Equity.
                        if (stageCount > 0)
                        {
                            // In this branch the acting player is the hero, so the hero's
                            // contribution scales the reference, and an untouched entry of 1
                            // leaves it unchanged. A contribution of 0 makes a positive reference
                            // divide to infinity, which no finite Equity reaches, so the flag
                            // comes out false.
                            primaryWithinEquity = primaryValue / Convert.ToDouble(contributions[action.PlayerName]) <= handRecord.Equity;
                            blendedWithinEquity = blendedValue / Convert.ToDouble(contributions[action.PlayerName]) <= handRecord.Equity;
                            secondaryWithinEquity = secondaryValue / Convert.ToDouble(contributions[action.PlayerName]) <= handRecord.Equity;
                        }

                        // The simulated equity feeds only the display fields set below (Weight,
                        // Title, Rating and Label). No verdict test reads it.
                        HandEquityResults.HandEquityData equityData = SimulateEquity(e, action, contributions, SpawnCount, 0);

                        // The reference the scorer chose in Cards decides both the Price shown and
                        // which simulated figures go with it. Primary pairs with UpperBound and
                        // Maximum, Secondary with LowerBound and Minimum, and Blended with the
                        // midpoint of each pair. When Cards matches none of the three, these
                        // fields are left unset.
                        if (handRecord.Cards == Tables.ValueTables.Choice.Primary)
                        {
                            record.Price = primaryValue * 100f;
                            record.Category = string.Format(StringTable.YRbBRh3si7(45276), primaryValue * 100f);
                            if (equityData.Label != "")
                            {
                                // Both branches store the same Weight, and only the Title format
                                // differs: the Label text is added when it is not empty.
                                record.Weight = equityData.UpperBound * 100f;
                                record.Title = string.Format(StringTable.YRbBRh3si7(45468), FormatNumber(equityData.UpperBound * 100f, 0, null), equityData.Label);
                            }
                            else
                            {
                                record.Weight = equityData.UpperBound * 100f;
                                record.Title = string.Format(StringTable.YRbBRh3si7(45646), FormatNumber(equityData.UpperBound * 100f, 0, null));
                            }
                            // The repeat label appears only when CountActivePlayers returns at least 3,
                            // because one is subtracted and the result must be above 1.
                            int repeats = CountActivePlayers(e, action) - 1;
                            // With four players counted, repeats is 3 and is written into the
                            // Label text. With two or fewer counted, Rating and Label stay unset.
                            if (repeats > 1)
                            {
                                record.Rating = equityData.Maximum * 100f;
                                record.Label = string.Format(StringTable.YRbBRh3si7(45872), FormatNumber(equityData.Maximum * 100f, 0, null), repeats);
                            }
                        }
                        else if (handRecord.Cards == Tables.ValueTables.Choice.Secondary)
                        {
                            record.Price = secondaryValue * 100f;
                            record.Category = string.Format(StringTable.YRbBRh3si7(46114), FormatNumber(secondaryValue * 100f, 0, null));
                            if (equityData.Label != "")
                            {
                                record.Weight = equityData.LowerBound * 100f;
                                record.Title = string.Format(StringTable.YRbBRh3si7(46308), FormatNumber(equityData.LowerBound * 100f, 0, null), equityData.Label);
                            }
                            else
                            {
                                record.Weight = equityData.LowerBound * 100f;
                                record.Title = string.Format(StringTable.YRbBRh3si7(46486), FormatNumber(equityData.LowerBound * 100f, 0, null));
                            }
                            int repeats = CountActivePlayers(e, action) - 1;
                            if (repeats > 1)
                            {
                                record.Rating = equityData.Minimum * 100f;
                                record.Label = string.Format(StringTable.YRbBRh3si7(46712), FormatNumber(equityData.Minimum * 100f, 0, null), repeats);
                            }
                        }
                        else if (handRecord.Cards == Tables.ValueTables.Choice.Blended)
                        {
                            record.Price = blendedValue * 100f;
                            record.Category = string.Format(StringTable.YRbBRh3si7(46980), FormatNumber(blendedValue * 100f, 0, null));
                            if (equityData.Label != "")
                            {
                                // Example: an UpperBound of 0.62 and a LowerBound of 0.48 give a
                                // midpoint of 0.55, stored as 55.
                                record.Weight = (equityData.UpperBound + equityData.LowerBound) / 2f * 100f;
                                record.Title = string.Format(StringTable.YRbBRh3si7(47200), FormatNumber((equityData.UpperBound + equityData.LowerBound) / 2f * 100f, 0, null), equityData.Label);
                            }
                            else
                            {
                                record.Weight = (equityData.UpperBound + equityData.LowerBound) / 2f * 100f;
                                record.Title = string.Format(StringTable.YRbBRh3si7(47378), FormatNumber((equityData.UpperBound + equityData.LowerBound) / 2f * 100f, 0, null));
                            }
                            int repeats = CountActivePlayers(e, action) - 1;
                            if (repeats > 1)
                            {
                                // Example: a Maximum of 0.70 and a Minimum of 0.50 give a Rating
                                // of 60.
                                record.Rating = (equityData.Maximum + equityData.Minimum) / 2f * 100f;
                                record.Label = string.Format(StringTable.YRbBRh3si7(47604), FormatNumber((equityData.Maximum + equityData.Minimum) / 2f * 100f, 0, null), repeats);
                            }
                        }

                        // Every verdict branch ends with one of three RetryCount changes: Seat
                        // minus the hero's recorded contribution minus Amount, counts.Ties minus
                        // Amount, or minus Amount alone. Example: Seat 600, contribution 100 and
                        // Amount 200 add 300. Ties 150 with Amount 200 adds -50, and the last form
                        // with Amount 200 adds -200.
                        if (stageCount == 0)
                        {
                            if (handRecord.Cards == Tables.ValueTables.Choice.Primary)
                            {
                                // In the first-stage Primary tree, pot coverage is tested first,
                                // then a zero Ties count, then bet coverage and then the draw
                                // bonus. The first test that holds decides the verdict.
                                if (potCoversPrimary)
                                {
                                    // The description format for this verdict depends on whether
                                    // Pot also covers the secondary reference. In both formats the
                                    // Seat figure is shown in hundredths with two decimals.
                                    verdict = StringTable.YRbBRh3si7(48018);
                                    if (potCoversSecondary)
                                    {
                                        record.Description = string.Format(StringTable.YRbBRh3si7(48128), FormatNumber(handRecord.Seat / 100d, 2, e));
                                    }
                                    else
                                    {
                                        record.Description = string.Format(StringTable.YRbBRh3si7(48456), FormatNumber(handRecord.Seat / 100d, 2, e));
                                    }
                                    // The step adjustment is Seat minus the hero's recorded entry
                                    // in Contributions minus the action amount. The entry is
                                    // truncated to int before the subtraction.
                                    RetryCount += handRecord.Seat - (int)action.Contributions[e.HeroName] - action.Amount;
                                }
                                else if (counts.Ties == 0)
                                {
                                    // With Ties at 0 this adds -Amount, the same change as the
                                    // final fallback, but under a different verdict and
                                    // description.
                                    verdict = StringTable.YRbBRh3si7(48670);
                                    record.Description = StringTable.YRbBRh3si7(48730);
                                    RetryCount += counts.Ties - action.Amount;
                                }
                                else if (betCoversPrimary)
                                {
                                    // This branch is reached only when Pot falls short of the
                                    // primary reference and Ties is not 0. The description then
                                    // reports the strongest secondary coverage that holds, pot
                                    // before bet.
                                    verdict = StringTable.YRbBRh3si7(48744);
                                    if (potCoversSecondary)
                                    {
                                        record.Description = StringTable.YRbBRh3si7(48976);
                                    }
                                    else if (betCoversSecondary)
                                    {
                                        record.Description = StringTable.YRbBRh3si7(49192);
                                    }
                                    else
                                    {
                                        record.Description = StringTable.YRbBRh3si7(49266);
                                    }
                                    RetryCount += counts.Ties - action.Amount;
                                }
                                else if (earlyCount > 0 && drawBonus)
                                {
                                    // In the first stage the draw bonus counts only after at least
                                    // one early event, while the later-stage trees accept it
                                    // without that condition.
                                    verdict = StringTable.YRbBRh3si7(49296);
                                    record.Description = StringTable.YRbBRh3si7(49402);
                                    RetryCount += counts.Ties - action.Amount;
                                }
                                else
                                {
                                    // The fallback subtracts the full action amount. It is the
                                    // only first-stage Primary outcome whose change ignores both
                                    // Seat and Ties.
                                    verdict = StringTable.YRbBRh3si7(49464);
                                    if (potCoversSecondary)
                                    {
                                        record.Description = StringTable.YRbBRh3si7(49686);
                                    }
                                    else if (betCoversSecondary)
                                    {
                                        record.Description = StringTable.YRbBRh3si7(49912);
                                        if (earlyCount > 0)
                                        {
                                            // The extra text is appended only after at least one
                                            // early event, and only to the bet-covers-secondary
                                            // description.
                                            record.Description += StringTable.YRbBRh3si7(50064);
                                        }
                                    }
                                    else
                                    {
                                        record.Description = StringTable.YRbBRh3si7(50210);
                                    }
                                    RetryCount -= action.Amount;
                                }
                            }
                            else if (handRecord.Cards == Tables.ValueTables.Choice.Secondary)
                            {
                                // Branches are ordered from strongest to weakest coverage. The
                                // first match decides the verdict, so reordering them changes the
                                // results.
                                if (potCoversSecondary && potCoversPrimary)
                                {
                                    // Pot covering both the secondary and primary references is
                                    // the strongest case in this tree, and it takes the Seat-based
                                    // change whatever earlyCount is.
                                    verdict = StringTable.YRbBRh3si7(50222);
                                    record.Description = string.Format(StringTable.YRbBRh3si7(50326), FormatNumber(handRecord.Seat / 100d, 2, e));
                                    RetryCount += handRecord.Seat - (int)action.Contributions[e.HeroName] - action.Amount;
                                }
                                else if (potCoversSecondary && potCoversFloor)
                                {
                                    // The floor reference is tested here only together with the
                                    // secondary one. A Pot covering the floor but not the
                                    // secondary reference falls through to the separate floor
                                    // branch further down.
                                    verdict = StringTable.YRbBRh3si7(50392);
                                    record.Description = string.Format(StringTable.YRbBRh3si7(50668), FormatNumber(handRecord.Seat / 100d, 2, e));
                                    RetryCount += handRecord.Seat - (int)action.Contributions[e.HeroName] - action.Amount;
                                }
                                else if (potCoversSecondary)
                                {
                                    // In the first stage, the number of early events chooses
                                    // between the counts.Ties adjustment and the Seat-based
                                    // adjustment.
                                    if (earlyCount >= 2)
                                    {
                                        verdict = StringTable.YRbBRh3si7(50882);
                                        record.Description = StringTable.YRbBRh3si7(50996);
                                        RetryCount += counts.Ties - action.Amount;
                                    }
                                    else if (earlyCount == 1)
                                    {
                                        verdict = StringTable.YRbBRh3si7(51066);
                                        record.Description = StringTable.YRbBRh3si7(51180);
                                        RetryCount += handRecord.Seat - (int)action.Contributions[e.HeroName] - action.Amount;
                                    }
                                    else
                                    {
                                        verdict = StringTable.YRbBRh3si7(51248);
                                        record.Description = StringTable.YRbBRh3si7(51326);
                                        RetryCount += handRecord.Seat - (int)action.Contributions[e.HeroName] - action.Amount;
                                    }
                                }
                                else if (potCoversFloor)
                                {
                                    // Here the threshold is three early events rather than two.
                                    // From three on the Ties-based change applies, and below three
                                    // the Seat-based one applies.
                                    if (earlyCount >= 3)
                                    {
                                        verdict = StringTable.YRbBRh3si7(51358);
                                        record.Description = StringTable.YRbBRh3si7(51468);
                                        RetryCount += counts.Ties - action.Amount;
                                    }
                                    else
                                    {
                                        verdict = StringTable.YRbBRh3si7(51534);
                                        record.Description = StringTable.YRbBRh3si7(51626);
                                        RetryCount += handRecord.Seat - (int)action.Contributions[e.HeroName] - action.Amount;
                                    }
                                }
                                else if (betCoversSecondary)
                                {
                                    // Within bet coverage, a zero Ties count takes its own verdict
                                    // first. Otherwise the description reports the primary
                                    // reference's coverage, pot before bet.
                                    if (counts.Ties == 0)
                                    {
                                        verdict = StringTable.YRbBRh3si7(51672);
                                        record.Description = StringTable.YRbBRh3si7(51732);
                                        RetryCount += counts.Ties - action.Amount;
                                    }
                                    else
                                    {
                                        verdict = StringTable.YRbBRh3si7(51746);
                                        if (potCoversPrimary)
                                        {
                                            record.Description = StringTable.YRbBRh3si7(51952);
                                        }
                                        else if (betCoversPrimary)
                                        {
                                            record.Description = StringTable.YRbBRh3si7(52136);
                                        }
                                        else
                                        {
                                            record.Description = StringTable.YRbBRh3si7(52210);
                                        }
                                        RetryCount += counts.Ties - action.Amount;
                                    }
                                }
                                else if (counts.Ties == 0)
                                {
                                    // This zero-Ties test is reached only when neither Pot nor Bet
                                    // covers the secondary reference and Pot does not cover the
                                    // floor.
                                    verdict = StringTable.YRbBRh3si7(52240);
                                    record.Description = StringTable.YRbBRh3si7(52300);
                                    RetryCount += counts.Ties - action.Amount;
                                }
                                else if (earlyCount > 0 && drawBonus)
                                {
                                    verdict = StringTable.YRbBRh3si7(52314);
                                    record.Description = StringTable.YRbBRh3si7(52420);
                                    RetryCount += counts.Ties - action.Amount;
                                }
                                else
                                {
                                    // As in the Primary tree, the fallback subtracts Amount, but
                                    // its description reports primary coverage instead of
                                    // secondary coverage.
                                    verdict = StringTable.YRbBRh3si7(52482);
                                    if (potCoversPrimary)
                                    {
                                        record.Description = StringTable.YRbBRh3si7(52706);
                                    }
                                    else if (betCoversPrimary)
                                    {
                                        record.Description = StringTable.YRbBRh3si7(53052);
                                    }
                                    else
                                    {
                                        record.Description = StringTable.YRbBRh3si7(53214);
                                    }
                                    RetryCount -= action.Amount;
                                }
                            }
                            else if (handRecord.Cards == Tables.ValueTables.Choice.Blended)
                            {
                                // The Blended tree starts with the same both-references pot test
                                // as the Secondary tree and then uses the blended mean for its pot
                                // and bet tests. Because the mean lies between the two references,
                                // a Pot that covers it covers at least the smaller of them.
                                if (potCoversSecondary && potCoversPrimary)
                                {
                                    verdict = StringTable.YRbBRh3si7(53226);
                                    record.Description = string.Format(StringTable.YRbBRh3si7(53330), FormatNumber(handRecord.Seat / 100d, 2, e));
                                    RetryCount += handRecord.Seat - (int)action.Contributions[e.HeroName] - action.Amount;
                                }
                                else if (potCoversBlended)
                                {
                                    // With at least one early event the Ties-based change applies
                                    // and the result splits on whether Ties is 0. With none, the
                                    // Seat-based change applies and the description gets a suffix.
                                    if (earlyCount >= 1)
                                    {
                                        if (counts.Ties == 0)
                                        {
                                            verdict = StringTable.YRbBRh3si7(53396);
                                            record.Description = StringTable.YRbBRh3si7(53448);
                                            RetryCount += counts.Ties - action.Amount;
                                        }
                                        else
                                        {
                                            verdict = StringTable.YRbBRh3si7(53462);
                                            if (potCoversSecondary)
                                            {
                                                record.Description = StringTable.YRbBRh3si7(53564);
                                            }
                                            else
                                            {
                                                record.Description = StringTable.YRbBRh3si7(53724);
                                            }
                                            RetryCount += counts.Ties - action.Amount;
                                        }
                                    }
                                    else
                                    {
                                        // The description is built in two parts: a base text, then
                                        // a suffix chosen by whether Pot also covers the secondary
                                        // reference.
                                        verdict = StringTable.YRbBRh3si7(53794);
                                        record.Description = StringTable.YRbBRh3si7(53846);
                                        if (potCoversSecondary)
                                        {
                                            record.Description += StringTable.YRbBRh3si7(53986);
                                        }
                                        else
                                        {
                                            record.Description += StringTable.YRbBRh3si7(54224);
                                        }
                                        RetryCount += handRecord.Seat - (int)action.Contributions[e.HeroName] - action.Amount;
                                    }
                                }
                                else if (betCoversBlended)
                                {
                                    // Bet covering the blended mean while Pot does not gives
                                    // verdicts that both use the Ties-based change, split only by
                                    // whether Ties is 0.
                                    if (counts.Ties == 0)
                                    {
                                        verdict = StringTable.YRbBRh3si7(54336);
                                        record.Description = StringTable.YRbBRh3si7(54388);
                                        RetryCount += counts.Ties - action.Amount;
                                    }
                                    else
                                    {
                                        verdict = StringTable.YRbBRh3si7(54402);
                                        if (potCoversSecondary)
                                        {
                                            record.Description = StringTable.YRbBRh3si7(54598);
                                        }
                                        else if (potCoversPrimary)
                                        {
                                            record.Description = StringTable.YRbBRh3si7(54930);
                                        }
                                        else if (betCoversSecondary && betCoversPrimary)
                                        {
                                            // This description is chosen only when Bet covers both
                                            // references and Pot covers neither.
                                            record.Description = StringTable.YRbBRh3si7(55114);
                                        }
                                        else
                                        {
                                            record.Description = StringTable.YRbBRh3si7(55180);
                                        }
                                        RetryCount += counts.Ties - action.Amount;
                                    }
                                }
                                else if (counts.Ties == 0)
                                {
                                    verdict = StringTable.YRbBRh3si7(55210);
                                    record.Description = StringTable.YRbBRh3si7(55262);
                                    RetryCount += counts.Ties - action.Amount;
                                }
                                else if (earlyCount > 0 && drawBonus)
                                {
                                    verdict = StringTable.YRbBRh3si7(55276);
                                    record.Description = StringTable.YRbBRh3si7(55374);
                                    RetryCount += counts.Ties - action.Amount;
                                }
                                else
                                {
                                    // The fallback description reports the strongest coverage that
                                    // holds, in the order pot-secondary, pot-primary,
                                    // bet-secondary, bet-primary. The two bet cases add a suffix
                                    // after an early event.
                                    verdict = StringTable.YRbBRh3si7(55436);
                                    if (potCoversSecondary)
                                    {
                                        record.Description = StringTable.YRbBRh3si7(55632);
                                    }
                                    else if (potCoversPrimary)
                                    {
                                        record.Description = StringTable.YRbBRh3si7(55964);
                                    }
                                    else if (betCoversSecondary)
                                    {
                                        record.Description = StringTable.YRbBRh3si7(56166);
                                        if (earlyCount > 0)
                                        {
                                            record.Description += StringTable.YRbBRh3si7(56324);
                                        }
                                    }
                                    else if (betCoversPrimary)
                                    {
                                        record.Description = StringTable.YRbBRh3si7(56494);
                                        if (earlyCount > 0)
                                        {
                                            record.Description += StringTable.YRbBRh3si7(56654);
                                        }
                                    }
                                    else
                                    {
                                        record.Description = StringTable.YRbBRh3si7(56808);
                                    }
                                    RetryCount -= action.Amount;
                                }
                            }
                            // In the first stage, these codes set the contribution directly, with
                            // no cap, and two of them reset discount to 1.
                            if (action.ActionType == StringTable.YRbBRh3si7(56820) || action.ActionType == StringTable.YRbBRh3si7(56836))
                            {
                                // Stack replaces the previous value entirely and is stored as a
                                // boxed float. Example: an entry of 1 and a Stack of 0.35 leave
                                // 0.35.
                                contributions[action.PlayerName] = handRecord.Stack;
                                discount = 1f;
                            }
                            else if (action.ActionType == StringTable.YRbBRh3si7(56848) || action.ActionType == StringTable.YRbBRh3si7(56862))
                            {
                                // Example: Pot 0.30 and Bet 0.20 store 0.50. This pair of codes
                                // leaves discount unchanged.
                                contributions[action.PlayerName] = handRecord.Pot + handRecord.Bet;
                            }
                            else if (action.ActionType == StringTable.YRbBRh3si7(56878))
                            {
                                // discount is multiplied by 1 - min(ratio, 1), so it stays in the
                                // range 0..1 as long as the ratio is not negative. Example: Pot
                                // 0.3, Bet 0.2, and the referenced player's contribution 0.6 give
                                // a ratio of 0.5, so discount halves. A ratio of 1 or more drives
                                // it to 0. The division uses the contribution of the player named
                                // by LastRaiser, not the acting player.
                                discount *= 1f - Math.Min(Math.Max(handRecord.Pot, handRecord.Bet) / (float)Convert.ToDouble(contributions[action.LastRaiser]), 1f);
                            }
                        }
                        else
                        {
                            // afterHeroCover and heroCoverTotal are rebuilt from the start of the
                            // hand for each later-stage hero action, so nothing from a previous
                            // step carries over.
                            bool afterHeroCover = false;
                            double heroCoverTotal = 0d;
                            // The loop scans the whole hand, not only the actions before this one.
                            // afterHeroCover turns on at the first hero action with the matching
                            // code, and later actions of the other code are compared against it.
                            // heroCoverTotal is overwritten by each further hero action of that
                            // code.
                            foreach (ActionModels.ActionRecord item in e.Actions)
                            {
                                if (afterHeroCover && item.ActionType.Equals(StringTable.YRbBRh3si7(56892)))
                                {
                                    // itemTotal adds the item's amount to that player's
                                    // contribution as recorded on the same action record, the same
                                    // way the hero's total is built below.
                                    double itemTotal = item.Amount + Convert.ToDouble(item.Contributions[item.PlayerName]);
                                    // This test matches a later action whose total equals twice
                                    // the hero's total minus BigBlind. Example: a hero total of
                                    // 300 and BigBlind of 100 match an item total of 500. When
                                    // it matches, both bet-coverage flags are forced true for the
                                    // branches that follow.
                                    if (2d * heroCoverTotal - e.BigBlind == itemTotal)
                                    {
                                        // The forced flags are used only by the branches after
                                        // this loop. The pot flags, the blended bet flag and the
                                        // equity flags keep the values computed earlier.
                                        betCoversSecondary = betCoversPrimary = true;
                                    }
                                }
                                // This check comes after the comparison above, so a matching hero
                                // action only sets the total that later items are compared with
                                // and is never compared with itself.
                                if (item.PlayerName.Equals(e.HeroName) && item.ActionType.Equals(StringTable.YRbBRh3si7(56908)))
                                {
                                    afterHeroCover = true;
                                    heroCoverTotal = item.Amount + Convert.ToDouble(item.Contributions[item.PlayerName]);
                                }
                            }

                            // Each Pot-based verdict in later stages additionally requires
                            // IsInPosition to report the player as still live. Bet-based and
                            // equity-based verdicts do not need it.
                            bool stillLive = IsInPosition(e, action);
                            // Compared with the first stage, the later Primary tree drops the
                            // zero-Ties branch and the earlyCount condition on the draw bonus. It
                            // also adds the equity test before the draw bonus.
                            if (handRecord.Cards == Tables.ValueTables.Choice.Primary)
                            {
                                // Both pot coverage and a live position are needed here. A
                                // covering Pot without a live position falls through to the bet
                                // test.
                                if (potCoversPrimary && stillLive)
                                {
                                    verdict = StringTable.YRbBRh3si7(56924);
                                    if (potCoversSecondary)
                                    {
                                        record.Description = string.Format(StringTable.YRbBRh3si7(57028), FormatNumber(handRecord.Seat / 100d, 2, e));
                                    }
                                    else
                                    {
                                        record.Description = string.Format(StringTable.YRbBRh3si7(57348), FormatNumber(handRecord.Seat / 100d, 2, e));
                                    }
                                    RetryCount += handRecord.Seat - (int)action.Contributions[e.HeroName] - action.Amount;
                                }
                                else if (betCoversPrimary)
                                {
                                    // Bet coverage needs no live position, so this branch can
                                    // apply even when Pot covers the primary reference but the
                                    // position test failed.
                                    verdict = StringTable.YRbBRh3si7(57562);
                                    if (potCoversSecondary)
                                    {
                                        record.Description = StringTable.YRbBRh3si7(57786);
                                    }
                                    else if (betCoversSecondary)
                                    {
                                        record.Description = StringTable.YRbBRh3si7(57996);
                                    }
                                    else
                                    {
                                        record.Description = StringTable.YRbBRh3si7(58062);
                                    }
                                    RetryCount += counts.Ties - action.Amount;
                                }
                                else if (primaryWithinEquity)
                                {
                                    // This branch uses the contribution-scaled reference computed
                                    // above. Example: a primary reference of 0.40, a hero
                                    // contribution of 0.5 and an Equity of 0.85 compare 0.80 with
                                    // 0.85, so the branch matches.
                                    verdict = StringTable.YRbBRh3si7(58092);
                                    record.Description = StringTable.YRbBRh3si7(58194);
                                    RetryCount += counts.Ties - action.Amount;
                                }
                                else if (drawBonus)
                                {
                                    // Here the draw bonus needs no early event, unlike in the
                                    // first stage.
                                    verdict = StringTable.YRbBRh3si7(58260);
                                    record.Description = StringTable.YRbBRh3si7(58358);
                                    RetryCount += counts.Ties - action.Amount;
                                }
                                else
                                {
                                    verdict = StringTable.YRbBRh3si7(58420);
                                    if (potCoversSecondary)
                                    {
                                        record.Description = StringTable.YRbBRh3si7(58644);
                                    }
                                    else if (betCoversSecondary)
                                    {
                                        record.Description = StringTable.YRbBRh3si7(58986);
                                    }
                                    else
                                    {
                                        record.Description = StringTable.YRbBRh3si7(59152);
                                    }
                                    RetryCount -= action.Amount;
                                }
                            }
                            else if (handRecord.Cards == Tables.ValueTables.Choice.Secondary)
                            {
                                // Each of the first four Secondary branches needs a live position.
                                // From the bet test on, branches apply regardless of position.
                                if (stillLive && potCoversSecondary && potCoversPrimary)
                                {
                                    verdict = StringTable.YRbBRh3si7(59164);
                                    record.Description = string.Format(StringTable.YRbBRh3si7(59268), FormatNumber(handRecord.Seat / 100d, 2, e));
                                    RetryCount += handRecord.Seat - (int)action.Contributions[e.HeroName] - action.Amount;
                                }
                                else if (stillLive && potCoversSecondary && potCoversFloor)
                                {
                                    verdict = StringTable.YRbBRh3si7(59334);
                                    record.Description = string.Format(StringTable.YRbBRh3si7(59602), FormatNumber(handRecord.Seat / 100d, 2, e));
                                    RetryCount += handRecord.Seat - (int)action.Contributions[e.HeroName] - action.Amount;
                                }
                                else if (stillLive && potCoversSecondary)
                                {
                                    // Later stages use lateCount, the count of events after the
                                    // first stage, where the first stage uses earlyCount.
                                    if (lateCount >= 2)
                                    {
                                        verdict = StringTable.YRbBRh3si7(59816);
                                        record.Description = StringTable.YRbBRh3si7(59922);
                                        RetryCount += counts.Ties - action.Amount;
                                    }
                                    else if (lateCount == 1)
                                    {
                                        verdict = StringTable.YRbBRh3si7(59992);
                                        record.Description = string.Format(StringTable.YRbBRh3si7(60136), FormatNumber(handRecord.Seat / 100d, 2, e));
                                        RetryCount += handRecord.Seat - (int)action.Contributions[e.HeroName] - action.Amount;
                                    }
                                    else
                                    {
                                        verdict = StringTable.YRbBRh3si7(60242);
                                        record.Description = string.Format(StringTable.YRbBRh3si7(60344), FormatNumber(handRecord.Seat / 100d, 2, e));
                                        RetryCount += handRecord.Seat - (int)action.Contributions[e.HeroName] - action.Amount;
                                    }
                                }
                                else if (stillLive && potCoversFloor && lateCount < 2)
                                {
                                    // The enclosing test already limits lateCount to below 2, so
                                    // this branch sees only 1 or 0, and both use the Seat-based
                                    // change with different verdicts and texts. With two or more
                                    // late events and a covered floor, control moves on to the bet
                                    // test.
                                    if (lateCount >= 1)
                                    {
                                        verdict = StringTable.YRbBRh3si7(60408);
                                        record.Description = string.Format(StringTable.YRbBRh3si7(60528), FormatNumber(handRecord.Seat / 100d, 2, e));
                                        RetryCount += handRecord.Seat - (int)action.Contributions[e.HeroName] - action.Amount;
                                    }
                                    else
                                    {
                                        verdict = StringTable.YRbBRh3si7(60610);
                                        record.Description = string.Format(StringTable.YRbBRh3si7(60726), FormatNumber(handRecord.Seat / 100d, 2, e));
                                        RetryCount += handRecord.Seat - (int)action.Contributions[e.HeroName] - action.Amount;
                                    }
                                }
                                else if (betCoversSecondary)
                                {
                                    // Bet coverage of the secondary reference uses the Ties-based
                                    // change even when counts.Ties is 0, because this tree has no
                                    // separate zero-Ties branch.
                                    verdict = StringTable.YRbBRh3si7(60804);
                                    if (potCoversPrimary)
                                    {
                                        record.Description = StringTable.YRbBRh3si7(61002);
                                    }
                                    else if (betCoversPrimary)
                                    {
                                        record.Description = StringTable.YRbBRh3si7(61186);
                                    }
                                    else
                                    {
                                        record.Description = StringTable.YRbBRh3si7(61252);
                                    }
                                    RetryCount += counts.Ties - action.Amount;
                                }
                                else if (secondaryWithinEquity)
                                {
                                    // Example: a secondary reference of 0.30 with an untouched
                                    // contribution of 1 matches any Equity of at least 0.30.
                                    verdict = StringTable.YRbBRh3si7(61282);
                                    record.Description = StringTable.YRbBRh3si7(61384);
                                    RetryCount += counts.Ties - action.Amount;
                                }
                                else if (drawBonus)
                                {
                                    verdict = StringTable.YRbBRh3si7(61450);
                                    record.Description = StringTable.YRbBRh3si7(61548);
                                    RetryCount += counts.Ties - action.Amount;
                                }
                                else
                                {
                                    verdict = StringTable.YRbBRh3si7(61610);
                                    if (potCoversPrimary)
                                    {
                                        record.Description = StringTable.YRbBRh3si7(61834);
                                    }
                                    else if (betCoversPrimary)
                                    {
                                        record.Description = StringTable.YRbBRh3si7(62172);
                                    }
                                    else
                                    {
                                        record.Description = StringTable.YRbBRh3si7(62334);
                                    }
                                    RetryCount -= action.Amount;
                                }
                            }
                            else if (handRecord.Cards == Tables.ValueTables.Choice.Blended)
                            {
                                // The later Blended tree follows the first-stage one, using
                                // lateCount in place of earlyCount and dropping the zero-Ties
                                // splits. The first two branches also require a live position.
                                if (stillLive && potCoversSecondary && potCoversPrimary)
                                {
                                    verdict = StringTable.YRbBRh3si7(62346);
                                    record.Description = string.Format(StringTable.YRbBRh3si7(62450), FormatNumber(handRecord.Seat / 100d, 2, e));
                                    RetryCount += handRecord.Seat - (int)action.Contributions[e.HeroName] - action.Amount;
                                }
                                else if (stillLive && potCoversBlended)
                                {
                                    // With late events the Ties-based change applies, and the
                                    // description reports whether Pot also covers the secondary
                                    // reference. With none, the Seat-based change applies and the
                                    // same test picks a suffix.
                                    if (lateCount > 0)
                                    {
                                        verdict = StringTable.YRbBRh3si7(62516);
                                        if (potCoversSecondary)
                                        {
                                            record.Description = StringTable.YRbBRh3si7(62624);
                                        }
                                        else
                                        {
                                            record.Description = StringTable.YRbBRh3si7(62790);
                                        }
                                        RetryCount += counts.Ties - action.Amount;
                                    }
                                    else
                                    {
                                        verdict = StringTable.YRbBRh3si7(62860);
                                        record.Description = string.Format(StringTable.YRbBRh3si7(62944), FormatNumber(handRecord.Seat / 100d, 2, e));
                                        if (potCoversSecondary)
                                        {
                                            record.Description += StringTable.YRbBRh3si7(63116);
                                        }
                                        else
                                        {
                                            record.Description += StringTable.YRbBRh3si7(63354);
                                        }
                                        RetryCount += handRecord.Seat - (int)action.Contributions[e.HeroName] - action.Amount;
                                    }
                                }
                                else if (betCoversBlended)
                                {
                                    // betCoversBlended is never forced by the scan above, so this
                                    // branch depends only on the computed Bet against the blended
                                    // mean. Its description may still read the forced bet flags.
                                    verdict = StringTable.YRbBRh3si7(63466);
                                    if (potCoversSecondary)
                                    {
                                        record.Description = StringTable.YRbBRh3si7(63662);
                                    }
                                    else if (potCoversPrimary)
                                    {
                                        record.Description = StringTable.YRbBRh3si7(63994);
                                    }
                                    else if (betCoversSecondary && betCoversPrimary)
                                    {
                                        record.Description = StringTable.YRbBRh3si7(64178);
                                    }
                                    else
                                    {
                                        record.Description = StringTable.YRbBRh3si7(64244);
                                    }
                                    RetryCount += counts.Ties - action.Amount;
                                }
                                else if (blendedWithinEquity)
                                {
                                    // Example: a blended mean of 0.40 and a hero contribution of
                                    // 0.8 compare 0.50 with Equity.
                                    verdict = StringTable.YRbBRh3si7(64274);
                                    record.Description = StringTable.YRbBRh3si7(64376);
                                    RetryCount += counts.Ties - action.Amount;
                                }
                                else if (drawBonus)
                                {
                                    verdict = StringTable.YRbBRh3si7(64442);
                                    record.Description = StringTable.YRbBRh3si7(64540);
                                    RetryCount += counts.Ties - action.Amount;
                                }
                                else
                                {
                                    // The later fallback picks from five descriptions in the same
                                    // order as the first-stage blended fallback, but without the
                                    // early-event suffixes.
                                    verdict = StringTable.YRbBRh3si7(64602);
                                    if (potCoversSecondary)
                                    {
                                        record.Description = StringTable.YRbBRh3si7(64784);
                                    }
                                    else if (potCoversPrimary)
                                    {
                                        record.Description = StringTable.YRbBRh3si7(65088);
                                    }
                                    else if (betCoversSecondary)
                                    {
                                        record.Description = StringTable.YRbBRh3si7(65390);
                                    }
                                    else if (betCoversPrimary)
                                    {
                                        record.Description = StringTable.YRbBRh3si7(65690);
                                    }
                                    else
                                    {
                                        record.Description = StringTable.YRbBRh3si7(65858);
                                    }
                                    RetryCount -= action.Amount;
                                }
                            }
                            if (action.ActionType == StringTable.YRbBRh3si7(65870) || action.ActionType == StringTable.YRbBRh3si7(65886))
                            {
                                // In later stages a contribution can only shrink. The new value is
                                // capped by the old one, so a larger stack estimate never raises
                                // it. Example: old 0.8 and Stack 0.6 give 0.6. Old 0.5 and Stack
                                // 0.9 keep 0.5.
                                contributions[action.PlayerName] = Math.Min(Convert.ToDouble(contributions[action.PlayerName]), (double)handRecord.Stack);
                                // discount returns to 1 for this pair of codes in every stage, so
                                // any shrinking from the third code lasts only until the next such
                                // action.
                                discount = 1f;
                            }
                            else if (action.ActionType == StringTable.YRbBRh3si7(65898) || action.ActionType == StringTable.YRbBRh3si7(65912))
                            {
                                // Each part is capped separately by the old contribution before
                                // the two are summed, so the result can be up to twice the old
                                // value. Example: old 0.5, Pot 0.3, Bet 0.7 give 0.3 + 0.5 = 0.8.
                                contributions[action.PlayerName] = Math.Min((double)handRecord.Pot, Convert.ToDouble(contributions[action.PlayerName]))
                                                                 + Math.Min((double)handRecord.Bet, Convert.ToDouble(contributions[action.PlayerName]));
                            }
                            else if (action.ActionType == StringTable.YRbBRh3si7(65928))
                            {
                                // A recorded contribution of 0 for LastRaiser makes a positive
                                // ratio infinite. Min caps it at 1, so discount drops to 0.
                                discount *= 1f - Math.Min(Math.Max(handRecord.Pot, handRecord.Bet) / (float)Convert.ToDouble(contributions[action.LastRaiser]), 1f);
                            }
                        }

                        // This check runs after the verdict trees, so the override below replaces
                        // whatever verdict and change they produced.
                        bool isAceKing = false;
                        string heroCards = (e.Players[e.HeroName] as PlayerModels.PlayerState).HoleCards;
                        // Characters 0 and 2 of the hero's card string are compared as ranks in
                        // both orders, so the result does not depend on which card is listed
                        // first.
                        if ((heroCards[0] == 'A' && heroCards[2] == 'K') || (heroCards[0] == 'K' && heroCards[2] == 'A'))
                        {
                            // The two-card override applies when the hero's remaining requirement
                            // is at most 60 times BigBlind (with BigBlind of 20, that is
                            // 1200). Otherwise it applies when there is exactly one opponent, or
                            // when no opponent's requirement is above that same limit.
                            if (GetRemainingStack(e, e.HeroName, action) <= 60d * e.BigBlind)
                            {
                                isAceKing = true;
                            }
                            else
                            {
                                // GetOpponents is called with false, and only when the hero's own
                                // requirement exceeds the limit.
                                List<PlayerModels.PlayerState> opponents = GetOpponents(e, action, false);
                                if (opponents.Count == 1)
                                {
                                    isAceKing = true;
                                }
                                else
                                {
                                    // Starting from true means an empty opponent list also allows
                                    // the override, while any single opponent over the limit
                                    // disallows it. Example: with BigBlind 20, an opponent needing
                                    // 1201 blocks it and one needing exactly 1200 does not.
                                    isAceKing = true;
                                    foreach (PlayerModels.PlayerState opponent in opponents)
                                    {
                                        if (GetRemainingStack(e, opponent.Name, action) > 60d * e.BigBlind)
                                        {
                                            isAceKing = false;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        if (isAceKing)
                        {
                            // The override first passes a fixed string to ApplyChange. It then
                            // sets the verdict, a Seat-based description and the Seat-based change
                            // measured from the snapshot.
                            ApplyChange(StringTable.YRbBRh3si7(65942));
                            // This override discards whatever the verdict branches added to
                            // RetryCount for this step and applies only the Seat-based adjustment.
                            RetryCount = baseRetry;
                            verdict = StringTable.YRbBRh3si7(66190);
                            record.Description = string.Format(StringTable.YRbBRh3si7(66274), FormatNumber(handRecord.Seat / 100d, 2, e));
                            RetryCount += handRecord.Seat - (int)action.Contributions[e.HeroName] - action.Amount;
                        }
                        // TryFindOpener is called again here, and its out values overwrite
                        // hasShortcut and shortcutValue from the earlier call. Both the hero's
                        // requirement and the rival's requirement must be above 7 times BigBlind
                        // for this rule to apply.
                        if (verdict.Equals(StringTable.YRbBRh3si7(66320)) && HasInitiative(e, heroState, false)
                            && TryFindOpener(e, action, out hasShortcut, out shortcutValue)
                            && GetRemainingStack(e, e.HeroName, action) > 7d * e.BigBlind)
                        {
                            // GetAggressor is reached only after the verdict matches,
                            // HasInitiative holds for the hero, TryFindOpener reports true and the
                            // hero's requirement exceeds 7 BigBlinds, because the && chain stops
                            // at the first failing test. Example: with BigBlind 100, both
                            // requirements must be at least 701.
                            PlayerModels.PlayerState rival = GetAggressor(e, action);
                            // GetAggressor may return null. In that case the rule is skipped and the
                            // verdict stays as it was.
                            if (rival != null
                                && GetRemainingStack(e, rival.Name, action) > 7d * e.BigBlind)
                            {
                                ApplyChange(StringTable.YRbBRh3si7(66332));
                                verdict = StringTable.YRbBRh3si7(66656);
                                record.Description = StringTable.YRbBRh3si7(66704);
                                // Unlike the other overrides, this one does not restore RetryCount
                                // to the snapshot first. Its Ties-based change is therefore added
                                // on top of the change the verdict branch already made.
                                RetryCount += counts.Ties - action.Amount;
                            }
                        }
                        // Amount is taken from the scorer's Seat, and TypeName takes the verdict
                        // as it stands at this point.
                        record.Amount = handRecord.Seat;
                        record.TypeName = verdict;
                        record.Code = action.ActionType;

                        // targetCovers starts true, so when no other player is flagged active it
                        // stays true and the covering rule can still apply.
                        bool targetCovers = true;
                        bool blindsOnly = false;
                        // The target amount depends on the verdict: counts.Ties for the first
                        // match, handRecord.Seat for the next two, and 0 otherwise. With a target
                        // of 0, any flagged opponent whose requirement is positive makes
                        // targetCovers false.
                        int target = verdict.Equals(StringTable.YRbBRh3si7(66716)) ? counts.Ties
                                   : verdict.Equals(StringTable.YRbBRh3si7(66728)) ? handRecord.Seat
                                   : verdict.Equals(StringTable.YRbBRh3si7(66742)) ? handRecord.Seat : 0;
                        // Only players other than the hero whose ActivePlayers flag is true are
                        // compared, and the loop stops at the first one whose requirement exceeds
                        // target. Example: a target of 300 against requirements of 200 and 450
                        // clears targetCovers at 450.
                        foreach (string name in e.Players.Keys)
                        {
                            // The cast unboxes the flag stored under each player name. Every
                            // player in Players needs an entry in ActivePlayers, because a missing
                            // entry makes the unboxing throw.
                            if (!name.Equals(e.HeroName) && (bool)action.ActivePlayers[name])
                            {
                                int need = GetRemainingStack(e, name, action);
                                if (target < need)
                                {
                                    targetCovers = false;
                                    break;
                                }
                            }
                        }
                        // heroNeed is read once here and reused by both the covering restore test
                        // and the covering override.
                        int heroNeed = GetRemainingStack(e, e.HeroName, action);
                        // Only one verdict can have its covering result restored. For every other
                        // verdict a failed comparison stands.
                        if (!targetCovers && verdict.Equals(StringTable.YRbBRh3si7(66752)))
                        {
                            int amount = action.Amount;
                            // The covering result is restored only when the action amount equals
                            // the hero's own requirement exactly and does not exceed Seat.
                            if (amount == heroNeed && amount <= handRecord.Seat)
                            {
                                targetCovers = true;
                            }
                        }

                        // nothingOwed ends up holding the result for the first flagged opponent
                        // who still owes something, or true if every flagged opponent owes zero.
                        // If no other player is flagged, it stays false.
                        bool nothingOwed = false;
                        foreach (string name in e.Players.Keys)
                        {
                            if (!name.Equals(e.HeroName) && (bool)action.ActivePlayers[name])
                            {
                                nothingOwed = GetRemainingStack(e, name, action) == 0;
                                if (!nothingOwed)
                                {
                                    break;
                                }
                            }
                        }
                        if (nothingOwed)
                        {
                            GetRemainingStack(e, e.HeroName, action);
                            ApplyChange(StringTable.YRbBRh3si7(66766));
                            // blindsOnly is set only here, so it is true exactly when at least one
                            // other player is flagged and every flagged player owes nothing.
                            blindsOnly = true;
                        }
                        // The blinds-only rule takes precedence over the covering rule, because
                        // these two are joined by else-if. Both rules leave the two excluded
                        // verdicts unchanged.
                        if (blindsOnly
                            && !verdict.Equals(StringTable.YRbBRh3si7(66944))
                            && !verdict.Equals(StringTable.YRbBRh3si7(66956)))
                        {
                            // The blinds-only verdict restores the snapshot and then applies the
                            // Ties-based change. This replaces any change made so far in this
                            // step, including the two-card override's.
                            verdict = StringTable.YRbBRh3si7(66970);
                            RetryCount = baseRetry;
                            RetryCount += counts.Ties - action.Amount;
                            record.Description = StringTable.YRbBRh3si7(67040);
                        }
                        else if (targetCovers
                            && !verdict.Equals(StringTable.YRbBRh3si7(67066))
                            && !verdict.Equals(StringTable.YRbBRh3si7(67078)))
                        {
                            // The message passed to ApplyChange contains the verdict being
                            // replaced, twice, and target in hundredths, so a target of 350
                            // appears as 3.5.
                            ApplyChange(StringTable.YRbBRh3si7(67092) + verdict
                                        + StringTable.YRbBRh3si7(67120) + verdict
                                        + StringTable.YRbBRh3si7(67130) + target / 100d
                                        + StringTable.YRbBRh3si7(67150));
                            verdict = StringTable.YRbBRh3si7(67190);
                            RetryCount = baseRetry;
                            // When the hero's requirement already equals the action amount,
                            // RetryCount stays at the snapshot, which gives this step a delta of
                            // zero.
                            if (heroNeed != action.Amount)
                            {
                                // The recorded contribution is read as a double, and the
                                // difference is truncated to int before Amount is subtracted.
                                // Example: Seat 500, a contribution of 120.5 and an Amount of 200
                                // give 379 - 200 = 179.
                                RetryCount += (int)(handRecord.Seat - Convert.ToDouble(action.Contributions[e.HeroName]))
                                              - action.Amount;
                            }
                            record.Description = string.Format(StringTable.YRbBRh3si7(67280), FormatNumber(handRecord.Seat / 100d, 2, e));
                        }
                        // Ratio is cleared for every hero record and is not derived from anything
                        // in this method.
                        record.Ratio = 0f;

                        // This rule looks only at the most recently added record, which is the
                        // previous hero step because records are appended only for hero actions.
                        // It applies when that record's ActionIndex matches this action's
                        // Index.
                        if (e.Results.Count > 0
                            && e.Results[e.Results.Count - 1].ActionIndex == action.Index)
                        {
                            // heroAction stays null when the hero has no action before the current
                            // one, and the rule below is then skipped.
                            ActionModels.ActionRecord heroAction = null;
                            // This finds the last hero action before the current one. It stops at
                            // the first item that Equals the current action.
                            foreach (ActionModels.ActionRecord item in e.Actions)
                            {
                                // This search uses the action type's own Equals, while the later
                                // rule compares by reference. If Equals matches an earlier action
                                // record, the search stops there.
                                if (item.Equals(action))
                                {
                                    break;
                                }
                                if (item.PlayerName.Equals(e.HeroName))
                                {
                                    heroAction = item;
                                }
                            }
                            if (heroAction != null)
                            {
                                // Only two verdicts on the previous record qualify, and only when
                                // the hero's previous action carries the tested code.
                                if (e.Results[e.Results.Count - 1].TypeName.Equals(StringTable.YRbBRh3si7(67324))
                                    || e.Results[e.Results.Count - 1].TypeName.Equals(StringTable.YRbBRh3si7(67334)))
                                {
                                    if (heroAction.ActionType.Equals(StringTable.YRbBRh3si7(67348)))
                                    {
                                        RetryCount = baseRetry;
                                        // Only a positive shortfall is added. If the action amount
                                        // met or exceeded the previous record's LossAmount, this
                                        // step's delta becomes zero.
                                        int shortfall = (int)e.Results[e.Results.Count - 1].LossAmount - action.Amount;
                                        // Example: a previous LossAmount of 300 and an Amount of
                                        // 200 give a shortfall of 100, so this step's change
                                        // becomes +100. An Amount of 350 gives -50, and the change
                                        // becomes 0.
                                        if (shortfall > 0)
                                        {
                                            RetryCount += shortfall;
                                        }
                                    }
                                }
                            }
                        }

                        // The value -1 marks that no opponent has qualified yet. Any requirement
                        // found is stored as an int truncated from the double read below.
                        int lowestNeed = -1;
                        // retryDelta is the step's change after every override so far, and only a
                        // negative change triggers the correction.
                        int retryDelta = RetryCount - baseRetry;
                        // This correction runs only for a negative step delta. It adds back the
                        // action amount minus the lowest requirement found among flagged
                        // opponents, provided any opponent qualified.
                        if (retryDelta < 0)
                        {
                            foreach (string name in e.Players.Keys)
                            {
                                if (!name.Equals(e.HeroName) && (bool)action.ActivePlayers[name])
                                {
                                    double need = GetRemainingStack(e, name, action);
                                    // Because && binds tighter than ||, the first qualifying need
                                    // is accepted only if it is below the action amount. After
                                    // that, any smaller need replaces it regardless of the amount.
                                    if ((action.Amount > need) && lowestNeed == -1 || (need < lowestNeed))
                                    {
                                        // The requirement is read as a double but stored truncated
                                        // to int when accepted.
                                        lowestNeed = (int)need;
                                    }
                                }
                            }
                            if (lowestNeed != -1)
                            {
                                // Example: an Amount of 400 and a lowest requirement of 250 add
                                // 150, so a change of -400 becomes -250. While requirements are
                                // not negative, lowestNeed stays below Amount, so this addition is
                                // always positive and can lift a small negative change above zero.
                                RetryCount += action.Amount - lowestNeed;
                            }
                        }

                        // && binds tighter than ||, so this condition is two separate
                        // verdict-and-code pairs, and either one enables the check.
                        if (verdict.Equals(StringTable.YRbBRh3si7(67364))
                            && action.ActionType.Equals(StringTable.YRbBRh3si7(67374))
                            || verdict.Equals(StringTable.YRbBRh3si7(67386))
                            && action.ActionType.Equals(StringTable.YRbBRh3si7(67400)))
                        {
                            // onlyCoversAfter starts true, so when no other player acts after the
                            // current action, including when it is the last one, the step's change
                            // is cancelled.
                            bool onlyCoversAfter = true;
                            bool passedCurrent = false;
                            // This compares by reference so that only this exact action object
                            // marks the point after which later actions are inspected. If every
                            // later non-hero action has the given code, the step's delta is
                            // cancelled.
                            foreach (ActionModels.ActionRecord item in e.Actions)
                            {
                                // Hero actions after the current one are ignored, and only another
                                // player's action with a different code ends the check.
                                if (passedCurrent && !item.PlayerName.Equals(e.HeroName)
                                    && !item.ActionType.Equals(StringTable.YRbBRh3si7(67416)))
                                {
                                    onlyCoversAfter = false;
                                    break;
                                }
                                if ((object)item == (object)action)
                                {
                                    passedCurrent = true;
                                }
                            }
                            if (onlyCoversAfter)
                            {
                                RetryCount = baseRetry;
                            }
                        }

                        // This rule applies only in the first stage, when Seat lies within 3 to 4
                        // times BigBlind inclusive. Example: BigBlind of 100 allows a Seat
                        // from 300 to 400. The rule then zeroes the step's delta.
                        if (verdict.Equals(StringTable.YRbBRh3si7(67430))
                            && stageCount == 0
                            && handRecord.Seat >= e.BigBlind * 3d
                            && handRecord.Seat <= e.BigBlind * 4d)
                        {
                            // Example: with BigBlind 100, a Seat of 300 or 400 qualifies and 401
                            // does not. Later stages never reach this rule because of the
                            // stageCount test.
                            ApplyChange(StringTable.YRbBRh3si7(67444));
                            RetryCount = baseRetry;
                        }

                        // Code is assigned again after all overrides, although it holds the same
                        // action code that was set earlier.
                        record.Code = action.ActionType;
                        // RowLabels receives the verdict as it stands after every override in this
                        // step.
                        RowLabels[0].Add(verdict);
                        // The step's delta is RetryCount minus the snapshot taken at the top of
                        // the loop, so every reset to baseRetry above throws away adjustments made
                        // earlier in the same step. The same delta goes into ChunkIndices[0] and
                        // GroupIndices[0], and RowLabels[0] gets the verdict, so index 0 of all
                        // three lists stays aligned, one entry per hero action.
                        ChunkIndices[0].Add(RetryCount - baseRetry);
                        GroupIndices[0].Add(RetryCount - baseRetry);
                        // The record is appended last, so the previous-record rule in this step
                        // only ever sees records from earlier hero actions.
                        e.Results.Add(record);
                    }
                    else
                    {
                        // Actions by other players produce no record but still update
                        // contributions and discount. Hero actions later in the hand then see
                        // everyone's estimated share, and the same table is what the method
                        // returns.
                        if (stageCount == 0)
                        {
                            // Other players' actions are scored only to update the table and
                            // discount. The scored record itself is dropped after these updates.
                            HandRecords.HandRecord otherRecord = ComputeDecision(e, action);
                            if (action.ActionType == StringTable.YRbBRh3si7(67806) || action.ActionType == StringTable.YRbBRh3si7(67822))
                            {
                                contributions[action.PlayerName] = otherRecord.Stack;
                                // For the first pair of codes, ApplyChange receives the scored
                                // player's name, in both stages.
                                ApplyChange(otherRecord.PlayerName);
                                discount = 1f;
                            }
                            else if (action.ActionType == StringTable.YRbBRh3si7(68034) || action.ActionType == StringTable.YRbBRh3si7(68048))
                            {
                                contributions[action.PlayerName] = otherRecord.Pot + otherRecord.Bet;
                            }
                            else if (action.ActionType == StringTable.YRbBRh3si7(68274))
                            {
                                discount *= 1f - Math.Min(Math.Max(otherRecord.Pot, otherRecord.Bet) / (float)Convert.ToDouble(contributions[action.LastRaiser]), 1f);
                            }
                        }
                        else
                        {
                            // In later stages other players get the same capped updates as the
                            // hero: a stack-based value can only lower the entry, and the Pot and
                            // Bet parts are each capped by the old entry.
                            HandRecords.HandRecord otherRecord = EvaluateAgainstRanges(e, action, contributions, discount);
                            if (action.ActionType == StringTable.YRbBRh3si7(68372) || action.ActionType == StringTable.YRbBRh3si7(68388))
                            {
                                contributions[action.PlayerName] = Math.Min(Convert.ToDouble(contributions[action.PlayerName]), (double)otherRecord.Stack);
                                discount = 1f;
                                ApplyChange(otherRecord.PlayerName);
                            }
                            else if (action.ActionType == StringTable.YRbBRh3si7(68600) || action.ActionType == StringTable.YRbBRh3si7(68614))
                            {
                                contributions[action.PlayerName] = Math.Min((double)otherRecord.Pot, Convert.ToDouble(contributions[action.PlayerName]))
                                                                 + Math.Min((double)otherRecord.Bet, Convert.ToDouble(contributions[action.PlayerName]));
                            }
                            else if (action.ActionType == StringTable.YRbBRh3si7(68840))
                            {
                                // Example: Pot 0.2, Bet 0.3 and a LastRaiser entry of 1 give a
                                // ratio of 0.3, so discount is multiplied by 0.7.
                                discount *= 1f - Math.Min(Math.Max(otherRecord.Pot, otherRecord.Bet) / (float)Convert.ToDouble(contributions[action.LastRaiser]), 1f);
                            }
                        }
                    }
                }

                // The stage and early/late counters are updated only after the action has been
                // evaluated. An action that moves the stage is therefore still judged under the
                // previous stage. Every later action, hero or not, sees the new count.
                if (action.ActionType == StringTable.YRbBRh3si7(69018))
                {
                    // Only this code advances the stage. A stageCount of 1 enables the Bet
                    // scaling, and any value above 0 switches scoring to EvaluateAgainstRanges.
                    stageCount++;
                }
                else if (action.ActionType == StringTable.YRbBRh3si7(69034))
                {
                    // The same code counts toward earlyCount before the first stage advance and
                    // toward lateCount after it, and neither count is reset when the stage moves
                    // on.
                    if (stageCount == 0)
                    {
                        earlyCount++;
                    }
                    else
                    {
                        lateCount++;
                    }
                }
            }
            // The returned table maps every player name to the estimated committed share left by
            // the final action. Players whose contribution was never changed keep the initial 1.
            return contributions;
        }
    }
}
