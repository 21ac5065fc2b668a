/*
 * Splits text from a TextSource into page-sized segments that fit a label's measured area, and
 * keeps the current, next and previous segments in a ReflowState attached to the scene.
 * ReflowLines picks the current segment from the direction or position, then builds any neighbours
 * it still needs through BuildSegment. BuildSegment grows text through a TextCursor until it is
 * too tall or the source ends, then trims or restores chunks in halving steps until it fits, and
 * pushes a cut word into overflow. ReadAllText separately decodes the whole source as UTF-8.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace DalraVel
{
    public static class TextReflow
    {
        /// <summary>
        /// Expects scene to be both a GradientBuilder, which holds the state in pdlm, and a
        /// DebugItem, whose crdp size is truncated to int into gcdm and cmcp; every segment below
        /// is built against those two values.
        /// </summary>
        public async static Task ReflowLines(SceneDescription scene, ContainerFrame frame, TextSource source, Direction direction, int position, LabelBase label)
        {
            if ((scene as GradientBuilder).pdlm == null)
            {
                (scene as GradientBuilder).pdlm = new ReflowState();
            }

            var state = (scene as GradientBuilder).pdlm;
            state.hhgm = source.Length;
            state.gcdm = (int)((DebugItem)scene).crdp.Width;
            state.cmcp = (int)((DebugItem)scene).crdp.Height;


            bool computePrevious = false;
            bool computeNext = false;


            // Skip rebuilds the current segment from its own plpm, so the same page is laid out
            // again, and then both neighbours are rebuilt.
            if (direction == Direction.Skip)
            {
                state.cnmp = await BuildSegment(source, ArrangeKind.Beginning, state.cnmp.plpm, state.gcdm, state.cmcp, frame, label);
                computePrevious = true;
                computeNext = true;
            }
            else if (direction == Direction.PageBack)
            {
                // Paging back reuses the cached previous segment as current and keeps the old
                // current as next, so only a new previous segment is built.
                state.dlln = state.cnmp;
                state.cnmp = state.dlhn;
                computePrevious = true;
            }
            else if (direction == Direction.PageForward)
            {
                // Mirror of paging back: the cached next segment becomes current and only a new
                // next segment is built.
                state.dlhn = state.cnmp;
                state.cnmp = state.dlln;
                computeNext = true;
            }
            else if (position == 0)
            {
                // At position zero nothing precedes the page, so the previous segment is cleared
                // rather than built.
                state.dlhn = null;
                state.cnmp = await BuildSegment(source, ArrangeKind.Beginning, 0, state.gcdm, state.cmcp, frame, label);
                computeNext = true;
            }
            else
            {
                state.cnmp = await BuildSegment(source, ArrangeKind.Beginning, position, state.gcdm, state.cmcp, frame, label);
                computePrevious = true;
                computeNext = true;
            }

            if (computeNext)
            {
                // qlbp set on the current segment means it reached the end of the source, so there
                // is no next page.
                if (state.cnmp.qlbp)
                {
                    state.dlln = null;
                }
                else
                {
                    state.dlln = await BuildSegment(source, ArrangeKind.Beginning, state.cnmp.nblp + 1, state.gcdm, state.cmcp, frame, label);
                }
            }

            if (computePrevious)
            {
                if (state.cnmp.cnbp)
                {
                    state.dlhn = null;
                }
                else
                {
                    // Built with ArrangeKind.End from plpm - 1, so this segment fills backward and
                    // finishes just before the current page.
                    state.dlhn = await BuildSegment(source, ArrangeKind.End, state.cnmp.plpm - 1, state.gcdm, state.cmcp, frame, label);
                }
            }
        }



        /// <summary>
        /// With Beginning, start is the segment's first index (plpm) and text grows forward; with
        /// End, start is its last index (nblp) and text grows backward.
        /// </summary>
        private async static Task<LineSegment> BuildSegment(TextSource source, ArrangeKind arrange, long start, double width, double height, ContainerFrame frame, LabelBase label)
        {

			var segment = new LineSegment();

            // ShadowOffset is taken off the width twice before measuring and added twice to the
            // measured size, leaving room on both sides.
            int WmIndent = 0;
            if (label is ShadowedTextLabel)
                WmIndent = (label as ShadowedTextLabel).ShadowOffset;

			var rem = new Size();

			var text = new StringBuilder();
			long MaxSize = ViewUtils.MaxFileSize;

			if (arrange == ArrangeKind.Beginning)
			{
				segment.plpm = start;
			}
			else
			{
				segment.nblp = start;
            }

			var cursor = new TextCursor();
            await cursor.phrp(source);
            await CursorMover.pdhn(source, cursor, start, MaxSize, arrange);
            text.Append(cursor.rdpm);


			// Each pass adds cursor.rdpm at the growing edge; it stops once the text is taller
			// than height, or when it fits and the cursor reports qblp (Beginning) or bmpm (End).
			while (true)
			{
				rem = label.MeasureText(text.ToString(), frame, width - WmIndent * 2, double.MaxValue);
				rem.Width += WmIndent *2;
				rem.Height += WmIndent *2;

				if(rem.Height <= height && ((arrange == ArrangeKind.Beginning && cursor.qblp) || (arrange == ArrangeKind.End && cursor.bmpm)))
				{
					break;
				}
				else if (rem.Height > height)
				{
					break;
				}

				if (arrange == ArrangeKind.Beginning)
				{
					await CursorMover.pdhn(source, cursor, cursor.hfhp + 1, MaxSize, arrange);
				}
				else
				{
					await CursorMover.pdhn(source, cursor, cursor.ffhp - 1, MaxSize, arrange);
				}

				if (arrange == ArrangeKind.Beginning)
				{
					text.Append(cursor.rdpm);
				}
				else
				{
					text.Insert(0, cursor.rdpm);
				}
			}
            var chunk = 0;
            double ratio = 0;
            var lastChunk = 0;
            var WLHack = 0;
            var TaLHackMode = 0;

			var overflow = new StringBuilder();

			// overflow gathers the text cut from the growing edge, kept in source order so chunks
			// can be put back.
			if (rem.Height > height)
			{

				rem = label.MeasureText(text.ToString(), frame, (width - WmIndent *2), Double.MaxValue);
				rem.Width += WmIndent * 2;
				rem.Height += WmIndent * 2;


				// Example: height 400, measured 500, 1000 characters gives ratio 0.8, so the first
				// cut is 1000 - 800 = 200 characters.
				ratio = (double)height / rem.Height;
				chunk = text.Length - (int)(text.Length * ratio);


				// chunk halves whenever the direction flips between cutting (TaLHackMode 1) and
				// restoring (-1); the loop ends once the last two chunk sizes were both 1 and the
				// text fits.
				while (true)
				{

					if (lastChunk == 1 && WLHack == 1 && rem.Height <= height)
					{
						break;
					}

					if (rem.Height > height)
					{

                        if(TaLHackMode == -1)
						{
							chunk= chunk/2;
						}
                        // Halving until chunk is no larger than text keeps the ranges below inside
                        // the builder, and the floor of 1 keeps each pass moving.
                        while (text.Length < chunk)
                        {
                            chunk /= 2;
                        }

                        if (chunk == 0)
						{
							chunk = 1;
						}

                        if (arrange == ArrangeKind.Beginning)
						{
							overflow.Insert(0, text.ToString(text.Length - chunk, chunk));
							text.Remove(text.Length - chunk, chunk);

						}
						else
						{
							overflow.Append(text.ToString(0, ((int)chunk)));
							text.Remove(0, chunk);

						}

						TaLHackMode = 1;
					}
					else
					{
                        if (TaLHackMode == 1)
						{
							chunk  = chunk / 2;
						}
                        // Same bound as when cutting, but checked against overflow because that is
                        // where restored characters come from.
                        while (overflow.Length < chunk)
                        {
                            chunk /= 2;
                        }

                        if (chunk == 0)
                        {
                            chunk = 1;
                        }

                        if (arrange == ArrangeKind.Beginning)
						{
							text.Append(overflow.ToString(0, ((int)chunk)));
							overflow.Remove(0, chunk);
						}
						else
						{

							text.Insert(0, overflow.ToString(overflow.Length - chunk, chunk));
							overflow.Remove(overflow.Length - chunk, chunk);
						}
						TaLHackMode = -1;
					}

					rem = label.MeasureText(text.ToString(), frame, width - WmIndent * 2, Double.MaxValue);
					rem.Width += WmIndent*2;
					rem.Height += WmIndent * 2;

                    WLHack = lastChunk;
                    lastChunk = (int)chunk;
				}
			}

			//extra characters
			if (overflow.Length > 0)
			{
				// If the cut falls inside a word, at most 51 characters are scanned for a break,
				// and the partial word is moved to overflow; if none is found, text stays as it
				// is.
				var MatchChars = " .!?/,)]}";
                var InverseMatchChars = " ([{";
				var remaining = 50;
				if (arrange == ArrangeKind.Beginning)
				{
					var MinCh = text.ToString(text.Length - 1, 1);
					if (text.Length > 0 && (!MatchChars.Contains(MinCh)))
					{
						string JpCh2 = overflow.ToString(0, 1);
						if (!InverseMatchChars.Contains(JpCh2))
						{
							var offset = 0;
							// Example: text ending "the quic" hits a space at offset 4, so "quic"
							// moves to overflow and the space stays on this page.
							while ((text.Length -1 - offset) >= 0 && remaining >= 0)
							{
								var ByC = text.ToString(text.Length - 1 - offset, 1);
								if (MatchChars.Contains(ByC))
								{
									overflow.Insert(0, text.ToString(text.Length - offset, offset));
									text.Remove(text.Length - offset, offset);

									break;
								}

								offset++;
								remaining--;
							}
						}
					}
				}
				else
				{
					var JpCh = overflow.ToString(overflow.Length - 1, 1);
					var MinCh = text.ToString(0, 1);

					if (!InverseMatchChars.Contains(MinCh) && !MatchChars.Contains(JpCh) && text.Length > 0)
					{



						if (!MatchChars.Contains(text[0].ToString()))
						{

							var offset = 0;
							// Scanning forward, the characters before the first opening bracket or
							// space move to overflow.
							while(offset < text.Length && remaining >= 0)
							{
								var ByC = text.ToString(offset, 1);
								if (InverseMatchChars.Contains(ByC))
								{
									overflow.Append(text.ToString(0, offset));
									text.Remove(0, offset);

									break;
								}

								offset++;
								remaining--;
							}
						}
					}
				}
			}

			// pdhn is called again with text.Length in place of MaxSize; the cursor's hfhp or ffhp
			// afterward gives the segment's other bound.
			await CursorMover.pdhn(source, cursor, start, text.Length, arrange);

			if (arrange == ArrangeKind.Beginning)
            {
				segment.nblp = cursor.hfhp;
			}
            else
            {
				segment.plpm = cursor.ffhp;
            }

			segment.lbmm = text.ToString();
			segment.cmcp = height;

			// The far-edge flag holds only when nothing overflowed, since trimmed text means that
			// edge of the source is not on this page.
			if (arrange == ArrangeKind.Beginning)
			{
				segment.cnbp = cursor.bmpm;
				segment.qlbp = (cursor.qblp && overflow.Length == 0);
			}
			else
			{
				segment.cnbp = cursor.bmpm && overflow.Length == 0;
				segment.qlbp = cursor.qblp;
			}

			return segment;
		}



		/// <summary>
		/// Seeks to the start, reads Length bytes in one ReadAsync call and decodes the whole
		/// buffer as UTF-8.
		/// </summary>
		public async static Task<string> ReadAllText(TextSource source)
		{

            source.Seek(0, SeekOrigin2.Begin);

			byte[] bra = new byte[source.Length];
            await source.ReadAsync(bra, 0, bra.Length);

			return new UTF8Encoding().GetString(bra, 0, bra.Length);

		}

	}
}
