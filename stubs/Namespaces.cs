// Namespaces of the client and the engine that hotfix files import and use nothing from; each
// holds one empty class so that it exists.
namespace Common.CustomUI { public static class CommonCustomUIInfo { } }
namespace MG.CustomUI { public static class MGCustomUIInfo { } }
namespace WCG { public static class WCGInfo { } }
namespace WCGCommon { public static class WCGCommonInfo { } }
namespace WCGTool { public static class WCGToolInfo { } }
namespace WCGBEProtocol { public static class WCGBEProtocolInfo { } }
namespace FENTEDOR.Cryptograph { public static class CryptographInfo { } }
namespace FENTEDOR.Customize.Tips { public static class CustomizeTipsInfo { } }
namespace FENTEDOR.Customize.Scene { public static class CustomizeSceneInfo { } }
namespace FENTEDOR.Tool { public static class ToolInfo { } }
namespace FENTEDOR.Task { public static class TaskInfo { } }
namespace FENTEDOR.GameTable { public static class GameTableInfo { } }
namespace DG.Tweening.Core { public static class DOTweenCoreInfo { } }
namespace DG.Tweening.Plugins.Options { public static class DOTweenOptionsInfo { } }
namespace UnityEngine.Events { public static class EventsInfo { } }
namespace UnityEngine.iOS { public static class IOSInfo { } }
namespace UnityEngine.Profiling { public static class ProfilingInfo { } }
namespace UnityEngine.Serialization { public static class SerializationInfo { } }
namespace GameProtocolPack { public static class GameProtocolPackInfo { } }
