/*
 * Tracks one widget's state: its kind, a Shape chosen from the kind at construction, and open and
 * active flags. The open and active flags set IsDirty only when their value actually changes.
 * FillMode and Level instead set their own change flags on every assignment. None of these flags
 * are cleared here.
 */
namespace DalraVel
{
	using System.Runtime.Serialization;
	
	using Newtonsoft.Json;


	[DataContract(Name="SYO")]
	public class WidgetState
	{
		[DataMember(Name="AE")]
		bool isOpen;
		public bool IsOpen
		{
			get{return isOpen;}
			// Marks the widget dirty only on an actual change, so assigning the same value leaves
			// IsDirty untouched.
			set
			{
				if(isOpen != value)
				{
					isOpen = value;
					IsDirty = true;
				}
			}
		}
		



		[DataMember(Name="IZI")]
		public StatusCode BaseKind;



		[DataMember(Name="VWE")]
		public string Id {get;private set;}


		/// <summary>種類</summary>
		[DataMember(Name="VVT")]
		public StatusCode Kind;





		public string KindName
		{
			get
			{
				return SessionState.PngFileName(Kind.ToString());
			}
		}

		
		[DataMember(Name="AES")]
		public FlagKind Alignment;




		[DataMember(Name="STI")]
		public TypeKind Shape;

		[DataMember(Name="IEI")]
		public bool IsSelectable;
	
		public EntityBase Command;
		public bool IsDirty;
		
		[DataMember(Name="EAI")]
		public bool IsActive {get;private set;}


		
		[DataMember(Name="EI")]
		CategoryKind fillMode;
		
		[DataMember(Name="UE")]
		int level;


		public bool IsPositioned = false;
		
		
		public bool FillChanged = false;
		public bool LevelChanged = false;



		public WidgetState()
		{
			
			
		}

		public WidgetState(StatusCode kind):this(kind,StatusCode.Code0,CategoryKind.Default)
		{
			
		}
		
		public WidgetState(StatusCode kind,StatusCode baseKind,CategoryKind fillMode)
		{
			Id = SessionState.NewId();
			Kind = kind;
			Alignment = FlagKind.Code1;
			BaseKind = baseKind;
			
			// Kinds Code46 and Code47 share Code2, and every kind not listed gets Default.
			if(kind == StatusCode.Code53)
			{
				Shape = TypeKind.Code1;
			}
			else if(kind == StatusCode.Code46 || kind == StatusCode.Code47)
			{
				Shape = TypeKind.Code2;
			}
			else if(kind == StatusCode.Code48)
			{
				Shape = TypeKind.Code3;
			}
			else if(kind == StatusCode.Code50)
			{
				Shape= TypeKind.Code4;
			}
			else if(kind == StatusCode.Code51)
			{
				Shape= TypeKind.Code5;
			}
			else if(kind == StatusCode.Code49)
			{
				Shape = TypeKind.Code6;
			}
			else
			{
				Shape = TypeKind.Default;
			}

			// isOpen is already false here, so the setter leaves IsDirty false.
			IsOpen = false;
			IsActive = false;
			
			// Assigning through the property sets FillChanged during construction, even for the
			// default mode.
			this.FillMode = fillMode;
		}
		

		public void ToggleOpen()
		{
			IsOpen = !IsOpen;
			IsDirty = true;
		}

		public CategoryKind FillMode
		{
			get
			{
				return fillMode;
			}
			
			// Unlike IsOpen, this sets the flag on every assignment, even when the value is
			// unchanged; the same holds for Level below.
			set
			{
				fillMode = value;
				FillChanged = true;
			}
		}
		

		
		
		public int Level
		{
			get
			{
				return level;
			}
			
			set
			{
				level = value;
				LevelChanged = true;
			}
		}

		
		/// <summary>
		/// IsActive has a private setter, so outside code changes it only through this method,
		/// which marks the widget dirty only on an actual change.
		/// </summary>
		public void SetActive(bool active)
		{
			if(active != IsActive)
			{
				IsActive = active;
				IsDirty = true;
			}
		}

		/// <summary>
		/// Yields the type name, then the kind and the shape, for example "DalraVel.WidgetState:
		/// Code53^Code1".
		/// </summary>
		public override string ToString()
		{
			return
				base.ToString() + ": " +
				Kind.ToString()
					 + "^"
					 + Shape.ToString();
		}

	}



}
