using System.Collections.Generic;

namespace DalraVel
{
	public interface IGroupManager
	{
		List<IComponentHost> Members { get; set; }
		void AddMember(IComponentHost member);
		void RemoveMember(IComponentHost member);
	}
}
