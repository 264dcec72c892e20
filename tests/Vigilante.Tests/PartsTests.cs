using System;
using Engine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Utils;
using Xunit;

namespace Vigilante.Tests
{
    public class PartsTests
    {
        TestGame g = TestGame.Get();
        static readonly GameTime Tick = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1 / 60.0));

        /// <summary>
        /// Draws into a 200 by 200 target with Game1.spriteBatch begun, and reads it back
        /// </summary>
        static Color[] Render(Action draw)
        {
            RenderTarget2D target = new RenderTarget2D(Game1.GD, 200, 200);
            Game1.GD.SetRenderTarget(target);
            Game1.GD.Clear(Color.Black);
            Game1.spriteBatch.Begin();
            draw();
            Game1.spriteBatch.End();
            Game1.GD.SetRenderTarget(null);
            Color[] pixels = new Color[200 * 200];
            target.GetData(pixels);
            target.Dispose();
            return pixels;
        }

        [Fact]
        public void BoxesCollideAndResolveApart()
        {
            Box a = new Box(20, 20, new Vector2(100, 100));
            Box b = new Box(20, 20, new Vector2(115, 100));
            Assert.True(SATCollision.isCollision(a, b));
            Vector2 push = SATCollision.resolution(a, b);
            Assert.Equal(5, push.Length(), 3);
            a.Location += push;
            Assert.False(SATCollision.isCollision(a, b));

            Box far = new Box(20, 20, new Vector2(100, 130));
            Assert.False(SATCollision.isCollision(b, far));
            Assert.Equal(Vector2.Zero, SATCollision.resolution(b, far));

            // As far from the origin on either side of it
            Box west = new Box(20, 20, new Vector2(-100, 50)), east = new Box(20, 20, new Vector2(100, 50));
            Assert.False(SATCollision.isCollision(west, east));
            Assert.Equal(Vector2.Zero, SATCollision.resolution(west, east));

            Polygon pentagon = new Polygon(5, new Vector2(100, 100), new Vector2(20, 20));
            Assert.True(SATCollision.isCollision(pentagon, new Box(4, 4, new Vector2(100, 100))));
            Assert.False(SATCollision.isCollision(pentagon, new Box(4, 4, new Vector2(100, 125))));
        }

        [Theory]
        [InlineData(Triangle.Rotations.ROT0, 82, 82)]
        [InlineData(Triangle.Rotations.ROT90, 118, 82)]
        [InlineData(Triangle.Rotations.ROT180, 82, 118)]
        [InlineData(Triangle.Rotations.ROT270, 82, 82)]
        public void TrianglesCollideOnlyInsideTheirSlope(Triangle.Rotations rotation, int cornerX, int cornerY)
        {
            Triangle triangle = new Triangle(new Vector2(40, 40), new Vector2(100, 100), rotation);
            Assert.True(SATCollision.isCollision(triangle, new Box(4, 4, new Vector2(100, 100))));
            Assert.False(SATCollision.isCollision(triangle, new Box(4, 4, new Vector2(cornerX, cornerY))));

            // Moving it keeps its rotation
            triangle.Location = new Vector2(300, 300);
            Assert.False(SATCollision.isCollision(triangle, new Box(4, 4, new Vector2(cornerX + 200, cornerY + 200))));
            Assert.True(SATCollision.isCollision(triangle, new Box(4, 4, new Vector2(300, 300))));
        }

        [Fact]
        public void DiamondsLeaveTheirCornersFree()
        {
            Diamond diamond = new Diamond(new Vector2(40, 40), new Vector2(300, 100));
            Assert.True(SATCollision.isCollision(diamond, new Box(4, 4, new Vector2(300, 100))));
            Assert.True(SATCollision.isCollision(diamond, new Box(4, 4, new Vector2(300, 84))));
            Assert.False(SATCollision.isCollision(diamond, new Box(4, 4, new Vector2(284, 84))));
            Assert.False(SATCollision.isCollision(diamond, new Box(4, 4, new Vector2(316, 116))));
            // Its edges cross the line y = x through the origin
            Assert.True(SATCollision.isCollision(new Diamond(new Vector2(40, 40), new Vector2(100, 100)), new Box(4, 4, new Vector2(100, 100))));
        }

        [Fact]
        public void BoxContainsPointsStrictlyInside()
        {
            Box box = new Box(20, 20, new Vector2(100, 100));
            Assert.True(box.contains(new Vector2(109, 91)));
            Assert.False(box.contains(new Vector2(110, 100)));
            Assert.False(box.contains(new Vector2(100, 111)));
        }

        [Fact]
        public void LedgeTriggersCatchOnlyAPlayerFacingTheLedge()
        {
            Player player = new Player(new Vector2(20, 20));
            Vector2 at = player.collisionHull.Location;
            LedgeTrigger left = new LedgeTrigger(new Vector2(32, 32), at, LedgeTrigger.Facing.LEFT);
            LedgeTrigger right = new LedgeTrigger(new Vector2(32, 32), at, LedgeTrigger.Facing.RIGHT);
            Trigger plain = new Trigger(new Vector2(32, 32), at);

            player.facing = Character.Facing.RIGHT;
            Assert.True(left.canTrigger(player));
            Assert.False(right.canTrigger(player));
            player.facing = Character.Facing.LEFT;
            Assert.False(left.canTrigger(player));
            Assert.True(right.canTrigger(player));
            Assert.True(plain.canTrigger(player));

            LedgeTrigger away = new LedgeTrigger(new Vector2(32, 32), at + new Vector2(200, 0), LedgeTrigger.Facing.RIGHT);
            Assert.False(away.canTrigger(player));
        }

        [Fact]
        public void PolygonDrawsItsEdgesInHotPink()
        {
            Box box = new Box(100, 60, new Vector2(100, 100));
            Color[] pixels = Render(() => box.Draw());
            Assert.Contains(Color.HotPink, new[] { pixels[69 * 200 + 100], pixels[70 * 200 + 100] });
            Assert.Contains(Color.HotPink, new[] { pixels[100 * 200 + 49], pixels[100 * 200 + 50] });
            Assert.Equal(Color.Black, pixels[100 * 200 + 100]);
            Assert.Equal(Color.Black, pixels[20 * 200 + 20]);
        }

        [Fact]
        public void SpritesDrawFadeAndOverlap()
        {
            BaseSprite crate = new BaseSprite(Game1.CM, "Images/Crate", new Vector2(10, 20), new Vector2(44, 43));
            Color[] pixels = Render(() => crate.Draw(Tick, Game1.spriteBatch));
            Assert.Equal(new Color(190, 140, 80), pixels[30 * 200 + 20]);
            Assert.Equal(Color.Black, pixels[30 * 200 + 60]);

            // Fades start from the load-time tint; fading out steps every other update at 60 a second
            BaseSprite grey = new BaseSprite(Game1.CM, "Images/Crate", Vector2.Zero, new Vector2(44, 43), new Color(100, 100, 100));
            grey.FadeOut(Tick);
            grey.FadeOut(Tick);
            Assert.Equal(new Color(98, 98, 98, 253), grey.tint);
            for (int i = 0; i < 300 && grey.isActive; i++)
                grey.FadeOut(Tick);
            Assert.False(grey.isActive);
            Assert.Equal(0, grey.tint.A);
            // The delay is shared, so the first FadeIn only uses up what FadeOut left
            grey.FadeIn(Tick, false);
            Assert.Equal(0, grey.tint.A);
            grey.FadeIn(Tick, false);
            Assert.Equal(new Color(0, 2, 2, 2), grey.tint);

            crate.collision = new Rectangle(10, 20, 44, 43);
            Assert.True(crate.Collide(new Rectangle(50, 60, 10, 10)));
            Assert.False(crate.Collide(new Rectangle(54, 20, 10, 10)));

            // Two 2 by 2 images overlapping on one pixel, at (1, 1)
            Color[] opaque = { Color.White, Color.White, Color.White, Color.White };
            Color[] hollow = { Color.Transparent, Color.White, Color.White, Color.White };
            Rectangle a = new Rectangle(0, 0, 2, 2), b = new Rectangle(1, 1, 2, 2);
            Assert.True(crate.isPixelCollision(a, opaque, b, opaque));
            Assert.False(crate.isPixelCollision(a, opaque, b, hollow));
            Assert.False(crate.isPixelCollision(a, opaque, new Rectangle(2, 2, 2, 2), opaque));
        }

        SpriteSheet Sheet(bool loop)
        {
            // 6 columns and 3 rows, a frame every 10 ms: one frame an update
            SpriteSheet sheet = new SpriteSheet(Game1.CM, "Animations/StandJump", Vector2.Zero, new Vector2(60), new Vector2(360, 180), Color.White, 10);
            sheet.loop = loop;
            return sheet;
        }

        [Fact]
        public void SpriteSheetsStepForwardAndBackOverRowsAndLoopOrStop()
        {
            SpriteSheet once = Sheet(false);
            for (int i = 0; i < 6; i++)
                once.Update(Tick);
            Assert.Equal(new Vector2(0, 1), once.CurrentFrame);
            Assert.Equal(new Rectangle(300, 0, 60, 60), once.source);
            for (int i = 0; i < 11; i++)
                once.Update(Tick);
            Assert.Equal(new Vector2(5, 2), once.CurrentFrame);
            Assert.True(once.isFinished);
            once.Update(Tick);
            Assert.Equal(new Vector2(5, 2), once.CurrentFrame);
            Assert.True(once.isFinished);

            SpriteSheet looping = Sheet(true);
            looping.CurrentFrame = new Vector2(4, 2);
            looping.Update(Tick);
            Assert.True(looping.isFinished);
            looping.Update(Tick);
            Assert.Equal(Vector2.Zero, looping.CurrentFrame);
            Assert.False(looping.isFinished);

            looping.isBackward = true;
            looping.Update(Tick);
            Assert.Equal(new Vector2(5, 2), looping.CurrentFrame);
            looping.CurrentFrame = new Vector2(0, 1);
            looping.Update(Tick);
            Assert.Equal(new Vector2(5, 0), looping.CurrentFrame);

            // Backward, a sheet that does not loop stops on its first frame
            once.isBackward = true;
            once.CurrentFrame = new Vector2(1, 0);
            once.Update(Tick);
            once.Update(Tick);
            Assert.Equal(Vector2.Zero, once.CurrentFrame);

            // Built whole, a sheet draws at the scale it was given
            SpriteSheet big = new SpriteSheet(Game1.CM, "Animations/StandJump", Vector2.Zero, Vector2.Zero, Color.White, new Vector2(60), new Vector2(360, 180), new Vector2(60), Vector2.Zero, Vector2.Zero, 10, 0f, 2f, 2);
            Assert.Equal(new Color(40, 90, 230), Render(() => big.Draw(Tick, Game1.spriteBatch))[100 * 200 + 100]);
        }

        [Fact]
        public void AnimationsSwitchByNameAndHandTheirHullToTheOwner()
        {
            Character owner = new Character(new Vector2(100, 100));
            Animation animations = owner.animations;
            Box hull = new Box(20, 50, Vector2.Zero);
            animations.add("run", Sheet(true), hull, true, new Vector2(-5, 3));
            animations.add("jump", Sheet(false), new Box(10, 60, Vector2.Zero));
            Assert.Throws<Exception>(() => animations.add("run", Sheet(true), hull));

            animations.setCurrent("run");
            Assert.Same(hull, owner.collisionHull);
            Assert.Equal(new Vector2(-5, 3), owner.collisionHull.Offset);
            Assert.Equal(20 + owner.speedLimit * 8, owner.boundingBox.Width);
            Assert.Equal(new Vector2(70, 70), animations.cSheet.Position);

            animations.cFrame = new Vector2(3, 1);
            animations.setCurrent("run");
            Assert.Equal(new Vector2(3, 1), animations.cFrame);
            animations.setCurrent("run", Character.Facing.LEFT);
            Assert.Equal(Vector2.Zero, animations.cFrame);
            Assert.True(owner.FacingLeft);

            Assert.Throws<Exception>(() => animations.setCurrent("fly"));
            Assert.Equal("run", animations.current.name);
        }

        [Fact]
        public void CameraStaysInsideItsLimitsAndSeesWhatIsOnScreen()
        {
            new Zone1(); // 64 pixel tiles
            Camera camera = new Camera(new Viewport(0, 0, 800, 480));
            camera.Limits = new Rectangle(0, 0, 1280, 512);
            camera.LookAt(new Vector2(100, 100));
            Assert.Equal(Vector2.Zero, camera.Position);
            camera.LookAt(new Vector2(1200, 500));
            Assert.Equal(new Vector2(480, 32), camera.Position);
            camera.LookAt(new Vector2(640, 260));
            Assert.Equal(new Vector2(240, 20), camera.Position);
            Assert.Equal(new Point(3, 0), camera.min);
            Assert.Equal(new Point(17, 8), camera.max);

            BaseSprite seen = new BaseSprite(Game1.CM, "Images/Crate", new Vector2(1000, 400), new Vector2(44, 43));
            BaseSprite unseen = new BaseSprite(Game1.CM, "Images/Crate", new Vector2(1100, 400), new Vector2(44, 43));
            Assert.True(camera.canSee(seen));
            Assert.False(camera.canSee(unseen));
            Assert.True(camera.canSee(new Box(20, 20, new Vector2(1020, 400))));
            Assert.True(camera.canSee(new Box(20, 20, new Vector2(1035, 400))));   // partly on screen
            Assert.False(camera.canSee(new Box(20, 20, new Vector2(1055, 400))));
        }

        [Fact]
        public void CheckpointsStoreOnceAndRestoreOnlyWhatTheyStored()
        {
            g.NewGame();
            Player player = TestGame.P;
            Checkpoint checkpoint = new Checkpoint(new Vector2(500, 300), 64, 192);
            Vector2 at = player.Position;
            player.currentHP = 0;
            checkpoint.restore(player);
            Assert.Equal(at, player.Position);
            Assert.Equal(0, player.currentHP);

            player.currentHP = 80;
            checkpoint.store(player);
            Assert.Same(checkpoint, PlayState.cCheckPoint);
            player.currentHP = 40;
            checkpoint.store(player);
            player.currentHP = 0;
            checkpoint.restore(player);
            Assert.Equal(80, player.currentHP);
            Assert.Equal(new Vector2(532, 460), player.Position);
        }

        [Fact]
        public void HealingStopsAtMaxHP()
        {
            Character character = new Character(Vector2.Zero);
            CharUtils.hurt(character, 30);
            Assert.Equal(70, character.currentHP);
            CharUtils.heal(character, 20);
            Assert.Equal(90, character.currentHP);
            CharUtils.heal(character, 20);
            Assert.Equal(100, character.currentHP);
        }
    }
}
