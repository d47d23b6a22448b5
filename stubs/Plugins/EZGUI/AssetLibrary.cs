// Stand-in for EZ GUI (AnBSoft): the AssetLibrary namespace that DelegatesCallBacks.cs imports.
namespace AssetLibrary { }
