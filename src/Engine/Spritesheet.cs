/*
 * Plays an animation from a texture cut into equal frames, advancing one frame at a time on a
 * millisecond timer. Frames run across each row and then down, forward or backward, and play
 * either loops or stops on the last frame. Each constructor runs BaseSprite's loading first and
 * then this class's own Load, which turns the sheet and frame sizes into a frame count and the
 * first source rectangle. Update points source at the current frame, advances the frame and sets
 * isFinished. Draw passes source to the sprite batch so only that frame appears.
 */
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
    ///     This class is the "sister class" to the Sprite class
    ///     This class uses a spritesheet instead of a single static image
    /// </summary>
    public class SpriteSheet : BaseSprite
    {
        /// <summary>
        /// When false, forward play stops on the last frame and isFinished stays true.
        /// </summary>
        public bool loop;
        Vector2 rectStart = Vector2.Zero;
        Vector2 sheetSize;
        /// <summary>
        /// Milliseconds gathered toward the next frame; any time left over carries into the next
        /// frame.
        /// </summary>
        int timeSinceLastFrame = 0;
        int millisecondsPerFrame = 1;
        /// <summary>
        /// Frames per row in X and number of rows in Y, computed by Load.
        /// </summary>
        Vector2 numFrames = Vector2.Zero;
        /// <summary>
        /// Column and row of the frame, not a pixel position.
        /// </summary>
        private Vector2 currentFrame = Vector2.Zero;
        public bool isBackward = false;
        public bool isFinished = false;

        #region New SpriteSheet Methods
        public SpriteSheet()
        {

        }

        public SpriteSheet(ContentManager Content, string assetName, Vector2 pos, Vector2 frameSize, Vector2 sheetSize)
            : base(Content, assetName, pos, frameSize)
        {
            this.sheetSize = sheetSize;
            // This is the class's own private Load; BaseSprite's Load has already run from the
            // base constructor.
            Load();
        }

        public SpriteSheet(ContentManager Content, string assetName, Vector2 pos, Vector2 frameSize, Vector2 sheetSize, Color tint)
            : base(Content, assetName, pos, frameSize, tint)
        {
            this.sheetSize = sheetSize;
            Load();
        }

        public SpriteSheet(ContentManager Content, string assetName, Vector2 pos, Vector2 frameSize, Vector2 sheetSize, Color tint, int millisecondsPerFrame)
            : base(Content, assetName, pos, frameSize, tint)
        {
            this.sheetSize = sheetSize;
            this.millisecondsPerFrame = millisecondsPerFrame;
            Load();
        }

        public SpriteSheet(ContentManager Content, string assetName, Vector2 pos, Vector2 frameSize, Vector2 sheetSize, Color tint, Vector2 origin, Vector2 collisionOffset)
            : base(Content, assetName, pos, frameSize, tint, origin, collisionOffset)
        {
            this.sheetSize = sheetSize;
            Load();
        }

        public SpriteSheet(ContentManager Content, string assetName, Vector2 pos, Vector2 rectStart, Color tint, Vector2 frameSize, Vector2 sheetSize, Vector2 collisionRect, Vector2 collisionOffset, Vector2 origin, int millisecondsPerFrame, float rotation, float scale, int effects, float layerDepth = 0.0f)
            : base(Content, assetName, pos, frameSize, tint, origin, collisionOffset, collisionRect, rotation, scale, effects, layerDepth)
        {
            this.sheetSize = sheetSize;
            this.millisecondsPerFrame = millisecondsPerFrame;
            // rectStart gives the column and row of the frame used for the first source rectangle.
            this.rectStart = rectStart;
            this.currentFrame = rectStart;
            this.timeSinceLastFrame = 0;
            Load();
        }
        #endregion

        void Load()
        {
            // Dividing the sheet size by the frame size counts frames, so a 256 by 128 sheet with
            // 64 by 64 frames gives 4 columns and 2 rows.
            numFrames = sheetSize / frameSize;
            this.source = new Rectangle((int)(rectStart.X * frameSize.X), (int)(rectStart.Y * frameSize.Y), (int)frameSize.X, (int)frameSize.Y);
        }

        public override void Update(GameTime gameTime)
        {
            // Source is taken from the frame as it stands before this update advances it, so a new
            // frame shows from the next Update. The CurrentFrame setter, by contrast, updates
            // source at once.
            source.X = (int)(currentFrame.X * frameSize.X);
            source.Y = (int)(currentFrame.Y * frameSize.Y);

            if (!isBackward)
            {
                // Forward play runs while looping, or until a non-looping sheet reaches its last
                // frame.
                if (loop || (!loop && !isFinished))
                {
                    PlayForward(gameTime);
                }
                
            }
            else
            {
                // Reverse play ignores loop and isFinished at this point; PlayReverse decides
                // whether to wrap.
                PlayReverse(gameTime);
            }

            // isFinished turns true on the bottom-right frame and false again on the first frame,
            // so on a looping sheet it toggles every cycle.
            if (currentFrame == new Vector2(numFrames.X - 1, numFrames.Y - 1))
                isFinished = true;
            if (currentFrame == Vector2.Zero)
                isFinished = false;
        }

        public void PlayForward(GameTime gameTime)
        {
            timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
            // The test is strictly greater. With 100 ms per frame and 16 ms updates, the seventh
            // update reaches 112, advances one frame and keeps 12 ms; at most one frame advances
            // per call however much time has passed.
            if (timeSinceLastFrame > millisecondsPerFrame)
            {
                timeSinceLastFrame -= millisecondsPerFrame;

                ++currentFrame.X;
                // With 4 columns and 2 rows, frame (3,0) goes to (0,1). Frame (3,1) goes to (0,0)
                // when looping, or otherwise stays clamped at (3,1).
                if (currentFrame.X >= numFrames.X)
                {
                    currentFrame.X = 0;
                    ++currentFrame.Y;
                    if (currentFrame.Y >= numFrames.Y)
                    {
                        if (loop)
                            currentFrame.Y = 0;
                        else
                        {
                            currentFrame.X = numFrames.X - 1;
                            currentFrame.Y = numFrames.Y - 1;
                        }
                    }
                }
            }

        }

        public void PlayReverse(GameTime gameTime)
        {
            timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
            if (timeSinceLastFrame > millisecondsPerFrame)
            {
                timeSinceLastFrame -= millisecondsPerFrame;

                --currentFrame.X;
                // Mirrors forward play: stepping left from column 0 moves to the last column of
                // the row above, and from the top row a looping sheet wraps to the last row, while
                // any other stays on the first frame.
                if (currentFrame.X < 0)
                {
                    currentFrame.X = numFrames.X - 1;
                    --currentFrame.Y;
                    if (currentFrame.Y < 0)
                    {
                        if (loop)
                            currentFrame.Y = numFrames.Y - 1;
                        else
                            currentFrame = Vector2.Zero;
                    }
                }
            }

        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Unlike BaseSprite.Draw, this passes source so only the current frame is drawn.
            spriteBatch.Draw(image, Position, source, tint, rotation, origin, scale, spriteEffect, layerDepth);
        }

        public Vector2 CurrentFrame
        {
            get { return currentFrame; }
            // Setting the frame updates source immediately, so a frame chosen from outside shows
            // on the next Draw even before Update runs.
            set
            {
                currentFrame = value;
                source.X = (int)(currentFrame.X * frameSize.X);
                source.Y = (int)(currentFrame.Y * frameSize.Y);
            }
        }

    }
}
