// Namespaces the program's files import although they use no type from them. They hold no
// types; the declarations only let those using directives resolve.
namespace MineTro.EditActions { }
namespace MineTro.Objects { }
namespace MineTro.Permissions { }
namespace MineTro.Tracking { }
namespace MineTro.Licensing { }
namespace MineTro.Plugins { }
namespace MineTro.Localization { }
namespace MineTro.Strings { }
namespace MineTro.Utils.Toolkit { }
namespace MineTro.GUI.XmlSerialization { }
namespace MineTro.GUI.ContextMenus { }
namespace MineTro.GUI.Visuals { }
namespace MineTro.GUI.UserInterface { }
namespace MineTro.GUI.Serialization { }
namespace MineTro.GUI.EditViewStates { }
namespace MineTro.GUI.Printing { }
namespace OmniExtensions { }
namespace Extensions { }
namespace NMEditor { }
