/*
 * Round-trips a pushed string through a static member by way of the VM stack, then prints it.
 */
#:project ../src/WDHTTPClient
using static WLangage.Runtime.CClasseWDL;

InitVM("WD300VM", "Projet.wdl", 0, 0);
var vm = Module1.gpclAccesVM;
vm.Pile.Push("Bonjour");
SetMembreStatique("CConfig", "sTitre");
GetMembreStatique("CConfig", "sTitre");
Console.WriteLine(vm.Pile.Pop());
