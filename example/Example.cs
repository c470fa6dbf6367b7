#:project ../src/WDHTTPClient
using WLangage.Runtime;

CClasseWDL.InitVM("WD300VM", "Projet.wdl", 0, 0);
Module1.gpclAccesVM.Pile.Push("Bonjour");
CClasseWDL.SetMembreStatique("CConfig", "sTitre");
CClasseWDL.GetMembreStatique("CConfig", "sTitre");
Console.WriteLine(Module1.gpclAccesVM.Pile.Pop());
