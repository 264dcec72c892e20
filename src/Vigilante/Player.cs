/*
 * Runs the controllable character each frame. When the player is not dead, Update runs five steps
 * in a fixed order: a state dispatch to PlayerUpdates, keyboard movement with camera tracking,
 * collision push-out against the current zone's hulls, mouse aiming with shooting and timed
 * reloads, and per-state actions such as jump impulses and scripted climb nudges. currentState is
 * the shared switch that every step reads through the boolean properties at the end. The magazine
 * at index 0 of magazines is treated as the loaded one, and the rest count as inactive ammo.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Engine;
using Utils;
using Microsoft.Xna.Framework.Media;

namespace Vigilante
{
    public class Player : Character
    {
        /// <summary>
        /// When true, the crosshair is drawn, UpdateCombat runs, and running no longer turns the
        /// player, because the mouse decides facing instead.
        /// </summary>
        public bool isArmed;
        public State currentState = State.STAND;
        
        //Sounds
        SoundEffect shootSound, reloadSound, emptyClip;

        //Animations
        BaseSprite cursor;
        /// <summary>
        /// Sum of ammo in every magazine after index 0. Only the constructor and reload recompute
        /// it, so it can lag behind other changes to the list.
        /// </summary>
        int _inactiveAmmo;
        public int activeAmmo
        {
            get
            {
                return currentMag.ammo;
            }
        }
        public int inactiveAmmo
        {
            get
            {
                return _inactiveAmmo;
            }
        }
        /// <summary>
        /// Every value except DEAD has a case in UpdateState. DEAD never reaches that switch
        /// because Update skips all steps while isDead is true.
        /// </summary>
        public enum State
        {
            RUN,
            STAND,
            STANDJUMP,
            JUMP,
            CLIMB,
            CROUCH,
            DRAW,
            HANG,
            DEAD
        }

        public Player()
        {
            
        }

        public Player(Vector2 position)
            : base(position)
        {
            speedLimit = 8.0f;

            // The loop starts at 1 so the loaded magazine is left out of the inactive count.
            for (int i = 1; i < magazines.Count; i++)
            {
                _inactiveAmmo += magazines[i].ammo;
            }
            cursor = new BaseSprite(Game1.CM, "Images/crosshair", new Vector2(0, 0), new Vector2(50, 50), Color.White, new Vector2(25,25), Vector2.Zero, Vector2.Zero, 0, .75f, 2, 0);

            //Load sounds
            shootSound = Game1.CM.Load<SoundEffect>("Sounds/Shoot");
            reloadSound = Game1.CM.Load<SoundEffect>("Sounds/Reload");
            emptyClip = Game1.CM.Load<SoundEffect>("Sounds/EmptyGun");

            //Construct Player
            PlayerAnimations.addAnimations(animations, position);
            // The animations must be added before the stand animation can be selected.
            animations.setCurrent("stand");
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            base.Draw(gameTime, spriteBatch);

            // The crosshair is hidden while unarmed and during the DRAW state.
            if (isArmed && !Drawing)
                cursor.Draw(gameTime, spriteBatch);
        }

        public override void Update(GameTime gameTime)
        {
            // The base update runs first, even when the player is dead.
            base.Update(gameTime);

            //if alive
            if (!isDead)
            {
                // The state dispatch runs first so the later steps read any state PlayerUpdates
                // changed this frame. Collision runs after movement so it resolves the new
                // position, and combat runs after collision so mouse facing compares against the
                // resolved X.
                UpdateState();
                UpdateMovement();
                UpdateCollision();
                UpdateCombat();
                UpdateActions();
            }
        }

        private void UpdateState()
        {
            //This state machine determines what kind of updates will occur
            switch (currentState)
            { 
                case State.RUN:
                    PlayerUpdates.runningState(animations, this);
                    break;

                case State.JUMP:
                    PlayerUpdates.jumpingState(animations, this);
                    break;

                // A standing jump uses the same update as a running jump. The two differ only in
                // UpdateCollision and UpdateActions.
                case State.STANDJUMP:
                    PlayerUpdates.jumpingState(animations, this);
                    break;

                case State.STAND:
                    PlayerUpdates.standingState(animations, this);
                    break;

                case State.HANG:
                    PlayerUpdates.hangingState(animations, this);
                    break;

                case State.CLIMB:
                    PlayerUpdates.climbingState(animations, this);
                    break;

                case State.CROUCH:
                    PlayerUpdates.crouchingState(animations, this);
                    break;

                case State.DRAW:
                    PlayerUpdates.drawingState(animations, this);
                    break;

                // Reachable only with a value outside the listed cases, because DEAD is filtered
                // out before this call.
                default:
                    throw new Exception("Invalid state: " + currentState);
            }
        }

        private void UpdateMovement()
        {
            // The camera targets the position before this frame's movement and collision change
            // it.
            PlayState.camera.LookAt(this.Position);

            //Misc movement for debugging
            if (Input.IsKeyDown(Keys.Up))
                Y -= 5;
            if (Input.IsKeyDown(Keys.Down))
                Y += 5;

            // Horizontal velocity is only ever zeroed or set to ±8 here. A running player holding
            // neither A nor D keeps whatever X velocity it already had.
            if (Standing)
            {
                velocity.X = 0;
            }
            else if (Running)
            {
                // D is checked first, so holding both D and A runs right.
                if (Input.IsKeyDown(Keys.D))
                {
                    if (animations.cSheet != null)
                    {
                        // The animation plays backward when the key's direction is against the
                        // current facing. While armed, facing stays with the mouse, so this gives
                        // backpedalling. While unarmed, it lasts only for the turning frame,
                        // because facing is updated right after.
                        if (facing == Facing.LEFT)
                            animations.current.isBackward = true;
                        else
                            animations.current.isBackward = false;
                        if (isArmed)
                        { }
                        else
                            facing = Facing.RIGHT;
                    }

                    // The velocity is set even when no sprite sheet is loaded. Only the facing and
                    // playback changes depend on cSheet.
                    velocity.X = 8f;
                }
                else if (Input.IsKeyDown(Keys.A))
                {
                    if (animations.cSheet != null)
                    {
                        if (facing == Facing.RIGHT)
                            animations.current.isBackward = true;
                        else
                            animations.current.isBackward = false;
                        if (isArmed)
                        { }
                        else
                            facing = Facing.LEFT;
                    }

                    velocity.X = -8f;
                }
            }

            // The hull offset is mirrored when facing left. Example: offset (10, 20) at Position
            // (100, 50) puts the hull at (110, 70) facing right and (90, 70) facing left.
            if (FacingRight)
            {
                collisionHull.Location = Position + collisionHull.Offset;
            }
            else
            {
                collisionHull.Location = Position + new Vector2(-collisionHull.Offset.X, collisionHull.Offset.Y);
            }
        }

        private void UpdateCollision()
        {
            foreach (Polygon p in PlayState.tileEngine.CurrentZone.CollisionHulls)
            {
                // The bounding-box test is a cheap filter. Only zone polygons it accepts get the
                // full separating-axis test and push-out.
                if (boundingBox.contains(p))
                {
                    if (SATCollision.isCollision(collisionHull, p))
                    {
                        // A running jump lands only once its animation has reached column 1 or
                        // later and row 1 or later, so touching ground early in the takeoff does
                        // not end it.
                        if (LongJumping)
                        {
                            if (animations.cFrame.X >= 1 && animations.cFrame.Y >= 1)
                            {
                                currentState = State.STAND;
                                animations.setCurrent("stand", facing);
                                velocity = Vector2.Zero;
                            }
                        }
                        if (StandJumping)
                        {
                            // A standing jump needs column and row 2 or later and a non-negative Y
                            // velocity, so it cannot land while still moving upward.
                            if (animations.cFrame.X >= 2 && animations.cFrame.Y >= 2 && velocity.Y >= 0)
                            {
                                currentState = State.STAND;
                                animations.setCurrent("stand", facing);
                                velocity = Vector2.Zero;
                            }
                        }
                    }

                    // This runs for every polygon passing the bounding-box test. resolution
                    // returns Vector2.Zero when the shapes do not overlap, so it then leaves the
                    // position unchanged.
                    Position += SATCollision.resolution(collisionHull, p);

                    // The hull is moved with the pushed position before the next polygon, so each
                    // later test uses the corrected hull.
                    if (FacingRight)
                    {
                        collisionHull.Location = Position + collisionHull.Offset;
                    }
                    else
                    {
                        collisionHull.Location = Position + new Vector2(-collisionHull.Offset.X, collisionHull.Offset.Y);
                    }
                }
            }

            // The bounding box is moved to the final position only after every polygon has been
            // handled.
            boundingBox.Location = Position;

            // Clamping comes last, so it can override any push-out above.
            CheckBounds();
        }

        /// <summary>
        /// Shooting and reloading use frame counters. reloadTimer blocks all firing and reload
        /// input until it reaches reloadSpeed, and shootTimer at 0 means ready to fire.
        /// </summary>
        private void UpdateCombat()
        {
            if (!isArmed)
                return;

            CursorFollow();
            // Mouse facing is frozen while hanging, climbing or in either jump. A mouse exactly at
            // the player's X counts as right.
            if (!Hanging && !Climbing && !LongJumping && !StandJumping)
                facing = Input.mousePos.X >= X ? Facing.RIGHT : Facing.LEFT;
            if (reloadTimer == reloadSpeed)
            {
                // Pressing R only arms this flag and resets the timer. The magazine swap happens
                // here, on the first frame the timer is back at reloadSpeed.
                if (reloaded)
                {
                    reload();
                    reloaded = false;
                }
                // Example with shootSpeed 10: a shot sets the timer to 1 and the same frame raises
                // it to 2, so it reads k + 1 at the start of the k-th later frame. It is reset to
                // 0 on the ninth frame, which can fire again right away.
                if (shootTimer >= shootSpeed)
                    shootTimer = 0;

                // Only a fresh click fires, so holding the button gives one shot. No shot is
                // allowed while hanging.
                if (!Hanging && Input.IsNewLeftMousePress())
                {
                    if (shootTimer == 0)
                    {
                        if (currentMag.ammo > 0)
                        {
                            shoot();
                            shootTimer = 1;
                        }
                        else
                        {
                            // An empty magazine only plays a click and does not start the
                            // cooldown.
                            emptyClip.Play();
                        }
                    }
                }

                if (shootTimer > 0)
                    shootTimer++;
                
                if (Input.IsNewPress(Keys.R))
                {
                    // A reload needs a partly spent magazine and at least one other magazine in
                    // the list.
                    if (currentMag.ammo < magSize)
                    {
                        if (magazines.Count > 1)
                        {
                            reloadTimer = 0;
                            reloaded = true;
                        }
                    }
                }
            }
            else
                reloadTimer++;
        }

        private void UpdateActions()
        {
            //Actions
            if (Crouching)
            {
                // Crouching holds the player in place. Releasing LeftControl plays the current
                // animation in reverse.
                velocity = Vector2.Zero;
                if (Input.IsNewKeyRelease(Keys.LeftControl))
                {
                    animations.current.isBackward = true;
                }
            }
            else if (LongJumping)
            {
                //If this is the first frame of the jump
                if (animations.cFrame == Vector2.Zero)
                    velocity.Y = -2.25f;

                // Air control starts at row 1 and only pushes in the facing direction, adding 0.1
                // to X velocity per update.
                if (animations.cFrame.Y >= 1 && animations.cFrame.X >= 0)
                {
                    if (FacingRight && Input.IsKeyDown(Keys.D))
                        velocity.X += 0.1f;
                    if (FacingLeft && Input.IsKeyDown(Keys.A))
                        velocity.X -=0.1f;
                }

            }
            else if (StandJumping)
            {
                //If this is the first frame of the jump
                if (animations.cFrame == new Vector2(1,2))
                    velocity.Y = -2.75f;

                // Row 2 onward allows steering either way at 0.05 per update, whatever the facing.
                // The upward impulse above fires while the frame is column 1, row 2.
                if (animations.cFrame.Y >= 2 && animations.cFrame.X >= 1)
                {
                    if (Input.IsKeyDown(Keys.D))
                        velocity.X += 0.05f;
                    if (Input.IsKeyDown(Keys.A))
                        velocity.X -= 0.05f;
                }

            }
            else if (Hanging)
            {
                // Hanging cancels all velocity every frame.
                velocity = Vector2.Zero;
            }
            else if (Climbing)
            {

                // A right-facing climb uses the left-side script and a left-facing climb the
                // right-side one. The two scripts differ only in the sign of their X nudges.
                if (FacingRight)
                    doClimbFromLeft();
                else if (FacingLeft)
                    doClimbFromRight();

            }
        }

        /// <summary>
        /// Moves the crosshair to the mouse and picks an aiming animation from the angle between
        /// the player and the mouse.
        /// </summary>
        private void CursorFollow()
        {
            cursor.Position = Input.mousePos;
            // Spins the crosshair by 0.022 every frame it is armed.
            cursor.rotation = cursor.rotation + 0.022f; 
            // Atan2 yields -180 to 180 degrees with 0 pointing right. Example: the mouse 100 right
            // and 50 above the player gives about -26.6, which selects the "Gun23" animations.
            float angle = MathHelper.ToDegrees((float)Math.Atan2(Input.mousePos.Y - Position.Y, Input.mousePos.X - Position.X));
            if (Running)
            {
                // Each animation name covers two mirrored ranges, one on the right and one on the
                // left, so the same pose serves either facing. An angle exactly on a boundary such
                // as 45, -90 or 180 matches no range and keeps the previous animation.
                if (angle > -22.5 && angle < 22.5)
                {
                    // Running passes the current frame so switching aim keeps the run cycle in
                    // step. Standing does not pass it.
                    animations.setCurrent("runGun", facing, animations.current.sheet.CurrentFrame);
                }
                else if ((angle < -157 && angle > -180) || (angle > 157 && angle < 180))
                {
                    animations.setCurrent("runGun", facing, animations.current.sheet.CurrentFrame);
                }
                else if (angle > 22.5 && angle < 45)
                {
                    animations.setCurrent("runGun338", facing, animations.current.sheet.CurrentFrame);
                }
                else if (angle > 135 && angle < 157)
                {
                    animations.setCurrent("runGun338", facing, animations.current.sheet.CurrentFrame);
                }
                else if (angle > 45 && angle < 90)
                {
                    animations.setCurrent("runGun315", facing, animations.current.sheet.CurrentFrame);
                }
                else if (angle > 90 && angle < 135)
                {
                    animations.setCurrent("runGun315", facing, animations.current.sheet.CurrentFrame);
                }
                else if (angle < -22 && angle > -45)
                {
                    animations.setCurrent("runGun23", facing, animations.current.sheet.CurrentFrame);
                }
                else if (angle > -157 && angle < -135)
                {
                    animations.setCurrent("runGun23", facing, animations.current.sheet.CurrentFrame);
                }
                else if (angle < -45 && angle > -90)
                {
                    animations.setCurrent("runGun45", facing, animations.current.sheet.CurrentFrame);
                }
                else if (angle > -135 && angle < -90)
                {
                    animations.setCurrent("runGun45", facing, animations.current.sheet.CurrentFrame);
                }
            }
            // This is a separate if rather than an else, but Standing and Running read the same
            // state, so at most one of the two blocks runs.
            if (Standing)
            {
                if (angle > -22.5 && angle < 22.5)
                {
                    animations.setCurrent("standGun", facing);
                }
                else if ((angle < -157 && angle > -180) || (angle > 157 && angle < 180))
                {
                    animations.setCurrent("standGun", facing);
                }
                else if (angle > 22.5 && angle < 45)
                {
                    animations.setCurrent("standGun338", facing);
                }
                else if (angle > 135 && angle < 157)
                {
                    animations.setCurrent("standGun338", facing);
                }
                else if (angle > 45 && angle < 90)
                {
                    animations.setCurrent("standGun315", facing);
                }
                else if (angle > 90 && angle < 135)
                {
                    animations.setCurrent("standGun315", facing);
                }
                else if (angle < -22 && angle > -45)
                {
                    animations.setCurrent("standGun23", facing);
                }
                else if (angle > -157 && angle < -135)
                {
                    animations.setCurrent("standGun23", facing);
                }
                else if (angle < -45 && angle > -90)
                {
                    animations.setCurrent("standGun45", facing);
                }
                else if (angle > -135 && angle < -90)
                {
                    animations.setCurrent("standGun45", facing);
                }
            }

        }

        private void shoot()
        {
            shootSound.Play();
            // The bullet gets a unit vector from the player toward the mouse. No reference to it
            // is kept here.
            new Bullet(Vector2.Normalize(Input.mousePos - this.Position), this);
            currentMag.ammo--;
        }

        /// <summary>
        /// Example: [A with 5, B with 30, C with 30] becomes [B, C, A] with 35 inactive. If A were
        /// empty it would be dropped instead, leaving [B, C] with 30 inactive.
        /// </summary>
        private void reload()
        {
            reloadSound.Play();
            
            if (currentMag.ammo > 0)
            {
                // The loaded magazine is captured before removal and appended at the end, since
                // inserting at Count adds after the last item.
                Magazine mag = currentMag;
                magazines.RemoveAt(0);
                setCurrentMag();
                magazines.Insert(magazines.Count, mag);
            }
            else
            {
                magazines.RemoveAt(0);
                setCurrentMag();
                // Each discarded magazine narrows the HUD's magazine strip by a quarter of its
                // full width, for example by 25 when mags.Width is 100.
                PlayState.playerHUD.magsSource.Width -= (int)(PlayState.playerHUD.mags.Width / 4);
            }
            // The inactive total is rebuilt from index 1 after the list changes.
            _inactiveAmmo = 0;
            for (int i = 1; i < magazines.Count; i++)
            {
                _inactiveAmmo += magazines[i].ammo;
            }
        }

        /// <summary>
        /// Nudges the player through a climb based on the animation cell, with cFrame.Y as the row
        /// and cFrame.X as the column. The offsets apply on every update spent in a cell, so the
        /// total distance depends on how long each frame is shown. Cases containing only break
        /// leave the player still.
        /// </summary>
        private void doClimbFromLeft()
        {

            //Frame rows
            if (animations.cFrame.Y == 0)
            {
                //Stand and crouch
                if (animations.cFrame.X <= 5)
                {
                    // Columns 0 to 5 of row 0 lift the player by 0.65 per update.
                    Y -= 0.65f;
                }
            }
            
            // In row 1, only column 4 moves the player.
            if (animations.cFrame.Y == 1)
            {
                switch ((int)animations.cFrame.X)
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
                        Y -= .65f;
                        break;
                    //Frame 6
                    case 5:
                        break;
                }
            }

            // Row 2 starts moving toward the ledge at 0.2 per update. Column 0 also sets the hull
            // height to 30.
            if (animations.cFrame.Y == 2)
            {
                switch ((int)animations.cFrame.X)
                {
                    case 0:
                        Y -= .65f;
                        X += .2f;

                        //Adjust this row of frames for diff
                        collisionHull.Height = 30;
                        break;
                    case 1:
                        X += .2f;
                        break;
                    case 2:
                        X += .2f;
                        break;
                    case 3:
                        X += .2f;
                        Y -= .4f;
                        break;
                    case 4:
                        X += .2f;
                        Y -= .75f;
                        break;
                    //Frame 6 - cFrame 5
                    case 5:
                        
                        break;
                }
            }

            // Row 3 carries the player over the top with larger sideways and upward steps. Column
            // 5 lifts only.
            if (animations.cFrame.Y == 3)
            {
                switch ((int)animations.cFrame.X)
                {
                    //0
                    case 0:
                        X += .3f;
                        Y -= .55f;
                        break;
                    //1
                    case 1:
                        X += .4f;
                        Y -= .5f;
                        break;
                    //2
                    case 2:
                        X += .4f;
                        Y -= .55f;
                        break;
                    //3
                    case 3:
                        X += .4f;
                        Y -= .55f;
                        break;
                    //4
                    case 4:
                        X += .4f;
                        Y -= .55f;
                        break;
                    //5
                    case 5:
                        //next Row - index reset 
                        Y -= .5f;
                        break;
                }
            }
        }

        /// <summary>
        /// Mirror of doClimbFromLeft with every X step negated. The Y steps and the hull height
        /// change are identical.
        /// </summary>
        private void doClimbFromRight()
        {
            //Frame rows
            if (animations.cFrame.Y == 0)
            {
                //Stand and crouch
                if (animations.cFrame.X <= 5)
                {
                    Y -= 0.65f;
                }
            }

            if (animations.cFrame.Y == 1)
            {
                switch ((int)animations.cFrame.X)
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
                        Y -= .65f;
                        break;
                    //Frame 6
                    case 5:
                        break;
                }
            }

            if (animations.cFrame.Y == 2)
            {
                switch ((int)animations.cFrame.X)
                {
                    case 0:
                        Y -= .65f;
                        X -= .2f;

                        //Adjust this row of frames for diff
                        collisionHull.Height = 30;
                        break;
                    case 1:
                        X -= .2f;
                        break;
                    case 2:
                        X -= .2f;
                        break;
                    case 3:
                        X -= .2f;
                        Y -= .4f;
                        break;
                    case 4:
                        X -= .2f;
                        Y -= .75f;
                        break;
                    //Frame 6 - cFrame 5
                    case 5:

                        break;
                }
            }

            if (animations.cFrame.Y == 3)
            {
                switch ((int)animations.cFrame.X)
                {
                    //0
                    case 0:
                        X -= .3f;
                        Y -= .55f;
                        break;
                    //1
                    case 1:
                        X -= .4f;
                        Y -= .5f;
                        break;
                    //2
                    case 2:
                        X -= .4f;
                        Y -= .55f;
                        break;
                    //3
                    case 3:
                        X -= .4f;
                        Y -= .55f;
                        break;
                    //4
                    case 4:
                        X -= .4f;
                        Y -= .55f;
                        break;
                    //5
                    case 5:
                        //next Row - index reset 
                        Y -= .5f;
                        break;
                }
            }
            
        }

        /// <summary>
        /// Keeps the player 30 units inside the camera limits, with an extra 64 at the bottom.
        /// Example: limits 0 to 1000 wide and 0 to 600 tall give X in [30, 970] and Y in [30, 506].
        /// </summary>
        private void CheckBounds()
        {
            //Bounds x check
            X = MathHelper.Clamp(X, PlayState.camera.Limits.Value.Left + 30, PlayState.camera.Limits.Value.Right - 30);
            Y = MathHelper.Clamp(Y, PlayState.camera.Limits.Value.Top + 30, PlayState.camera.Limits.Value.Bottom - 30 - 64);
        }

        /// <summary>
        /// These properties each compare currentState with one value, so exactly one of them is
        /// true at any time.
        /// </summary>
        public bool isDead
        {
            get { return currentState == State.DEAD; }
        }

        public bool Standing
        {
            get { return currentState == State.STAND; }
        }

        public bool Hanging
        {
            get { return currentState == State.HANG; }
        }

        public bool LongJumping
        {
            get { return currentState == State.JUMP; }
        }

        public bool StandJumping
        {
            get { return currentState == State.STANDJUMP; }
        }

        public bool Running
        {
            get { return currentState == State.RUN; }
        }

        public bool Crouching
        {
            get { return currentState == State.CROUCH; }
        }
        public bool Climbing
        {
            get { return currentState == State.CLIMB; }
        }
        public bool Drawing
        {
            get { return currentState == State.DRAW; }
        }

    }
}
