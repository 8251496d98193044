// Namespaces the files import but that hold nothing of their own.
namespace QuadeDor.Sc { internal static class Imported { } }
namespace QuadeDor.Menus { internal static class Imported { } }
