// Stand-in for the network library's namespace that RaceState.cs imports; nothing of it is used.
namespace ExitGames.Client.Photon { }
