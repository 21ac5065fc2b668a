/*
 * Maps a Tier and a dark-mode flag to one fixed theme: names set by the constructor, a palette
 * written into the shared SessionState.CurrentView, a lazily built QueueState, and a lazily built
 * list of layers, each wrapping an element from SessionState.CreateElement. Scheme and Layers are
 * built on first read and cached in private fields. Layers is only built once
 * SessionState.CurrentView is non-null, so reading it earlier yields null. ApplyPalette caches
 * nothing and overwrites the view's two series on every call. Layer, LayoutOptions and the
 * EventArgs classes are plain data carriers with public fields and no validation.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DalraVel
{
	public class ThemeProfile
	{
		/// <summary>
		/// True for every tier except Tier.Default, set once in the constructor and never changed.
		/// </summary>
		private bool isActive;
		private bool isDarkMode;
		/// <summary>
		/// Null until Scheme is first read; CreateScheme then fills it and it is never rebuilt.
		/// </summary>
		private QueueState scheme;
		private Tier tier;
		/// <summary>
		/// Null until Layers is read while a current view exists. CreateLayers rebuilds it whenever
		/// it is null or empty at the moment of a read.
		/// </summary>
		private List<Layer> layers;
		/// <summary>
		/// Both names stay null for any tier the constructor's switch does not list, Tier.Default
		/// included.
		/// </summary>
		private string themeName;
		private string displayName;
		/// <summary>
		/// True only for Tier.Option1.
		/// </summary>
		private bool isPrimary;

		public bool IsActive
		{
			get { return isActive; }
		}

		public bool IsDarkMode
		{
			get { return isDarkMode; }
		}

		public QueueState Scheme
		{
			// The first read runs CreateScheme; later reads return that same instance, so a change
			// made to its Direction by a caller is seen on every later read.
			get
			{
				if (null == scheme)
				{
					CreateScheme();
				}

				return scheme;
			}
		}

		public List<Layer> Layers
		{
			get
			{
				// An empty list counts as unbuilt. For a tier whose CreateLayers adds nothing,
				// every read therefore replaces the field with a new empty list.
				if (null == layers || 0 == layers.Count)
				{
					// Building waits until SessionState.CurrentView is non-null. Before that the
					// getter returns the field as it stands, which is null if nothing was built
					// yet.
					if (null != SessionState.CurrentView)
					{
						CreateLayers();
					}
				}

				return layers;
			}
		}

		public string ThemeName
		{
			get { return themeName; }
		}

		public string DisplayName
		{
			get { return displayName; }
		}

		public bool IsPrimary
		{
			get { return isPrimary; }
		}

		/// <summary>
		/// Stores both arguments for ApplyPalette, CreateScheme and CreateLayers. isDarkMode only
		/// changes the result in the default branches of ApplyPalette and CreateScheme.
		/// </summary>
		public ThemeProfile(Tier tier, bool isDarkMode)
		{
			this.isDarkMode = isDarkMode;
			this.tier = tier;

			isActive = Tier.Default != tier;

			// Each listed Option tier gets its own fixed pair of theme and display names.
			switch (tier)
			{
				case Tier.Option1:
					{
						themeName = "qchm";
						displayName = "EldaVoZenV";
						isPrimary = true;
						break;
					}
				case Tier.Option2:
					{
						themeName = "ddhm";
						displayName = "EldaVoZenMP";
						isPrimary = false;
						break;
					}
				case Tier.Option3:
					{
						themeName = "bdhm";
						displayName = "EldaVoZenTP";
						isPrimary = false;
						break;
					}
				case Tier.Option4:
					{
						themeName = "fdhm";
						displayName = "EldaVoZenHP";
						isPrimary = false;
						break;
					}
				case Tier.Option5:
					{
						themeName = "cdhm";
						displayName = "EldaVoZenTM";
						isPrimary = false;
						break;
					}
				case Tier.Option6:
					{
						themeName = "gdhm";
						displayName = "EldaVoZenHM";
						isPrimary = false;
						break;
					}
				case Tier.Option7:
					{
						themeName = "pchm";
						displayName = "EldaVoZenWM";
						isPrimary = false;
						break;
					}
				case Tier.Option8:
					{
						themeName = "rdhm";
						displayName = "EldaVoZenTMP";
						isPrimary = false;
						break;
					}
				case Tier.Option9:
					{
						themeName = "hdhm";
						displayName = "EldaVoZenHMP";
						isPrimary = false;
						break;
					}
				case Tier.Option10:
					{
						themeName = "nchm";
						displayName = "EldaVoZenWMP";
						isPrimary = false;
						break;
					}
				// Tier.Default and any unlisted value reach this branch, keeping null names and
				// isPrimary false.
				default:
					{
						break;
					}
			}
		}

		/// <summary>
		/// Replaces the current view's PrimarySeries and SecondarySeries with freshly built
		/// ThemeSnapshot objects, dropping whatever they held. The profile keeps no reference to
		/// them, so calling it again after the view changes applies the tier's values to the new
		/// view. Does nothing when SessionState.CurrentView is null.
		/// </summary>
		public void ApplyPalette()
		{
			SettingsData settings = SessionState.CurrentView;
			if (null != settings)
			{
				// Every branch sets both series with Mode Active. The branches differ only in
				// BaseHsv, Opacity and Scale.
				switch (tier)
				{
					// Option1's primary Scale of 1.0 matches only the dark default branch; every
					// other branch uses a smaller primary Scale.
					case Tier.Option1:
						{
							settings.PrimarySeries = new ThemeSnapshot()
							                         {
							                         	Theme = new ThemeState()
							                         	        {
							                         	        	Mode = ToggleState.Active,
							                         	        	BaseHsv = new HsvColor(35, 0.7, 0.75),
							                         	        },
							                         	Opacity = 0.6,
							                         	Scale = 1.0,
							                         };

							settings.SecondarySeries = new ThemeSnapshot()
							                           {
							                           	Theme = new ThemeState()
							                           	        {
							                           	        	Mode = ToggleState.Active,
							                           	        	BaseHsv = new HsvColor(39, 0.62, 0.78),
							                           	        },
							                           	Opacity = 0.75,
							                           	Scale = 0.15,
							                           };

							break;
						}
					case Tier.Option2:
						{
							settings.PrimarySeries = new ThemeSnapshot()
							                         {
							                         	Theme = new ThemeState()
							                         	        {
							                         	        	Mode = ToggleState.Active,
							                         	        	BaseHsv = new HsvColor(170, 0.3, 0.5),
							                         	        },
							                         	Opacity = 0.6,
							                         	Scale = 0.4,
							                         };

							settings.SecondarySeries = new ThemeSnapshot()
							                           {
							                           	Theme = new ThemeState()
							                           	        {
							                           	        	Mode = ToggleState.Active,
							                           	        	BaseHsv = new HsvColor(210, 0.7, 0.45),
							                           	        },
							                           	Opacity = 0.75,
							                           	Scale = 0.15,
							                           };

							break;
						}
					case Tier.Option3:
						{
							settings.PrimarySeries = new ThemeSnapshot()
							                         {
							                         	Theme = new ThemeState()
							                         	        {
							                         	        	Mode = ToggleState.Active,
							                         	        	BaseHsv = new HsvColor(188, 0.82, 0.45),
							                         	        },
							                         	Opacity = 0.9,
							                         	Scale = 0.2,
							                         };

							settings.SecondarySeries = new ThemeSnapshot()
							                           {
							                           	Theme = new ThemeState()
							                           	        {
							                           	        	Mode = ToggleState.Active,
							                           	        	BaseHsv = new HsvColor(160, 0.34, 0.7),
							                           	        },
							                           	Opacity = 0.75,
							                           	Scale = 0.15,
							                           };

							break;
						}
					case Tier.Option4:
						{
							settings.PrimarySeries = new ThemeSnapshot()
							                         {
							                         	Theme = new ThemeState()
							                         	        {
							                         	        	Mode = ToggleState.Active,
							                         	        	BaseHsv = new HsvColor(21, 0.82, 0.88),
							                         	        },
							                         	Opacity = 0.6,
							                         	Scale = 0.55,
							                         };

							settings.SecondarySeries = new ThemeSnapshot()
							                           {
							                           	Theme = new ThemeState()
							                           	        {
							                           	        	Mode = ToggleState.Active,
							                           	        	BaseHsv = new HsvColor(22, 0.87, 0.55),
							                           	        },
							                           	Opacity = 0.63,
							                           	Scale = 0.16,
							                           };

							break;
						}
					case Tier.Option5:
						{
							settings.PrimarySeries = new ThemeSnapshot()
							                         {
							                         	Theme = new ThemeState()
							                         	        {
							                         	        	Mode = ToggleState.Active,
							                         	        	BaseHsv = new HsvColor(351, 0.68, 0.42),
							                         	        },
							                         	Opacity = 0.85,
							                         	Scale = 0.29,
							                         };

							settings.SecondarySeries = new ThemeSnapshot()
							                           {
							                           	Theme = new ThemeState()
							                           	        {
							                           	        	Mode = ToggleState.Active,
							                           	        	BaseHsv = new HsvColor(17, 0.81, 0.59),
							                           	        },
							                           	Opacity = 0.72,
							                           	Scale = 0.14,
							                           };

							break;
						}
					case Tier.Option6:
						{
							settings.PrimarySeries = new ThemeSnapshot()
							                         {
							                         	Theme = new ThemeState()
							                         	        {
							                         	        	Mode = ToggleState.Active,
							                         	        	BaseHsv = new HsvColor(240, 0.53, 0.67),
							                         	        },
							                         	Opacity = 0.86,
							                         	Scale = 0.55,
							                         };

							settings.SecondarySeries = new ThemeSnapshot()
							                           {
							                           	Theme = new ThemeState()
							                           	        {
							                           	        	Mode = ToggleState.Active,
							                           	        	BaseHsv = new HsvColor(246, 0.81, 0.7),
							                           	        },
							                           	Opacity = 0.72,
							                           	Scale = 0.15,
							                           };

							break;
						}
					case Tier.Option7:
						{
							settings.PrimarySeries = new ThemeSnapshot()
							                         {
							                         	Theme = new ThemeState()
							                         	        {
							                         	        	Mode = ToggleState.Active,
							                         	        	BaseHsv = new HsvColor(60, 0.8, 0.7),
							                         	        },
							                         	Opacity = 0.6,
							                         	Scale = 0.35,
							                         };

							settings.SecondarySeries = new ThemeSnapshot()
							                           {
							                           	Theme = new ThemeState()
							                           	        {
							                           	        	Mode = ToggleState.Active,
							                           	        	BaseHsv = new HsvColor(74, 0.7, 0.7),
							                           	        },
							                           	Opacity = 0.75,
							                           	Scale = 0.17,
							                           };

							break;
						}
					case Tier.Option8:
						{
							settings.PrimarySeries = new ThemeSnapshot()
							                         {
							                         	Theme = new ThemeState()
							                         	        {
							                         	        	Mode = ToggleState.Active,
							                         	        	BaseHsv = new HsvColor(54, 0.83, 0.42),
							                         	        },
							                         	Opacity = 0.86,
							                         	Scale = 0.29,
							                         };

							settings.SecondarySeries = new ThemeSnapshot()
							                           {
							                           	Theme = new ThemeState()
							                           	        {
							                           	        	Mode = ToggleState.Active,
							                           	        	BaseHsv = new HsvColor(112, 0.81, 0.59),
							                           	        },
							                           	Opacity = 0.72,
							                           	Scale = 0.07,
							                           };

							break;
						}
					case Tier.Option9:
						{
							settings.PrimarySeries = new ThemeSnapshot()
							                         {
							                         	Theme = new ThemeState()
							                         	        {
							                         	        	Mode = ToggleState.Active,
							                         	        	BaseHsv = new HsvColor(180, 0.71, 0.67),
							                         	        },
							                         	Opacity = 0.86,
							                         	Scale = 0.55,
							                         };

							settings.SecondarySeries = new ThemeSnapshot()
							                           {
							                           	Theme = new ThemeState()
							                           	        {
							                           	        	Mode = ToggleState.Active,
							                           	        	BaseHsv = new HsvColor(180, 0.82, 0.88),
							                           	        },
							                           	Opacity = 0.72,
							                           	Scale = 0.15,
							                           };

							break;
						}
					case Tier.Option10:
						{
							settings.PrimarySeries = new ThemeSnapshot()
							                         {
							                         	Theme = new ThemeState()
							                         	        {
							                         	        	Mode = ToggleState.Active,
							                         	        	BaseHsv = new HsvColor(174, 0.8, 0.7),
							                         	        },
							                         	Opacity = 0.6,
							                         	Scale = 0.35,
							                         };

							settings.SecondarySeries = new ThemeSnapshot()
							                           {
							                           	Theme = new ThemeState()
							                           	        {
							                           	        	Mode = ToggleState.Active,
							                           	        	BaseHsv = new HsvColor(203, 0.7, 0.7),
							                           	        },
							                           	Opacity = 0.75,
							                           	Scale = 0.17,
							                           };

							break;
						}
					// This is the only branch that reads isDarkMode. In dark mode the primary gets
					// Scale 1.0 and Opacity 0.6; in light mode it gets Scale 0.0 and Opacity 0.56.
					// The secondary Opacity is 0.4 in both modes.
					default:
						{
							if (isDarkMode)
							{
								settings.PrimarySeries = new ThemeSnapshot()
								{
									Theme = new ThemeState()
									{
										Mode = ToggleState.Active,
										BaseHsv = new HsvColor(73, 0.65, 0.78),
									},
									Opacity = 0.6,
									Scale = 1.0,
								};

								settings.SecondarySeries = new ThemeSnapshot()
								{
									Theme = new ThemeState()
									{
										Mode = ToggleState.Active,
										BaseHsv = new HsvColor(151, 0.22, 0.35),
									},
									Opacity = 0.4,
									Scale = 0.15,
								};
							}
							else
							{
								// Light mode sets primary Scale to 0.0, the only zero Scale
								// anywhere in this method.
								settings.PrimarySeries = new ThemeSnapshot()
								{
									Theme = new ThemeState()
									{
										Mode = ToggleState.Active,
										BaseHsv = new HsvColor(45, 0.54, 0.75),
									},
									Opacity = 0.56,
									Scale = 0.0,
								};

								settings.SecondarySeries = new ThemeSnapshot()
								{
									Theme = new ThemeState()
									{
										Mode = ToggleState.Active,
										BaseHsv = new HsvColor(233, 0.54, 0.45),
									},
									Opacity = 0.4,
									Scale = 0.09,
								};
							}

							break;
						}
				}
			}
		}

		/// <summary>
		/// Builds a new QueueState and sets only its Direction. Option1, 4, 5, 7, 8 and 10 get
		/// Code14; Option2, 3, 6 and 9 get Code15. The Scheme getter runs this at most once per
		/// profile.
		/// </summary>
		private void CreateScheme()
		{
			scheme = new QueueState();

			switch (tier)
			{
				case Tier.Option1:
					{
						scheme.Direction = StatusCode.Code14;

						break;
					}
				case Tier.Option2:
					{
						scheme.Direction = StatusCode.Code15;

						break;
					}
				case Tier.Option3:
					{
						scheme.Direction = StatusCode.Code15;

						break;
					}
				case Tier.Option4:
					{
						scheme.Direction = StatusCode.Code14;

						break;
					}
				case Tier.Option5:
					{
						scheme.Direction = StatusCode.Code14;

						break;
					}
				case Tier.Option6:
					{
						scheme.Direction = StatusCode.Code15;

						break;
					}
				case Tier.Option7:
					{
						scheme.Direction = StatusCode.Code14;

						break;
					}
				case Tier.Option8:
					{
						scheme.Direction = StatusCode.Code14;

						break;
					}
				case Tier.Option9:
					{
						scheme.Direction = StatusCode.Code15;

						break;
					}
				case Tier.Option10:
					{
						scheme.Direction = StatusCode.Code14;

						break;
					}
				// Only the default branch depends on isDarkMode: dark mode picks Code15 and light
				// mode picks Code14.
				default:
					{
						if (isDarkMode)
						{
							scheme.Direction = StatusCode.Code15;
						}
						else
						{
							scheme.Direction = StatusCode.Code14;
						}

						break;
					}
			}
		}

		/// <summary>
		/// Replaces layers with a new list and adds one to three Layer objects for the tier; the
		/// default case leaves the list empty. Each element is then read back by index and cast
		/// with as to the concrete type the code expects. That cast relies on CreateElement pairing
		/// Code5 with Controller, Code2 with Shape, Code4 with Actuator, Code3 with ScaleRule and
		/// Code6 with ProfileSettings. If CreateElement returns another type, the cast yields null
		/// and the property assignments that follow throw NullReferenceException.
		/// </summary>
		private void CreateLayers()
		{
			layers = new List<Layer>();

			switch (tier)
			{
				case Tier.Option1:
					{
						// Option1 adds a single hidden Code1 layer and configures nothing on its
						// content. Every other listed tier sets properties on what it creates.
						layers.Add(new Layer()
						           {
						           	Content = SessionState.CreateElement(FieldKind.Code1),
						           	IsVisible = false,
						           });

						break;
					}
				case Tier.Option2:
					{
						// The Controller layer is visible and the Shape layer added next is
						// hidden. Neither gets a Gradient or Overlay, so both keep Layer's default
						// full-size frames.
						layers.Add(new Layer()
						           {
						           	Content = SessionState.CreateElement(FieldKind.Code5),
						           	IsVisible = true,
						           });

						layers.Add(new Layer()
						           {
						           	Content = SessionState.CreateElement(FieldKind.Code2),
						           	IsVisible = false,
						           });

						// Indices 0 and 1 follow the order of the Add calls above. Reordering
						// those calls requires changing these lookups too, in this and every other
						// case.
						Controller controller = layers[0].Content as Controller;
						Shape shape = layers[1].Content as Shape;

						// This ten-property Controller setup recurs unchanged in Option4, Option9
						// and Option10, and Option4 and Option9 also set Caption. A change meant
						// for all of these tiers must be made in each copy.
						controller.Mode = ReadMode.Write;
						controller.LoopModeSetting = SortOrder.Descending;
						controller.State = RegionKind.Header;
						controller.PhaseMode = ColorKind.Alpha;
						controller.LowSetpoint = 9;
						controller.CoolingEnabled = true;
						controller.BackgroundPaint = Flag.Off;
						controller.FrameStyleSetting = Alignment.Stretch;
						controller.CanCommit = false;
						controller.IsPreviewing = true;

						// This Shape setup leaves CanCommit untouched. Option5 through Option10
						// set CanCommit to false on their Shape.
						shape.LoopModeSetting = SortOrder.Descending;
						// The same Outline value is used again for the Shape in Option8 and
						// Option10. Option9 uses a different one.
						shape.Outline.BaseHsv = new HsvColor(227, 0.88, 0.66);
						shape.Weight2 = 0.8;
						shape.StartScale = 0;
						shape.Mode = RegionKind.Header;
						shape.LoopModeSetting = SortOrder.Descending;

						break;
					}
				case Tier.Option3:
					{
						// Both layers are visible and keep the default frames of (0, 0, 1.0, 1.0).
						layers.Add(new Layer()
						           {
						           	Content = SessionState.CreateElement(FieldKind.Code5),
						           	IsVisible = true,
						           });

						layers.Add(new Layer()
						           {
						           	Content = SessionState.CreateElement(FieldKind.Code4),
						           	IsVisible = true,
						           });

						Controller controller = layers[0].Content as Controller;
						Actuator actuator = layers[1].Content as Actuator;

						// Controller and Actuator both get ScaleFactor 1.0 but opposite flags. The
						// controller has IsPrimed false and IsFadeEnabled true; the actuator has
						// IsPrimed true and IsFadeEnabled false.
						controller.Mode = ReadMode.Write;
						controller.LoopModeSetting = SortOrder.Descending;
						controller.ScaleFactor = 1.0;
						controller.IsPrimed = false;
						controller.IsFadeEnabled = true;
						controller.CanCommit = false;
						controller.IsPreviewing = true;

						actuator.ScaleFactor = 1.0;
						actuator.IsPrimed = true;
						actuator.IsFadeEnabled = false;
						// Threshold and Timeout each take one third of SessionState.UnitSize as
						// read here; with a UnitSize of 30, each becomes 10. The list is only
						// rebuilt when empty, so a later UnitSize change does not reach these
						// layers.
						actuator.Threshold = SessionState.UnitSize / 3;
						actuator.Timeout = SessionState.UnitSize / 3;
						actuator.Indicator.BaseHsv = new HsvColor(50, 0.14, 0.84);
						actuator.Scale = 0.63;
						actuator.PreviewFrame.BaseHsv = new HsvColor(251, 0.6, 0.2);
						actuator.StartScale = 0.8;
						actuator.CanCommit = false;
						actuator.LoopModeSetting = SortOrder.Descending;

						break;
					}
				case Tier.Option4:
					{
						// Same two-layer, full-frame arrangement as Option3, but the second layer
						// is a ScaleRule instead of an Actuator.
						layers.Add(new Layer()
						           {
						           	Content = SessionState.CreateElement(FieldKind.Code5),
						           	IsVisible = true,
						           });

						layers.Add(new Layer()
						           {
						           	Content = SessionState.CreateElement(FieldKind.Code3),
						           	IsVisible = true,
						           });

						Controller controller = layers[0].Content as Controller;
						ScaleRule scaleRule = layers[1].Content as ScaleRule;

						controller.Mode = ReadMode.Write;
						controller.LoopModeSetting = SortOrder.Descending;
						controller.State = RegionKind.Header;
						controller.PhaseMode = ColorKind.Alpha;
						controller.LowSetpoint = 9;
						controller.CoolingEnabled = true;
						controller.BackgroundPaint = Flag.Off;
						controller.FrameStyleSetting = Alignment.Stretch;
						controller.CanCommit = false;
						controller.IsPreviewing = true;
						// Option4 and Option9 are the only tiers that set Caption, and both use
						// the same literal.
						controller.Caption = "ZenPhoto";

						scaleRule.Multiplier = 0.55;
						scaleRule.PreviewFrame.BaseHsv = new HsvColor(90, 0.6, 0.8);
						scaleRule.StartScale = 0.3;
						scaleRule.CanCommit = false;
						// ScaleRule elements use SortOrder.Random. Every other element here that
						// sets LoopModeSetting uses Descending.
						scaleRule.LoopModeSetting = SortOrder.Random;

						break;
					}
				case Tier.Option5:
					{
						// From Option5 on, layers split the area. This Gradient has 0.7 as its
						// fourth argument; the next layer's Gradient starts at 0.7 in its second
						// argument with 0.3 in its fourth, and the two parts add to 1.0. Overlay
						// splits the same way along the first and third arguments.
						layers.Add(new Layer()
						           {
						           	Content = SessionState.CreateElement(FieldKind.Code4),
						           	Gradient = new LayoutFrame(0, 0, 1.0, 0.7),
						           	Overlay = new LayoutFrame(0, 0, 0.7, 1.0),
						           	IsVisible = true,
						           });

						layers.Add(new Layer()
						           {
						           	Content = SessionState.CreateElement(FieldKind.Code2),
						           	Gradient = new LayoutFrame(0, 0.7, 1.0, 0.3),
						           	Overlay = new LayoutFrame(0.7, 0, 0.3, 1.0),
						           	IsVisible = true,
						           });

						// Option5 has no Controller, so the Actuator sits at index 0 and the Shape
						// at index 1.
						Actuator actuator = layers[0].Content as Actuator;
						Shape shape = layers[1].Content as Shape;

						// Unlike Option3, this Actuator does not set ScaleFactor, IsPrimed,
						// IsFadeEnabled or Scale. Those stay as CreateElement returned them.
						actuator.Threshold = SessionState.UnitSize / 3;
						actuator.Timeout = SessionState.UnitSize / 3;
						actuator.Indicator.BaseHsv = new HsvColor(170, 0.7, 0.8);
						actuator.PreviewFrame.BaseHsv = new HsvColor(135, 0.6, 0.2);
						actuator.StartScale = 0.8;
						actuator.CanCommit = false;
						actuator.LoopModeSetting = SortOrder.Descending;

						shape.CanCommit = false;
						shape.Mode = RegionKind.Header;
						shape.LoopModeSetting = SortOrder.Descending;

						break;
					}
				case Tier.Option6:
					{
						// Same split frames as Option5, with a ScaleRule in the Actuator's place.
						layers.Add(new Layer()
						           {
						           	Content = SessionState.CreateElement(FieldKind.Code3),
						           	Gradient = new LayoutFrame(0, 0, 1.0, 0.7),
						           	Overlay = new LayoutFrame(0, 0, 0.7, 1.0),
						           	IsVisible = true,
						           });

						layers.Add(new Layer()
						           {
						           	Content = SessionState.CreateElement(FieldKind.Code2),
						           	Gradient = new LayoutFrame(0, 0.7, 1.0, 0.3),
						           	Overlay = new LayoutFrame(0.7, 0, 0.3, 1.0),
						           	IsVisible = true,
						           });

						ScaleRule scaleRule = layers[0].Content as ScaleRule;
						Shape shape = layers[1].Content as Shape;

						// Only CanCommit and LoopModeSetting are set here, so Multiplier,
						// PreviewFrame and StartScale keep the values CreateElement gave them.
						scaleRule.CanCommit = false;
						scaleRule.LoopModeSetting = SortOrder.Random;

						shape.CanCommit = false;
						shape.Mode = RegionKind.Header;
						shape.LoopModeSetting = SortOrder.Descending;

						break;
					}
				case Tier.Option7:
					{
						// Same split frames again, with a ProfileSettings element first.
						layers.Add(new Layer()
						           {
						           	Content = SessionState.CreateElement(FieldKind.Code6),
						           	Gradient = new LayoutFrame(0, 0, 1.0, 0.7),
						           	Overlay = new LayoutFrame(0, 0, 0.7, 1.0),
						           	IsVisible = true,
						           });

						layers.Add(new Layer()
						           {
						           	Content = SessionState.CreateElement(FieldKind.Code2),
						           	Gradient = new LayoutFrame(0, 0.7, 1.0, 0.3),
						           	Overlay = new LayoutFrame(0.7, 0, 0.3, 1.0),
						           	IsVisible = true,
						           });

						ProfileSettings settings = layers[0].Content as ProfileSettings;
						Shape shape = layers[1].Content as Shape;

						// CanCommit is the only setting this tier changes on the ProfileSettings
						// element.
						settings.CanCommit = false;
						shape.CanCommit = false;
						shape.Mode = RegionKind.Header;
						shape.LoopModeSetting = SortOrder.Descending;

						break;
					}
				case Tier.Option8:
					{
						// Three layers: the Controller keeps the full-size default frames, while
						// the Actuator and Shape take the 0.7 and 0.3 split. Indices 0, 1 and 2
						// therefore map to Controller, Actuator and Shape.
						layers.Add(new Layer()
						           {
						           	Content = SessionState.CreateElement(FieldKind.Code5),
						           	IsVisible = true,
						           });

						layers.Add(new Layer()
						           {
						           	Content = SessionState.CreateElement(FieldKind.Code4),
						           	Gradient = new LayoutFrame(0, 0, 1.0, 0.7),
						           	Overlay = new LayoutFrame(0, 0, 0.7, 1.0),
						           	IsVisible = true,
						           });

						layers.Add(new Layer()
						           {
						           	Content = SessionState.CreateElement(FieldKind.Code2),
						           	Gradient = new LayoutFrame(0, 0.7, 1.0, 0.3),
						           	Overlay = new LayoutFrame(0.7, 0, 0.3, 1.0),
						           	IsVisible = true,
						           });

						Controller controller = layers[0].Content as Controller;
						Actuator actuator = layers[1].Content as Actuator;
						Shape shape = layers[2].Content as Shape;

						// This Controller setup is Option3's, plus BackgroundPaint Off and
						// FrameStyleSetting Stretch.
						controller.Mode = ReadMode.Write;
						controller.LoopModeSetting = SortOrder.Descending;
						controller.BackgroundPaint = Flag.Off;
						controller.FrameStyleSetting = Alignment.Stretch;
						controller.ScaleFactor = 1.0;
						controller.IsPrimed = false;
						controller.IsFadeEnabled = true;
						controller.CanCommit = false;
						controller.IsPreviewing = true;

						// Matches Option3's Actuator in ScaleFactor, flags and the UnitSize
						// thirds. It takes Option5's Indicator and PreviewFrame colors and leaves
						// Scale unset.
						actuator.ScaleFactor = 1.0;
						actuator.IsPrimed = true;
						actuator.IsFadeEnabled = false;
						actuator.Threshold = (SessionState.UnitSize / 3);
						actuator.Timeout = (SessionState.UnitSize / 3);
						actuator.Indicator.BaseHsv = new HsvColor(170, 0.7, 0.8);
						actuator.PreviewFrame.BaseHsv = new HsvColor(135, 0.6, 0.2);
						actuator.StartScale = 0.8;
						actuator.CanCommit = false;
						actuator.LoopModeSetting = SortOrder.Descending;

						shape.LoopModeSetting = SortOrder.Descending;
						shape.Outline.BaseHsv = new HsvColor(227, 0.88, 0.66);
						shape.Weight2 = 0.8;
						shape.StartScale = 0;
						shape.CanCommit = false;
						shape.Mode = RegionKind.Header;
						shape.LoopModeSetting = SortOrder.Descending;

						break;
					}
				case Tier.Option9:
					{
						// Same three-layer layout as Option8, with a ScaleRule in the middle slot.
						layers.Add(new Layer()
						           {
						           	Content = SessionState.CreateElement(FieldKind.Code5),
						           	IsVisible = true,
						           });

						layers.Add(new Layer()
						           {
						           	Content = SessionState.CreateElement(FieldKind.Code3),
						           	Gradient = new LayoutFrame(0, 0, 1.0, 0.7),
						           	Overlay = new LayoutFrame(0, 0, 0.7, 1.0),
						           	IsVisible = true,
						           });

						layers.Add(new Layer()
						           {
						           	Content = SessionState.CreateElement(FieldKind.Code2),
						           	Gradient = new LayoutFrame(0, 0.7, 1.0, 0.3),
						           	Overlay = new LayoutFrame(0.7, 0, 0.3, 1.0),
						           	IsVisible = true,
						           });

						Controller controller = layers[0].Content as Controller;
						ScaleRule scaleRule = layers[1].Content as ScaleRule;
						Shape shape = layers[2].Content as Shape;

						controller.Mode = ReadMode.Write;
						controller.LoopModeSetting = SortOrder.Descending;
						controller.State = RegionKind.Header;
						controller.PhaseMode = ColorKind.Alpha;
						controller.LowSetpoint = 9;
						controller.CoolingEnabled = true;
						controller.BackgroundPaint = Flag.Off;
						controller.FrameStyleSetting = Alignment.Stretch;
						controller.CanCommit = false;
						controller.IsPreviewing = true;
						controller.Caption = "ZenPhoto";

						// Identical to Option4's ScaleRule setup.
						scaleRule.Multiplier = 0.55;
						scaleRule.PreviewFrame.BaseHsv = new HsvColor(90, 0.6, 0.8);
						scaleRule.StartScale = 0.3;
						scaleRule.CanCommit = false;
						scaleRule.LoopModeSetting = SortOrder.Random;

						shape.LoopModeSetting = SortOrder.Descending;
						// Option9's Shape differs from the Option8 and Option10 Shapes only in
						// this Outline value.
						shape.Outline.BaseHsv = new HsvColor(250, 0.84, 0.79);
						shape.Weight2 = 0.8;
						shape.StartScale = 0;
						shape.CanCommit = false;
						shape.Mode = RegionKind.Header;
						shape.LoopModeSetting = SortOrder.Descending;

						break;
					}
				case Tier.Option10:
					{
						// The first layer gets the same 0.3-part frames as the third layer. The
						// ProfileSettings layer between them gets the 0.7 part.
						layers.Add(new Layer()
						           {
						           	Content = SessionState.CreateElement(FieldKind.Code5),
						           	Gradient = new LayoutFrame(0, 0.7, 1.0, 0.3),
						           	Overlay = new LayoutFrame(0.7, 0, 0.3, 1.0),
						           	IsVisible = true,
						           });

						layers.Add(new Layer()
						           {
						           	Content = SessionState.CreateElement(FieldKind.Code6),
						           	Gradient = new LayoutFrame(0, 0, 1.0, 0.7),
						           	Overlay = new LayoutFrame(0, 0, 0.7, 1.0),
						           	IsVisible = true,
						           });

						layers.Add(new Layer()
						           {
						           	Content = SessionState.CreateElement(FieldKind.Code2),
						           	Gradient = new LayoutFrame(0, 0.7, 1.0, 0.3),
						           	Overlay = new LayoutFrame(0.7, 0, 0.3, 1.0),
						           	IsVisible = true,
						           });

						Controller controller = layers[0].Content as Controller;
						ProfileSettings settings = layers[1].Content as ProfileSettings;
						Shape shape = layers[2].Content as Shape;

						controller.Mode = ReadMode.Write;
						controller.LoopModeSetting = SortOrder.Descending;
						controller.State = RegionKind.Header;
						controller.PhaseMode = ColorKind.Alpha;
						controller.LowSetpoint = 9;
						controller.CoolingEnabled = true;
						controller.BackgroundPaint = Flag.Off;
						controller.FrameStyleSetting = Alignment.Stretch;
						controller.CanCommit = false;
						controller.IsPreviewing = true;

						// As in Option7, only CanCommit is set on ProfileSettings.
						settings.CanCommit = false;

						shape.LoopModeSetting = SortOrder.Descending;
						shape.Outline.BaseHsv = new HsvColor(227, 0.88, 0.66);
						shape.Weight2 = 0.8;
						shape.StartScale = 0;
						shape.CanCommit = false;
						shape.Mode = RegionKind.Header;
						shape.LoopModeSetting = SortOrder.Descending;

						break;
					}
				// Leaves layers as an empty list.
				default:
					{
						break;
					}
			}
		}
	}

	/// <summary>
	/// One entry of ThemeProfile.Layers: an element, two frames and a visibility flag.
	/// </summary>
	public class Layer
	{
		public Presentation Content;
		public LayoutFrame Gradient;
		public LayoutFrame Overlay;
		public bool IsVisible;

		/// <summary>
		/// Both frames start as (0, 0, 1.0, 1.0) and the layer starts hidden, so initializers in
		/// CreateLayers only state what differs.
		/// </summary>
		public Layer()
		{
			Gradient = new LayoutFrame(0, 0, 1.0, 1.0);
			Overlay = new LayoutFrame(0, 0, 1.0, 1.0);
			IsVisible = false;
		}
	}

	/// <summary>
	/// Mutable option record. Summary formats five of its members into one string and leaves out
	/// Index, Rect, Label and IsHidden.
	/// </summary>
	public class LayoutOptions
	{
		public int Index;
		public LayoutFrame Rect;
		public SyncKind Mode;
		public bool IsLocked;
		public ItemKind Align;
		public bool IsExpanded;
		public string Label;
		public bool IsHidden;
		public LayerKind Placement { get; set; }

		/// <summary>
		/// Flips IsExpanded; two calls restore the starting value.
		/// </summary>
		public void Toggle()
		{
			IsExpanded = !IsExpanded;
		}

		public string Summary
		{
			get
			{
				// The keys are fixed literals and each value uses its default string.Format
				// formatting. With IsLocked false and IsExpanded true, for example, the string
				// contains gdbp=False and bgrp=True.
				return string.Format("frgm={0},rphn={1},gdbp={2},dgrp={3},bgrp={4}",
				                     Placement,
				                     Mode,
				                     IsLocked,
				                     Align,
				                     IsExpanded);
			}
		}
	}

	/// <summary>
	/// Carries one index exactly as passed, with no range check.
	/// </summary>
	public class IndexChangedEventArgs : EventArgs
	{
		public int Index;

		public IndexChangedEventArgs(int index)
		{
			Index = index;
		}
	}

	/// <summary>
	/// The three lists are stored by reference, not copied. Changes made to them after construction
	/// are visible to anyone holding these args.
	/// </summary>
	public class ItemsLoadedEventArgs : EventArgs
	{
		public ResultItem Owner;
		public List<ScoreEntry> Primary;
		public List<decimal> Weights;
		public List<ScoreEntry> Secondary;

		/// <summary>
		/// Any argument may be null; nothing here checks.
		/// </summary>
		public ItemsLoadedEventArgs(ResultItem owner, List<ScoreEntry> primary, List<decimal> weights, List<ScoreEntry> secondary)
		{
			Owner = owner;
			Primary = primary;
			Weights = weights;
			Secondary = secondary;
		}
	}

	/// <summary>
	/// Pairs a frame with an EntryKind, stored as given.
	/// </summary>
	public class RectChangedEventArgs : EventArgs
	{
		public LayoutFrame Rect;
		public EntryKind Mode;

		public RectChangedEventArgs(LayoutFrame rect, EntryKind mode)
		{
			Rect = rect;
			Mode = mode;
		}
	}

	/// <summary>
	/// Amount is stored as passed, with no clamping to any range.
	/// </summary>
	public class ColorTransitionEventArgs : EventArgs
	{
		public ContentKind From;
		public ContentKind To;
		public double Amount;

		public ColorTransitionEventArgs(ContentKind from, ContentKind to, double amount)
		{
			From = from;
			To = to;
			Amount = amount;
		}
	}

	/// <summary>
	/// Name may be null or empty; it is stored unchecked.
	/// </summary>
	public class NameEventArgs : EventArgs
	{
		public string Name;

		public NameEventArgs(string name)
		{
			Name = name;
		}
	}

	/// <summary>
	/// Enabled and Visible are independent flags; either can be true without the other.
	/// </summary>
	public class FlagsChangedEventArgs : EventArgs
	{
		public bool Enabled;
		public bool Visible;

		public FlagsChangedEventArgs(bool enabled, bool visible)
		{
			Enabled = enabled;
			Visible = visible;
		}
	}

	/// <summary>
	/// Same owner reference as OwnerActiveEventArgs, but with a selection flag.
	/// </summary>
	public class OwnerSelectionEventArgs : EventArgs
	{
		public ResultItem Owner;
		public bool IsSelected;

		public OwnerSelectionEventArgs(ResultItem owner, bool isSelected)
		{
			Owner = owner;
			IsSelected = isSelected;
		}
	}

	/// <summary>
	/// Value is stored unchecked; negative or zero values pass through.
	/// </summary>
	public class ScaleEventArgs : EventArgs
	{
		public double Value;

		public ScaleEventArgs(double value)
		{
			Value = value;
		}
	}

	/// <summary>
	/// Carries one ColorKind value as given.
	/// </summary>
	public class KindEventArgs : EventArgs
	{
		public ColorKind Kind;

		public KindEventArgs(ColorKind kind)
		{
			Kind = kind;
		}
	}

	/// <summary>
	/// Same shape as OwnerSelectionEventArgs but a distinct type, so the two cannot be swapped in
	/// typed handlers.
	/// </summary>
	public class OwnerActiveEventArgs : EventArgs
	{
		public ResultItem Owner;
		public bool IsActive;

		public OwnerActiveEventArgs(ResultItem owner, bool isActive)
		{
			Owner = owner;
			IsActive = isActive;
		}
	}

	/// <summary>
	/// Single flag stored as passed.
	/// </summary>
	public class EnabledEventArgs : EventArgs
	{
		public bool IsEnabled;

		public EnabledEventArgs(bool isEnabled)
		{
			IsEnabled = isEnabled;
		}
	}

	/// <summary>
	/// Three doubles stored as passed, with no range checks or normalization.
	/// </summary>
	public class HslEventArgs : EventArgs
	{
		public double Hue;
		public double Saturation;
		public double Lightness;

		public HslEventArgs(double hue, double saturation, double lightness)
		{
			Hue = hue;
			Saturation = saturation;
			Lightness = lightness;
		}
	}

	/// <summary>
	/// Same fields as VectorEventArgs but a separate type.
	/// </summary>
	public class PointEventArgs : EventArgs
	{
		public double X;
		public double Y;

		public PointEventArgs(double x, double y)
		{
			X = x;
			Y = y;
		}
	}

	/// <summary>
	/// Same fields as PointEventArgs but a separate type.
	/// </summary>
	public class VectorEventArgs : EventArgs
	{
		public double X;
		public double Y;

		public VectorEventArgs(double x, double y)
		{
			X = x;
			Y = y;
		}
	}

	/// <summary>
	/// Holds only the owner reference, which may be null.
	/// </summary>
	public class OwnerEventArgs : EventArgs
	{
		public ResultItem Owner;

		public OwnerEventArgs(ResultItem owner)
		{
			Owner = owner;
		}
	}

	/// <summary>
	/// Single flag stored as passed.
	/// </summary>
	public class CheckedEventArgs : EventArgs
	{
		public bool IsChecked;

		public CheckedEventArgs(bool isChecked)
		{
			IsChecked = isChecked;
		}
	}

	/// <summary>
	/// Same shape as IndexChangedEventArgs but a distinct type.
	/// </summary>
	public class ItemIndexEventArgs : EventArgs
	{
		public int Index;

		public ItemIndexEventArgs(int index)
		{
			Index = index;
		}
	}

	/// <summary>
	/// Opacity is stored without clamping.
	/// </summary>
	public class OpacityEventArgs : EventArgs
	{
		public double Opacity;

		public OpacityEventArgs(double opacity)
		{
			Opacity = opacity;
		}
	}
}
