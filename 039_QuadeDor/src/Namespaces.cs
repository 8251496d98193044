// Namespaces the files import without using anything from them.
namespace SharpUtils.Diagnostic { }
namespace SharpUtils.Utils { }
