/*
 * Represents a crate or trash can drawn from a 44 by 43 sprite. Constructing one with a type adds
 * it to PlayState.UpdateList, so it joins the per-frame loop at once. Update copies Position onto
 * the sprite before Draw renders it, and Center is measured from the sprite.
 */
namespace Vigilante
{
    using System;
    using Engine;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;

    public class VaultObject : GameObject
    {
        public enum Type { CRATE, TRASHCAN };
        private BaseSprite img;

        /// <summary>
        /// Leaves img null and does not register the object, so Update, Draw and Center would throw
        /// until img is set.
        /// </summary>
        public VaultObject()
        {
        }

        public VaultObject(Type type, Vector2 pos)
        {
            Position = pos;
            switch (type)
            {
                case Type.CRATE:
                    img = new BaseSprite(Game1.CM, "Images/Crate", pos, new Vector2(44, 43));
                    break;
                case Type.TRASHCAN:
                    img = new BaseSprite(Game1.CM, "Images/TrashCan", pos, new Vector2(44, 43));
                    break;
                default:
                    throw new Exception("Invalid Vault Object type: " + type);
            }
            PlayState.UpdateList.Add(this);
        }

        public override void Update(GameTime gameTime)
        {
            img.Position = Position;
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            img.Draw(gameTime, spriteBatch);
        }

        public void drawTrigger()
        {
        }

        public override Vector2 Center
        {
           get { return new Vector2(img.X + img.Width / 2, img.Y + img.Height / 2); }
        }
    }
}
