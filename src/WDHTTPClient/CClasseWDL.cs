/*
 * Wraps a VM reached through Module1 and the shared Module1.gpclAccesVM handle. Static methods
 * start and stop the VM, call static methods, and read or write static members, and a zero result
 * from most checked calls becomes xThrowVMError. Each instance holds one handle from
 * AlloueInstance, together with the context it was allocated in. That handle is released through
 * LibereInstance on Dispose or finalization, and the static constructor runs CModuleInit.CheckInit
 * before any member is used.
 */
using System.Runtime.InteropServices;

namespace WLangage.Runtime {
public partial class CClasseWDL : IDisposable {
	/// <summary>
	/// Handle returned by Module1.bua; it is set back to 0 once released.
	/// </summary>
	private long m_pClassInstance;

	/// <summary>
	/// Context given to AlloueInstance, kept so LibereInstance passes the same context to
	/// Module1.buf.
	/// </summary>
	private int m_nContext;

	static CClasseWDL() {
		CModuleInit.CheckInit();
	}

	public CClasseWDL() {
		m_nContext = 0;
	}

	/// <summary>
	/// Passes the pointer from Module1.bue to Module1.aww; the checked VM calls below come here
	/// when they return 0.
	/// </summary>
	public static unsafe void xThrowVMError()
	{
		char* ptr = Module1.bue(Module1.gpclAccesVM);
		Module1.aww(ptr);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool bInitDone()
	{
		return false;
	}

	public static void InitVM(string psVM, string psWDL, int nFlags, int nLanguage)
	{
		nInitVM(psVM, psWDL, nFlags, nLanguage, null);
	}

	public static int nInitVM(string psVM, string psWDL, int nFlags, int nLanguage, string psWDP)
	{
		int num;
		// A non-null psWDP is passed through to nRunWDL, while null goes via nInitWDL, which calls
		// nRunWDL with null.
		if (psWDP != null)
		{
			num = nRunWDL(psVM, psWDL, nFlags, nLanguage, psWDP);
		}
		else
		{
			num = nInitWDL(psVM, psWDL, nFlags, nLanguage);
		}
		return num;
	}

	public static unsafe void TermVM()
	{
		Module1.buw(Module1.gpclAccesVM);
	}

	public static unsafe void PrepareAppel()
	{
		Module1.buv(Module1.gpclAccesVM);
	}

	public static unsafe void TermineAppel()
	{
		Module1.buv(Module1.gpclAccesVM);
	}

	public void AlloueInstance(string psClasse)
	{
		AlloueInstance(0, psClasse);
	}

	public long nGetInstance()
	{
		return m_pClassInstance;
	}

	/// <summary>
	/// nContext is cast to uint, and a zero return from Module1.bun raises through xThrowVMError.
	/// </summary>
	public static unsafe void AppelMethodeStatique(int nContext, ulong qwIdObjet, uint dwIdCode, int nOptions)
	{
		if (Module1.bun(Module1.gpclAccesVM, (uint)nContext, qwIdObjet, dwIdCode, nOptions) == 0)
		{
			xThrowVMError();
		}
	}

	public static void AppelMethodeStatique(ulong qwIdObjet, uint dwIdCode, int nOptions)
	{
		AppelMethodeStatique(0, qwIdObjet, dwIdCode, nOptions);
	}

	public static void GetMembreStatique(string sClasse, string sMembre)
	{
		GetMembreStatique(0, sClasse, sMembre);
	}

	public static void SetMembreStatique(string sClasse, string sMembre)
	{
		SetMembreStatique(0, sClasse, sMembre);
	}

	public static void GetVariableCollection(string sClasse, string sMembre)
	{
		GetVariableCollection(0, sClasse, sMembre);
	}

	public static void SetVariableCollection(string sClasse, string sMembre)
	{
		SetVariableCollection(0, sClasse, sMembre);
	}

	public void Dispose()
	{
		// Suppressing finalization first keeps ~CClasseWDL from running LibereInstance a second
		// time.
		System.GC.SuppressFinalize(this);
		LibereInstance();
	}

	public static int nRunWDL(string psVM, string psWDL, int nFlags, int nLanguage, string psWDP)
	{
		return Module1.bui(Module1.gpclAccesVM, psVM, psWDL, nFlags, nLanguage, psWDP);
	}

	public static int nInitWDL(string psVM, string psWDL, int nFlags, int nLanguage)
	{
		return nRunWDL(psVM, psWDL, nFlags, nLanguage, null);
	}

	public void AlloueInstance(int nContext, string psClasse)
	{
		// The context is stored before allocating so the later release uses the same one.
		m_nContext = nContext;
		m_pClassInstance = Module1.bua(Module1.gpclAccesVM, (uint)nContext, psClasse);
	}

	public static void GetMembreStatique(int nContext, string sClasse, string sMembre)
	{
		if (Module1.bug(Module1.gpclAccesVM, (uint)nContext, sClasse, sMembre) == 0)
		{
			xThrowVMError();
		}
	}

	public static void SetMembreStatique(int nContext, string sClasse, string sMembre)
	{
		// The result of Module1.bus is discarded, so no VM error is raised here.
		Module1.bus(Module1.gpclAccesVM, (uint)nContext, sClasse, sMembre);
	}

	public static void GetVariableCollection(int nContext, string sClasse, string sMembre)
	{
		// Collection variables take the same path as static members.
		GetMembreStatique(nContext, sClasse, sMembre);
	}

	public static void SetVariableCollection(int nContext, string sClasse, string sMembre)
	{
		SetMembreStatique(nContext, sClasse, sMembre);
	}

	~CClasseWDL()
	{
		LibereInstance();
	}

	private void LibereInstance()
	{
		Module1.buf(Module1.gpclAccesVM, (uint)m_nContext, m_pClassInstance);
		// Zeroing the field leaves the instance with no handle after release.
		m_pClassInstance = 0;
	}
}
}
