// Stand-in for the LitJson library: src only imports the namespace; an internal type makes it exist for the importing assembly.
namespace LitJson { internal static class Imported { } }
