// Stand-in for uniSWF's and EZ Unity SWF's namespaces that the game names in `using` directives but uses
// nothing from; not the libraries. A namespace is only seen from another assembly when it holds a type, so
// each holds an internal marker.
namespace UniSWF { internal static class Marker { } }
namespace EZUnitySWF { internal static class Marker { } }
namespace pumpkin.external { internal static class Marker { } }
namespace pumpkin.geom { internal static class Marker { } }
namespace pumpkin.text { internal static class Marker { } }
