/*
 * Loads a texture through a ContentManager and draws it with tint, rotation, origin, scale, flip
 * and layer depth, with a rectangle overlap test, a per-pixel overlap test and timed colour fades.
 * Every content-loading constructor ends in Load, which fetches the texture and copies the tint
 * channels into private integer counters. FadeIn and FadeOut step those counters and rebuild tint
 * from them, so a fade starts from the colour the sprite had at load time. Both fades share one
 * delay timer, and each call advances at most one step.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace Engine
{
    /// <summary>
    ///     This is a basic Sprite object to use in a XNA game
    ///     You can apply a spritesheet to it to make an animation
    ///     Or apply a static image, or even a path of files
    /// </summary>
    public class BaseSprite : GameObject
    {
        public Texture2D image;
        protected ContentManager Content;
        public Color tint = Color.White;
        public float rotation = 0.0f;
        protected Vector2 collisionOffset = Vector2.Zero;
        public Vector2 origin = Vector2.Zero;
        public string assetName;
        public Rectangle collision;
        public Rectangle source;
        public SpriteEffects spriteEffect;
        protected float layerDepth = 0.0f;

        #region New BaseSprite Methods
        /// <summary>
        /// Loads nothing: image, Content and the colour counters keep their defaults.
        /// </summary>
        public BaseSprite()
        {

        }

        //Basic texture without origin / anim possibility, and no collision box offset
        public BaseSprite(ContentManager Content, string assetName, Vector2 pos, Vector2 frameSize)
        {
            this.Content = Content;
            this.assetName = assetName;
            this.Position = pos;
            this.frameSize = frameSize;
            // Load reads Content and assetName, so it has to run after they are stored.
            Load();
        }

        //Basic texture without origin / anim possibility, and no collision box offset, but with a tint
        public BaseSprite(ContentManager Content, string assetName, Vector2 pos, Vector2 frameSize, Color tint)
        {
            this.Content = Content;
            this.assetName = assetName;
            this.Position = pos;
            this.frameSize = frameSize;
            this.tint = tint;
            // Tint is set before Load so the fade counters start from this colour rather than
            // white.
            Load();
        }

        //Basic texture without anim possibility, but with origin  / origin and collision box offset
        public BaseSprite(ContentManager Content, string assetName, Vector2 pos, Vector2 frameSize, Color tint, Vector2 origin, Vector2 collisionOffset)
            : this(Content, assetName, pos, frameSize, tint)
        {
            // Origin is the pivot that Draw uses for rotation and scaling; collisionOffset is only
            // stored here.
            this.origin = origin;
            this.collisionOffset = collisionOffset;
        }

        //Basic texture without anim possibility, but with origin / origin and collision box offset
        //same as previous but this one also takes a collision rectangle size
        public BaseSprite(ContentManager Content, string assetName, Vector2 pos, Vector2 frameSize, Color tint, Vector2 origin, Vector2 collisionOffset, Vector2 collisionRect)
            : this(Content, assetName, pos, frameSize, tint, origin, collisionOffset)
        {
            
        }

        //Same as previous but vars moved to constructor
        public BaseSprite(ContentManager Content, string assetName, Vector2 pos, Vector2 frameSize, Color tint, Vector2 origin, Vector2 collisionOffset, Vector2 collisionRect, float rotation, float scale, int effects, float layerDepth)
            : this(Content, assetName, pos, frameSize, tint, origin, collisionOffset, collisionRect)
        {
            this.rotation = rotation;
            this.scale = scale;
            this.layerDepth = layerDepth;
            // Maps the effects code: 0 flips horizontally, 1 flips vertically, and any other value
            // draws unflipped.
            switch (effects)
            {
                case 0:
                    spriteEffect = SpriteEffects.FlipHorizontally;
                    break;
                case 1:
                    spriteEffect = SpriteEffects.FlipVertically;
                    break;
                case 2:
                    spriteEffect = SpriteEffects.None;
                    break;
                default:
                    spriteEffect = SpriteEffects.None;
                    break;
            }
        }
        #endregion
        #region Load

        void Load()
        {
            // The texture is loaded first because the source rectangle below takes its width and
            // height from image.
            image  = Content.Load<Texture2D>(assetName);

            // FadeOut turns this back to false once alpha reaches zero.
            isActive = true;

            // The integer copies can go past 0 or 255 for one step before being capped, which the
            // byte channels of Color could not hold.
            red = tint.R;
            green = tint.G;
            blue = tint.B;
            alphaValue = tint.A;

            this.source = new Rectangle((int)X, (int)Y, image.Width, image.Height);
        }
        #endregion
        #region Update
        public override void Update(GameTime gameTime)
        {

        }
        #endregion
        #region Draw
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // A null source rectangle draws the whole texture; SpriteSheet overrides this to pass
            // a single frame.
            spriteBatch.Draw(image, Position, null, tint, rotation, origin, scale, spriteEffect, layerDepth);
        }
        #endregion
        #region Collide
        public bool Collide(Rectangle rec1)
        {
            // Tests only the collision rectangle, so transparent parts of the texture inside it
            // still count.
            return this.collision.Intersects(rec1);
        }
        #endregion
        #region PixelBasedCollision
        /* A detailed pixel based collision check */
        public bool isPixelCollision(Rectangle rectangleA, Color[] dataA, Rectangle rectangleB, Color[] dataB)
        {
            // The loops cover only the overlap of the two rectangles. When the rectangles do not
            // overlap, top is at or below bottom or left at or past right, and the method returns
            // false without reading either array.
            int top = Math.Max(rectangleA.Top, rectangleB.Top);
            int bottom = Math.Min(rectangleA.Bottom, rectangleB.Bottom);
            int left = Math.Max(rectangleA.Left, rectangleB.Left);
            int right = Math.Min(rectangleA.Right, rectangleB.Right);

            for (int y = top; y < bottom; y++)
            {
                for (int x = left; x < right; x++)
                {
                    // Each array holds one colour per pixel in row-major order from its
                    // rectangle's top-left corner, so it needs Width*Height entries. For example,
                    // with rectangleA at (10, 20) and width 8, pixel (12, 23) reads index 2 + 3*8
                    // = 26.
                    Color colorA = dataA[(x - rectangleA.Left) + (y - rectangleA.Top) * rectangleA.Width];
                    Color colorB = dataB[(x - rectangleB.Left) + (y - rectangleB.Top) * rectangleB.Width];

                    // A pixel counts only where both sprites are at least partly opaque, and the
                    // first such pixel ends the search.
                    if ((colorA.A != 0) && (colorB.A != 0))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        #endregion
        #region Sprite Fades
        /// <summary>
        /// These ints are the real fade state, seeded from tint by Load; tint is rebuilt from them
        /// on every fade step.
        /// </summary>
        private int alphaValue = 0;
        private int red = 0;
        private int green = 0;
        private int blue = 0;
        /// <summary>
        /// Channels move 2 units per step, and a step fires only after 0.01 s, or 0.02 s after a
        /// FadeOut step. The delay is shared, so switching between FadeIn and FadeOut carries the
        /// remaining time over.
        /// </summary>
        private int fadeIncrement = 2;
        private double fadeDelay = .01;

        public void FadeIn(GameTime gameTime, bool fadeRed = true, bool fadeGreen = true, bool fadeBlue = true)
        {

            // When frames are longer than the delay, the frame rate sets the pace. At 60 updates a
            // second every call steps once, so raising alpha from 0 to 255 takes 128 calls, about
            // 2.1 seconds.
            fadeDelay -= gameTime.ElapsedGameTime.TotalSeconds;

            if (fadeDelay <= 0)
            {
                fadeDelay = .01;

                alphaValue += fadeIncrement;
                // Each flag chooses whether that colour channel moves along with alpha; a false
                // flag leaves the channel at its current counter value.
                if (fadeRed) { red += fadeIncrement; }
                if (fadeGreen) { green += fadeIncrement; }
                if (fadeBlue) { blue += fadeIncrement; }

                // Tint is built before the cap below, so on the step that crosses 255 the counters
                // are clamped only after the colour is made, for example 254 + 2 = 256.
                tint = new Color(red, green, blue, alphaValue);

                if (alphaValue >= 255)
                {
                    alphaValue = 255;
                    if (fadeRed) { red = 255; }
                    if (fadeGreen) { green = 255; }
                    if (fadeBlue) { blue = 255; }
                }
            }
        }
        public void FadeOut(GameTime gameTime, bool fadeRed = true, bool fadeGreen = true, bool fadeBlue = true)
        {

            fadeDelay -= gameTime.ElapsedGameTime.TotalSeconds;

            if (fadeDelay <= 0)
            {
                fadeDelay = .02;

                alphaValue -= fadeIncrement;
                if (fadeRed) { red -= fadeIncrement; }
                if (fadeGreen) { green -= fadeIncrement; }
                if (fadeBlue) { blue -= fadeIncrement; }
                
                tint = new Color(red, green, blue, alphaValue);

                // At zero alpha the counters are clamped and the sprite is marked inactive.
                if (alphaValue <= 0)
                {
                    alphaValue = 0;
                    if (fadeRed) { red = 0; }
                    if (fadeGreen) { green = 0; }
                    if (fadeBlue) { blue = 0; }
                    isActive = false;
                }
            }
        }
        #endregion
    }
}
