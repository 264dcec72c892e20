/*
 * Turns a tile layer's grid into level content through a block-structure table indexed by each
 * cell's map value. Column 2 of the table picks a collision shape, and column 1 picks a player
 * spawn, an enemy, a ledge trigger or a checkpoint. Results go into shared static lists on
 * PlayState, Trigger and the current zone rather than being returned. TileLayer.LoadBlockStructure
 * runs the four loaders in the order collision, player, enemies, triggers. Collision boxes,
 * triggers and checkpoints subtract the camera position at load time, while player and enemy
 * positions use raw grid coordinates, so where the camera sits during loading changes the result.
 */
namespace Vigilante
{
    using System;
    using Microsoft.Xna.Framework;

    public class BlockStructure
    {
        
        /// <summary>
        /// Scans column by column, with x outer and y inner, and adds at most one Box per cell to
        /// the current zone's CollisionHulls; code 0 adds nothing. Box takes a centre, so each case
        /// offsets from the tile's top-left corner.
        /// </summary>
        public static void LoadCollision(TileLayer lyr, int[,] blkStr)
        {
            int tW = TileLayer.tW;
            int tH = TileLayer.tH;
            
            for(int x = 0; x < lyr.map.GetLength(1); x++)
            {
                for(int y = 0; y < lyr.map.GetLength(0); y++)
                {
                    int idx = lyr.map[y,x];
                    // Example with tW = tH = 64 and the camera at the origin: a cell at x = 2, y =
                    // 3 with code 4 gives a 64 by 64 box centred at (2*64+32, 3*64+32) = (160,
                    // 224), covering the whole tile.
                    switch (blkStr[idx, 2])
                    {
                        case 0:
                            break;
                        case 1:
                            // A strip the full tile wide and 10 high, centred 5 below the tile
                            // top, so it lines the top edge.
                            PlayState.tileEngine.CurrentZone.CollisionHulls.Add(new Box(new Vector2(tW, 10), new Vector2(x * tW - (int)PlayState.camera.Position.X + tW / 2, y * tH - (int)PlayState.camera.Position.Y + 5)));
                            break;
                        case 2:
                            // A half-size box centred 48 right of and 48 below the tile's top-left
                            // corner; this offset is fixed and does not follow tW or tH.
                            PlayState.tileEngine.CurrentZone.CollisionHulls.Add(new Box(new Vector2(tW / 2, tH / 2), new Vector2(x * tW - (int)PlayState.camera.Position.X + 48, y * tH - (int)PlayState.camera.Position.Y + 48)));
                            break;
                        case 3:
                            PlayState.tileEngine.CurrentZone.CollisionHulls.Add(new Box(new Vector2(tW, tH / 2), new Vector2(x * tW - (int)PlayState.camera.Position.X + tW / 2, y * tH - (int)PlayState.camera.Position.Y + 48)));
                            break;
                        case 4:
                            PlayState.tileEngine.CurrentZone.CollisionHulls.Add(new Box(new Vector2(tW, tH), new Vector2(x * tW - (int)PlayState.camera.Position.X + tW / 2, y * tH - (int)PlayState.camera.Position.Y + tH/2)));
                            break;
                        case 5:
                            // One and a half tiles tall but centred only 16 below the tile top, so
                            // its top edge sits 0.75 tH above that centre, for example 32 above
                            // the tile top when tH is 64.
                            PlayState.tileEngine.CurrentZone.CollisionHulls.Add(new Box(new Vector2(tW, tH + tH/2), new Vector2(x * tW - (int)PlayState.camera.Position.X + tW / 2, y * tH - (int)PlayState.camera.Position.Y + 16)));
                            break;
                        case 6:
                            // The same thin strip as case 1, moved down half a tile to line the
                            // tile's middle.
                            PlayState.tileEngine.CurrentZone.CollisionHulls.Add(new Box(new Vector2(tW, 10), new Vector2(x * tW - (int)PlayState.camera.Position.X + tW / 2, y * tH - (int)PlayState.camera.Position.Y + tH / 2 + 5)));
                            break;
                        default:
                            // Any other code aborts loading with this exception, and hulls already
                            // added for earlier cells stay in the list.
                            throw new Exception("ERROR: Invalid block structure index");
                    }
                }
            }
        }


        /// <summary>
        /// Every cell whose column-1 code is 1 creates a Player at its top-left, adds it to
        /// UpdateList and overwrites PlayState.player and cCheckPoint. With several such cells,
        /// those fields hold the last one scanned: highest x, then highest y.
        /// </summary>
        public static void LoadPlayer(TileLayer layer, int[,] blkStr)
        {
            for(int x = 0; x < layer.map.GetLength(1); x++)
            {
                for(int y = 0; y < layer.map.GetLength(0); y++)
                {
                    int idx = layer.map[y,x];
                    if(blkStr[idx,1] == 1)
                    {
                        PlayState.player = new Player(new Vector2(x * TileLayer.tW, y * TileLayer.tH));
                        PlayState.UpdateList.Add(PlayState.player);
                        // The starting checkpoint begins two tiles above the spawn cell and is
                        // three tiles tall, spanning the spawn tile and the two above it; its sign
                        // is placed 32 above the tile top.
                        PlayState.cCheckPoint = new Checkpoint(new Vector2(x * TileLayer.tW - (int)PlayState.camera.Position.X, y * TileLayer.tH - (int)PlayState.camera.Position.Y - (TileLayer.tH * 2)), TileLayer.tW, TileLayer.tH*3);
                        PlayState.UpdateList.Add(new Engine.BaseSprite(Game1.CM, "Images/CheckpointSign", new Vector2(x * TileLayer.tW - (int)PlayState.camera.Position.X, y * TileLayer.tH - (int)PlayState.camera.Position.Y - 32), new Vector2(64, 98)));
                    }
                }
            }
        }

        /// <summary>
        /// Adds an Enemy at the top-left corner of each cell whose column-1 code is 2.
        /// </summary>
        public static void LoadEnemies(TileLayer layer, int[,] blkStr)
        {
            for (int x = 0; x < layer.map.GetLength(1); x++)
            {
                for (int y = 0; y < layer.map.GetLength(0); y++)
                {
                    int idx = layer.map[y, x];
                    if (blkStr[idx, 1] == 2)
                    {
                        PlayState.UpdateList.Add(new Enemy(new Vector2(x * TileLayer.tW, y * TileLayer.tH))); 
                    }
                }
            }
        }

        public static void LoadTriggers(TileLayer layer, int[,] blkStr)
        {
            for(int x = 0; x < layer.map.GetLength(1); x++)
            {
                for(int y = 0; y < layer.map.GetLength(0); y++)
                {
                    int idx = layer.map[y,x];
                    // Codes 1 and 2 are handled by LoadPlayer and LoadEnemies, and codes 0 to 3
                    // are listed so they skip the default, which throws for any code below 0 or
                    // above 8.
                    switch (blkStr[idx, 1])
                    {
                        case 0:
                            break;
                        case 1:
                            break;
                        case 2:
                            break;
                        case 3:
                            break;
                        case 4:
                            // Codes 4 and 6 face LEFT on the tile's left edge, and 5 and 7 face
                            // RIGHT on its right edge. Codes 4 and 5 are centred 48 below the tile
                            // top, 6 and 7 only 16 below, and each trigger is half a tile in size.
                            Trigger.LedgeTriggers.Add(new LedgeTrigger(new Vector2(TileLayer.tW / 2, TileLayer.tH / 2), new Vector2(x * TileLayer.tW - (int)PlayState.camera.Position.X, y * TileLayer.tH - (int)PlayState.camera.Position.Y + (48)), LedgeTrigger.Facing.LEFT));
                            break;
                        case 5:
                            Trigger.LedgeTriggers.Add(new LedgeTrigger(new Vector2(TileLayer.tW / 2, TileLayer.tH / 2), new Vector2(x * TileLayer.tW - (int)PlayState.camera.Position.X + TileLayer.tW, y * TileLayer.tH - (int)PlayState.camera.Position.Y + (48)), LedgeTrigger.Facing.RIGHT));
                            break;
                        case 6:
                            Trigger.LedgeTriggers.Add(new LedgeTrigger(new Vector2(TileLayer.tW / 2, TileLayer.tH / 2), new Vector2(x * TileLayer.tW - (int)PlayState.camera.Position.X, y * TileLayer.tH - (int)PlayState.camera.Position.Y + (16)), LedgeTrigger.Facing.LEFT));
                            break;
                        case 7:
                            Trigger.LedgeTriggers.Add(new LedgeTrigger(new Vector2(TileLayer.tW / 2, TileLayer.tH / 2), new Vector2(x * TileLayer.tW - (int)PlayState.camera.Position.X + TileLayer.tW, y * TileLayer.tH - (int)PlayState.camera.Position.Y + (16)), LedgeTrigger.Facing.RIGHT));
                            break;
                        case 8:
                            // The checkpoint area starts two tiles above this cell and is three
                            // tiles tall, and its sign sprite sits 34 above the tile top.
                            new Checkpoint(new Vector2(x * TileLayer.tW - (int)PlayState.camera.Position.X, y * TileLayer.tH - (int)PlayState.camera.Position.Y - (TileLayer.tH * 2)), TileLayer.tW, TileLayer.tH * 3);
                            PlayState.UpdateList.Add(new Engine.BaseSprite(Game1.CM, "Images/CheckpointSign", new Vector2(x * TileLayer.tW - (int)PlayState.camera.Position.X, y * TileLayer.tH - (int)PlayState.camera.Position.Y - 34), new Vector2(64, 98)));
                            break;
                        default:
                            throw new Exception("ERROR: Invalid block structure index");
                    }
                }
            }
        }
    }
}
