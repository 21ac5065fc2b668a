using System.Runtime.Serialization;

namespace DalraVel
{
	[DataContract]
	public class Basket : LayoutNode
	{
	}
}
