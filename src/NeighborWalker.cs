/*
 * Provides a shared static cursor over nine grid offsets: no move first, then the eight
 * neighbours. Advance and Reset move the cursor, and NextPosition turns the current offset into a
 * position around Origin, using SessionState.UnitSize as the step. All callers share one cursor
 * and one Origin.
 */
namespace DalraVel
{
	using System.Collections.Generic;
	


	
	
	public static class NeighborWalker
	{
		private static int stepIndex = 0;
		public static Dimensions Origin;

		
		public static int StepIndex 
		{
			get 
			{
				return stepIndex;
			}
		}


		public static List<Offset> Directions;
		static NeighborWalker()
		{
			Directions = new List<Offset>();

			Directions.Add(new Offset(){DeltaRow=0, DeltaColumn=0});//0
			Directions.Add(new Offset(){DeltaRow=1, DeltaColumn=0});//1 +|0
			Directions.Add(new Offset(){DeltaRow=1, DeltaColumn=-1});//2 +|-
			Directions.Add(new Offset(){DeltaRow=0, DeltaColumn=-1});//3 0|-
			Directions.Add(new Offset(){DeltaRow=-1, DeltaColumn=-1});//4 -|-
			Directions.Add(new Offset(){DeltaRow=-1, DeltaColumn=0});//5 -|0
			Directions.Add(new Offset(){DeltaRow=-1, DeltaColumn=1});//6 -|+
			Directions.Add(new Offset(){DeltaRow=0, DeltaColumn=1});//7 0|+
			Directions.Add(new Offset(){DeltaRow=1, DeltaColumn=1});//8 +|+
		
			stepIndex = 0;
		}
		/// <summary>
		/// Wraps from the last index, 8, back to 0, so nine calls in a row return to the zero
		/// offset.
		/// </summary>
		public static void Advance()
		{
			if(stepIndex == Directions.Count - 1)
			{
				stepIndex = 0;
				return;
			}
			stepIndex ++;
		}
		public static void Reset()
		{
			stepIndex = 0;
		}

		/// <summary>
		/// Origin must be set before this is read. DeltaColumn moves Width and DeltaRow moves
		/// Height. For example, Origin (50,30), unit 10 and step 2 (row 1, column -1) give Width 40
		/// and Height 40.
		/// </summary>
		public static Dimensions NextPosition 
		{
			get
			{
				var offset = Directions[stepIndex];
				var unit = SessionState.UnitSize;
				return new Dimensions()
					{
						Width = Origin.Width + offset.DeltaColumn * unit,
						Height = Origin.Height + offset.DeltaRow * unit
					};
			}
		}
	}
	public class Offset
	{
		public int DeltaRow;
		public int DeltaColumn;
	}
}
