// Stand-ins for SDK namespaces that src/ names only in `using` lines and takes nothing from.
namespace DG.Tweening { internal static class NamespaceMarker { } }
namespace Stores { internal static class NamespaceMarker { } }
namespace Shogi.CPU { internal static class NamespaceMarker { } }
namespace Shogi.Model.Kyokumen { internal static class NamespaceMarker { } }
namespace Script.Shogi { internal static class NamespaceMarker { } }
namespace shogi0131 { internal static class NamespaceMarker { } }
namespace USIAdapter { internal static class NamespaceMarker { } }
namespace GameSceneCommon { internal static class NamespaceMarker { } }
namespace Koma { internal static class NamespaceMarker { } }
namespace CF.Webserver { internal static class NamespaceMarker { } }
