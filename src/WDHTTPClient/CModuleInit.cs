/*
 * Creates the shared VM on the first check, and later checks keep the existing one.
 */
namespace WLangage.Runtime {
static class CModuleInit {
	public static void CheckInit()
	{
		Module1.gpclAccesVM ??= new();
	}
}
}
