/*
 * Declares a character type that adds only an empty constructor.
 */
using Microsoft.Xna.Framework;

namespace Vigilante
{
    public class Friendly : Character
    {
        public Friendly()
        {
        }
    }
}
