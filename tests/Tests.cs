/*
 * Checks VM init and teardown, a static call running a stored action, stack round-trips, the miss
 * message, and instance handles released by Dispose or finalization; each passing check raises the
 * count.
 */
#:project ../src/WDHTTPClient
using WLangage.Runtime;
using static WLangage.Runtime.CClasseWDL;

int ok = 0;
void T(bool b) { if (!b) throw new Exception(); ok++; }

T(nInitVM("vm", "p.wdl", 0, 0, "p.wdp") == 1);
Module1.gpclAccesVM[1] = 1;
TermVM();
var vm = Module1.gpclAccesVM;
T(vm.Count == 0);

bool vu = false;
vm[(1UL, 3u)] = (Action)(() => vu = true);
AppelMethodeStatique(1, 3, 0);
T(vu);

vm.Pile.Push(5);
SetMembreStatique("C", "m");
vm.Pile.Push(6);
SetVariableCollection("K", "v");
GetVariableCollection("K", "v");
GetMembreStatique("C", "m");
// The member read ran last, so 5 pops before 6.
T(vm.Pile.Pop() is 5 && vm.Pile.Pop() is 6);
try { GetMembreStatique("C", "x"); T(false); }
catch (Exception e) { T(e.Message == "(C, x) unknown"); }

var c = new CClasseWDL();
c.AlloueInstance("K");
long h = c.nGetInstance();
T(vm[h] is "K");
c.Dispose();
T(!vm.ContainsKey(h) && c.nGetInstance() == 0);
void F() => new CClasseWDL().AlloueInstance("K");
F();
GC.Collect();
GC.WaitForPendingFinalizers();
T(!vm.ContainsKey(h + 1));

Console.WriteLine($"{ok} passed");
