/*
 * Keeps a panel's selected frame, the area it must fit in (State.Current) and a Partner node whose
 * Reference.Size extends the frame along X when Align is Code1 and along Y otherwise. The Size
 * property derives the frame's extent from UnitSize plus that partner extent. ClampToBounds pushes
 * the frame back inside Current, shrinking the partner when it cannot fit, then writes Size into
 * Selected.Size. UpdatePartner goes the other way, deriving the partner's extent from
 * Selected.Size. Restore places the frame next to another frame only once, guarded by the marker
 * tag.
 */
namespace DalraVel
{
    [System.Runtime.Serialization.DataContract(Name = "ZTE")]
    public class PanelLayout
    {
        public const string AssignedMarker = "1";
        [System.Runtime.Serialization.DataMember(Name = "VWE")]
        public string Id;
        [System.Runtime.Serialization.DataMember(Name = "TEI")]
        public bool IsLocked;
        [System.Runtime.Serialization.DataMember(Name = "UYE")]
        public string Path;
        [System.Runtime.Serialization.DataMember(Name = "UEO")]
        public SelectionState State;
        [System.Runtime.Serialization.DataMember(Name = "ZUS")]
        public int Index;
        [System.Runtime.Serialization.DataMember(Name = "IVO")]
        public BaseNode Partner;
        /// <summary>
        /// Partner stays null here, so it must be set before Size, SetOrientation, ClampToBounds or
        /// UpdatePartner are used.
        /// </summary>
        public PanelLayout()
        {
            State = new SelectionState();
        }
        public PanelLayout(Presentation presentation, Coordinates bounds)
        {
            Id = presentation.Id;
            // The new frame starts at the origin, five units wide and one unit high.
            State = new SelectionState
            {
                Selected = new LayoutFrame
                {
                    Align = ChannelKind.Code1,
                    Position = new Dimensions
                    {
                        Width = 0,
                        Height = 0,
                    },
                    Size = new Coordinates
                    {
                        X = SessionState.UnitSize * 5,
                        Y = SessionState.UnitSize,
                    },
                    Text = bounds.DisplayText,
                },
                Current = bounds.Clone()
            };
            Path = SessionState.PngFileName(presentation.Kind.ToString());
            PageMetrics metrics = new PageMetrics(presentation);
            Index = metrics.NextPage;
            Partner = SessionState.MakeBackdrop(presentation.Frame.Selected.Size, Index);
            // Must run after Partner is assigned, because it writes Partner.Context.
            SetOrientation(ChannelKind.Code1);


        }
        public Coordinates Size
        {
            get
            {
                // With unit 10 and Align Code1, a partner X of 40 gives (50, 10); with any other
                // Align, a partner Y of 30 gives (10, 40).
                int unit = SessionState.UnitSize;
                return new Coordinates
                {

                    X = unit + (State.Selected.Align == ChannelKind.Code1 ? Partner.Reference.Size.X : 0),
                    Y = unit + (State.Selected.Align == ChannelKind.Code1 ? 0 : Partner.Reference.Size.Y),
                };
            }
        }
        /// <summary>
        /// Обновить параметр "направление" для данных прикрепы.
        /// </summary>
        public void SetOrientation(ChannelKind orientation)
        {
            // Обновим параметр ориентации со всеми зависимостями

            State.Selected.Align = orientation;


            Partner.Context = orientation;
        }
        /// <summary>
        /// Make <seealso cref="Size"/> and <seealso cref="State"/> consistent.
        /// </summary>
        public void ClampToBounds()
        {
            int unit = SessionState.UnitSize;

            if (State.Selected.Position.Width < 0)
            {
                State.Selected.Position.Width = 0;
            }
            if (State.Selected.Position.Height < 0)
            {
                State.Selected.Position.Height = 0;
            }
            // With Current.X 100, Size.X 50 and Width 70, Width drops to 50. With Size.X 130,
            // Width goes to -30, then 0, and the partner X is set to 90 when unit is 10.
            if (State.Selected.Position.Width + Size.X > State.Current.X)
            {
                State.Selected.Position.Width = State.Current.X - Size.X;
                if (State.Selected.Position.Width < 0)
                {
                    State.Selected.Position.Width = 0;
                }
                if (State.Selected.Position.Width + Size.X > State.Current.X)
                {
                    Partner.Reference.Size.X = State.Current.X - unit;
                }
            }
            if (State.Selected.Position.Height + Size.Y > State.Current.Y)
            {
                State.Selected.Position.Height = State.Current.Y - Size.Y;
                if (State.Selected.Position.Height < 0)
                {
                    State.Selected.Position.Height = 0;
                }
                if (State.Selected.Position.Height + Size.Y > State.Current.Y)
                {
                    Partner.Reference.Size.Y = State.Current.Y - unit;
                }
            }

            // Floors the partner at one unit per axis, which the shrinking above can undercut when
            // Current is under two units.
            if (Partner.Reference.Size.Y < unit)
            {
                Partner.Reference.Size.Y = unit;
            }
            if (Partner.Reference.Size.X < unit)
            {
                Partner.Reference.Size.X = unit;
            }

            // Size is re-read after the partner changes, so Selected.Size reflects the final
            // partner extent.
            State.Selected.Size.X = Size.X;
            State.Selected.Size.Y = Size.Y;
        }
        public void UpdatePartner()
        {
            int unit = SessionState.UnitSize;
            if (State.Selected.Size.X < unit)
            {
                State.Selected.Size.X = unit;
            }
            if (State.Selected.Size.Y < unit)
            {
                State.Selected.Size.Y = unit;
            }

            // Inverse of Size: with unit 10, Code1 and Selected.Size (60, 5), the size is raised
            // to (60, 10) and the partner becomes (50, 10).
            Partner.Reference.Size.X = State.Selected.Align == ChannelKind.Code1 ? State.Selected.Size.X - unit : unit;
            Partner.Reference.Size.Y = State.Selected.Align == ChannelKind.Code1 ? unit : State.Selected.Size.Y - unit;
        }
        public void Restore(LayoutFrame frame, Coordinates coordinates)
        {
            // Once Tag holds the marker, later calls do nothing; the frame is placed one unit
            // right of and below the given frame, while UpdateEntry gets the unshifted position.
            if (State.Selected.Tag != PanelLayout.AssignedMarker)
            {
                State.Selected.Position = frame.Position.Clone();
                State.Selected.Position.Width += SessionState.UnitSize;
                State.Selected.Position.Height += SessionState.UnitSize;
                State.Selected.Tag = PanelLayout.AssignedMarker;
                State.UpdateEntry(coordinates, frame.Position, PanelLayout.AssignedMarker);
            }
        }
    }
}
