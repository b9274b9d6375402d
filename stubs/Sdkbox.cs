// Stand-in for the Sdkbox in-app purchase plug-in (Sdkbox): no store here. A purchase answers unpaid and
// delivers nothing, so the scripts' onSuccess handlers run only from a test's own call.
using UnityEngine;

namespace Sdkbox
{
	public class Product
	{
		public string name;
		public string id;
	}

	public class IAP : MonoBehaviour
	{
		public void purchase(string name)
		{
			Debug.Log("[Store] " + name + ": unpaid, nothing delivered");
		}
	}
}
