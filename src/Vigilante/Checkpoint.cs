/*
 * Saves the player's magazines and hit points the first time the player overlaps a rectangular
 * area, and can later restore them and move the player back there. The positional constructor
 * registers the object in PlayState.UpdateList. Update then checks the overlap every frame and
 * calls store, which also marks this checkpoint as PlayState.cCheckPoint for a later restore call.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Engine;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Vigilante
{
    public class Checkpoint : GameObject
    {
        private struct PInfo
        {
            //Magazines
            public Character.Magazine currentMag;
            public List<Character.Magazine> mags;

            //Other
            public int currentHP;
        }

        public Microsoft.Xna.Framework.Rectangle triggerArea;

        private PInfo myInfo;
        /// <summary>
        /// The first successful store clears this and nothing sets it back, so each checkpoint
        /// keeps only its first snapshot.
        /// </summary>
        private bool empty = true;

        public Checkpoint()
        {
        }

        public Checkpoint(Vector2 pos, int width, int height)
        {
            Position = pos;
            // The area's top-left corner is the position truncated to integers.
            triggerArea = new Rectangle((int)pos.X, (int)pos.Y, width, height);
            myInfo.mags = new List<Character.Magazine>();
            myInfo.currentMag = new Character.Magazine();

            PlayState.UpdateList.Add(this);
        }

        public override void Update(GameTime gameTime)
        {
            if (contains(PlayState.player))
            {
                store(PlayState.player);
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
        }

        public void store(Player p)
        {
            if (p != null && empty)
            {
                for (int i = 0; i < p.magazines.Count; i++)
                {
                    myInfo.mags.Add(p.magazines[i]);
                }
                // Slot 0 of the saved list is overwritten with the player's current magazine, so
                // the saved list keeps it at the front.
                myInfo.mags[0] = p.currentMag;

                myInfo.currentHP = p.currentHP;
                empty = false;
                PlayState.cCheckPoint = this;
            }
        }

        public void restore(Player p)
        {
            if (!empty && p != null)
            {
                // Example: Position (100, 200) with width 64 gives X = 132, and width 65 also
                // gives 132 because width / 2 is integer division.
                p.Position = new Vector2(this.Position.X + this.triggerArea.Width / 2, this.Position.Y + (int)(TileLayer.tW * 2.5));
                p.magazines.Clear();
                for (int i = 0; i < myInfo.mags.Count; i++)
                {
                    p.magazines.Add(myInfo.mags[i]);
                }
                // The list is rebuilt before setCurrentMag runs, so that call sees the restored
                // magazines.
                p.setCurrentMag();

                p.currentHP = myInfo.currentHP;
            }
        }

        public bool contains(Player p)
        {
            return triggerArea.Intersects(new Rectangle((int)p.X, (int)p.Y, (int)p.Width, (int)p.Height));
        }
    }
}
