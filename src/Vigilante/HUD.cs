/*
 * Draws a screen overlay with the player's health bar, an ammo bar over its background, a magazine
 * strip and an ammo count. Update reads PlayState.player and the camera each frame, so both must
 * exist before the first Update. Bars shrink by cutting the width of the source rectangle rather
 * than by scaling. Each element sits at a fixed offset plus the camera position, so it keeps the
 * same place relative to the camera while the view scrolls. Draw does not call Begin or End, so it
 * must run inside a batch the caller has already begun.
 */
using Engine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Vigilante
{
    public class HUD : GameObject
    {
        public BaseSprite health;
        public BaseSprite currentAmmo;
        public BaseSprite currentAmmoBG;
        public BaseSprite mags;
        /// <summary>
        /// Each source rectangle starts as the whole sprite, and ammoBGSource is never narrowed
        /// here.
        /// </summary>
        Rectangle healthSource, ammoSource, ammoBGSource;
        public Rectangle magsSource;
        SpriteFont font;
        string ammoStr;


        public HUD(){
            health = new BaseSprite(Game1.CM, "Images/healthHUD", new Vector2(90, 450), new Vector2(200, 16));
            healthSource = new Rectangle(0, 0, (int)health.Width, (int)health.Height);
            currentAmmo = new BaseSprite(Game1.CM, "Images/ammoHUD", new Vector2(507, 452), new Vector2(108, 13));
            ammoSource = new Rectangle(0, 0, (int)currentAmmo.Width, (int)currentAmmo.Height);
            currentAmmoBG = new BaseSprite(Game1.CM, "Images/ammoBGHUD", new Vector2(500, 450), new Vector2(122, 17));
            ammoBGSource = new Rectangle(0, 0, (int)currentAmmoBG.Width, (int)currentAmmoBG.Height);
            mags = new BaseSprite(Game1.CM, "Images/magsHUD", new Vector2(512, 470), new Vector2(92, 5));
            magsSource = new Rectangle(0, 0, (int)mags.Width, (int)mags.Height);
            ammoStr = "0";
            font = Game1.CM.Load<SpriteFont>("ammoFont");
            
        }

        public override void Update(GameTime gameTime)
        {
            // Two pixels per hit point, so 50 HP shows 100 of the bar's 200 pixels.
            healthSource.Width = PlayState.player.currentHP * 2;
            // Six pixels per round, so the 108-pixel bar is fully shown at 18 rounds.
            ammoSource.Width = PlayState.player.activeAmmo * 6;
            ammoStr = PlayState.player.activeAmmo.ToString() + " / " + PlayState.player.inactiveAmmo.ToString();
            health.X = PlayState.camera.Position.X + 90;
            health.Y = PlayState.camera.Position.Y + 450;
            currentAmmoBG.X = PlayState.camera.Position.X + 500;
            currentAmmoBG.Y = PlayState.camera.Position.Y + 450;
            currentAmmo.X = PlayState.camera.Position.X + 507;
            currentAmmo.Y = PlayState.camera.Position.Y + 452;
            mags.X = PlayState.camera.Position.X + 512;
            mags.Y = PlayState.camera.Position.Y + 470;
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(health.image, health.Position, healthSource, Color.White);
            spriteBatch.Draw(currentAmmoBG.image, currentAmmoBG.Position, ammoBGSource, Color.White);
            spriteBatch.Draw(currentAmmo.image, currentAmmo.Position, ammoSource, Color.White);
            spriteBatch.Draw(mags.image, mags.Position, magsSource, Color.White);
            spriteBatch.DrawString(font, ammoStr, new Vector2(PlayState.camera.Position.X + 630, PlayState.camera.Position.Y + 450), Color.Black);
        }
    }
}
