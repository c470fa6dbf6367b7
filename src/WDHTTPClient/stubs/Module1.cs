// Stands in for the native WLangage VM, which can't be had here.
public unsafe class Module1 : Dictionary<object, object>
{
	/// <summary>
	/// Shared instance; buw puts in a new, empty one instead of clearing this one.
	/// </summary>
	public static Module1 gpclAccesVM;
	public Stack<object> Pile = new();
	/// <summary>
	/// Miss message such as "(C, x) unknown", rewritten by every lookup, whether or not the key is
	/// found.
	/// </summary>
	string sErreur;
	/// <summary>
	/// Last handle given out by bua; it is pre-incremented, so handles start at 1.
	/// </summary>
	long nDernier;

	public static char* bue(Module1 vm) => (char*)System.Runtime.InteropServices.Marshal.StringToHGlobalUni(vm.sErreur);
	public static void aww(char* ptr) => throw new Exception(new string(ptr));
	public static void buw(Module1 vm) => gpclAccesVM = new();
	public static void buv(Module1 vm) => vm.Pile.Clear();
	public static int bun(Module1 vm, uint nContext, ulong qwIdObjet, uint dwIdCode, int nOptions) => vm.nTrouve((qwIdObjet, dwIdCode));
	public static int bui(Module1 vm, string psVM, string psWDL, int nFlags, int nLanguage, string psWDP) => 1;
	public static int bug(Module1 vm, uint nContext, string sClasse, string sMembre) => vm.nTrouve((sClasse, sMembre));
	/// <summary>
	/// Pops the stack top into the (class, member) slot, replacing any earlier value.
	/// </summary>
	public static void bus(Module1 vm, uint nContext, string sClasse, string sMembre) => vm[(sClasse, sMembre)] = vm.Pile.Pop();
	public static long bua(Module1 vm, uint nContext, string psClasse) { vm[++vm.nDernier] = psClasse; return vm.nDernier; }
	public static void buf(Module1 vm, uint nContext, long nInstance) => vm.Remove(nInstance);

	/// <summary>
	/// On a hit, an Action value is run and any other value is pushed.
	/// </summary>
	int nTrouve(object clé)
	{
		sErreur = clé + " unknown";
		if (!TryGetValue(clé, out var v)) return 0;
		if (v is Action a) a(); else Pile.Push(v);
		return 1;
	}
}
