// Stand-in: namespaces that the scripts import but take nothing from (EasyMobile, and Unity's
// Networking, Serialization and U2D). An empty namespace is not emitted into an assembly, so this
// file is compiled into the game's own project.
namespace EasyMobile { }
namespace UnityEngine.Networking { }
namespace UnityEngine.Serialization { }
namespace UnityEngine.U2D { }
