using System.Collections.Generic;
using System.Threading.Tasks;

namespace DalraVel
{
	/// <summary>
	/// The transfers of an element: its queue of requests, the bounds its entries are scaled into (Scale), the
	/// entry selected, the entries notified, and closing an entry takes its request out of the queue.
	/// </summary>
	public class TransferSession : ElementWrapper
	{
		public class RequestQueue
		{
			public List<TransferRequest> Requests = new List<TransferRequest>();
		}

		public RequestQueue Queue = new RequestQueue();
		public Bounds Scale = new Bounds(0, 0, 100, 100);
		public string Selected;
		public List<string> Notified = new List<string>();

		public TransferSession(ElementSource model, object context) : base(model, context)
		{
		}

		public void Select(string id)
		{
			Selected = id;
		}

		public Task NotifyAsync(string id)
		{
			Notified.Add(id);
			return Task.CompletedTask;
		}

		public void Close(string id)
		{
			Queue.Requests.RemoveAll(request => request.Id == id);
		}
	}
}
