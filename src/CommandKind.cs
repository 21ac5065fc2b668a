namespace DalraVel
{
	/// <summary>
	/// The gestures a widget subscribes to. The refresh kinds that the node base walks at dispose
	/// (Position to Layout) are the same nine values in the same order, and the other names of a gesture
	/// (Tap, DoubleTap, LongPress, DragStart, DragMove, DragEnd, and Touch, Activate, LeftClick, RightClick,
	/// Scroll, Move) equal the kind that raises its event.
	/// </summary>
	public enum CommandKind
	{
		Tapped,
		DoubleTapped,
		LongTapped,
		Down,
		TapDrag,
		Up,
		Drag,
		WheelDrag,
		Dragout,
		Press,
		PinchStart,
		Pinch,
		PinchEnd,
		Position = Tapped,
		Size = DoubleTapped,
		Visibility = LongTapped,
		Opacity = Down,
		Rotation = TapDrag,
		Scale = Up,
		Content = Drag,
		Style = WheelDrag,
		Layout = Dragout,
		Tap = Tapped,
		DoubleTap = DoubleTapped,
		LongPress = LongTapped,
		DragStart = WheelDrag,
		DragMove = Drag,
		DragEnd = Up,
		// 001 widgets:
		Touch = Down,
		Activate = Tapped,
		LeftClick = Up,
		RightClick = LongTapped,
		Scroll = TapDrag,
		Move = Drag,
		agStarted = WheelDrag,
		agDragged = Drag,
		agContinued = Up,
		agZoomStarted = PinchStart,
		agZoomed = Pinch,
		agZoomEnded = PinchEnd,
		transparent = Drag,
		// 002: the commands of a main-menu entry (ListItem3.Command), kinds of their own.
		Action = PinchEnd + 1, Dispatch, Group, Session, Node,
	}
}
