/*
 * Holds a character's named animations, each a sprite sheet with its own collision hull and hull
 * offset, and keeps one of them current. setCurrent gives the owner the chosen animation's hull
 * and a new bounding box, and it restarts that animation's sheet. Update keeps the sheet centred
 * on the owner and advances it, and Draw draws it. The owner has to come from the constructor
 * before setCurrent is called. A name has to be made current before Update or Draw has a sheet to
 * work with.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Vigilante;
using Engine;


namespace Vigilante
{
    /// <summary>
    /// This class is the animated sprite class for characters. It contains a list of spritesheet animations.
    /// </summary>
    public class Animation
    {
        /// <summary>
        /// Names are unique within this list; add throws on a repeat.
        /// </summary>
        public List<Anim> Anims = new List<Anim>();
        /// <summary>
        /// A struct copy of a list entry. Its sheet is the same object as the one in the list, so
        /// frame progress is shared between them.
        /// </summary>
        public Anim current;
        Character owner;

        /// <summary>
        /// The empty constructor for the animated sprite class.
        /// </summary>
        public Animation() { }

        /// <summary>
        /// The constructor for the animated sprite class.
        /// <param name="owner"> Who owns this animation.</param>
        /// </summary>
        public Animation(Character owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Update whichever animation is set to current.
        /// </summary>
        /// <param name="gameTime">The GameTime reference.</param>
        public bool Update(GameTime gameTime)
        {
            // Before any setCurrent, current is the default struct with a null sheet, so Update
            // returns false instead of advancing anything.
            if (current.sheet == null) return false;
            // Centres the sheet on the owner: an owner at (100, 80) with a 64 by 48 sheet puts the
            // sheet at (68, 56).
            current.sheet.Position = new Vector2(owner.X - current.sheet.Width / 2f, owner.Y - current.sheet.Height / 2f);
            current.sheet.Update(gameTime);
            return true;
        }

        /// <summary>
        /// Draw whichever animation is set to current.
        /// </summary>
        /// <param name="gameTime">The GameTime reference.</param>
        /// <param name="spriteBatch">The spritebatch reference.</param>
        public bool Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (current.sheet == null) return false;
            current.sheet.Draw(gameTime, spriteBatch);
            return true;
        }

        /// <summary>
        /// A struct containing an animation sheet and collision hulls for multiple variation of size and position on the SpriteSheet.
        /// </summary>
        public struct Anim
        {
            public string name;
            public SpriteSheet sheet;
            /// <summary>
            /// Handed to the owner, with hullOffset applied, when this animation becomes current.
            /// </summary>
            public Polygon collisionHull;
            public Vector2 hullOffset;
            /// <summary>
            /// Reads and writes straight through to the sheet, so sheet must be set.
            /// </summary>
            public bool isBackward { set { sheet.isBackward = value; } get { return sheet.isBackward; } }
        }

        /// <summary>
        /// Add a SpriteSheet, sorted under an animation to the list of animations.
        /// </summary>
        /// <param name="name">The assigned name of the state.</param>
        /// <param name="sheet">The spritesheet to be set as that state.</param>
        public void add(string name, SpriteSheet sheet, Polygon collisionHull, bool loop = true, Vector2 hullOffset = new Vector2(), float scale = 1.0f)
        {
            Anim newAnim;
            newAnim.name = name;
            newAnim.sheet = sheet;
            newAnim.collisionHull = collisionHull;
            newAnim.hullOffset = hullOffset;
            // Loop and scale are written to the sheet before the duplicate check, so a sheet that
            // is rejected has still been changed.
            newAnim.sheet.loop = loop;
            newAnim.sheet.scale = scale;
            // Linear search of every name; inside this loop the variable hides the current field.
            foreach (Anim current in Anims)
            {
                if (current.name == newAnim.name)
                {
                    throw new Exception("An animation with the name " + newAnim.name + " already exists in the list.");
                }
            }
            Anims.Add(newAnim);
        }

        /// <summary>
        /// Set the current state of the Character, and update the characters stats on how they can move.
        /// </summary>
        /// <param name="name">The name of the state to be set.</param>
        public void setCurrent(string name)
        {
            //stops the animation from being reset when it is already the current one.
            if (current.name != name)
            {
                // Reached only when the name differs from the current one, so repeating the
                // current name keeps the animation running where it is. Before the first call
                // current.name is null, so any name gets through.
                foreach (Anim anim in Anims)
                {
                    if (anim.name == name)
                    {
                        current = anim;
                        // The owner's hull is replaced by this animation's hull and then given the
                        // animation's offset.
                        owner.collisionHull = anim.collisionHull;
                        owner.collisionHull.Offset = anim.hullOffset;
                        // The bounding box is the hull plus speedLimit*8 on each axis, placed at
                        // the owner's position. For example, a 20 by 40 hull with speedLimit 5
                        // gives a 60 by 80 box.
                        owner.boundingBox = new Box(new Vector2(owner.collisionHull.Width + owner.speedLimit * 8, owner.collisionHull.Height + owner.speedLimit * 8), owner.Position);
                        current.sheet.Position = new Vector2(owner.X - current.sheet.Width / 2f, owner.Y - current.sheet.Height / 2f);
                        // The sheet restarts from its first frame and is marked unfinished, even
                        // if it was played before.
                        current.sheet.CurrentFrame = Vector2.Zero;
                        current.sheet.isFinished = false;
                        return;
                    }
                }
                // An unknown name throws, and current stays as it was.
                throw new Exception("Could not find an animation with name: '" + name + "' in the list");
            }
        }

        /// <summary>
        /// Set the current state of the Character with a direction, and update the characters stats on how they can move.
        /// </summary>
        /// <param name="name">The name of the state to be set.</param>
        /// <param name="facing">The Direction to be set.</param>
        public void setCurrent(string name, Character.Facing facing)
        {
            setCurrent(name);
            owner.facing = facing;
            // Resets the frame even when the name was already current, so this overload restarts
            // the animation where the one-argument form would not.
            current.sheet.CurrentFrame = Vector2.Zero;
        }

        /// <summary>
        /// Set the current state of the Character with a direction and different start point in the spritesheet, and update the characters stats on how they can move.
        /// </summary>
        /// <param name="name">The name of the state to be set.</param>
        /// <param name="facing">The Direction to be set.</param>
        /// <param name="currentFrame">The start of the spritesheet animation.</param>
        public void setCurrent(string name, Character.Facing facing, Vector2 currentFrame)
        {
            setCurrent(name);
            owner.facing = facing;
            // Replaces the first-frame reset done by setCurrent with the given column and row.
            current.sheet.CurrentFrame = currentFrame;
        }

        /// <summary>
        /// The current Sprite of the animation set.
        /// </summary>
        public SpriteSheet cSheet { get { return current.sheet; } }

        /// <summary>
        /// The specific frame within the current sprite. 
        /// </summary>
        public Vector2 cFrame { get { return current.sheet.CurrentFrame; } set { current.sheet.CurrentFrame = value; } }
    }
}
