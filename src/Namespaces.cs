// Namespaces the game's files name in using directives; nothing in them is used.
namespace Vallatix.Utility { }
namespace UnityEvvira { }
namespace GarriRen { }
