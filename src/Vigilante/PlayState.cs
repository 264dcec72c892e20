using System.Collections.Generic;
using Engine;
using Utils;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Vigilante
{
    public class PlayState : GameState
    {
        public static Player player;
        public static Camera camera;
        public static TileEngine tileEngine;
        public static List<GameObject> UpdateList;
        public static Checkpoint cCheckPoint;
        public static HUD playerHUD;
        public static bool isNoGravity;
        public static bool isExit;
        public static bool demoTiles;

        public PlayState()
        {
            // All of these are static, so a new game must not keep the last one's objects
            UpdateList = new List<GameObject>();
            Trigger.LedgeTriggers.Clear();
            isExit = false;

            camera = new Camera(Game1.GD.Viewport);
            tileEngine = new TileEngine();
            tileEngine.CurrentZone = new Zone1();
            camera.Limits = new Rectangle(0, 0, tileEngine.CurrentZone.MapWidth, tileEngine.CurrentZone.MapHeight);

            // Reads the camera and the current zone, so both are set first
            tileEngine.CurrentZone.Layers[0].LoadBlockStructure(Zone1.blockStr);

            // A crate on the floor of the tunnel
            new VaultObject(VaultObject.Type.CRATE, new Vector2(5 * TileLayer.tW, 7 * TileLayer.tH - 43));

            playerHUD = new HUD();
        }

        public override void Update(GameTime GT)
        {
            // By index, because bullets add and remove themselves during the loop
            for (int i = 0; i < UpdateList.Count; i++)
            {
                UpdateList[i].Update(GT);
            }
            playerHUD.Update(GT);

            if (isExit)
            {
                Game1.stateManager.setCurrentState(new MainMenuState());
                Game1.stateManager.cStateName = GameStateManager.StateName.MENU;
            }
        }

        public override void Draw(GameTime GT, SpriteBatch SB)
        {
            // Each layer begins and ends its own batch
            tileEngine.Draw(GT, SB);

            // Objects and the HUD are placed in world coordinates
            SB.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, camera.GetViewMatrix(Vector2.One));
            for (int i = 0; i < UpdateList.Count; i++)
            {
                UpdateList[i].Draw(GT, SB);
            }
            playerHUD.Draw(GT, SB);
            SB.End();
        }
    }
}
