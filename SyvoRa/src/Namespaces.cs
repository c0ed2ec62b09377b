// Namespaces the program's files import although they use no type from them. They hold no
// types; the declarations only let those using directives resolve.
namespace SyvoRa.Localization { }
namespace SyvoRa.Templates { }
namespace SyvoRa.Menus { }
namespace SyvoRa.EditorWindows { }
