// Stand-in for engine and package namespaces that the game's scripts only name in using lines. A namespace
// reaches another assembly only through a type, so each holds one empty internal class.
namespace UnityEngine.UI { internal class Placeholder { } }
namespace UnityEngine.EventSystems { internal class Placeholder { } }
namespace UnityEngine.Advertisements { internal class Placeholder { } }
namespace Cinemachine { internal class Placeholder { } }
namespace UnityStandardAssets.CrossPlatformInput { internal class Placeholder { } }
