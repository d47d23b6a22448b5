// Stand-in for the SimpleJSON library: src only imports the namespace; an internal type makes it exist for the importing assembly.
namespace SimpleJSON { internal static class Imported { } }
