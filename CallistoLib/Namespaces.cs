// The wrapper assembly's namespace, which some files import; its classes are global, so it holds
// nothing and an assembly reference alone does not make it known.
namespace FPHIntLib { }
