/*
 * Abstract base for objects that are updated and drawn each frame, holding a position, a frame
 * size, an optional collision polygon and a scale. Edge properties are derived from Position and
 * the virtual Width and Height, so a subclass that overrides those two also changes Right and
 * Bottom.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Vigilante;

namespace Engine
{
    public abstract class GameObject
    {
        public bool isActive;
        public bool isDebug;
        public Vector2 Position;
        protected Vector2 frameSize;
        public Polygon collisionHull;
        public float scale = 1f;

        protected GameObject() { }

        public abstract void Update(GameTime gameTime);

        public abstract void Draw(GameTime gameTime, SpriteBatch spriteBatch);

        public virtual void RemoveSelf() { }

        /// <summary>
        /// Width and Height come from frameSize unless overridden; with frameSize left at zero,
        /// Right equals Left and Bottom equals Top.
        /// </summary>
        public virtual float Width { get { return frameSize.X; } }

        public virtual float Height { get { return frameSize.Y; } }

        public virtual Vector2 Center { get { return new Vector2(X, Y); } }

        public virtual float Left { get { return X; } }

        public virtual float Right { get { return X + Width; } }

        public virtual float Top { get { return Y; } }

        public virtual float Bottom { get { return Y + Height; } }

        public float X
        {
            get { return Position.X; }
            set { Position.X = value; }
        }

        public float Y
        {
            get { return Position.Y; }
            set { Position.Y = value; }
        }
    }
}
