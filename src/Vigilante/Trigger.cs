/*
 * Defines a box region that reports whether a player's hull collides with it by SAT test; the
 * static LedgeTriggers list collects ledge triggers added while a level loads.
 */
namespace Vigilante
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using System.Collections.Generic;

    public class Trigger : Box
    {
        public static List<Trigger> LedgeTriggers = new List<Trigger>();

        public Trigger() 
        { 
        }

        public Trigger(Vector2 dimensions, Vector2 center) 
            : base(dimensions, center)
        { 
        }

        public virtual bool canTrigger(Player t)
        {
            return contains(t);
        }
    }
}
