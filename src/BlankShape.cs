/*
 * Declares a serializable presentation whose only behaviour is passing FieldKind.Code9 to its
 * base.
 */
using System.Runtime.Serialization;



namespace DalraVel
{
	[DataContract( Name="XZI" )]
	public class BlankShape : Presentation
	{
		public BlankShape() : base( FieldKind.Code9 ) { }
	}
}
