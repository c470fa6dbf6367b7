#:project ../src/WDHTTPClient
using WLangage.Runtime;

int ok = 0, ko = 0;
void T(bool b) { if (b) ok++; else Console.WriteLine($"FAIL {ok + ++ko}"); }

T(CClasseWDL.nInitVM("vm", "p.wdl", 0, 0, "p.wdp") == 1);
Module1.gpclAccesVM[("C", "m")] = 1;
CClasseWDL.TermVM();
var vm = Module1.gpclAccesVM;
T(vm.Count == 0);

bool vu = false;
vm[(1UL, 3u)] = (Action)(() => vu = true);
CClasseWDL.AppelMethodeStatique(1, 3, 0);
T(vu);

vm.Pile.Push(5);
CClasseWDL.SetMembreStatique("C", "m");
vm.Pile.Push(6);
CClasseWDL.SetVariableCollection("K", "v");
CClasseWDL.GetVariableCollection("K", "v");
CClasseWDL.GetMembreStatique("C", "m");
T((int)vm.Pile.Pop() == 5 && (int)vm.Pile.Pop() == 6);
try { CClasseWDL.GetMembreStatique("C", "x"); T(false); }
catch (Exception e) { T(e.Message == "(C, x) unknown"); }

var c = new CClasseWDL();
c.AlloueInstance("K");
long h = c.nGetInstance();
T((string)vm[h] == "K");
c.byd();
T(!vm.ContainsKey(h) && c.nGetInstance() == 0);

Console.WriteLine($"{ok} passed, {ko} failed");
return ko;
