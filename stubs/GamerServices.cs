// Stand-in for XNA 4's Microsoft.Xna.Framework.GamerServices, which MonoGame does not ship.
// The game's files name the namespace in using lines and use none of its members, so it is
// declared here empty.
namespace Microsoft.Xna.Framework.GamerServices
{
}
