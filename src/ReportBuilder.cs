/*
 * Builds and refreshes the items of a report screen held by the layout host, gathering every
 * touched item into a ChangeBatch that either the caller or host.hchn applies. LoadAsync walks a
 * fixed sequence of Add steps that read flags from ReportState (the base State typed as ESI) and
 * from AppSettings, and set visibility, checked state, text and values. On the season screen it
 * also rebuilds a rank section and a competitor section. Those sections keep their items in one of
 * two places: in ReportState.ldpp, positioned through Policies.lrrp and handed to Policies.cbhn
 * for clearing, or, when AppSettings.bfbp is set, in a tree under host.cbrn.lmmn keyed by
 * ReportState.cqcp. Several steps notify the IAccountBroker presenter at fixed points, and some
 * steps overwrite what earlier ones set, so the order of calls matters.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
namespace DalraVel
{
	/// <summary>
	/// Works only through inherited members: State, Presenter and host are reached through the
	/// typed properties below, and the class keeps no fields of its own.
	/// </summary>
	public class ReportBuilder : ButtonRuleBase
	{
		/// <summary>
		/// The base State cast to ESI. The as-cast yields null for any other type, and every method
		/// here dereferences it without a check, so State must already be an ESI before Apply or
		/// LoadAsync runs.
		/// </summary>
		private ESI ReportState
		{
			get { return this.State as ESI; }
		}

		/// <summary>
		/// Presenter cast to IAccountBroker. The Add steps call its methods (Pause4, Clear,
		/// Rebalance, Resume2, Enable, Subscribe, Remove and others) at fixed points, so Presenter
		/// must implement it whenever one of those steps reaches its call.
		/// </summary>
		private IAccountBroker Broker
		{
			get { return this.Presenter as IAccountBroker; }
		}

		/// <summary>
		/// The base host cast to fgnn and used for keyed lookups: hddp gives the ETU rank entry and
		/// fddp the dgnm crew entry for a key. The cast yields null if host is of another type.
		/// </summary>
		private fgnn Registry
		{
			get { return this.host as fgnn; }
		}

		/// <summary>
		/// Stores nothing itself; ReportState, Broker and Registry are recomputed from base members
		/// on every access, so they always reflect the base's current objects.
		/// </summary>
		public ReportBuilder (LayoutHost layoutHost) : base(layoutHost)
		{}

		/// <summary>
		/// Calls ReportState.ncfn before any update step, so every step reads state that ncfn has
		/// already adjusted; the eleven steps then all receive the same batch in this fixed order.
		/// </summary>
		public override void Apply(ChangeBatch <ListItem> changes)
		{
			ReportState.ncfn();
			UpdatePrintControls(changes);
			UpdatePanelSettings(changes);
			UpdateGroupExclusive(changes);
			UpdateOptionOne(changes);
			UpdateOptionTwo(changes);
			UpdateFirstSummary(changes);
			UpdateSecondSummary(changes);
			UpdateBadgeStates(changes);
			UpdateOverlayButtons(changes);
			UpdateHeaderButtons(changes);
			UpdateCountLabels(changes);
		}

		/// <summary>
		/// Fills the whole screen in one pass: basic rows, then season-only detail rows, then an
		/// optional RefreshItems pass, then final state and presenter updates. Everything up to the
		/// awaited empty task runs synchronously on the calling thread, so the batch is complete
		/// before control first returns to the caller.
		/// </summary>
		public async override Task LoadAsync(ChangeBatch <ListItem> changes, bool refresh)
		{
			AddFlagRows(changes);
			AddTradeRows(changes);
			AddQuoteRows(changes);
			AddBookRows(changes);
			AddBalanceRows(changes);
			AddEquityRow(changes);
			AddMarginRow(changes);
			AddStatusRows(changes);
			AddCloseRow(changes);
			AddFeeRows(changes);
			AddSummaryRow(changes);
			AddFillRow(changes);
			UpdateFooterLabels(changes);
			// AddPositionRows only sets visibility; the presenceTime value itself is written later
			// by AddValueRows, which also runs only on the season screen.
			AddPositionRows(changes);
			AddNoteRow(changes);
			// AddNoteTextRow may replace ReportState.llfp with ModeCatalog.qrmp;
			// RefreshSurnameLabel runs right after it, so the surname label shows the DisplayName
			// of the value that was finally kept.
			AddNoteTextRow(changes);
			RefreshSurnameLabel(changes);
			AddCodriverSurnameRow(changes);
			AddTeamRows(changes);
			AddLhValueRow(changes);
			AddDriverNumberRows(changes);
			AddPgTimeRow(changes);
			UpdateNavigationControls(changes);
			// Writes the values of the lb, ln and cb numerics, whose visibility AddQuoteRows,
			// AddBookRows and AddFeeRows set earlier in this sequence.
			AddValueRows(changes);
			UpdateEnabledStates(changes);
			AddPageLink(changes);
			AddCounterText(changes);
			AddTimeBoxRows(changes);
			// AddOrderSummaryRows, AddLimitRows, AddProgressRows and AddWarningRows all look up
			// items by ControlKind.progress and ControlKind.totalTime. Where those lookups return
			// the same item, the visibility set by the later call is the one that stays, and
			// AddLimitRows reads the visibility AddOrderSummaryRows has just set, so reordering
			// these lines changes what is shown.
			AddOrderSummaryRows(changes);
			AddLimitRows(changes);
			AddProgressRows(changes);
			AddWarningRows(changes);

			// Rank and competitor sections are rebuilt only for the season screen, after every
			// basic row has been placed.
			if (ReportState.frgm == ScreenKind.season)
			{
				AddDetailRows(changes);
			}

			if (refresh)
			{
				// With refresh false this step is skipped and the batch holds only what the Add
				// steps put in.
				RefreshItems(changes);
			}

			// Runs after every step that reads rpbp, so none of them sees the new chfp value
			// during this pass.
			ReportState.chfp = !ReportState.rpbp;

			// Broker.Restore comes after all Add steps and their own broker calls, so it is the
			// last presenter notification of a load.
			Broker.Restore();

			// The only await in the method; it waits on an empty task started on the default
			// scheduler, after all work above has already finished.
			await Task.Factory.StartNew(() => {});
		}

			#region 2. AddOrUpdateBasic
			/// <summary>
			/// The sd numeric and its companion item share one visibility. Nothing is touched
			/// unless hfqm.prgn is on and the screen is season, or trial with hfqm.ddg;
			/// AddSdMaxRows repeats the same screen test before writing values.
			/// </summary>
			public void AddFlagRows(ChangeBatch <ListItem> changes)
			{	
				if (AppSettings.hfqm.prgn)
				{
					if (ReportState.frgm == ScreenKind.season || (ReportState.frgm == ScreenKind.trial && AppSettings.hfqm.ddg))
					{
						NumericItem sdTime       = host.GetNumeric(ControlKind.sd) as NumericItem;
						ListItem sdDifference = host.GetItem(ControlKind.sd);
						
						// Worked case: rpbp true, bfbp false, mcbn true and hrfp true gives show;
						// with mcbn also false the rows hide even though hrfp accepts them. With
						// rpbp false they always hide.
						Visibility visibility = (ReportState.rpbp && (AppSettings.bfbp || ReportState.mcbn) && ReportState.hrfp(sdTime)) ? Visibility.show : Visibility.hide;
						
						// Each lookup is checked on its own, so a missing numeric does not stop
						// the companion item from getting its visibility.
						if (sdTime != null)
						{
							sdTime.Visibility = visibility;
						}

						if (sdDifference != null)
						{
							sdDifference.Visibility = visibility;
						}

						changes.nbl(new List <ListItem>
						{
							sdTime,
							sdDifference
						});
					}
				}
			}

			/// <summary>
			/// Same rule as AddFlagRows for the ft pair, with pfbn as the per-row flag and only
			/// hfqm.prgn as the gate; there is no screen test.
			/// </summary>
			public void AddTradeRows(ChangeBatch <ListItem> changes)
			{
				if (AppSettings.hfqm.prgn)
				{
					NumericItem ftTime       = host.GetNumeric(ControlKind.ft) as NumericItem;
					ListItem ftDifference = host.GetItem(ControlKind.ft);
					
					Visibility visibility = ReportState.rpbp && (AppSettings.bfbp || ReportState.pfbn) && ReportState.hrfp(ftTime) ? Visibility.show : Visibility.hide;

					if (ftTime != null)
					{
						ftTime.Visibility = visibility;
					}

					if (ftDifference != null)
					{
						ftDifference.Visibility = visibility;
					}
					
					changes.nbl(new List <ListItem>
					{
						ftTime,
						ftDifference
					});
				}
			}

			/// <summary>
			/// Same pattern for the lb pair with pcbn, and with no setting gate, so it runs on
			/// every load.
			/// </summary>
			public void AddQuoteRows(ChangeBatch <ListItem> changes)
			{
				NumericItem lbTime       = host.GetNumeric(ControlKind.lb) as NumericItem;
				ListItem lbDifference = host.GetItem(ControlKind.lb);

				Visibility visibility = ReportState.rpbp && (AppSettings.bfbp || ReportState.pcbn) && ReportState.hrfp(lbTime) ? Visibility.show : Visibility.hide;

				if (lbTime != null)
				{
					lbTime.Visibility = visibility;
				}

				if (lbDifference != null)
				{
					lbDifference.Visibility = visibility;
				}
				
				changes.nbl(new List <ListItem>
				{
					lbTime,
					lbDifference
				});
			}

			/// <summary>
			/// Same pattern for the ln pair with ffbn as the per-row flag.
			/// </summary>
			public void AddBookRows(ChangeBatch <ListItem> changes)
			{
				NumericItem lnTime       = host.GetNumeric(ControlKind.ln) as NumericItem;
				ListItem lnDifference = host.GetItem(ControlKind.ln);

				Visibility visibility = ReportState.rpbp && (AppSettings.bfbp || ReportState.ffbn) && ReportState.hrfp(lnTime) ? Visibility.show : Visibility.hide;

				if (lnTime != null)
				{
					lnTime.Visibility = visibility;
				}

				if (lnDifference != null)
				{
					lnDifference.Visibility = visibility;
				}
				
				changes.nbl(new List <ListItem>
				{
					lnTime,
					lnDifference
				});
			}

			/// <summary>
			/// Two checkbox labels take their checked state from bmhp and frfn and show only when
			/// rpbp holds and hrfp accepts each label. Broker.Pause4 runs only under hfqm.prgn and
			/// only after both labels are in the batch.
			/// </summary>
			public void AddBalanceRows(ChangeBatch <ListItem> changes)
			{
				if (AppSettings.hfqm.prgn)
				{
					LabelItem pgCodriverOff = host.GetLabel(LabelKind.pgCodriverOff) as LabelItem;
					LabelItem pgCopilotOff  = host.GetLabel(LabelKind.pgCopilotOff) as LabelItem;

					if (pgCodriverOff != null)
					{
						pgCodriverOff.IsChecked = ReportState.bmhp;
						pgCodriverOff.Visibility = ReportState.rpbp && State.hrfp(pgCodriverOff) ? Visibility.show : Visibility.hide;
					}

					if (pgCopilotOff != null)
					{
						pgCopilotOff.IsChecked = ReportState.frfn;
						pgCopilotOff.Visibility = ReportState.rpbp && State.hrfp(pgCopilotOff) ? Visibility.show : Visibility.hide;
					}

					changes.nbl(new List <ListItem>
					{
						pgCopilotOff,
						pgCodriverOff
					});
					
					Broker.Pause4();
				}
			}

			/// <summary>
			/// Shows grhn rounded to two places, e.g. 3.14159 becomes "3.14". ToString uses the
			/// current culture, so the decimal separator can differ. AddValueRows later writes the
			/// same grhn, unrounded, as a numeric value.
			/// </summary>
			public void AddEquityRow(ChangeBatch <ListItem> changes)
			{
				LabelItem mcCodriverRank = host.GetLabel(LabelKind.mcCodriverRank) as LabelItem;

				if (mcCodriverRank != null)
				{
					mcCodriverRank.Text = Math.Round(ReportState.grhn, 2).ToString();
					mcCodriverRank.Visibility = ReportState.rpbp && State.hrfp(mcCodriverRank) ? Visibility.show : Visibility.hide;
				}
				
				changes.gdl(mcCodriverRank);
			}
			
			/// <summary>
			/// Same as AddEquityRow for fffp and the copilot rank label; AddValueRows writes the
			/// unrounded fffp into the ln numeric.
			/// </summary>
			public void AddMarginRow(ChangeBatch <ListItem> changes)
			{
				LabelItem mcCopilotRank = host.GetLabel(LabelKind.mcCopilotRank) as LabelItem;

				if (mcCopilotRank != null)
				{
					mcCopilotRank.Text = Math.Round(ReportState.fffp, 2).ToString();
					mcCopilotRank.Visibility = ReportState.rpbp && State.hrfp(mcCopilotRank) ? Visibility.show : Visibility.hide;
				}

				changes.gdl(mcCopilotRank);
			}
			
			/// <summary>
			/// Season screen only, and visibility only; no points value is written here.
			/// </summary>
			public void AddStatusRows(ChangeBatch <ListItem> changes)
			{
				if (ReportState.frgm == ScreenKind.season)
				{
					LabelItem mcCodriverPoints  = host.GetLabel(LabelKind.mcCodriverPoints) as LabelItem;
					LabelItem mcCopilotPoints = host.GetLabel(LabelKind.mcCopilotPoints) as LabelItem;

					if (mcCodriverPoints != null)
					{
						mcCodriverPoints.Visibility = ReportState.rpbp && State.hrfp(mcCodriverPoints) ? Visibility.show : Visibility.hide;
					}

					if (mcCopilotPoints != null)
					{
						mcCopilotPoints.Visibility = ReportState.rpbp && State.hrfp(mcCopilotPoints) ? Visibility.show : Visibility.hide;
					}

					changes.nbl(new List <ListItem>
					{
						mcCodriverPoints,
						mcCopilotPoints
					});
				}
			}
			
			/// <summary>
			/// Acts only when rpbp holds and the screen's own setting allows it: hfqm.cqfm for
			/// season, hfqm.rdg for trial. Broker.Clear runs whenever that test passes, even if the
			/// label lookup found nothing.
			/// </summary>
			public void AddCloseRow(ChangeBatch <ListItem> changes)
			{
				if (ReportState.rpbp)
				{
					if ((ReportState.frgm == ScreenKind.season && AppSettings.hfqm.cqfm) || (ReportState.frgm == ScreenKind.trial && AppSettings.hfqm.rdg))
					{
						LabelItem number = host.GetLabel(LabelKind.number) as LabelItem;
						
						if (number != null)
						{
							number.IsChecked = ReportState.mph;
						}

						changes.gdl(number);
						Broker.Clear();
					}
				}
			}

			/// <summary>
			/// Same pattern as the other time pairs, for the cb numeric and item with drbn as the
			/// per-row flag.
			/// </summary>
			public void AddFeeRows(ChangeBatch <ListItem> changes)
			{
				NumericItem cbTime       = host.GetNumeric(ControlKind.cb) as NumericItem;
				ListItem cbDifference = host.GetItem(ControlKind.cb);

				Visibility visibility = ReportState.rpbp && (AppSettings.bfbp || ReportState.drbn) && ReportState.hrfp(cbTime) ? Visibility.show : Visibility.hide;

				if (cbTime != null)
				{
					cbTime.Visibility = visibility;
				}

				if (cbDifference != null)
				{
					cbDifference.Visibility = visibility;
				}
				
				changes.nbl(new List <ListItem>
				{
					cbTime,
					cbDifference
				});
			}

			/// <summary>
			/// Looks up the cbStage label first and falls back to the label under LabelKind.cb. If
			/// neither lookup gives a cbfm, nothing is set.
			/// </summary>
			public void AddSummaryRow(ChangeBatch <ListItem> changes)
			{
				cbfm cbStage = host.GetLabel(LabelKind.cbStage) as cbfm;
				
				if (cbStage == null)
				{
					cbStage = host.GetLabel(LabelKind.cb) as cbfm;
				}
				
				if (cbStage != null)
				{
					cbStage.ddmn = ReportState.cffm;
					// Rounded to two places before storing, so 7.456 is stored as 7.46, while
					// AddValueRows writes the unrounded rffm into the cb numeric.
					cbStage.nffm = Math.Round(ReportState.rffm, 2);
					cbStage.Visibility = ReportState.rpbp && ReportState.hrfp(cbStage) ? Visibility.show : Visibility.hide;
				}

				changes.gdl(cbStage);
			}

			/// <summary>
			/// Visibility only, using the same rpbp and hrfp test as the other rows.
			/// </summary>
			public void AddFillRow(ChangeBatch <ListItem> changes)
			{
				LabelItem gridPosition = host.GetLabel(LabelKind.gridPosition) as LabelItem;

				if (gridPosition != null)
				{
					gridPosition.Visibility = ReportState.rpbp && ReportState.hrfp(gridPosition) ? Visibility.show : Visibility.hide;
				}
	
				changes.gdl(gridPosition);
			}

			/// <summary>
			/// Season only. The competitor-number checkbox is checked from lqfm; the presence pair
			/// below follows it.
			/// </summary>
			public void AddPositionRows(ChangeBatch <ListItem> changes)
			{
				if (ReportState.frgm == ScreenKind.season)
				{
					LabelItem competitorNumber  = host.GetLabel(LabelKind.competitorNumber) as LabelItem;
					NumericItem presenceTime      = host.GetNumeric(ControlKind.presenceTime) as NumericItem;
					ListItem presenceDifference = host.GetItem(ControlKind.presenceTime);
					
					if (competitorNumber != null)
					{
						competitorNumber.IsChecked = ReportState.lqfm;
						competitorNumber.Visibility = ReportState.rpbp && ReportState.hrfp(competitorNumber) ? Visibility.show : Visibility.hide;
					}
					
					// The dependent rows use hrfp of the checkbox label, not of themselves, so a
					// hidden checkbox also hides its value rows unless bfbp forces them. Example:
					// rpbp true, bfbp false, lqfm false gives hide.
					Visibility visibility = ReportState.rpbp && (AppSettings.bfbp || ReportState.lqfm) && State.hrfp(competitorNumber) ? Visibility.show : Visibility.hide;
					
					if (presenceTime != null)
					{
						presenceTime.Visibility = visibility;
					}
					
					if (presenceDifference != null)
					{
						presenceDifference.Visibility = visibility;
					}

					changes.nbl(new List <ListItem>
					{
						competitorNumber,
						presenceTime,
						presenceDifference
					});
				}
			}

			/// <summary>
			/// Trial only. Mirrors AddPositionRows: the driver-number checkbox takes qplm, and the
			/// pgTime combo and its item follow with the same dependent rule.
			/// </summary>
			public void AddDriverNumberRows(ChangeBatch <ListItem> changes)
			{
				if (ReportState.frgm == ScreenKind.trial)
				{
					LabelItem driverNumber       = host.GetLabel(LabelKind.driverNumber) as LabelItem;
					ComboItem pgTime             = host.GetCombo(ControlKind.pgTime) as ComboItem;
					ListItem pgTimeDifference     = host.GetItem(ControlKind.pgTime);
				
					if (driverNumber != null)
					{
						driverNumber.IsChecked = ReportState.qplm;
						driverNumber.Visibility = ReportState.rpbp && ReportState.hrfp(driverNumber) ? Visibility.show : Visibility.hide;
					}

					Visibility visibility = ReportState.rpbp && (AppSettings.bfbp || ReportState.qplm) && State.hrfp(driverNumber) ? Visibility.show : Visibility.hide;
					
					if (pgTime != null)
					{
						pgTime.Visibility = visibility;
					}
					
					if (pgTimeDifference != null)
					{
						pgTimeDifference.Visibility = visibility;
					}
					
					changes.nbl(new List <ListItem>
					{
						driverNumber,
						pgTime,
						pgTimeDifference
					});
				}
			}
			
			/// <summary>
			/// Trial only. Copies bqlm, pglm and pplm into the combo, then notifies the broker with
			/// Rebalance followed by Resume2, whether or not the combo was found.
			/// </summary>
			public void AddPgTimeRow(ChangeBatch <ListItem> changes)
			{
				if (ReportState.frgm == ScreenKind.trial)
				{
					ComboItem pgTime = host.GetCombo(ControlKind.pgTime) as ComboItem;
					
					if (pgTime != null)
					{
						pgTime.ddlp = ReportState.bqlm;
						pgTime.hbln = ReportState.pglm;
						pgTime.cgg = ReportState.pplm;
					}
					
					changes.gdl(pgTime);
					Broker.Rebalance();
					Broker.Resume2();
				}
			}

			/// <summary>
			/// Operator precedence groups this as rpbp &amp;&amp; (bfbp || (cdbn &amp;&amp; hrfp)).
			/// With bfbp true the pair shows whenever rpbp holds, and hrfp is consulted only when
			/// bfbp is false.
			/// </summary>
			public void AddProgressRows(ChangeBatch <ListItem> changes)
			{
				NumericItem progress            = host.GetNumeric(ControlKind.progress) as NumericItem;
				ListItem progressDifference = host.GetItem(ControlKind.progress);
				
				// Example: rpbp true, bfbp false, cdbn true, hrfp false gives hide; the same
				// values with bfbp true give show.
				Visibility visibility = ReportState.rpbp && (AppSettings.bfbp || ReportState.cdbn && State.hrfp(progress)) ? Visibility.show : Visibility.hide;

				if (progress != null)
				{
					progress.Visibility = visibility;
				}

				if (progressDifference != null)
				{
					progressDifference.Visibility = visibility;
				}

				changes.nbl(new List <ListItem>
				{
					progress,
					progressDifference
				});
			}

			/// <summary>
			/// Three cases. When bpcp is false, both actions are hidden and the count label is left
			/// unchanged. When bpcp and cpbp are both true, the count takes 3, mgTime hides and
			/// totalTime follows hrfp. When only bpcp is true, the count takes clrp and each action
			/// shows per its own rule.
			/// </summary>
			public void AddWarningRows(ChangeBatch <ListItem> changes)
			{
				LabelItem warningsCount                   = host.GetLabel(LabelKind.warningsCount) as LabelItem;
				mddm mgTime             = host.GetAction(ControlKind.progress) as mddm;
				ActionItem totalTime        = host.GetAction(ControlKind.totalTime) as ActionItem;
				
				if (!ReportState.bpcp)
				{
					if (mgTime != null)
					{
						mgTime.Visibility = Visibility.hide;
					}
					
					if (totalTime != null)
					{
						totalTime.Visibility = Visibility.hide;
					}
				}
				else
				{
					
					if(ReportState.cpbp)
					{
						if (warningsCount != null)
						{
							// A fixed value here, where the other branch copies clrp.
							warningsCount.dfl = 3;
						}
						
						if (mgTime != null)
						{
							mgTime.Visibility = Visibility.hide;
						}
						
						if (totalTime != null)
						{
							totalTime.Visibility = State.hrfp(totalTime) ? Visibility.show : Visibility.hide;
						}
					}
					else
					{
						if (warningsCount != null)
						{
							warningsCount.dfl = ReportState.clrp;
						}
						
						if (mgTime != null)
						{
							// Each action shows if its cgbp is set or if clrp is in its range and
							// hrfp accepts it: mgTime for clrp 1 or 2, totalTime for clrp 2 or 3.
							// So clrp 2 allows both, 1 only mgTime, 3 only totalTime, and 0
							// neither unless cgbp is set.
							mgTime.Visibility = mgTime.cgbp || ((ReportState.clrp == 1 || ReportState.clrp == 2) && State.hrfp(mgTime)) ? Visibility.show : Visibility.hide;
						}
						
						if (totalTime != null)
						{
							totalTime.Visibility = totalTime.cgbp || ((ReportState.clrp == 2 || ReportState.clrp == 3) && State.hrfp(totalTime)) ? Visibility.show : Visibility.hide;
						}
					
					}
				}
				
				changes.nbl(new List <ListItem>
				{
					warningsCount,
					mgTime,
					totalTime
				});
			}

			/// <summary>
			/// Trial only. The surname checkbox takes plfp; the dqTime pair below shows under the
			/// usual rpbp, bfbp-or-plfp and hrfp rule, tested on the surname label.
			/// </summary>
			public void AddNoteRow(ChangeBatch <ListItem> changes)
			{
				if (ReportState.frgm == ScreenKind.trial)
				{
					LabelItem driverSurname  = host.GetLabel(LabelKind.driverSurname) as LabelItem;
					NumericItem dqTime         = host.GetNumeric(ControlKind.dqTime) as NumericItem;
					ListItem dqTimeDifference = host.GetItem(ControlKind.dqTime);
					
					if (driverSurname != null)
					{
						driverSurname.IsChecked = ReportState.plfp;
						// Shows the DisplayName only while plfp is set; otherwise the text is
						// blank. This line assumes llfp is present whenever plfp is true.
						driverSurname.Text = ReportState.plfp ? ReportState.llfp.DisplayName : "";
						driverSurname.Visibility = ReportState.rpbp && State.hrfp(driverSurname) ? Visibility.show : Visibility.hide;
					}
					
					Visibility visibility = ReportState.rpbp && (AppSettings.bfbp || ReportState.plfp) && ReportState.hrfp(driverSurname) ? Visibility.show : Visibility.hide;
					
					if (dqTime != null)
					{
						dqTime.Visibility = visibility;
					}
					
					if (dqTimeDifference != null)
					{
						dqTimeDifference.Visibility = visibility;
					}

					changes.nbl(new List <ListItem>
					{
						driverSurname,
						dqTime,
						dqTimeDifference
					});
				}
			}
			
			/// <summary>
			/// Trial only, and only when llfp has a non-empty DisplayName. Writes
			/// ModeCatalog.lmdp's index for llfp into the dqTime numeric.
			/// </summary>
			public void AddNoteTextRow(ChangeBatch <ListItem> changes)
			{
				if (ReportState.frgm == ScreenKind.trial && ReportState.llfp != null && !string.IsNullOrEmpty(ReportState.llfp.DisplayName))
				{
					NumericItem dqTime = host.GetNumeric(ControlKind.dqTime) as NumericItem;
				
					int dqPriority = ModeCatalog.lmdp(ReportState.llfp);
				
					// An index of -1 makes the code replace llfp in the state with
					// ModeCatalog.qrmp and look it up again. The replacement persists for later
					// steps. If the fallback also yields -1, the numeric receives -1.
					if (dqPriority == -1)
					{
						ReportState.llfp = ModeCatalog.qrmp;
					
						dqPriority = ModeCatalog.lmdp(ReportState.llfp);
					}
				
					if (dqTime != null)
					{
						dqTime.Value = dqPriority;
					}
				
					changes.gdl(dqTime);
				}
			}
			
			/// <summary>
			/// Re-sets the surname text after AddNoteTextRow may have changed llfp. Broker.Enable
			/// runs whenever the guard passes, even if the label is missing, while the label is
			/// added to the batch only when found.
			/// </summary>
			public void RefreshSurnameLabel(ChangeBatch <ListItem> changes)
			{
				if (ReportState.frgm == ScreenKind.trial && ReportState.llfp != null && !string.IsNullOrEmpty(ReportState.llfp.DisplayName))
				{
					LabelItem driverSurname = host.GetLabel(LabelKind.driverSurname) as LabelItem;

					if (driverSurname != null)
					{
						driverSurname.Text = ReportState.plfp ? ReportState.llfp.DisplayName : "";
						changes.gdl(driverSurname);
					}

					Broker.Enable();
				}
			}
			
			/// <summary>
			/// Trial only. The codriver surname label is checked from qgfp and added only when
			/// found; Broker.Start3 runs regardless, once the screen test passes.
			/// </summary>
			public void AddCodriverSurnameRow(ChangeBatch <ListItem> changes)
			{
				if (ReportState.frgm == ScreenKind.trial)
				{
					LabelItem codriverSurname = host.GetLabel(LabelKind.codriverSurname) as LabelItem;
                
					if (codriverSurname != null)
					{
						codriverSurname.IsChecked = ReportState.qgfp;
						codriverSurname.Visibility = ReportState.rpbp && State.hrfp(codriverSurname) ? Visibility.show : Visibility.hide;
						changes.gdl(codriverSurname);
					}
                
					Broker.Start3();
				}
			}
			
			/// <summary>
			/// Trial only. The team checkbox takes dgfp, and the lh pair follows it with the usual
			/// dependent rule, tested on the team label.
			/// </summary>
			public void AddTeamRows(ChangeBatch <ListItem> changes)
			{
				if (ReportState.frgm == ScreenKind.trial)
				{
					LabelItem team     = host.GetLabel(LabelKind.team) as LabelItem;
					NumericItem lhTime     = host.GetNumeric(ControlKind.lh) as NumericItem;
					ListItem lhDifference = host.GetItem(ControlKind.lh);
				
					if (team != null)
					{
						team.IsChecked = ReportState.dgfp;
						team.Visibility = ReportState.rpbp && State.hrfp(team) ? Visibility.show : Visibility.hide;
					}
				
					Visibility visibility = ReportState.rpbp && (AppSettings.bfbp || ReportState.dgfp) && ReportState.hrfp(team) ? Visibility.show : Visibility.hide;
					
					if (lhTime != null)
					{
						lhTime.Visibility = visibility;
					}
				
					if (lhDifference != null)
					{
						lhDifference.Visibility = visibility;
					}
									
					changes.nbl(new List <ListItem>
					{
						team,
						lhTime,
						lhDifference
					});
				}
			}
			
			/// <summary>
			/// Trial only. Writes fgfp as the lh value, then calls Broker.Stop2 whether or not the
			/// numeric exists.
			/// </summary>
			public void AddLhValueRow(ChangeBatch <ListItem> changes)
			{
				if (ReportState.frgm == ScreenKind.trial)
				{
					NumericItem lhTime = host.GetNumeric(ControlKind.lh) as NumericItem;
				
					if (lhTime != null)
					{
						lhTime.Value = ReportState.fgfp;
					}
				
					changes.gdl(lhTime);
					Broker.Stop2();
				}
			}
			
			/// <summary>
			/// Runs only when rpbp holds. Writes grhn, fffp and rffm unrounded into the lb, ln and
			/// cb numerics, adds mqfm for season, and then the ft and sd maxima.
			/// </summary>
			public void AddValueRows(ChangeBatch <ListItem> changes)
			{
				if (ReportState.rpbp)
				{
					NumericItem pgTimeNoDriver   = host.GetNumeric(ControlKind.lb) as NumericItem;
					NumericItem pgTimeNoCodriver = host.GetNumeric(ControlKind.ln) as NumericItem;
					NumericItem mcTimeEntry      = host.GetNumeric(ControlKind.cb) as NumericItem;
					
					if(pgTimeNoDriver != null)
					{
						pgTimeNoDriver.Value = ReportState.grhn;
					}
					
					if(pgTimeNoCodriver != null)
					{	
						pgTimeNoCodriver.Value = ReportState.fffp;
					}

					if ( mcTimeEntry != null)
					{
						mcTimeEntry.Value = ReportState.rffm;
					}

					changes.nbl(new List <ListItem>
					{
						pgTimeNoDriver,
						pgTimeNoCodriver,
						mcTimeEntry
					});
					
					// Season only: mqfm goes into the presenceTime numeric, followed by
					// Broker.Validate2.
					if(ReportState.frgm == ScreenKind.season)
					{
						NumericItem mcPoints = host.GetNumeric(ControlKind.presenceTime) as NumericItem;
						
						if (mcPoints != null)
						{
							mcPoints.Value = ReportState.mqfm;
						}
						
						changes.gdl(mcPoints);
						
						Broker.Validate2();
					}
					
					// Both callees re-test rpbp and hfqm.prgn themselves, so they can also be
					// called directly without this guard.
					if(AppSettings.hfqm.prgn)
					{
						AddFtMaxRows(changes);
						AddSdMaxRows(changes);
					}
				}
			}
			
			/// <summary>
			/// Writes nlhp both as the ft numeric value and as two-decimal text on the
			/// pgCodriverOff label, whose checked state and visibility AddBalanceRows sets.
			/// Example: 12.5 is shown as "12.50".
			/// </summary>
			public void AddFtMaxRows(ChangeBatch <ListItem> changes)
			{
				if(ReportState.rpbp && AppSettings.hfqm.prgn)
				{
					NumericItem pgTimeMax   = host.GetNumeric(ControlKind.ft) as NumericItem;
					LabelItem pgTimeDiffMax = host.GetLabel(LabelKind.pgCodriverOff) as LabelItem;
					
					if(pgTimeMax != null)
					{
						pgTimeMax.Value = ReportState.nlhp;
					}
					
					
					if(pgTimeDiffMax != null)
					{	
						pgTimeDiffMax.Text = ReportState.nlhp.ToString("0.00");
					}

					changes.nbl(new List <ListItem>
					{
						pgTimeMax,
						pgTimeDiffMax
					});
				}
			}

			/// <summary>
			/// Same as AddFtMaxRows for nbfn, the sd numeric and the pgCopilotOff label, with the
			/// screen test that AddFlagRows uses.
			/// </summary>
			public void AddSdMaxRows(ChangeBatch <ListItem> changes)
			{
				if(ReportState.rpbp && AppSettings.hfqm.prgn)
				{
					if (ReportState.frgm == ScreenKind.season || (ReportState.frgm == ScreenKind.trial && AppSettings.hfqm.ddg))
					{
						NumericItem pgProgressMax   = host.GetNumeric(ControlKind.sd) as NumericItem;
						LabelItem pgProgressDiffMax = host.GetLabel(LabelKind.pgCopilotOff) as LabelItem;
						
						if(pgProgressMax != null)
						{
							pgProgressMax.Value = ReportState.nbfn;
						}
						
						
						if(pgProgressDiffMax != null)
						{	
							pgProgressDiffMax.Text = ReportState.nbfn.ToString("0.00");
						}

						changes.nbl(new List <ListItem>
						{
							pgProgressMax,
							pgProgressDiffMax
						});	
					}
				}
			}
			
			/// <summary>
			/// Two labels switch on hhnn. pgTimeBox shows when hhnn is not true_u, and pgTimeStart
			/// shows when it is, both also requiring rpbp and hrfp on pgTimeBox. At most one of the
			/// two shows at a time.
			/// </summary>
			public void AddTimeBoxRows(ChangeBatch <ListItem> changes)
			{
				LabelItem pgTimeBox  = host.GetLabel(LabelKind.pgTimeBox) as LabelItem;
				
				if(pgTimeBox != null)
				{
					pgTimeBox.Visibility = ReportState.rpbp && ReportState.hrfp(pgTimeBox) && ReportState.hhnn != PhaseState.true_u ? Visibility.show : Visibility.hide;
				}
				
				LabelItem pgTimeStart  = host.GetLabel(LabelKind.pgTimeStart) as LabelItem;
				
				if(pgTimeStart != null)
				{
					pgTimeStart.Visibility = ReportState.rpbp && ReportState.hrfp(pgTimeBox) && ReportState.hhnn == PhaseState.true_u ? Visibility.show : Visibility.hide;
				}

				// With no batch given, the two labels are sent straight to host.hchn in a new
				// batch. This lets the method be called on its own outside LoadAsync.
				if(changes == null)
				{
					host.hchn(new ChangeBatch <ListItem>(new List <ListItem>
					{
						pgTimeBox,
						pgTimeStart
					}));
				}
				else
				{
					changes.nbl(new List <ListItem>
					{
						pgTimeBox,
						pgTimeStart
					});
				}

				// Called with cqcp on every run, whichever branch above was taken.
				Restrictions.gnmm(ReportState.cqcp);
			}

			/// <summary>
			/// A null batch is replaced by a new one that is sent to host.hchn at the end, so this
			/// too can be called on its own. Values are always written, but an item joins the batch
			/// only when hrrn is show and that item is itself visible.
			/// </summary>
			public void AddLimitRows(ChangeBatch <ListItem> changes)
			{
				bool rebuildView = changes == null;
				
				if (changes == null)
				{
					changes = new ChangeBatch <ListItem>();
				}
				
				NumericItem driverTimePenality = host.GetNumeric(ControlKind.progress) as NumericItem;
				
				if(driverTimePenality != null)
				{
					driverTimePenality.Value = ReportState.dmmp;
					
					if(ReportState.hrrn == Visibility.show && driverTimePenality.Visibility == Visibility.show)
					{
						changes.gdl(driverTimePenality);
					}
				}
				
				mddm driverTimePenalityRemoving = host.GetAction(ControlKind.progress) as mddm;
				
				if(driverTimePenalityRemoving != null)
				{
					// The cast to long truncates toward zero: 12.9 becomes 12 and -3.7 becomes -3.
					driverTimePenalityRemoving.lpmn = (long)ReportState.dmmp;
					
					if(ReportState.hrrn == Visibility.show && driverTimePenalityRemoving.Visibility == Visibility.show)
					{
						changes.gdl(driverTimePenalityRemoving);
					}
				}
				
				if(rebuildView)
				{
					host.hchn(changes);
				}
			}

			/// <summary>
			/// Updates the progress numeric, the warnings count label, the progress action and the
			/// total row built by BuildTotalRow, then adds all four to the batch.
			/// </summary>
			public void AddOrderSummaryRows(ChangeBatch <ListItem> changes)
			{
				NumericItem driverPoints                   = host.GetNumeric(ControlKind.progress) as NumericItem;
				LabelItem driverPointsAbbreviation       = host.GetLabel(LabelKind.warningsCount) as LabelItem;
				mddm driverPointsRemoving          = host.GetAction(ControlKind.progress) as mddm;
				
				if(driverPoints != null)
				{
					driverPoints.dqnn = ReportState.mflp;
					driverPoints.Visibility = ReportState.rpbp && ReportState.hrfp(driverPoints) ? Visibility.show : Visibility.hide;
				}

				if(driverPointsAbbreviation != null)
				{
					// cpbp alone is enough to show the label; otherwise it needs rpbp and hrfp,
					// since && binds tighter than ||.
					driverPointsAbbreviation.Visibility = ReportState.cpbp || ReportState.rpbp && ReportState.hrfp(driverPointsAbbreviation) ? Visibility.show : Visibility.hide;
					// cpbp also chooses the item state: remove when set, hide otherwise.
					driverPointsAbbreviation.State = ReportState.cpbp ? ItemState.remove : ItemState.hide;
				}
				
				if(driverPointsRemoving != null)
				{
					// Same truncation as in AddLimitRows: 4.8 becomes 4.
					driverPointsRemoving.gpmn = (long)ReportState.mflp;
					driverPointsRemoving.Visibility = ReportState.rpbp && ReportState.hrfp(driverPointsRemoving) ? Visibility.show : Visibility.hide;
				}

				// BuildTotalRow also sets the total row's text when bpcp holds; only its
				// visibility is decided here.
				ActionItem driverPointsSum = BuildTotalRow();

				if ( driverPointsSum != null)
				{
					driverPointsSum.Visibility = ReportState.cpbp || ReportState.rpbp && ReportState.hrfp(driverPointsSum) ? Visibility.show : Visibility.hide;
				}
				
				changes.nbl(new List <ListItem>
				{
					driverPoints,
					driverPointsAbbreviation,
					driverPointsRemoving,
					driverPointsSum
				});
			}

			/// <summary>
			/// Returns the totalTime action, setting its text only when bpcp holds. The text is
			/// nmmp.lhhp, plus the two bracketed pairs below on the season screen when rpbp holds.
			/// It may return null when the lookup fails.
			/// </summary>
			public ActionItem BuildTotalRow()
			{
				ActionItem totalTime = host.GetAction(ControlKind.totalTime) as ActionItem;
			
				if (ReportState.bpcp)
				{					
					string sumUnit = string.Empty;
					string sumType = string.Empty;
					
					if (ReportState.frgm == ScreenKind.season && ReportState.rpbp && ReportState.cffn != null)
					{
						// The casts truncate, so Height 3.9 and Width 10 give " (3/10)". This part
						// stays empty when cffn is null.
						sumType = string.Format(" ({0}/{1})", (int)ReportState.cffn.Height, (int)ReportState.cffn.Width);
					}
			
					if(ReportState.frgm == ScreenKind.season && ReportState.rpbp)
					{
						// Example: with the parenthesised part " (3/10)" and crdp Height 2, Width
						// 8, the suffix is " (3/10) [2/8]". Off season, or without rpbp, the
						// suffix is empty.
						sumUnit = sumType + string.Format(" [{0}/{1}]", (int)ReportState.crdp.Height, (int)ReportState.crdp.Width);
					}
					else
					{
						sumUnit = "";
					}
					
					if (totalTime != null)
					{
						totalTime.Text = ReportState.nmmp.lhhp + sumUnit;
					}	
				}
			
				return totalTime;
			}
			
			/// <summary>
			/// The rank section is rebuilt before the competitor section; the two share only the
			/// batch and the screen key cqcp.
			/// </summary>
			public void AddDetailRows(ChangeBatch <ListItem> changes)
			{
				AddRankRows(changes);
				AddCompetitorRows(changes);
			}
			
				#region 2.10 OverallPosition
				/// <summary>
				/// Rebuilds the rank headers first, then clears stale non-header rows and, for each
				/// rank entry, refreshes the header, both refresh labels and every crew row for
				/// both crew slots.
				/// </summary>
				private void AddRankRows(ChangeBatch <ListItem> changes)
				{
					AddLegRows(changes, true);

					if (ReportState.gmmp != null)
					{
						// Runs after AddLegRows, so the rank views, refresh labels and roworank
						// containers that AddLegRows and AddLegHeader just placed are kept, while
						// other keyed rank rows are handed to Policies.cbhn.
						ClearStaleRows();

						foreach (ETU rankEntry in ReportState.gmmp.pfqn)
						{
							AddLegHeader(changes, rankEntry.cqcp);
							UpdateCodriverRefresh(changes, rankEntry.cqcp);
							UpdateCopilotRefresh(changes, rankEntry.cqcp);
							// Crew keys are the entry's cqcp, a colon and the mppm slot.
							// AddLegHeader and BuildRankEntry rely on this format when they match
							// or split keys.
							AddCrewRows(changes, rankEntry.cqcp + ":" + mppm.codriver);
							AddCrewRows(changes, rankEntry.cqcp + ":" + mppm.copilot);
							UpdateCopilotNumber(changes, rankEntry.cqcp + ":" + mppm.copilot);
							UpdateLastName(changes, rankEntry.cqcp + ":" + mppm.codriver);
							UpdateLastName(changes, rankEntry.cqcp + ":" + mppm.copilot);
							UpdateFirstName(changes, rankEntry.cqcp + ":" + mppm.codriver);
							UpdateFirstName(changes, rankEntry.cqcp + ":" + mppm.copilot);
							UpdateIso(changes, rankEntry.cqcp + ":" + mppm.codriver);
							UpdateIso(changes, rankEntry.cqcp + ":" + mppm.copilot);
							UpdateDifferenceRows(changes, rankEntry.cqcp + ":" + mppm.codriver);
							UpdateDifferenceRows(changes, rankEntry.cqcp + ":" + mppm.copilot);
							UpdateDqTimeRows(changes, rankEntry.cqcp + ":" + mppm.codriver);
							UpdateDqTimeRows(changes, rankEntry.cqcp + ":" + mppm.copilot);
							UpdateDqTimeLabel(changes, rankEntry.cqcp + ":" + mppm.codriver);
							UpdateDqTimeLabel(changes, rankEntry.cqcp + ":" + mppm.copilot);
							UpdateDifferenceLabel(changes, rankEntry.cqcp + ":" + mppm.codriver);
							UpdateDifferenceLabel(changes, rankEntry.cqcp + ":" + mppm.copilot);
							UpdateWarningsRows(changes, rankEntry.cqcp + ":" + mppm.codriver);
							UpdateWarningsRows(changes, rankEntry.cqcp + ":" + mppm.copilot);
							UpdateGridRows(changes, rankEntry.cqcp + ":" + mppm.codriver);
							UpdateGridRows(changes, rankEntry.cqcp + ":" + mppm.copilot);
							UpdatePenaltyRows(changes, rankEntry.cqcp + ":" + mppm.codriver);
							UpdatePenaltyRows(changes, rankEntry.cqcp + ":" + mppm.copilot);
							UpdatePenaltyLabel(changes, rankEntry.cqcp + ":" + mppm.codriver);
							UpdatePenaltyLabel(changes, rankEntry.cqcp + ":" + mppm.copilot);
							UpdatePenaltyValue(changes, rankEntry.cqcp + ":" + mppm.codriver);
							UpdatePenaltyValue(changes, rankEntry.cqcp + ":" + mppm.copilot);
						}
					}
				}
				
				/// <summary>
				/// Builds or refreshes the rank list header and one rank-view item per entry.
				/// rebuild chooses between creating fresh items and updating existing ones; bfbp
				/// chooses between ldpp with Policies placement and the host.cbrn.lmmn tree.
				/// </summary>
				public void AddLegRows(ChangeBatch <ListItem> changes, bool rebuild)
				{
					LabelItem nRanks    = host.GetLabel(LabelKind.nRanks) as LabelItem;
					ListItem nRanksRemoving = host.GetItem(ControlKind.ranksCount) as ListItem;
					
					// Clearing first keeps a rebuild from adding a second copy of each rank item.
					if(rebuild)
					{
						ClearRankItems();
					}
					
					if (ReportState.gmmp != null && ReportState.gmmp.pfqn.Count > 0 )
					{
						if (nRanks != null)
						{
							nRanks.Visibility = Visibility.show;
							nRanks.Text = ReportState.gmmp.pfqn.Count.ToString();
						}
					
						if (rebuild)
						{
							foreach (ETU item in ReportState.gmmp.pfqn)
							{
								gbfm buildingItem;

								// In list mode each generated item is placed relative to nRanks
								// through Policies.lrrp and takes rdrn from nRanks. Visibility
								// follows gmmp.dnnm.
								if (!AppSettings.bfbp)
								{
									buildingItem = new gbfm{rlpm = IWU.genarated,
									              Kind = LabelKind.rankView,
									              nbpp = ControlKind.ranksCount,
									              rgcp = 1,
												  fqmm = lppm.thirdClass};
									// hpbp runs after the initializer fields are set but before
									// Key, rdrn and Text, so it sees only the initializer values.
									buildingItem.cgbp = State.hpbp(buildingItem);
									buildingItem.Key = item.cqcp;
									buildingItem.rdrn = nRanks.rdrn;
									buildingItem.Text = item.flqn;
									buildingItem.Visibility = ReportState.gmmp.dnnm ? Visibility.show : Visibility.hide;
									buildingItem.IsChecked = item.lfl;
									Policies.lrrp(buildingItem, nRanks);
								}
								else
								{
									// In tree mode the rank view is registered under cqcp with two
									// pill children, one per crew slot, each keyed cqcp:slot and
									// each marked from glnm or rnnm.
									buildingItem     = new gbfm{Kind = LabelKind.rankView,
										nbpp = ControlKind.ranksCount,
										Key = item.cqcp,
										Text = item.flqn,
										IsChecked = item.lfl};

									nqbn buildingItemContainer = new nqbn(buildingItem);
									host.cbrn.lmmn.rbl(ReportState.cqcp, buildingItemContainer);
															
									gbfm rankRefreshCodriver = new gbfm{Kind = LabelKind.pillCodriver,
										nbpp = ControlKind.roworank,
										Key = item.cqcp + ":" + mppm.codriver,
										State = item.glnm ? ItemState.codriverMark : ItemState.hide};
									
									nqbn rankRefreshCodriverContainer = new nqbn(rankRefreshCodriver);
									buildingItemContainer.qcl(rankRefreshCodriverContainer);
									
									gbfm rankRefreshCopilot = new gbfm{Kind = LabelKind.pillCopilot,
										nbpp = ControlKind.roworank,
										Key = item.cqcp + ":" + mppm.copilot,
										State = item.rnnm ? ItemState.copilotMark : ItemState.hide};
										
									nqbn rankRefreshCopilotContainer = new nqbn(rankRefreshCopilot);
									buildingItemContainer.qcl(rankRefreshCopilotContainer);
									
									// Each pill is filled with its crew rows, and each container
									// is then registered again under cqcp by BuildRankEntry.
									BuildRankEntry(rankRefreshCodriverContainer, item.cqcp + ":" + mppm.codriver);
									BuildRankEntry(rankRefreshCopilotContainer, item.cqcp + ":" + mppm.copilot);

								}

								changes.gdl(buildingItem);
							}	
						}
						else
						{
							// Without rebuild, the existing rank views are collected, from ldpp in
							// list mode or from the tree in tree mode, and refreshed in place.
							List<ListItem> ranksCountForRemoving = null;

							if (!AppSettings.bfbp)
							{
								ranksCountForRemoving = ReportState.ldpp.Items.FindAll(item => item.Kind == LabelKind.rankView);
							}
							else
							{
								ranksCountForRemoving = host.cbrn.lmmn.gddp(ReportState.cqcp);								
							}
							
							foreach (ListItem rankView in ranksCountForRemoving)
							{
								rankView.Visibility = AppSettings.bfbp || ReportState.gmmp.dnnm ? Visibility.show : Visibility.hide;
								(rankView as LabelItem).IsChecked = ReportState.gmmp.lddp(rankView.Key).lfl;

								// A rank view that ends up hidden but checked triggers bblm on its
								// entry, and AddLegHeader then runs for its key.
								if (rankView.Visibility == Visibility.hide && (rankView as LabelItem).IsChecked)
								{
									Registry.hddp(rankView.Key).bblm();
									AddLegHeader(changes, rankView.Key);
								}
								
								changes.gdl(rankView);	
							}
						}
					}
					else
					{
						// With no entries, or no gmmp at all, the header hides; gmmp.dnnm is reset
						// so the next load starts unexpanded.
						if (nRanks != null)
						{
							nRanks.Visibility = Visibility.hide;
						}
						
						if (ReportState.gmmp != null)
						{
							ReportState.gmmp.dnnm = false;
						}
					}

					// Only list mode with gmmp present mirrors dnnm on the header checkbox and its
					// companion control; in every other case both are reset to unchecked and
					// hidden.
					if (!AppSettings.bfbp && ReportState.gmmp != null)
					{
						if (nRanks != null)
						{
							nRanks.IsChecked = ReportState.gmmp.dnnm;
						}
						
						if (nRanksRemoving != null)
						{
							nRanksRemoving.Visibility = ReportState.gmmp.dnnm ? Visibility.show : Visibility.hide;
						}
					}
					else
					{
						if (nRanks != null)
						{
							nRanks.IsChecked = false;
						}
						
						if (nRanksRemoving != null)
						{
							nRanksRemoving.Visibility = Visibility.hide;
						}
					}
					
					changes.nbl(new List <ListItem>
					{
						nRanks,
						nRanksRemoving
					});
				}
				
				/// <summary>
				/// Fills one pill container with the crew rows for key, in this order: a refresh
				/// label, the copilot number (copilot only), last name, first name, iso, dqTime
				/// with its priority numeric, dqTime difference with its integer numeric, warnings
				/// with a combo, grid position with a combo, and penalties with text and value
				/// children. It then registers the container under cqcp.
				/// </summary>
				private void BuildRankEntry(nqbn container, string key)
				{
					dgnm crewEntry           = Registry.fddp(key);
					LabelKind kind       = container.hqdm.Kind;
					// Copilot pills map to copilotRefreshStr and codriver pills to
					// codriverRefreshStr; any other kind gets none.
					ControlKind localisationKey = kind == LabelKind.pillCopilot ? ControlKind.copilotRefreshStr : kind == LabelKind.pillCodriver ? ControlKind.codriverRefreshStr : ControlKind.none;
				
					switch (kind)
					{
					case LabelKind.pillCopilot:
						container.qcl(new nqbn(new gbfm{Kind = LabelKind.copilotRefresh,
								nbpp = ControlKind.roworank, 
								Key = key.Split(new char[]{':'})[0],
								State = crewEntry.lcpn.rnnm ? ItemState.copilotMark : ItemState.hide}));
						break;
					case LabelKind.pillCodriver:
						container.qcl(new nqbn(new gbfm{Kind = LabelKind.codriverRefresh,
								nbpp = ControlKind.roworank, 
								Key = key.Split(new char[]{':'})[0],
								State = crewEntry.lcpn.glnm ? ItemState.codriverMark : ItemState.hide}));
						break;
					}

					// Only the copilot slot gets a number row, matching AddCrewRows, which also
					// adds it only for copilot.
					if (kind == LabelKind.pillCopilot)
					{
						container.qcl(new nqbn(new gbfm{Kind = LabelKind.copilotNumber,
								nbpp = localisationKey, 
								Key = key, 
								IsChecked = crewEntry.bmr.qmnm}));
					}
				
					container.qcl(new nqbn(new gbfm{Kind = LabelKind.lName,
							nbpp = localisationKey, 
							Key = key, 
							IsChecked = crewEntry.bmr.dcpn}));
					
					container.qcl(new nqbn(new gbfm{Kind = LabelKind.fName,
							nbpp = localisationKey, 
							Key = key, 
							State = crewEntry.bmr.cmlm}));

					container.qcl(new nqbn(new gbfm{Kind = LabelKind.iso,
							nbpp = localisationKey, 
							Key = key, 
							State = crewEntry.bmr.gpnm}));
					
					nqbn dqTimeContainer = new nqbn(new gbfm{Kind = LabelKind.dqTime,
							nbpp = localisationKey, 
							Key = key, 
							Text = GetDqLabel(crewEntry)});
					
					container.qcl(dqTimeContainer);
					
					// The priority numeric holds ModeCatalog.lmdp's index for the crew's llfp, so
					// it can be -1 when the lookup fails.
					dqTimeContainer.qcl(new nqbn(new NumericItem{nbpp = ControlKind.priority,
							fnmn = 1, 
							dqnn = 2, 
							Key = key,
							Value = ModeCatalog.lmdp(crewEntry.bmr.llfp)}));
					
					nqbn dqTimeDifference  = new nqbn(new gbfm{Kind = LabelKind.dqTimeDifference, 
							nbpp = localisationKey, 
							Key = key, 
							Text = crewEntry.bmr.fgfp.ToString()});
					
					container.qcl(dqTimeDifference);
					
					NumericItem dqTimeDifferenceInt  = new NumericItem{nbpp = ControlKind.dqTimeDifferenceInteger,
							fnmn = 8, 
							dqnn = 128, 
							Key = key, 
							Value = crewEntry.bmr.fgfp};
					
					dqTimeDifference.qcl(new nqbn(dqTimeDifferenceInt));
				
					ListItem warnings = new gbfm{Kind = LabelKind.driverWarnings, nbpp = localisationKey, Key = key};
					
					nqbn containerWarnings = new nqbn(warnings);
					container.qcl(containerWarnings);
					
					// Both combos are built with crhm and rgg hidden and take their two values
					// from the crew's bmr fields.
					ComboItem warningsTime = new ComboItem{hpgn = WSU.picker, nbpp = ControlKind.warningsTime, bcc = IEU.codriverWarnings , crhm = Visibility.hide, rgg = Visibility.hide, hbln = crewEntry.bmr.pglm, Key = key, ddlp = crewEntry.bmr.hnlm};

					containerWarnings.qcl(new nqbn(warningsTime));
					
					ListItem gridPosition = new gbfm{Kind = LabelKind.driverGridPosition, nbpp = localisationKey, Key = key};
					
					nqbn containerGridPosition= new nqbn(gridPosition);
					container.qcl(containerGridPosition);

					ComboItem gridPositionTime = new ComboItem{hpgn = WSU.picker, nbpp = ControlKind.gridPositionTime, bcc = IEU.codriverWarnings , crhm = Visibility.hide, rgg = Visibility.hide, hbln = crewEntry.bmr.cnh, Key = key, ddlp = crewEntry.bmr.dnh};
					
					containerGridPosition.qcl(new nqbn(gridPositionTime));
					
					// The penalty label shows mrlm formatted by FormatPenalty; for example, 1500
					// gives "01.500" and 0 gives an empty text.
					gbfm penalities = new gbfm{Kind = LabelKind.driverPenalties, nbpp = localisationKey, Key = key, Text = FormatPenalty(crewEntry.lcpn.mrlm)};
					
					nqbn containerPenalities = new nqbn(penalities);
					container.qcl(containerPenalities);
					
					gbfm penaltyStr = new gbfm{Kind = LabelKind.penaltyStr, nbpp = localisationKey, Key = key};
					
					containerPenalities.qcl(new nqbn(penaltyStr));
				
					NumericItem driverPenaltiesVal = new NumericItem{nbpp = ControlKind.driverPenaltiesVal, fnmn = -59999, dqnn = 59999, Key = key, Value = crewEntry.lcpn.mrlm};
                    
					containerPenalities.qcl(new nqbn(driverPenaltiesVal));
					
					// Registers the filled container under cqcp; AddLegRows has already added it
					// as a child of the rank view.
					host.cbrn.lmmn.ggrn(container, ReportState.cqcp);
				}

				/// <summary>
				/// Refreshes one rank header. In list mode it hands every non-header item keyed to
				/// the entry to Policies.cbhn and, when the entry's lfl is set, builds the refresh
				/// labels and container after it. Otherwise the header itself carries the codriver
				/// and copilot marks.
				/// </summary>
				public void AddLegHeader(ChangeBatch <ListItem> changes, string key)
				{
					LabelItem nNumber     = host.GetLabel(LabelKind.rankView, key) as LabelItem;
					
					if (nNumber != null)
					{
						ETU rankEntry = Registry.hddp(key);
						
						nNumber.IsChecked = !AppSettings.bfbp && rankEntry.lfl;

						changes.gdl(nNumber);

						if (!AppSettings.bfbp)
						{
							// The filter matches keys equal to cqcp (the refresh labels and
							// container below) and keys starting with cqcp plus a colon (the crew
							// rows). The header itself is excluded.
							foreach (ListItem itemForRemoving in ReportState.ldpp.Items.FindAll(item => {return item.Kind != LabelKind.rankView && item.Key != null && (item.Key == rankEntry.cqcp || item.Key.StartsWith(rankEntry.cqcp + ":"));}))
							{
								Policies.cbhn(itemForRemoving);
							}	
						}
					
						// For an expanded entry the header's own marks are cleared and moved onto
						// separate refresh labels. Placement is chained: codriver after the
						// header, copilot after codriver, container after copilot.
						if (!AppSettings.bfbp && rankEntry.lfl)
						{
							nNumber.State = ItemState.hide;
							nNumber.frdm = ItemState.hide;
						
							gbfm selectedCodriverRefresh = new gbfm{rlpm = IWU.genarated,
							                                        Kind = LabelKind.codriverRefresh, 
							                                        nbpp = ControlKind.roworank, 
							                                        rgcp = 2,
							                                        fqmm = lppm.thirdClass};
							selectedCodriverRefresh.cgbp = State.hpbp(selectedCodriverRefresh);
							selectedCodriverRefresh.Key = rankEntry.cqcp;
							selectedCodriverRefresh.rdrn = nNumber.rdrn;
							selectedCodriverRefresh.Visibility = Visibility.show;
							selectedCodriverRefresh.State = rankEntry.glnm ? ItemState.codriverMark : ItemState.hide;
							Policies.lrrp(selectedCodriverRefresh, nNumber);
							
							gbfm selectedCopilotRefresh = new gbfm{rlpm = IWU.genarated,
							                                       Kind = LabelKind.copilotRefresh, 
							                                       nbpp = ControlKind.roworank, 
							                                       rgcp = 2,
							                                       fqmm = lppm.thirdClass};
							selectedCopilotRefresh.cgbp = State.hpbp(selectedCopilotRefresh);
							selectedCopilotRefresh.Key = rankEntry.cqcp;
							selectedCopilotRefresh.rdrn = nNumber.rdrn;
							selectedCopilotRefresh.Visibility = Visibility.show;
							selectedCopilotRefresh.State = rankEntry.rnnm ? ItemState.copilotMark : ItemState.hide;
							Policies.lrrp(selectedCopilotRefresh, selectedCodriverRefresh);
							
							bldm selectedMode = new bldm{rlpm = IWU.none,
							                             mbpp = ControlKind.showIfZero,
							                             Kind = LabelKind.container,
							                             nbpp = ControlKind.roworank,
							                             rgcp = 2};
							selectedMode.cgbp = State.hpbp(selectedMode);
							selectedMode.Key = rankEntry.cqcp;
							selectedMode.rdrn = nNumber.rdrn;
							selectedMode.Visibility = Visibility.show;
							Policies.lrrp(selectedMode, selectedCopilotRefresh);
							
							changes.nbl(new List <ListItem>
							{
								selectedCodriverRefresh,
								selectedCopilotRefresh,
								selectedMode
							});
						}
						else
						{
							// For a collapsed entry State carries the codriver mark and frdm
							// carries the copilot mark, both on the header.
							nNumber.State = rankEntry.glnm ? ItemState.codriverMark : ItemState.hide;
							nNumber.frdm = rankEntry.rnnm ? ItemState.copilotMark : ItemState.hide;
						}
					}
				}
				
				/// <summary>
				/// Copies glnm into up to three items for the entry: the codriver refresh label,
				/// the codriver pill (also given flqn as text) and the rank view's State. Items
				/// that are not found are skipped.
				/// </summary>
				public void UpdateCodriverRefresh(ChangeBatch <ListItem> changes, string key)
				{
					ETU rankEntry      = Registry.hddp(key);
					LabelItem codriverRefresh = host.GetLabel(LabelKind.codriverRefresh, key) as LabelItem;
					LabelItem selectedCodriverRefresh = host.GetLabel(LabelKind.pillCodriver, key + ":" + mppm.codriver) as LabelItem;
					LabelItem rankView = host.GetLabel(LabelKind.rankView, key) as LabelItem;
					
					if(codriverRefresh != null)
					{
						codriverRefresh.State = rankEntry.glnm ? ItemState.codriverMark : ItemState.hide;
						changes.gdl(codriverRefresh);
					}
					
					if(selectedCodriverRefresh != null)
					{
						selectedCodriverRefresh.State = rankEntry.glnm ? ItemState.codriverMark : ItemState.hide;
						selectedCodriverRefresh.Text = rankEntry.flqn;
						changes.gdl(selectedCodriverRefresh);
					}
					
					if(rankView != null)
					{
						rankView.State = rankEntry.glnm ? ItemState.codriverMark : ItemState.hide;
						changes.gdl(rankView);
					}
				}
				
				/// <summary>
				/// Copilot counterpart of UpdateCodriverRefresh, driven by rnnm; on the rank view
				/// it writes frdm rather than State, matching AddLegHeader's collapsed layout.
				/// </summary>
				public void UpdateCopilotRefresh(ChangeBatch <ListItem> changes, string key)
				{
					ETU rankEntry      = Registry.hddp(key);
					LabelItem copilotRefresh = host.GetLabel(LabelKind.copilotRefresh, key) as LabelItem;
					LabelItem selectedCopilotRefresh = host.GetLabel(LabelKind.pillCopilot, key + ":" + mppm.copilot) as LabelItem;
					LabelItem rankView = host.GetLabel(LabelKind.rankView, key) as LabelItem;
					
					if(copilotRefresh != null)
					{
						copilotRefresh.State = rankEntry.rnnm ? ItemState.copilotMark : ItemState.hide;
						changes.gdl(copilotRefresh);
					}
					
					if(selectedCopilotRefresh != null)
					{
						selectedCopilotRefresh.State = rankEntry.rnnm ? ItemState.copilotMark : ItemState.hide;
						selectedCopilotRefresh.Text = rankEntry.flqn;
						changes.gdl(selectedCopilotRefresh);
					}
					
					if(rankView != null)
					{
						rankView.frdm = rankEntry.rnnm ? ItemState.copilotMark : ItemState.hide;
						changes.gdl(rankView);
					}
				}


				/// <summary>
				/// Selects keyed rank items other than rank views, refresh labels and roworank
				/// containers, so the header layer survives while crew rows are cleared. It always
				/// reads ldpp, whichever storage mode is set.
				/// </summary>
				public void ClearStaleRows()
				{
					foreach(ListItem itemForRemoving in ReportState.ldpp.Items.FindAll(item => 
					 {return item.Kind != LabelKind.rankView && item.Kind != LabelKind.codriverRefresh && item.Kind != LabelKind.copilotRefresh
						 && (item.Kind != LabelKind.container || item.nbpp != ControlKind.roworank) && IsRankItem(item);}))
					{
						Policies.cbhn(itemForRemoving);
					}
				}

				/// <summary>
				/// In tree mode it sets the visibility of an existing crew row set from
				/// lcpn.dnnm(key). In list mode it builds the full crew row chain after the entry's
				/// refresh label, but only for the slot whose plnm matches bmr.bhnm.
				/// </summary>
				public void AddCrewRows(ChangeBatch <ListItem> changes, string key)
				{
					dgnm crewEntry       = Registry.fddp(key);
					
					if(AppSettings.bfbp)
					{
						Visibility visibility = crewEntry.lcpn.dnnm(key) ? Visibility.show : Visibility.hide;
						
						List <ListItem> crewItems = new List <ListItem>();
						
						// The number row exists only for the copilot slot, as dddp reports it.
						if (crewEntry.lcpn.dddp(key) == mppm.copilot)
						{
							crewItems.Add(host.GetLabel(LabelKind.copilotNumber, key));
						}
						
						crewItems.Add(host.GetLabel(LabelKind.lName, key));
						crewItems.Add(host.GetLabel(LabelKind.fName, key));
						crewItems.Add(host.GetLabel(LabelKind.iso, key));
						crewItems.Add(host.GetLabel(LabelKind.dqTime, key));
						crewItems.Add(host.GetNumeric(ControlKind.priority, key));
						crewItems.Add(host.GetLabel(LabelKind.dqTimeDifference, key));
						crewItems.Add(host.GetNumeric(ControlKind.dqTimeDifferenceInteger, key));
						crewItems.Add(host.GetLabel(LabelKind.driverWarnings, key));
						crewItems.Add(host.GetCombo(ControlKind.warningsTime, key));
						crewItems.Add(host.GetLabel(LabelKind.driverGridPosition, key));
						crewItems.Add(host.GetCombo(ControlKind.gridPositionTime, key));
						crewItems.Add(host.GetLabel(LabelKind.driverPenalties, key));
						crewItems.Add(host.GetLabel(LabelKind.penaltyStr, key));
						crewItems.Add(host.GetNumeric(ControlKind.driverPenaltiesVal, key));
						
						foreach (ListItem crewItem in crewItems)
						{
							crewItem.Visibility = visibility;
							changes.gdl(crewItem);
						}
					}
					else
					{
						// Maps plnm to the matching refresh label kind; any other value gives none
						// and builds nothing.
						LabelKind type = crewEntry.lcpn.plnm == mppm.codriver ? LabelKind.codriverRefresh : crewEntry.lcpn.plnm == mppm.copilot ? LabelKind.copilotRefresh : LabelKind.none;

						// AddRankRows calls this for both slots, and this test lets only the slot
						// that matches bmr.bhnm build rows.
						if (type != LabelKind.none && crewEntry.bmr.bhnm == crewEntry.lcpn.plnm)
						{
							// The anchor is the entry's refresh label of the matching kind, keyed
							// by the part of key before the colon. If it is missing, nothing is
							// built.
							ListItem anchor = ReportState.ldpp.Items.Find(item => item.Kind == type && item.Key == key.Split(new char[]{':'})[0]);

							if(anchor != null)
							{
								ControlKind localisationKey = type == LabelKind.codriverRefresh ? ControlKind.codriverRefreshStr : type == LabelKind.copilotRefresh ? ControlKind.copilotRefreshStr : ControlKind.none;

								gbfm buildingItem = null;

								if(type == LabelKind.copilotRefresh)
								{
									// Labels are built with rgcp 3 and their nested controls with
									// rgcp 4, and every item takes rdrn from the anchor. Each item
									// is placed after the one built just before it, forming a
									// single chain.
									buildingItem = new gbfm {rlpm = IWU.genarated, Kind = LabelKind.copilotNumber, nbpp = localisationKey, rgcp = 3, fqmm = lppm.thirdClass};
									buildingItem.cgbp = State.hpbp(buildingItem);
									buildingItem.Key = crewEntry.lcpn.qpcp;
									buildingItem.rdrn = anchor.rdrn;
									buildingItem.Visibility = Visibility.show;
									buildingItem.IsChecked = crewEntry.bmr.qmnm;
									Policies.lrrp(buildingItem, anchor);
									
									changes.gdl(buildingItem);
								}
								
								gbfm lastName = new gbfm {rlpm = IWU.genarated, Kind = LabelKind.lName, nbpp = localisationKey, rgcp = 3, fqmm = lppm.thirdClass};
								lastName.cgbp = State.hpbp(lastName);
								lastName.Key = crewEntry.lcpn.qpcp;
								lastName.rdrn = anchor.rdrn;
								lastName.Visibility = Visibility.show;
								lastName.IsChecked = crewEntry.bmr.dcpn;
								
								// For codriver there is no number row, so the last name is placed
								// directly after the anchor.
								if(type == LabelKind.copilotRefresh)
								{
									Policies.lrrp(lastName, buildingItem);
								}
								else
								{
									Policies.lrrp(lastName, anchor);
								}
								
								changes.gdl(lastName);
								
								gbfm firstName = new gbfm {rlpm = IWU.genarated, Kind = LabelKind.fName, nbpp = localisationKey, rgcp = 3, fqmm = lppm.thirdClass};
								firstName.cgbp = State.hpbp(firstName);
								firstName.Key = crewEntry.lcpn.qpcp;
								firstName.rdrn = anchor.rdrn;
								firstName.Visibility = Visibility.show;
								firstName.State = crewEntry.bmr.cmlm;
								Policies.lrrp(firstName, lastName);
								
								changes.gdl(firstName);
								
								gbfm iso = new gbfm {rlpm = IWU.genarated, Kind = LabelKind.iso, nbpp = localisationKey, rgcp = 3, fqmm = lppm.thirdClass};
								iso.cgbp = State.hpbp(iso);
								iso.Key = crewEntry.lcpn.qpcp;
								iso.rdrn = anchor.rdrn;
								iso.Visibility = Visibility.show;
								iso.State = crewEntry.bmr.gpnm;
								Policies.lrrp(iso, firstName);
								
								changes.gdl(iso);
								
								gbfm driverTimeEfford = new gbfm {rlpm = IWU.genarated, Kind = LabelKind.dqTime, nbpp = localisationKey, rgcp = 3, fqmm = lppm.thirdClass};
								driverTimeEfford.cgbp = State.hpbp(driverTimeEfford);
								driverTimeEfford.Key = crewEntry.lcpn.qpcp;
								driverTimeEfford.rdrn = anchor.rdrn;
								driverTimeEfford.Visibility = Visibility.show;
								driverTimeEfford.IsChecked = crewEntry.bmr.plfp;
								driverTimeEfford.Text = GetDqLabel(crewEntry);
								Policies.lrrp(driverTimeEfford, iso);
								
								changes.gdl(driverTimeEfford);
								
								NumericItem driverTime = new NumericItem {rlpm = IWU.none, nbpp = ControlKind.priority, rgcp = 4, fnmn = 1, dqnn = 2};
								driverTime.cgbp = State.hpbp(driverTime);
								driverTime.Key = crewEntry.lcpn.qpcp;
								driverTime.rdrn = anchor.rdrn;
								// Each value control and its container mirror the label's bmr flag
								// (plfp here, then dgfp, qplm, hph and prlm), so unchecking a
								// label hides its whole value group.
								driverTime.Visibility = crewEntry.bmr.plfp ? Visibility.show : Visibility.hide;
								driverTime.Value = ModeCatalog.lmdp(crewEntry.bmr.llfp);
								Policies.lrrp(driverTime, driverTimeEfford);
								
								changes.gdl(driverTime);
								
								// A showIfZero container follows each value control, and its
								// visibility always matches that control's.
								bldm driverTimeEffordContainer = new bldm {rlpm = IWU.none, mbpp = ControlKind.showIfZero, Kind = LabelKind.container, rgcp = 3, nbpp = ControlKind.priority};
								driverTimeEffordContainer.cgbp = State.hpbp(driverTimeEffordContainer);
								driverTimeEffordContainer.Key = crewEntry.lcpn.qpcp;
								driverTimeEffordContainer.rdrn = anchor.rdrn;
								driverTimeEffordContainer.Visibility = crewEntry.bmr.plfp ? Visibility.show : Visibility.hide;
								Policies.lrrp(driverTimeEffordContainer, driverTime);
								
								changes.gdl(driverTimeEffordContainer);
								
								gbfm driverTimeDifference = new gbfm {rlpm = IWU.genarated, Kind = LabelKind.dqTimeDifference, nbpp = localisationKey, rgcp = 3, fqmm = lppm.thirdClass};
								driverTimeDifference.cgbp = State.hpbp(driverTimeDifference);
								driverTimeDifference.Key = crewEntry.lcpn.qpcp;
								driverTimeDifference.rdrn = anchor.rdrn;
								driverTimeDifference.Visibility = Visibility.show;
								driverTimeDifference.IsChecked = crewEntry.bmr.dgfp;
								driverTimeDifference.Text = crewEntry.bmr.fgfp.ToString();
								Policies.lrrp(driverTimeDifference, driverTimeEffordContainer);
								
								changes.gdl(driverTimeDifference);
								
								NumericItem dqTimeDifferenceInt = new NumericItem {rlpm = IWU.none, nbpp = ControlKind.dqTimeDifferenceInteger, rgcp = 4, fnmn = 8, dqnn = 128};
								dqTimeDifferenceInt.cgbp = State.hpbp(dqTimeDifferenceInt);
								dqTimeDifferenceInt.Key = crewEntry.lcpn.qpcp;
								dqTimeDifferenceInt.rdrn = anchor.rdrn;
								dqTimeDifferenceInt.Visibility = crewEntry.bmr.dgfp ? Visibility.show : Visibility.hide;
								dqTimeDifferenceInt.Value = crewEntry.bmr.fgfp;
								Policies.lrrp(dqTimeDifferenceInt, driverTimeDifference);
								
								changes.gdl(dqTimeDifferenceInt);
								
								bldm driverTimeDifferenceIntContainer = new bldm {rlpm = IWU.none, mbpp = ControlKind.showIfZero, rgcp = 3, Kind = LabelKind.container, nbpp = ControlKind.dqTimeDifferenceInteger};
								driverTimeDifferenceIntContainer.cgbp = State.hpbp(driverTimeDifferenceIntContainer);
								driverTimeDifferenceIntContainer.Key = crewEntry.lcpn.qpcp;
								driverTimeDifferenceIntContainer.rdrn = anchor.rdrn;
								driverTimeDifferenceIntContainer.Visibility = crewEntry.bmr.dgfp ? Visibility.show : Visibility.hide;
								Policies.lrrp(driverTimeDifferenceIntContainer, dqTimeDifferenceInt);
								
								changes.gdl(driverTimeDifferenceIntContainer);
								
								gbfm warnings = new gbfm {rlpm = IWU.genarated, Kind = LabelKind.driverWarnings, nbpp = localisationKey, rgcp = 3, fqmm = lppm.thirdClass};
								warnings.cgbp = State.hpbp(warnings);
								warnings.Key = crewEntry.lcpn.qpcp;
								warnings.rdrn = anchor.rdrn;
								warnings.Visibility = Visibility.show;
								warnings.IsChecked = crewEntry.bmr.qplm;
								Policies.lrrp(warnings, driverTimeDifferenceIntContainer);
								
								changes.gdl(warnings);
								
								ComboItem warningsTime = new ComboItem {hpgn = WSU.picker, rlpm = IWU.none, nbpp = ControlKind.warningsTime, rgcp = 4, bcc = IEU.codriverWarnings, crhm = Visibility.hide, rgg = Visibility.hide, hbln = crewEntry.bmr.pglm};
								warningsTime.cgbp = State.hpbp(warningsTime);
								warningsTime.Key = crewEntry.lcpn.qpcp;
								warningsTime.rdrn = anchor.rdrn;
								warningsTime.Visibility = crewEntry.bmr.qplm ? Visibility.show : Visibility.hide;
								warningsTime.ddlp = crewEntry.bmr.hnlm;
								Policies.lrrp(warningsTime, warnings);
								
								changes.gdl(warningsTime);
								
								bldm warningsTimeContainer = new bldm {rlpm = IWU.none, mbpp = ControlKind.showIfZero, Kind = LabelKind.container, rgcp = 3, nbpp = ControlKind.warningsTime};
								warningsTimeContainer.cgbp = State.hpbp(warningsTimeContainer);
								warningsTimeContainer.Key = crewEntry.lcpn.qpcp;
								warningsTimeContainer.rdrn = anchor.rdrn;
								warningsTimeContainer.Visibility = crewEntry.bmr.qplm ? Visibility.show : Visibility.hide;
								Policies.lrrp(warningsTimeContainer, warningsTime);
								
								changes.gdl(warningsTimeContainer);
								
								gbfm gridPosition = new gbfm {rlpm = IWU.genarated, Kind = LabelKind.driverGridPosition, nbpp = localisationKey, rgcp = 3, fqmm = lppm.thirdClass};
								gridPosition.cgbp = State.hpbp(gridPosition);
								gridPosition.Key = crewEntry.lcpn.qpcp;
								gridPosition.rdrn = anchor.rdrn;
								gridPosition.Visibility = Visibility.show;
								gridPosition.IsChecked = crewEntry.bmr.hph;
								Policies.lrrp(gridPosition, warningsTimeContainer);
								
								changes.gdl(gridPosition);
								
								ComboItem rankTime = new ComboItem {hpgn = WSU.picker, rlpm = IWU.none, nbpp = ControlKind.gridPositionTime, rgcp = 4, bcc = IEU.codriverWarnings, crhm = Visibility.hide, rgg = Visibility.hide, hbln = crewEntry.bmr.cnh};
								rankTime.cgbp = State.hpbp(rankTime);
								rankTime.Key = crewEntry.lcpn.qpcp;
								rankTime.rdrn = anchor.rdrn;
								rankTime.Visibility = crewEntry.bmr.hph ? Visibility.show : Visibility.hide;
								rankTime.ddlp = crewEntry.bmr.dnh;
								Policies.lrrp(rankTime, gridPosition);
								
								changes.gdl(rankTime);
								
								bldm rankTimeContainer = new bldm {rlpm = IWU.none, mbpp = ControlKind.showIfZero, Kind = LabelKind.container, rgcp = 3, nbpp = ControlKind.gridPositionTime};
								rankTimeContainer.cgbp = State.hpbp(rankTimeContainer);
								rankTimeContainer.Key = crewEntry.lcpn.qpcp;
								rankTimeContainer.rdrn = anchor.rdrn;
								rankTimeContainer.Visibility = crewEntry.bmr.hph ? Visibility.show : Visibility.hide;
								Policies.lrrp(rankTimeContainer, rankTime);
								
								changes.gdl(rankTimeContainer);
								
								gbfm penalities = new gbfm {rlpm = IWU.genarated, Kind = LabelKind.driverPenalties, nbpp = localisationKey, rgcp = 3, fqmm = lppm.thirdClass};
								penalities.cgbp = State.hpbp(penalities);
								penalities.Key = crewEntry.lcpn.qpcp;
								penalities.rdrn = anchor.rdrn;
								penalities.Visibility = Visibility.show;
								penalities.IsChecked = crewEntry.bmr.prlm;
								penalities.Text = FormatPenalty(crewEntry.lcpn.mrlm);
								Policies.lrrp(penalities, rankTimeContainer);
		
								changes.gdl(penalities);
		
								NumericItem driverPenaltiesVal = new NumericItem {rlpm = IWU.none, nbpp = ControlKind.driverPenaltiesVal, rgcp = 4, fnmn = -59999, dqnn = 59999};
								driverPenaltiesVal.cgbp = State.hpbp(driverPenaltiesVal);
								driverPenaltiesVal.Key = crewEntry.lcpn.qpcp;
								driverPenaltiesVal.rdrn = anchor.rdrn;
								driverPenaltiesVal.Visibility = crewEntry.bmr.prlm ? Visibility.show : Visibility.hide;
								driverPenaltiesVal.Value = crewEntry.lcpn.mrlm;
								Policies.lrrp(driverPenaltiesVal, penalities);
								
								changes.gdl(driverPenaltiesVal);
								
								bldm driverPenaltiesValContainer = new bldm {rlpm = IWU.none, mbpp = ControlKind.showIfZero, Kind = LabelKind.container, rgcp = 3, nbpp = ControlKind.driverPenaltiesVal};
								driverPenaltiesValContainer.cgbp = State.hpbp(driverPenaltiesValContainer);
								driverPenaltiesValContainer.Key = crewEntry.lcpn.qpcp;
								driverPenaltiesValContainer.rdrn = anchor.rdrn;
								driverPenaltiesValContainer.Visibility = crewEntry.bmr.prlm ? Visibility.show : Visibility.hide;
								Policies.lrrp(driverPenaltiesValContainer, driverPenaltiesVal);
								
								changes.gdl(driverPenaltiesValContainer);
								
								// The crew container closes the chain, placed after the penalty
								// value container, and is always shown.
								bldm crewContainer = new bldm {rlpm = IWU.none, mbpp = ControlKind.showIfZero, Kind = LabelKind.container, rgcp = 3, nbpp = localisationKey};
								crewContainer.cgbp = State.hpbp(crewContainer);
								crewContainer.Key = crewEntry.lcpn.qpcp;
								crewContainer.rdrn = anchor.rdrn;
								crewContainer.Visibility = Visibility.show;
								Policies.lrrp(crewContainer, driverPenaltiesValContainer);
								
								changes.gdl(crewContainer);
							}
						}
					}
				}
				
				/// <summary>
				/// Refreshes the copilot number from bmr.qmnm. A null batch makes it push the label
				/// through host.hchn immediately instead of appending it.
				/// </summary>
				public void UpdateCopilotNumber(ChangeBatch <ListItem> changes, string key)
				{
					LabelItem selectedCopilotMode = host.GetLabel(LabelKind.copilotNumber, key) as LabelItem;

					if (selectedCopilotMode != null)
					{
						dgnm crewEntry = Registry.fddp(selectedCopilotMode.Key);
						selectedCopilotMode.IsChecked = crewEntry.bmr.qmnm;

						if (changes == null)
						{
							changes = new ChangeBatch <ListItem>(new List <ListItem>{selectedCopilotMode});
							host.hchn(changes);
						}
						else
						{
							changes.nbl(new List <ListItem>{selectedCopilotMode});	
						}
					}
				}
				
				/// <summary>
				/// Same pattern as UpdateCopilotNumber for the last name, driven by bmr.dcpn.
				/// </summary>
				public void UpdateLastName(ChangeBatch <ListItem> changes, string key)
				{
					LabelItem selectedcodriverMode = host.GetLabel(LabelKind.lName, key) as LabelItem;
					
					if(selectedcodriverMode != null)
					{
						dgnm crewEntry = Registry.fddp(selectedcodriverMode.Key);
						selectedcodriverMode.IsChecked = crewEntry.bmr.dcpn;

						if (changes == null)
						{
							changes = new ChangeBatch <ListItem>(new List <ListItem>{selectedcodriverMode});
							host.hchn(changes);
						}
						else
						{
							changes.nbl(new List <ListItem>{selectedcodriverMode});	
						}
					}
				}
				
				/// <summary>
				/// The label's checked state and text follow bmr.plfp and GetDqLabel. The priority
				/// value controls show under a two-mode rule: in tree mode from lcpn.dnnm(key), in
				/// list mode from plfp.
				/// </summary>
				public void UpdateDqTimeRows(ChangeBatch <ListItem> changes, string key)
				{
					LabelItem driverSurname        = host.GetLabel(LabelKind.dqTime, key);

					if (driverSurname != null)
					{
						NumericItem dqTimeIndex       = host.GetNumeric(ControlKind.priority, driverSurname.Key) as NumericItem;
						ListItem  dqTimeDifferenceIndex = host.GetItem(ControlKind.priority, driverSurname.Key);
						
						dgnm crewEntry = Registry.fddp(driverSurname.Key);

						// Example: bfbp false and plfp true gives show; bfbp true ignores plfp and
						// uses dnnm(key) alone.
						Visibility visibility = AppSettings.bfbp && crewEntry.lcpn.dnnm(key) || !AppSettings.bfbp && crewEntry.bmr.plfp ? Visibility.show : Visibility.hide;
						
						driverSurname.IsChecked = crewEntry.bmr.plfp;
						driverSurname.Text = GetDqLabel(crewEntry);

						if (dqTimeIndex != null)
						{
							dqTimeIndex.Visibility = visibility;	
						}

						if (dqTimeDifferenceIndex != null)
						{
							dqTimeDifferenceIndex.Visibility = visibility;	
						}
						
						changes.nbl(new List <ListItem>{driverSurname, dqTimeIndex, dqTimeDifferenceIndex});
					}
				}
				
				/// <summary>
				/// The text is always refreshed, but the label joins the batch, and
				/// Broker.Subscribe runs for its key, only when the crew's llfp has a non-empty
				/// DisplayName.
				/// </summary>
				public void UpdateDqTimeLabel(ChangeBatch <ListItem> changes, string key)
				{
					LabelItem dqTime = host.GetLabel(LabelKind.dqTime, key);

					if (dqTime != null)
					{
						dgnm crewEntry = Registry.fddp(dqTime.Key);
						
						dqTime.Text = GetDqLabel(crewEntry);

						if (crewEntry.bmr.llfp != null && !string.IsNullOrEmpty(crewEntry.bmr.llfp.DisplayName))
						{
							changes.gdl(dqTime);
						
							Broker.Subscribe(dqTime.Key);
						}	
					}			
				}

				/// <summary>
				/// Always adds the difference label and calls Broker.Unsubscribe for its key,
				/// unlike UpdateDqTimeLabel, which has a guard.
				/// </summary>
				public void UpdateDifferenceLabel(ChangeBatch <ListItem> changes, string key)
				{
					LabelItem driverTimeDifference = host.GetLabel(LabelKind.dqTimeDifference, key);
				
					if (driverTimeDifference != null)
					{
						dgnm crewEntry = Registry.fddp(driverTimeDifference.Key);
						
						driverTimeDifference.Text = crewEntry.bmr.fgfp.ToString();
						changes.gdl(driverTimeDifference);
					
						Broker.Unsubscribe(driverTimeDifference.Key);
					}
				}
				
				/// <summary>
				/// Same two-mode rule as UpdateDqTimeRows, driven by bmr.dgfp, for the integer
				/// value controls.
				/// </summary>
				public void UpdateDifferenceRows(ChangeBatch <ListItem> changes, string key)
				{
					LabelItem driverTimeDifference = host.GetLabel(LabelKind.dqTimeDifference, key);

					if (driverTimeDifference != null)
					{
						NumericItem driverTimeDifferenceInt = host.GetNumeric(ControlKind.dqTimeDifferenceInteger, driverTimeDifference.Key) as NumericItem;
						ListItem driverTimeDifferenceIntLocK = host.GetItem(ControlKind.dqTimeDifferenceInteger, driverTimeDifference.Key);
						
						dgnm crewEntry = Registry.fddp(driverTimeDifference.Key);
						
						Visibility visibility = AppSettings.bfbp && crewEntry.lcpn.dnnm(key) || !AppSettings.bfbp && crewEntry.bmr.dgfp ? Visibility.show : Visibility.hide;
						
						driverTimeDifference.IsChecked = crewEntry.bmr.dgfp;

						if (driverTimeDifferenceInt != null)
						{
							driverTimeDifferenceInt.Visibility = visibility;	
						}

						if (driverTimeDifferenceIntLocK != null)
						{
							driverTimeDifferenceIntLocK.Visibility = visibility;	
						}

						changes.nbl(new List <ListItem>{driverTimeDifference, driverTimeDifferenceInt, driverTimeDifferenceIntLocK});	
					}
					
				}
				
				/// <summary>
				/// Same two-mode rule, driven by bmr.qplm, for the warnings combo and its companion
				/// item.
				/// </summary>
				public void UpdateWarningsRows(ChangeBatch <ListItem> changes, string key)
				{
					LabelItem warnings = host.GetLabel(LabelKind.driverWarnings, key);

					if (warnings != null)
					{
						ComboItem warningsTime         = host.GetCombo(ControlKind.warningsTime, warnings.Key) as ComboItem;
						ListItem warningsTimeLocK      = host.GetItem(ControlKind.warningsTime, warnings.Key);
						
						dgnm crewEntry = Registry.fddp(warnings.Key);
						
						Visibility visibility = AppSettings.bfbp && crewEntry.lcpn.dnnm(key) || !AppSettings.bfbp && crewEntry.bmr.qplm ? Visibility.show : Visibility.hide;
						
						warnings.IsChecked = crewEntry.bmr.qplm;
						
						if (warningsTime != null)
						{
							warningsTime.Visibility = visibility;
						}
						
						if (warningsTimeLocK != null)
						{
							warningsTimeLocK.Visibility = visibility;
						}
					
						changes.nbl(new List <ListItem>{warnings, warningsTime, warningsTimeLocK});	
					}			
				}
				
				/// <summary>
				/// Same two-mode rule, driven by bmr.hph, for the grid position combo and its
				/// companion item.
				/// </summary>
				public void UpdateGridRows(ChangeBatch <ListItem> changes, string key)
				{
					LabelItem gridPosition = host.GetLabel(LabelKind.driverGridPosition, key);

					if (gridPosition != null)
					{
						ComboItem rankTime         = host.GetCombo(ControlKind.gridPositionTime, gridPosition.Key) as ComboItem;
						ListItem rankTimeLocK      = host.GetItem(ControlKind.gridPositionTime, gridPosition.Key);

						dgnm crewEntry = Registry.fddp(gridPosition.Key);
						
						Visibility visibility = AppSettings.bfbp && crewEntry.lcpn.dnnm(key) || !AppSettings.bfbp && crewEntry.bmr.hph ? Visibility.show : Visibility.hide;

						gridPosition.IsChecked = crewEntry.bmr.hph;

						if (rankTime != null)
						{
							rankTime.Visibility = visibility;
						}

						if (rankTimeLocK != null)
						{
							rankTimeLocK.Visibility = visibility;
						}
					
						changes.nbl(new List <ListItem>{gridPosition, rankTime, rankTimeLocK});	
					}	
				}

				/// <summary>
				/// Same two-mode rule, driven by bmr.prlm, for the penalty value controls.
				/// </summary>
				public void UpdatePenaltyRows(ChangeBatch <ListItem> changes, string key)
				{
					LabelItem driverPenalties = host.GetLabel(LabelKind.driverPenalties, key);

					if (driverPenalties != null)
					{
						NumericItem driverPenaltiesVal         = host.GetNumeric(ControlKind.driverPenaltiesVal, driverPenalties.Key) as NumericItem;
						ListItem driverPenaltiesValLocK      = host.GetItem(ControlKind.driverPenaltiesVal, driverPenalties.Key);

						dgnm crewEntry = Registry.fddp(driverPenalties.Key);
						
						Visibility visibility = AppSettings.bfbp && crewEntry.lcpn.dnnm(key) || !AppSettings.bfbp && crewEntry.bmr.prlm ? Visibility.show : Visibility.hide;
						
						driverPenalties.IsChecked = crewEntry.bmr.prlm;

						if (driverPenaltiesVal != null)
						{
							driverPenaltiesVal.Visibility = visibility;
						}

						if (driverPenaltiesValLocK != null)
						{
							driverPenaltiesValLocK.Visibility = visibility;
						}

						changes.nbl(new List <ListItem>{driverPenalties, driverPenaltiesVal, driverPenaltiesValLocK});	
					}
				}

				/// <summary>
				/// Re-formats lcpn.mrlm with FormatPenalty; -2500 gives "-02.500".
				/// </summary>
				public void UpdatePenaltyLabel(ChangeBatch <ListItem> changes, string key)
				{
					LabelItem driverPenalties = host.GetLabel(LabelKind.driverPenalties, key);

					if (driverPenalties != null)
					{
						dgnm crewEntry = Registry.fddp(driverPenalties.Key);
						driverPenalties.Text = FormatPenalty(crewEntry.lcpn.mrlm);
						changes.nbl(new List <ListItem>{driverPenalties});	
					}
				}
				
				/// <summary>
				/// Copies lcpn.mrlm into the penalty value numeric, looked up through the penalty
				/// label's key.
				/// </summary>
				public void UpdatePenaltyValue(ChangeBatch <ListItem> changes, string key)
				{
					LabelItem driverPenalties = host.GetLabel(LabelKind.driverPenalties, key);
					
					if (driverPenalties != null)
					{
						NumericItem driverPenaltiesVal = host.GetNumeric(ControlKind.driverPenaltiesVal, driverPenalties.Key) as NumericItem;
						
						if (driverPenaltiesVal != null)
						{
							dgnm crewEntry = Registry.fddp(driverPenaltiesVal.Key);
							driverPenaltiesVal.Value = crewEntry.lcpn.mrlm;
						}

						changes.gdl(driverPenaltiesVal);	
					}
				}
				
				/// <summary>
				/// Copies bmr.cmlm into the first-name label's State, using the passed key for the
				/// crew lookup.
				/// </summary>
				public void UpdateFirstName(ChangeBatch <ListItem> changes, string key)
				{
					LabelItem firstName = host.GetLabel(LabelKind.fName, key);

					if (firstName != null)
					{
						dgnm crewEntry = Registry.fddp(key);
						firstName.State = crewEntry.bmr.cmlm;
					}
					
					changes.gdl(firstName);
				}

				/// <summary>
				/// Copies bmr.gpnm into the iso label's State.
				/// </summary>
				public void UpdateIso(ChangeBatch <ListItem> changes, string key)
				{
					LabelItem iso = host.GetLabel(LabelKind.iso, key);
					
					if (iso != null)
					{
						dgnm crewEntry = Registry.fddp(key);
						iso.State = crewEntry.bmr.gpnm;
					}
					
					changes.gdl(iso);
				}
				
				#endregion
				
				#region 2.11 OtherCompetitors
				/// <summary>
				/// Rebuilds the competitor lines, then applies selection: AddAlertDetails rewrites
				/// each line's State and notifies the broker for selected ones.
				/// </summary>
				private void AddCompetitorRows(ChangeBatch <ListItem> changes)
				{
					AddAlertRows(changes, true);
					AddAlertDetails(changes);
				}

				/// <summary>
				/// Competitor counterpart of AddLegRows. Lines come from lmmp.blqn and are created
				/// or refreshed in list or tree mode, and the count label shows blqn.Count when bhd
				/// holds.
				/// </summary>
				public void AddAlertRows(ChangeBatch <ListItem> changes, bool rebuild)
				{
					LabelItem competitorStr = host.GetLabel(LabelKind.otherCompetitorsCount) as LabelItem;
					ListItem competitorStrRemoving = host.GetItem(ControlKind.otherCompetitorsCount);
					
					
					if(rebuild)
					{
						ClearCompetitorItems();
					}
					
					if (ReportState.lmmp != null && ReportState.lmmp.bhd)
					{
						if (competitorStr != null)
						{
							competitorStr.Visibility = Visibility.show;
						}
							
						if (competitorStr != null)
						{
							competitorStr.Text = ReportState.lmmp.blqn.Count.ToString();
						}
						
						if(rebuild)
						{
							// In list mode each new line is anchored through Policies.lrrp to the
							// line built before it, starting from the count label, following
							// blqn's order.
							LabelItem previous = competitorStr;
							foreach(ZUU driver in ReportState.lmmp.blqn)
							{
								gbfm driverNumber;
								
								if(!AppSettings.bfbp)
								{
									driverNumber= new gbfm{rlpm = IWU.genarated,
													Kind = LabelKind.otherCompetitor,
													nbpp = ControlKind.otherCompetitorsCount, 
													rgcp = 1,
													fqmm = lppm.thirdClass};
									driverNumber.cgbp = State.hpbp(driverNumber);
									driverNumber.Key = driver.cqcp;
									driverNumber.rdrn = competitorStr.rdrn;
									driverNumber.Text = driver.flqn;
									driverNumber.Visibility = ReportState.lmmp.bcg ? Visibility.show : Visibility.hide;
									driverNumber.State = driver.lfl ? ItemState.beg : ItemState.hide;
	
									Policies.lrrp(driverNumber, previous);
									previous = driverNumber;
								}
								else
								{
									driverNumber = new gbfm{
										Kind = LabelKind.otherCompetitor,
										nbpp = ControlKind.otherCompetitorsCount, 
										Key = driver.cqcp,
										Text = driver.flqn, 
										State = driver.lfl ? ItemState.beg : ItemState.hide};
									
									// In tree mode lines are registered under cqcp through ddl,
									// which ppdp later reads back for refreshes.
									host.cbrn.lmmn.ddl(ReportState.cqcp, driverNumber);	
								}

								changes.gdl(driverNumber);
							}	
						}
						else
						{
							// Without rebuild, existing lines get visibility from bfbp or lmmp.bcg
							// and a State of beg when bqbp selects their key.
							List<ListItem> competitorLines = null;
							if(!AppSettings.bfbp)
							{
								competitorLines = ReportState.ldpp.Items.FindAll(item => item.Kind == LabelKind.otherCompetitor);
							}
							else
							{
								competitorLines = host.cbrn.lmmn.ppdp(ReportState.cqcp);
							}
							
							foreach (ListItem competitorLine in competitorLines)
							{
								competitorLine.Visibility = AppSettings.bfbp || ReportState.lmmp.bcg ? Visibility.show : Visibility.hide;
								(competitorLine as LabelItem).State = ReportState.lmmp.bqbp(competitorLine.Key) ? ItemState.beg: ItemState.hide;
							
								changes.gdl(competitorLine);
							}
						}
						
					}
					else
					{
						// Without bhd, or without lmmp, the count label hides; bcg is cleared when
						// lmmp exists.
						if (competitorStr != null)
						{
							competitorStr.Visibility = Visibility.hide;
						}
						
						if (ReportState.lmmp != null)
						{
							ReportState.lmmp.bcg = false;
						}
					}

					if (ReportState.lmmp != null)
					{
						if (competitorStr != null)
						{
							// Checked only when both bcg and bhd hold; the companion control's
							// visibility then follows this checked state.
							competitorStr.IsChecked = ReportState.lmmp.bcg && ReportState.lmmp.bhd;
						}
						
						if (competitorStrRemoving != null)
						{
							competitorStrRemoving.Visibility = competitorStr.IsChecked ? Visibility.show : Visibility.hide;
						}
					}
					else
					{
						if(competitorStr != null)
						{
							competitorStr.IsChecked = false;
						}
						
						if(competitorStrRemoving != null)
						{
							competitorStrRemoving.Visibility = Visibility.hide;
						}
					}
					
					changes.nbl(new List <ListItem>{competitorStr, competitorStrRemoving});	
				}

				/// <summary>
				/// Re-applies selection to every competitor line, from ldpp in list mode or from
				/// the tree otherwise. Each selected key is passed to Broker.Remove, so this runs
				/// once per selected line on every call.
				/// </summary>
				public void AddAlertDetails(ChangeBatch <ListItem> changes)
				{
					if (ReportState.lmmp != null)
					{
						List<ListItem> driverNumbers = null;
						
						if(!AppSettings.bfbp)
						{
							driverNumbers = ReportState.ldpp.Items.FindAll(item => item.Kind == LabelKind.otherCompetitor);
						}
						else
						{
							driverNumbers = host.cbrn.lmmn.ppdp(ReportState.cqcp);
						}
							
						foreach (ListItem driverNumber in driverNumbers)
						{
							bool isSelected = ReportState.lmmp.bqbp(driverNumber.Key);
							(driverNumber as LabelItem).State = isSelected ? ItemState.beg : ItemState.hide;

							changes.gdl(driverNumber);
							
							if (isSelected)
							{
								Broker.Remove(driverNumber.Key);
							}
						}	
					}
				}

				#endregion
		#endregion

		#region 3. IsAndHasState
		/// <summary>
		/// An item counts as a rank item only if it has a non-empty Key and either its Kind or its
		/// nbpp is in the lists. Example: Kind none, nbpp priority and key "x" gives true; any item
		/// with an empty key gives false.
		/// </summary>
		private bool IsRankItem(ListItem item)
		{
			List <LabelKind> groupsID       = new List <LabelKind>{LabelKind.driverGridPosition, LabelKind.driverWarnings, LabelKind.dqTime, LabelKind.dqTimeDifference, LabelKind.nRanks, LabelKind.copilotNumber, LabelKind.lName, LabelKind.fName, LabelKind.iso, LabelKind.rankView, LabelKind.copilotRefresh, LabelKind.codriverRefresh, LabelKind.driverPenalties};
			List <ControlKind> stringKeys = new List <ControlKind>{ControlKind.gridPositionTime, ControlKind.warningsTime, ControlKind.priority, ControlKind.dqTimeDifferenceInteger, ControlKind.ranksCount, ControlKind.roworank, ControlKind.codriverRefreshStr, ControlKind.copilotRefreshStr, ControlKind.driverPenaltiesVal};
			
			return !string.IsNullOrEmpty(item.Key) && (groupsID.Contains(item.Kind) || stringKeys.Contains(item.nbpp));
		}
		
		/// <summary>
		/// Same test for the competitor section's three kinds; an empty key again gives false.
		/// </summary>
		private bool IsCompetitorItem(ListItem item)
		{
			List <LabelKind> groupsID       = new List <LabelKind>{LabelKind.otherCompetitorsCount, LabelKind.otherCompetitor};
			List <ControlKind> stringKeys = new List <ControlKind>{ControlKind.otherCompetitorsCount};
			
			return !string.IsNullOrEmpty(item.Key) && (groupsID.Contains(item.Kind) || stringKeys.Contains(item.nbpp));
		}
		#endregion
		
		#region Utils
		/// <summary>
		/// List mode hands every keyed rank item in ldpp to Policies.cbhn; tree mode delegates to
		/// fpfn for cqcp, the same key under which rbl and ggrn register rank items.
		/// </summary>
		private void ClearRankItems()
		{
			if (!AppSettings.bfbp)
			{
				foreach (ListItem itemForRemoving in ReportState.ldpp.Items.FindAll(item => {return IsRankItem(item);}))
				{
					Policies.cbhn(itemForRemoving);
				}	
			}
			else
			{
				host.cbrn.lmmn.fpfn(ReportState.cqcp);
			}
		}
		
		/// <summary>
		/// Competitor counterpart of ClearRankItems; tree mode uses nbhn for cqcp, the key used by
		/// ddl and ppdp.
		/// </summary>
		private void ClearCompetitorItems()
		{
			if (!AppSettings.bfbp)
			{
				foreach (ListItem itemForRemoving in ReportState.ldpp.Items.FindAll(item => {return IsCompetitorItem(item);}))
				{
					Policies.cbhn(itemForRemoving);
				}	
			}
			else
			{
				host.cbrn.lmmn.nbhn(ReportState.cqcp);	
			}
		}
		
		/// <summary>
		/// Returns llfp's DisplayName only when llfp exists, the name is non-empty and plfp is set;
		/// every other case gives an empty string.
		/// </summary>
		private string GetDqLabel(dgnm entry)
		{
			if (entry.bmr.llfp != null && !string.IsNullOrEmpty(entry.bmr.llfp.DisplayName))
			{
				if (entry.bmr.plfp)
				{
					return entry.bmr.llfp.DisplayName; 
				}
			
				return "";
			}
			else
			{
				return "";
			}
		}
		
		/// <summary>
		/// Formats a millisecond count as seconds and milliseconds. Zero gives an empty string. The
		/// sign is added by hand because custom TimeSpan format strings never emit a minus sign.
		/// </summary>
		private string FormatPenalty(double milliseconds)
		{
			string minusPrefix = milliseconds < 0 ? "-" : "";
			
			if(milliseconds != 0)
			{
				TimeSpan ts = TimeSpan.FromMilliseconds(milliseconds);
				// Examples: 1500 gives "01.500", and -1500 gives "-01.500". Only the seconds
				// component is formatted, so 61000 would give "01.000"; the penalty numerics are
				// built with fnmn -59999 and dqnn 59999.
				return minusPrefix + ts.ToString("ss\\.fff");	
			}
			
			return "";
		}
		#endregion
	}
}
