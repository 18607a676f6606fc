// Stand-in for the Spine runtime: the game's files only name these namespaces in `using` lines,
// no Spine type is used.
namespace Spine { }
namespace Spine.Unity { }
