/*
 * Plain field holder with no behavior; unlike NodeTree's matching members, nothing here carries
 * DataMember attributes.
 */
namespace DalraVel
{
	public class ThemeSnapshot2
	{
		public bool IsDefault;
		public double Scale;
		public Profile Style;
		public bool IsVisible;
		public double Width;
		public double Height;
		public double Margin;
		public ThemeState Fill;
		public ThemeState Stroke;
		public FieldKind Kind;
	}
}
