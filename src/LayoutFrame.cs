/*
 * Holds two serializable data types: ScoreEntry, a label with an amount and a value, and
 * LayoutFrame, a rectangle that can switch between its own bounds and a full-size area.
 * LayoutFrame keeps the left and top corner in Position (Width and Height) and the extent in Size
 * (X and Y). ToggleExpanded stores the current bounds in SavedPosition and SavedSize before
 * expanding and restores them on the next call.
 */
namespace DalraVel
{
	using System.Runtime.Serialization;
	
	using Newtonsoft.Json;
	
	
	[DataContract(Name = "TZO")]
	public class ScoreEntry
	{
		[DataMember(Name = "TY")]
		public string Label;

		[DataMember(Name = "AS")]
		public decimal Amount;
		
		[DataMember(Name = "SYE")]
		public int Value;
		

		

		public ScoreEntry()
		{
			Label = "";
		}
	}

	
	
	[DataContract(Name = "VZO")]
	public class LayoutFrame
	{
		[DataMember(Name="UTI")]
		public Dimensions Position;
		[DataMember(Name="EWO")]
		public Coordinates Size;

		[DataMember(Name="UEI")]
		public bool IsClipped;
		
		

		[DataMember(Name = "AZI")]
		public string Text;

		[DataMember(Name="AEI")]
		public bool IsExpanded;

		[DataMember(Name="XEO")]
		public Dimensions SavedPosition;
		
		[DataMember(Name="YEO")]
		public Coordinates SavedSize;

		[DataMember(Name = "VYI")]
		public ChannelKind Align;
		
		[DataMember(Name = "TIE")]
		public EntryKind Wrap;


		[DataMember(Name = "AIO")]
		public Coordinates MinSize;
		
		[DataMember(Name = "OIO")]
		public Coordinates MaxSize;
		[DataMember(Name = "OET")]
		public string Tag;


		
		
		public LayoutFrame()
			:this(0,0,0,0)
		{
			
		}
		
		public LayoutFrame(double left,double top,double width,double height)
		{
			// Left and top go into Width and Height of a Dimensions, and width and height go into
			// X and Y of a Coordinates; for example (10,20,300,200) gives Position Width 10,
			// Height 20 and Size X 300, Y 200.
			Position = new Dimensions(){Width=left, Height=top};
			Size = new Coordinates(){X=width, Y=height};
			
			Align = ChannelKind.Default;
			Wrap = EntryKind.Default;
			Text = "";
			IsExpanded = false;
			SavedPosition = new Dimensions();
			SavedSize = new Coordinates();
		}


		/// <summary>
		/// MinSize and MaxSize are not set by the constructors, so they may be null and are cloned
		/// only when present.
		/// </summary>
		public LayoutFrame Clone()
		{
			return new LayoutFrame()
			{
				Position = Position.Clone(),
				Size = Size.Clone(),

				Align = Align,
				Wrap = Wrap,
				Text = Text,
				IsExpanded = IsExpanded,
				SavedPosition = SavedPosition.Clone(),
				SavedSize = SavedSize.Clone(),
				
				IsClipped=IsClipped,
				MinSize = MinSize==null?null:MinSize.Clone(),
				MaxSize = MaxSize==null?null:MaxSize.Clone(),
				Tag = Tag,
				
				
			};
		}
		
		/// <summary>
		/// Every step builds new Dimensions and Coordinates, so the saved and live bounds never
		/// share objects. For example, bounds (10,20,300,200) with fullSize 800x600 become
		/// (0,0,800,600), and the next call restores (10,20,300,200).
		/// </summary>
		public void ToggleExpanded(Coordinates fullSize)
		{
			if(IsExpanded)
			{
				Position = new Dimensions(){Width=SavedPosition.Width, Height=SavedPosition.Height};
				Size = new Coordinates(){X=SavedSize.X, Y=SavedSize.Y};
				
			}
			else
			{
				SavedPosition = new Dimensions(){Width=Position.Width, Height=Position.Height};
				SavedSize = new Coordinates(){X=Size.X, Y=Size.Y};
				
				Position = new Dimensions(){Width=0, Height=0};
				Size = new Coordinates(){X=fullSize.X, Y=fullSize.Y};
			}
			IsExpanded = !IsExpanded;
		}
	}



}
