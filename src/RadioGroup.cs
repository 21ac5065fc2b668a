/*
 * Manages a list of RadioOption entries where normally one is selected. Selection can be made by
 * the option's generated Key or by list position. SelectedIndex reports the selected option's
 * Value. IndexedLabel and ScoreBreakdown are small value holders, and Total sums the three scores
 * of a ScoreBreakdown.
 */
namespace DalraVel
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	
	using System.Runtime.Serialization;
	
	
	[DataContract(Name="TEU")]
	public class RadioGroup
	{
		[DataMember(Name="XO")]
		public bool AllowNone;

		
		[DataMember(Name="XII")]
		public List<RadioOption> Options;
		
		
		public RadioGroup()
		{
			AllowNone = false;
		}
		
		/// <summary>
		/// Each option is set to whether its key matches, so options with the same key would all be
		/// selected. When nothing matches, the first option is selected, which requires at least
		/// one option.
		/// </summary>
		public void SelectByKey(string key)
		{
			if(Options != null)
			{
				var found = false;
				foreach(var option in Options)
				{
					option.Selected = option.Key == key;
					if(option.Selected) found = true;
				}
				if(!found)
				{
					Options[0].Selected = true;
				}
			}
		}
		
		public bool IsSelected(string key)
		{
			var selected = false;
			
			if(Options != null)
			{
				var option = Options.Find(p=> p.Key == key);
				if(option != null)
				{
					selected = option.Selected;
				}
			}
			
			return selected;
		}
		
		public RadioOption FindOption(string key)
		{
			return Options.Find(p=> p.Key == key);
		}
		
		public bool HasMultipleOptions
		{
			get
			{
				return Options != null && Options.Count > 1;
			}
		}
		
		public void SelectFirst()
		{
			if(Options != null)
			{
				for(var index=0;index<Options.Count;index++)
				{
					Options[index].Selected = index==0;
				}
			}
		}
		
		/// <summary>
		/// The getter returns the selected option's Value, not its position in the list. When
		/// nothing is selected it selects the first option and returns 0, and it returns -1 only
		/// when Options is null. The setter works by list position and ignores values out of range.
		/// </summary>
		public int SelectedIndex
		{
			get
			{
				var result = -1;
				
				if(Options != null)
				{
					var option = Options.Find(p=> p.Selected);
					if(option != null)
					{
						result = option.Value;
					}
					else
					{
						Options[0].Selected = true;
						result = 0;
					}
				}
				
				return result;
			}
			
			set
			{
				if(Options != null)
				{
					if(0<=value&&value<Options.Count)
					{
						for(var index=0;index<Options.Count;index++)
						{
							Options[index].Selected = index==value;
						}
					}
				}
			}
		}
	}

	[DataContract(Name="YUU")]
	public class RadioOption
	{
		[DataMember(Name="SYE")]
		public int Value;


		[DataMember(Name="OI")]
		public bool Selected;

		
		[DataMember(Name="Y")]
		string key;
		public string Key{get{return key;}}

		
		[DataMember(Name="EE")]
		string text;
		/// <summary>
		/// Without text, the label is Value plus one; for example, Value 0 shows "1".
		/// </summary>
		public string DisplayText
		{
			get
			{
				if(!string.IsNullOrEmpty(text))
				{
					return text;
				}	
				return (Value + 1).ToString();
			}	
		}
		



		/// <summary>
		/// Leaves key and text unset, so Key is null until they are assigned.
		/// </summary>
		public RadioOption()
		{
			
		}

		public RadioOption(int value,string displayText)
		{
			key = SessionState.NewId();
			Value = value;
			text = displayText;
		}
		
		
		
		public void ToggleSelected()
		{
			Selected = !Selected;
		}
	}
	






	public class IndexedLabel
	{
		public int Index;
		public string Label;
	}
	public class ScoreBreakdown
	{
		public int Primary;
		public int Secondary;
		public int Bonus;

		public int Total
		{
			get
			{
				return Primary+Secondary+Bonus;
			}
		}
	}

	

}
