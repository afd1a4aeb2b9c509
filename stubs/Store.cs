// Stand-in for the app store's billing service. There is no store here, so every purchase is
// answered unpaid; only a test's own call may set it to pay.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo ("tests")]

public static class Store
{
	internal static bool pays;
	public static bool Buy (string productId) { return pays; }
}
