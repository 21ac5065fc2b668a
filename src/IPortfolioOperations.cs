using System.Threading.Tasks;

namespace DalraVel
{
	public interface IPortfolioOperations
	{
		Task FlattenAsync();
		void Flatten();
		void Rebalance();
		void Hedge();
		void Reset6();
	}
}
