// Namespaces that wrapper files import and that hold nothing the wrappers use; declared here so the
// imports resolve.
namespace FPHIntLib { }
namespace Sys.S { }
namespace Sys.Rte { }
namespace Sys.NetRte { }
namespace Sys.UI { }
namespace Sys.Resph { }
namespace Sys.Path { }
namespace Sys.IO { }
namespace Sys.Exc { }
namespace Sys.StdL { }
namespace Osl.I { }
