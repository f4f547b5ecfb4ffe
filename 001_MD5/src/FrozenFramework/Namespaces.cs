// Namespaces the game's files import though nothing is declared in them.
namespace FrozenFramework.Game { }
namespace FrozenFramework.UI { }
namespace FrozenFramework.Audio.GUI { }
