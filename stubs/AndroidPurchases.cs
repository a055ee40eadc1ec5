// Stand-in for the Android billing plug-in. A billing service is not rebuilt: nothing is bought
// unless a test's own call to Purchase records it; Load reads what the store holds.
using System.Collections.Generic;

public static class AndroidPurchases
{
	static HashSet<string> store = new HashSet<string>(), loaded = new HashSet<string>();

	public static void Load() { loaded = new HashSet<string>(store); }
	public static bool HasPurchased(string productId) { return loaded.Contains(productId); }

	/// <summary>Records a purchase in the store (tests only); null clears the store.</summary>
	public static void Purchase(string productId)
	{
		if (productId == null) store.Clear();
		else store.Add(productId);
	}
}
