// Stand-in for the Game Data Editor asset: src only imports the namespace; an internal type makes it exist for the importing assembly.
namespace GameDataEditor { internal static class Imported { } }
