using System.Linq;
using Engine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Vigilante.Tests
{
    public class PlayTests
    {
        TestGame g = TestGame.Get();
        Player P { get { return TestGame.P; } }

        // Standing on the tunnel's floor, the plateau and the first step
        const float TunnelFloor = 418, Plateau = 354, FirstStep = 290;

        Bullet[] Bullets(Character shooter)
        {
            return PlayState.UpdateList.OfType<Bullet>().Where(b => TestGame.Field<Character>(b, "myShooter") == shooter).ToArray();
        }

        Enemy TunnelEnemy { get { return PlayState.UpdateList.OfType<Enemy>().Single(e => e.Y > 300); } }

        [Fact]
        public void NewGameLoadsTheLevel()
        {
            g.Menu();
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            g.Press(Keys.Enter);
            g.Step(30);

            Assert.IsType<PlayState>(g.State);
            Assert.Equal(MediaState.Stopped, MediaPlayer.State);
            TileZone zone = PlayState.tileEngine.CurrentZone;
            Assert.IsType<Zone1>(zone);
            Assert.Equal(zone.Layers[0].map.Cast<int>().Count(id => Zone1.blockStr[id, 2] != 0), zone.CollisionHulls.Count);
            Assert.Equal(new Vector2(74, TunnelFloor), P.Position);
            Assert.Equal(2, PlayState.UpdateList.OfType<Enemy>().Count());
            Assert.Equal(5, Trigger.LedgeTriggers.Count);
            Assert.Equal(2, PlayState.UpdateList.OfType<Checkpoint>().Count());
            Assert.Equal(2, PlayState.UpdateList.Count(o => o.GetType() == typeof(BaseSprite)));
            Assert.Single(PlayState.UpdateList.OfType<VaultObject>());

            Color[] screen = g.DrawFrame();
            Assert.Equal(new Color(0, 220, 0), screen[458 * 800 + 100]);          // health bar
            Assert.Equal(new Color(230, 200, 40), screen[458 * 800 + 520]);       // ammo bar
            Assert.Equal(new Color(0, 200, 230), screen[472 * 800 + 520]);       // magazines bar
            Assert.Equal("18 / 72", TestGame.Field<string>(PlayState.playerHUD, "ammoStr"));
            Assert.Equal(new Color(190, 140, 80), screen[(430 - 32) * 800 + 340]); // crate

            // The camera keeps the player in the middle, inside the map
            Assert.Equal(new Vector2(0, 32), PlayState.camera.Position);
            g.Hold(Keys.D);
            g.Step(60);
            Assert.Equal(P.X - 400, PlayState.camera.Position.X);
            Assert.Equal(32, PlayState.camera.Position.Y);

            // A trash can is a vault object too
            new VaultObject(VaultObject.Type.TRASHCAN, PlayState.camera.Position + new Vector2(600, 300));
            g.Step();
            Assert.Equal(new Color(120, 120, 130), g.DrawFrame()[310 * 800 + 610]);
        }

        [Fact]
        public void RunningStopsAtWallsAndOnTheFloor()
        {
            g.NewGame();
            float start = P.X;
            g.Hold(Keys.D);
            g.Step(10);
            Assert.True(P.Running);
            float x = P.X;
            g.Step(10);
            Assert.Equal(x + 80, P.X);
            g.Step(200);
            Assert.InRange(P.X, 870, 896);      // the plateau's wall at 896
            Assert.Equal(TunnelFloor, P.Y);
            g.Hold(Keys.A);
            g.Step(200);
            Assert.Equal(30, P.X);              // the map's left edge
            g.Hold();
            g.Step();
            Assert.True(P.Standing);
            Assert.Equal(TunnelFloor, P.Y);
        }

        [Fact]
        public void CrouchWhileLeftControlIsHeld()
        {
            g.NewGame();
            g.Hold(Keys.LeftControl);
            g.Step(10);
            Assert.True(P.Crouching);
            Assert.Equal(25, P.collisionHull.Height);
            g.Step(30);
            Assert.True(P.Crouching);
            g.Hold();
            Assert.True(g.Until(() => P.Standing, 30));
            Assert.Equal(50, P.collisionHull.Height);

            // Armed and running, the crouch keeps the gun
            g.Arm();
            g.Hold(Keys.D);
            g.Step(3);
            g.Hold(Keys.D, Keys.LeftControl);
            g.Step();
            Assert.True(P.Crouching);
            Assert.Equal("crouchGun", P.animations.current.name);
        }

        [Fact]
        public void StandJumpAndLongJumpLandBackToStanding()
        {
            g.NewGame();
            // On the plateau, where nothing is overhead
            g.ClimbOutOfShaft();
            g.Hold(Keys.D);
            g.Step(10);
            g.Hold();
            g.Step(2);
            g.Press(Keys.Space);
            Assert.True(P.StandJumping);
            float top = P.Y;
            Assert.True(g.Until(() => { top = System.Math.Min(top, P.Y); return P.Standing; }, 120));
            Assert.InRange(top, Plateau - 64, Plateau - 30);
            g.Step(2);
            Assert.Equal(Plateau, P.Y, 3);

            g.Hold(Keys.D);
            g.Step(3);
            g.Hold(Keys.D, Keys.Space);
            g.Step();
            Assert.True(P.LongJumping);
            float from = P.X;
            g.Hold();
            top = P.Y;
            Assert.True(g.Until(() => { top = System.Math.Min(top, P.Y); return P.Standing; }, 120));
            Assert.True(P.X > from + 100);
            Assert.InRange(top, Plateau - 64, Plateau - 20);
            g.Step(2);
            Assert.Equal(Plateau, P.Y, 3);
        }

        [Fact]
        public void LedgesAreHungFromAndClimbedFromBothSides()
        {
            g.NewGame();
            g.ClimbOutOfShaft();
            Assert.Equal(Plateau, P.Y);
            Assert.True(P.X > 896);

            // S lets go of a ledge
            g.LongJumpLeft();
            Assert.True(P.Hanging);
            Assert.True(P.FacingLeft);
            g.Press(Keys.S);
            Assert.True(P.Standing);
            g.Step(60);
            Assert.Equal(TunnelFloor, P.Y);

            g.ClimbOutOfShaft();
            g.LongJumpLeft();
            Assert.True(P.Hanging);
            g.Press(Keys.W);
            Assert.True(P.Climbing);
            Assert.True(g.Until(() => P.Standing, 300));
            Assert.Equal(FirstStep, P.Y);
            Assert.True(P.X < 832);
        }

        [Fact]
        public void TheGunIsDrawnAndFollowsTheMouse()
        {
            g.NewGame();
            g.Click(3, P.Position + new Vector2(100, 0));
            Assert.True(P.Drawing);
            Assert.True(g.Until(() => P.isArmed, 60));
            Assert.True(P.Standing);

            // Up and to the right, at 60 degrees
            g.Aim(P.Position + new Vector2(100, -173));
            g.Step();
            Assert.Equal("standGun45", P.animations.current.name);
            Assert.Equal(P.Position + new Vector2(100, -173), TestGame.Field<BaseSprite>(P, "cursor").Position);
            Assert.True(P.FacingRight);

            g.Aim(P.Position + new Vector2(-100, 10));
            g.Step();
            Assert.Equal("standGun", P.animations.current.name);
            Assert.True(P.FacingLeft);

            g.Hold(Keys.D);
            g.Step(3);
            Assert.Equal("runGun", P.animations.current.name);
            Assert.True(P.FacingLeft);
            g.Hold();
            g.Step(2);

            g.Click(3, P.Position + new Vector2(100, 0));
            Assert.True(g.Until(() => !P.isArmed, 60));
            Assert.Equal("stand", P.animations.current.name);

            // While running, the right button draws the gun at once
            g.Hold(Keys.D);
            g.Step(3);
            g.Click(3, P.Position + new Vector2(100, 0));
            Assert.True(P.isArmed);
            Assert.StartsWith("runGun", P.animations.current.name);
        }

        [Fact]
        public void ShootingFiresBulletsThatStopAtWallsAndTheMapsEdge()
        {
            g.NewGame();
            g.Arm();

            // Right and a little up, at the tunnel's roof
            g.Click(1, P.Position + new Vector2(400, -47));
            Bullet up = Assert.Single(Bullets(P));
            Assert.Equal(17, P.activeAmmo);
            g.Step();
            Assert.Equal("17 / 72", TestGame.Field<string>(PlayState.playerHUD, "ammoStr"));
            Assert.True(g.Until(() => !PlayState.UpdateList.Contains(up), 15));
            Assert.InRange(up.X, 250, 320);
            Assert.InRange(up.Y, 380, 390);

            // Left, off the map
            g.Step(25);
            g.Click(1, P.Position + new Vector2(-60, -7));
            Bullet left = Assert.Single(Bullets(P));
            Assert.True(g.Until(() => !PlayState.UpdateList.Contains(left), 10));
            Assert.True(left.X < 0);

            // The rest of the magazine, then a click on an empty one
            while (P.activeAmmo > 0)
            {
                g.Step(25);
                g.Click(1, P.Position + new Vector2(0, -200));
            }
            g.Step(25);
            g.Click(1, P.Position + new Vector2(0, -200));
            Assert.Empty(Bullets(P));
            Assert.Equal(0, P.activeAmmo);
        }

        [Fact]
        public void ReloadPutsAPartUsedMagazineAtTheBackAndDropsAnEmptyOne()
        {
            g.NewGame();
            g.Arm();
            // A full magazine is not changed, so the gun still fires at once
            g.Press(Keys.R);
            g.Click(1, P.Position + new Vector2(0, -200));
            Assert.Equal(17, P.activeAmmo);
            g.Step(25);
            g.Press(Keys.R);
            g.Step(90);
            Assert.Equal(17, P.activeAmmo);
            g.Step(20);
            Assert.Equal(18, P.activeAmmo);
            Assert.Equal(5, P.magazines.Count);
            Assert.Equal(17, P.magazines.Last().ammo);
            Assert.Equal(71, P.inactiveAmmo);

            while (P.activeAmmo > 0)
            {
                g.Step(25);
                g.Click(1, P.Position + new Vector2(0, -200));
            }
            g.Step(25);
            g.Press(Keys.R);
            g.Step(110);
            Assert.Equal(4, P.magazines.Count);
            Assert.Equal(18, P.activeAmmo);
            Assert.Equal(53, P.inactiveAmmo);
            Assert.Equal(92 - 23, PlayState.playerHUD.magsSource.Width);
            g.Step();
            Assert.Equal("18 / 53", TestGame.Field<string>(PlayState.playerHUD, "ammoStr"));
        }

        [Fact]
        public void EnemiesTurnUntilTheySeeThePlayerThenShootAndDieOfThreeShots()
        {
            g.NewGame();
            Enemy enemy = TunnelEnemy;
            bool left = false, right = false;
            for (int i = 0; i < 300; i++)
            {
                g.Step();
                left |= enemy.FacingLeft;
                right |= enemy.FacingRight;
            }
            Assert.True(left && right);
            Assert.Empty(Bullets(enemy));

            g.Hold(Keys.D);
            g.Until(() => P.X > 250);
            g.Hold();
            Assert.True(g.Until(() => Bullets(enemy).Length > 0, 400));
            Assert.True(enemy.FacingLeft);

            // Back out of its sight, where its bullets cannot stop the player's
            g.Hold(Keys.A);
            g.Until(() => P.X < 100);
            g.Hold();
            g.Arm();
            g.Until(() => Bullets(enemy).Length == 0);
            Vector2 target = enemy.Position + new Vector2(0, -7);
            g.Click(1, target);
            Assert.True(g.Until(() => enemy.currentHP < 100, 30));
            Assert.Equal(55, enemy.currentHP);
            g.Step();
            Assert.Equal(55, TestGame.Field<Rectangle>(enemy, "src").Width);
            g.Step(25);
            g.Click(1, target);
            Assert.True(g.Until(() => enemy.currentHP < 55, 30));
            Assert.Equal(10, enemy.currentHP);
            g.Step(25);
            g.Click(1, target);
            Assert.True(g.Until(() => !PlayState.UpdateList.Contains(enemy), 30));
        }

        [Fact]
        public void EnemyBulletsHurtAndTheHealthComesBackSlowly()
        {
            g.NewGame();
            g.Hold(Keys.D);
            g.Until(() => P.X > 250);
            g.Hold();
            Assert.True(g.Until(() => P.currentHP < 100, 2000));
            Assert.Equal(75, P.currentHP);

            // Out of the enemy's sight
            g.Hold(Keys.A);
            g.Step(40);
            g.Hold();
            int hp = P.currentHP;
            g.Step(50);
            Assert.Equal(hp + 1, P.currentHP);
            Assert.Equal(P.currentHP * 2, TestGame.Field<Rectangle>(PlayState.playerHUD, "healthSource").Width);
        }

        [Fact]
        public void DyingPutsThePlayerBackAtTheLastCheckpointWithWhatItStored()
        {
            g.NewGame();
            Checkpoint start = PlayState.cCheckPoint;
            // Out of the shaft onto the plateau, where the checkpoint stores the player's health
            g.Hold(Keys.D);
            g.Until(() => P.X > 880, 200);
            g.Hold();
            g.Step(5);
            g.Press(Keys.Space);
            g.Press(Keys.W);
            int hp = 0;
            Assert.True(g.Until(() => { hp = P.currentHP; return PlayState.cCheckPoint != start; }, 300));
            Assert.Equal(new Vector2(896, 192), PlayState.cCheckPoint.Position);
            g.Until(() => P.Standing, 300);

            g.Arm();
            g.Click(1, P.Position + new Vector2(200, -7));
            g.Hold(Keys.D);
            g.Step(40);
            g.Hold();
            g.Step(2);
            Assert.Equal(17, P.activeAmmo);

            CharUtils.hurt(P, P.currentHP);
            g.Step();
            Assert.Equal(928, P.X);
            Assert.Equal(hp, P.currentHP);
            Assert.Equal(18, P.activeAmmo);
            g.Step(10);
            Assert.Equal(Plateau, P.Y);
        }

        [Fact]
        public void TheLevelPlaysFromStartToExitAndNewGameStartsAfresh()
        {
            g.NewGame();
            g.ClimbOutOfShaft();
            g.LongJumpLeft();
            g.Press(Keys.W);
            g.Until(() => P.Standing, 300);
            for (int step = 0; step < 3; step++)
            {
                g.ClimbLeft();
            }
            Assert.Equal(98, P.Y, 3);
            g.Hold(Keys.A);
            Assert.True(g.Until(() => g.State is MainMenuState, 200));
            Assert.InRange(P.X, 30, 64);

            g.Hold();
            g.Press(Keys.Enter);
            g.Step(30);
            Assert.IsType<PlayState>(g.State);
            Assert.False(PlayState.isExit);
            Assert.Equal(new Vector2(74, TunnelFloor), P.Position);
            Assert.Equal(5, Trigger.LedgeTriggers.Count);
            Assert.Equal(2, PlayState.UpdateList.OfType<Enemy>().Count());
        }
    }
}
