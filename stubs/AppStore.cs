// Stand-in for the app store's billing service. No store is reached, nothing is charged: every purchase
// answers unpaid. Nothing here makes it answer paid.
using System;

public static class AppStore
{
	static bool paid = false;

	public static void Purchase(string productId, Action<string, bool> onResult)
	{
		onResult(productId, paid);
	}
}
