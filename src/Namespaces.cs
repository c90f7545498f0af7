// Namespaces that game files name in a using directive while using none of their types: the game's own pdd, pstd and
// TeldatiaBase, and Prime31's P31Widget (an empty namespace is seen only inside its own assembly, so it is declared here).
namespace pdd { }
namespace pstd { }
namespace TeldatiaBase { }
namespace P31Widget { }
