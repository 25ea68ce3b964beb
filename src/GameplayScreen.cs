/*
 * Runs one round of the wall-jumping game. Activate loads textures, sounds and a saved player
 * position, and Update advances walls, player, falling items and floating score text once per
 * frame. HandleInput turns a tap into the next jump target and Draw renders everything, with a
 * fade for transitions and pause. Input and update talk through fields: HandleInput only records a
 * target and clears waitForNewJump, and the next Update launches the jump from it. When lives run
 * out, Update merges the score into a five-entry high-score string in the menu's save store and
 * opens the game-over screen.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Phone.Shell;
using GameStateManagement;
#endregion
namespace Wall_Jumper
{
    class GameplayScreen : GameScreen
    {
        #region Fields
        ContentManager content;
        public static SpriteFont gameFont;

        /// <summary>
        /// Each cleaner hit removes one life, and the round ends once the count is zero or below;
        /// Draw shows one icon per remaining life.
        /// </summary>
        int lives = 3;

        Texture2D leftWallTexture;
        Texture2D rightWallTexture;

        // Sprites
        Texture2D characterSprite;
        Texture2D bananaTex;
        Texture2D nuclearWasteTex;
        Texture2D cleanerTex;
        Texture2D trashTex;
        Texture2D gameBackground;
        Texture2D lifeTex;
        SoundEffect goodSound;
        SoundEffect badSound;
        SoundEffect jumpSound;

        /// <summary>
        /// The character sheet holds four 60-pixel frames side by side in a 240-wide, 60-high
        /// image; the frame width is also used for the hitbox, for wall snapping and for the item
        /// spawn margin.
        /// </summary>
        int characterSpriteWidth = 60;
        int characterSheetHeight = 60;
        int characterSheetWidth = 240;
        /// <summary>
        /// X offset into the sheet of the frame to draw; every assignment uses one of the four
        /// frame constants below.
        /// </summary>
        int characterX;
        /// <summary>
        /// A value of 1 draws the frame as is and -1 mirrors it horizontally; it is set to -1 on
        /// landing on the right wall and back to 1 at the next jump or left landing.
        /// </summary>
        int invertChar = 1;
        const int playerJumpSprite = 0;
        const int playerInjuredSpriteRed = 60;
        const int playerInjuredSpriteGreen = 120;
        const int playerWallSprite = 180;
        
        /// <summary>
        /// Last tapped screen point, set in HandleInput; a jump starts only if it lies beyond the
        /// player's hitbox on the side away from the wall being clung to.
        /// </summary>
        Vector2 targetJumpLocation = Vector2.Zero;
        bool canJump = false;

        /// <summary>
        /// Rotation in radians passed to SpriteBatch.Draw; it is set from the jump direction at
        /// take-off and reset to 0 on landing.
        /// </summary>
        float playerRotation = 0.0f;

        // Player
        Vector2 playerPosition = new Vector2(0.0f, 480 / 2);
        /// <summary>
        /// Speed in pixels per millisecond applied after the direction is normalised; at 1.0 and
        /// the 33 ms frame of 30 fps the player moves about 33 pixels per update.
        /// </summary>
        float jumpStrength = 1.0f;
        Vector2 playerVelocity = Vector2.Zero;
        /// <summary>
        /// Rebuilt each Update after movement as a 55 by 55 box centred on the sprite, 5 pixels
        /// smaller than the 60-pixel frame in each direction.
        /// </summary>
        FloatRectangle playerHitBox = new FloatRectangle();
        /// <summary>
        /// While one of these is set, Update pins the player's X to that wall's inner edge as the
        /// wall moves.
        /// </summary>
        bool onRightWall = false;
        bool onLeftWall = false;
        /// <summary>
        /// Direction of the jump in flight; a landing is accepted only on the wall whose flag is
        /// set, so the hitbox still overlapping the wall just left does not re-attach the player.
        /// </summary>
        bool jumpLeft = true;
        bool jumpRight = false;
        /// <summary>
        /// While hurt, the player does not move, does not collect items and flashes; the timer
        /// gathers milliseconds and the counter counts 50 ms ticks up to 20.
        /// </summary>
        bool playerHurt = false;
        int playerHurtAnimCtr = 0;
        int playerHurtAnimTimer = 0;
        int playerScore = 0;
        // Wall
        bool waitForNewJump = false;

        // Walls
        Vector2 leftWallPosition = new Vector2(-100.0f, 0.0f);
        /// <summary>
        /// Walls are drawn from these top-left positions; the left starts at X -100 and the right
        /// at 700, and each moves 1 pixel per update.
        /// </summary>
        Vector2 rightWallPosition = new Vector2(700.0f, 0.0f);
        /// <summary>
        /// Starting boxes of 200 by 480 centred at X 50 and 750 (edges -50..150 and 650..850);
        /// Update replaces them every frame from the positions and texture sizes, so these only
        /// feed the first frame's turn-around tests.
        /// </summary>
        FloatRectangle leftWallHitBox = new FloatRectangle(50.0f, 480 / 2, 200.0f, 480.0f);
        FloatRectangle rightWallHitBox = new FloatRectangle(750.0f, 480 / 2, 200.0f, 480.0f);


        /// <summary>
        /// Horizontal range for new items, 120 pixels (two frame widths) inside each wall's inner
        /// edge, recomputed every frame as the walls move.
        /// </summary>
        int leftSide = 0;
        int rightSide = 0;

        /// <summary>
        /// True moves a wall toward the centre; Update flips each flag when the wall's inner edge
        /// passes its turning points.
        /// </summary>
        bool leftMoveIn = true;
        bool rightMoveIn = true;
        int leftWallMoveSpeed = 1;
        int rightWallMoveSpeed = 1;

        /// <summary>
        /// Items and texts to delete are collected in the second list of each pair and removed
        /// after the loop, because removing from a List inside its own foreach throws
        /// InvalidOperationException.
        /// </summary>
        List<Item> itemList = new List<Item>();
        List<Item> removeItem = new List<Item>();

        List<FloatingText> floatingTextList = new List<FloatingText>();
        List<FloatingText> removeTextList = new List<FloatingText>();

        /// <summary>
        /// Milliseconds since the last spawn attempt; once it exceeds itemFallRate a random draw
        /// may add one item and the counter resets to 0, so with 33 ms frames an attempt comes
        /// every 7 frames (231 ms).
        /// </summary>
        int itemFallCtr = 0;
        int itemFallRate = 200; // milliseconds

        /// <summary>
        /// Cumulative thresholds for one draw in [0, 1): up to 0.03 gives a cleaner, up to 0.06
        /// nuclear waste, up to 0.3 trash, and above 0.6 a banana, while a draw from just over 0.3
        /// to 0.6 adds nothing. Per attempt that is 3%, 3%, 24% and 40%.
        /// </summary>
        float banana_prob = 0.6f;
        float trash_prob = 0.3f;
        float cleaner_prob = 0.03f;
        float nuclearWaste_prob = 0.06f;
        
        Random random = new Random();

        // Pause
        float pauseAlpha;
        /// <summary>
        /// Pausing is triggered by the Start or Back button or the Escape key.
        /// </summary>
        InputAction pauseAction;

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public GameplayScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            pauseAction = new InputAction(
                new Buttons[] { Buttons.Start, Buttons.Back },
                new Keys[] { Keys.Escape },
                true);
        }


        /// <summary>
        /// Load game content, such as our textures, font, and sound effects
        /// </summary>
        public override void Activate(bool instancePreserved)
        {
            // Content is loaded only on a fresh activation; when the instance was preserved in
            // memory, the fields loaded earlier are kept.
            if (!instancePreserved)
            {
                // The content manager is created once and reused on later activations.
                if (content == null)
                {
                    content = new ContentManager(ScreenManager.Game.Services, "Content");
                }

               
                // gameFont is static, so it is shared by every instance of this screen.
                gameFont = content.Load<SpriteFont>("Fonts/gamefont");

                leftWallTexture = content.Load<Texture2D>("Textures/leftWallTex");
                rightWallTexture = content.Load<Texture2D>("Textures/rightWallTex");

                gameBackground = content.Load<Texture2D>("Textures/gameBackground");
                characterSprite = content.Load<Texture2D>("Textures/characterSheet2");

                lifeTex = content.Load<Texture2D>("Textures/lifeImage");

                bananaTex = content.Load<Texture2D>("Textures/banana");
                nuclearWasteTex = content.Load<Texture2D>("Textures/nuclearWaste");
                trashTex = content.Load<Texture2D>("Textures/trash");
                cleanerTex = content.Load<Texture2D>("Textures/cleaner");
                goodSound = content.Load<SoundEffect>("Sounds/positive");
                badSound = content.Load<SoundEffect>("Sounds/negative");
                jumpSound = content.Load<SoundEffect>("Sounds/jump");
                
                // once the load has finished, we use ResetElapsedTime to tell the game's
                // timing mechanism that we have just finished a very long frame, and that
                // it should not try to catch up.
                ScreenManager.Game.ResetElapsedTime();
            }

            // The position stored by Deactivate is restored whether or not content was reloaded;
            // Unload removes the key, so a screen closed normally starts again at the default spot
            // on the left wall.
            if (PhoneApplicationService.Current.State.ContainsKey("PlayerPosition"))
            {
                playerPosition = (Vector2)PhoneApplicationService.Current.State["PlayerPosition"];
            }
        }

        public override void Deactivate()
        {
            PhoneApplicationService.Current.State["PlayerPosition"] = playerPosition;
            base.Deactivate();
        }


        /// <summary>
        /// Unload game content.
        /// </summary>
        public override void Unload()
        {
            content.Unload();

            // These aren't valid if we don't have a state to recover them from, so remove them
            // to prevent possible bizarre behavior.
            PhoneApplicationService.Current.State.Remove("PlayerPosition");
            PhoneApplicationService.Current.State.Remove("EnemyPosition");

        }


        #endregion

        #region Update and Draw

        /// <summary>
        /// Updates the state of the game. This method checks the GameScreen.IsActive
        /// property, so it only runs if the game should be active - i.e. it won't run
        /// if the game is transitioning on or off, it's covered by another screen, etc.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Passes false for coveredByOtherScreen so the base class does not transition this
            // screen off under the pause screen; the real flag is used below only for the pause
            // fade, which steps 1/32 per update.
            base.Update(gameTime, otherScreenHasFocus, false);


            // Gradually fade in or out depending on whether we are covered by the pause screen.
            if (coveredByOtherScreen)
                pauseAlpha = Math.Min(pauseAlpha + 1f / 32, 1);
            else
                pauseAlpha = Math.Max(pauseAlpha - 1f / 32, 0);



            // Everything below runs only while IsActive is true, so walls, player and items stand
            // still otherwise.
            if (IsActive)
            {
                    // Once lives are gone, the high-score list is updated and the game-over screen
                    // added; the return skips the rest of the frame.
                    if (lives <= 0)
                    {
                        // Save the high score and switch to the game over screen
                        string highScoreTxt = PhoneMenuScreen.gameSave.LoadMyData("highscoresSave");
                        // A null from LoadMyData means no high-score entry exists yet; the else
                        // branch then saves the player's score followed by four zeros.
                        if (highScoreTxt != null)
                        {
                            // Highscore is saved as a string
                            // ex: 123,112,20,10,0

                            bool newRecord = false;

                            // Compare to scores
                            string[] scoreStrArr;
                            // Lists written by this method end with a comma, so Split gives six
                            // parts with an empty last one. The first save from the else branch
                            // has no trailing comma and splits into five. Only parts 0 to 4 are
                            // parsed, and the shift below pushes the lowest score into the last
                            // slot.
                            char[] delimiter = {','};

                            // ex: 123,112,20,10,0
                            scoreStrArr = highScoreTxt.Split(delimiter);

                            // Go through all scores 
                            for (int i = 0; i < 5; ++i)
                            {
                                // Check if the score is higher than another score
                                if (int.Parse(scoreStrArr[i]) < playerScore)
                                {
                                    // Scores are kept highest first, so the first lower entry is
                                    // where the new score belongs; an equal score goes below the
                                    // existing one, and the break allows one insertion.
                                    newRecord = true;

                                    // If so, shift the scores downward
                                    // [1,2,3,0,0]
                                    // [1,1,2,3,0]

                                    for (int j = scoreStrArr.Length-2; j >= i; j--)
                                    {
                                        // Example: stored "123,112,20,10,0," and a score of 50.
                                        // Entries 0 and 1 are not lower but entry 2 (20) is, so j
                                        // runs 4, 3, 2 and moves 0, 10 and 20 down one place. Then
                                        // 50 goes into slot 2, giving 123,112,50,20,10.
                                        scoreStrArr[j+1] = scoreStrArr[j];
                                    }

                                    // Insert in the score
                                    // [1,2,3,0,0]
                                    // [4,1,2,3,0]
                                    scoreStrArr[i] = playerScore.ToString();
                                    
                                    break;
                                }   
                            }

                            // Save  it

                            if (newRecord)
                            {
                               
                                // The string is rebuilt from five entries, each followed by a
                                // comma, for example "123,112,50,20,10,"; the score pushed into
                                // the sixth slot is dropped here.
                                string newHighScore = "";

                                // Go through the top five scores
                                for (int i = 0; i < 5; i++)
                                {
                               
                                    newHighScore += scoreStrArr[i] + ",";
                                }

                                PhoneMenuScreen.gameSave.SaveMyData(newHighScore, "highscoresSave");
                            }
   
                        }
                        else
                        {
                            // Edge Case... No File was detected
                            string newHighScore = playerScore.ToString() + ",0,0,0,0";
                            PhoneMenuScreen.gameSave.SaveMyData(newHighScore, "highscoresSave");
                        }

                        // The game-over screen is added on top of this one.
                        ScreenManager.AddScreen(new PhoneGameOverScreen(), ControllingPlayer);

                        return;

                    }


                // Move the walls
                leftWallPosition.X += (leftMoveIn ? 1 : -1) * leftWallMoveSpeed;
                // Each wall moves by its speed every update, independent of frame time: the left
                // one rightward while leftMoveIn and the right one leftward while rightMoveIn.
                rightWallPosition.X += (rightMoveIn ? -1 : 1) * rightWallMoveSpeed;

                // Update walls

                // If <= ? beginning of wall move in else move out

                if (leftMoveIn && leftWallHitBox.Right >= 200)
                {
                    // The left wall turns back once its inner edge reaches 200 and turns in again
                    // at 50; these tests read last frame's hitbox, because it is rebuilt below.
                    leftMoveIn = false;

                }
                else if (!leftMoveIn && leftWallHitBox.Right <= 50)
                {
                    leftMoveIn = true;
                }

                // Mirror of the left wall: the right wall's inner edge turns back at 600 and turns
                // in again at 750.
                if (rightMoveIn && rightWallHitBox.Left <= 600)
                {
                    rightMoveIn = false;

                }
                else if (!rightMoveIn && rightWallHitBox.Left >= 750)
                {
                    rightMoveIn = true;
                }

                // The boxes cover the whole wall texture, centred at the draw position plus half
                // the texture size, so their edges match the drawn image.
                leftWallHitBox = new FloatRectangle(leftWallPosition.X + leftWallTexture.Width / 2, leftWallPosition.Y + leftWallTexture.Height / 2, leftWallTexture.Width, leftWallTexture.Height);
                rightWallHitBox = new FloatRectangle(rightWallPosition.X + rightWallTexture.Width / 2, rightWallPosition.Y + rightWallTexture.Height / 2, rightWallTexture.Width, rightWallTexture.Height);



                // Update the left and right item boundaries
                leftSide = (int)leftWallHitBox.Right + characterSpriteWidth * 2;
                // Example: with the left wall's inner edge at 150 and the right's at 650, items
                // get X values from 270 up to 529.
                rightSide = (int)rightWallHitBox.Left - characterSpriteWidth * 2;

                // Update Player 
                if (!playerHurt && !waitForNewJump)
                {
                    // A jump off the left wall needs a tap to the right of the player's hitbox.
                    // The velocity points at the tap with length jumpStrength, so the tap sets
                    // only the direction, not the distance.
                    if (!jumpRight && onLeftWall && targetJumpLocation.X >= playerHitBox.Right)
                    {
                        playerVelocity = targetJumpLocation - playerPosition;
                        playerVelocity.Normalize();
                        playerVelocity *= jumpStrength;
                    

                        onLeftWall = false;
                        jumpRight = true;

                        // Switches to the jump frame, facing unflipped.
                        characterX = playerJumpSprite;
                        invertChar = 1;

                        if (PhoneMenuScreen.soundOn)
                        {
                            jumpSound.Play();
                        }


                        // vector from origin is: targetJumpLocation - playerPosition

                        float dotProduct = Vector2.Dot(playerVelocity, new Vector2(1,0));

                        // The dot product with (1, 0) is the cosine of the angle between the jump
                        // and straight right, and Acos returns 0 to π. A tap above gives π minus
                        // that angle and a tap below gives the angle plus π; a tap level with the
                        // player leaves the rotation at its landing value 0. Example: 45° upward
                        // gives cos 0.707, angle π/4 and rotation 3π/4.
                        if (targetJumpLocation.Y < playerPosition.Y)
                        {
                            playerRotation = (float)Math.PI - (float)Math.Acos(dotProduct);
                        }
                        else if(targetJumpLocation.Y > playerPosition.Y)
                        {
                            playerRotation = (float)Math.Acos(dotProduct) + (float)Math.PI;
                        }

                    }
                    else if (!jumpLeft && onRightWall && targetJumpLocation.X <= playerHitBox.Left)
                    {
                        // The right-wall jump mirrors the left one: the tap must lie left of the
                        // hitbox, and the angle is measured from straight left.
                        playerVelocity = targetJumpLocation - playerPosition;
                        playerVelocity.Normalize();
                        playerVelocity *= jumpStrength;
                        onRightWall = false;
                        jumpLeft = true;

                        characterX = playerJumpSprite;
                        invertChar = 1;

                        if (PhoneMenuScreen.soundOn)
                        {
                            jumpSound.Play();
                        }

                        // vector from origin is: targetJumpLocation - playerPosition

                        float dotProduct = Vector2.Dot(playerVelocity, new Vector2(-1, 0));

                        // A tap above uses the angle itself and a tap below its negative; for
                        // example, 30° upward gives a rotation of π/6.
                        if (targetJumpLocation.Y < playerPosition.Y)
                        {
                            playerRotation = (float)Math.Acos(dotProduct);
                        }
                        else if (targetJumpLocation.Y > playerPosition.Y)
                        {
                            playerRotation = -(float)Math.Acos(dotProduct);
                        }
                    }
                }

                // Snap to the wall if the player was hurt and trying to move to the next wall
                if (playerHurt)
                {
                    // While hurt, touching a wall snaps the player to its inner edge and points
                    // the jump flags at that wall, so the landing check below can attach the
                    // player there.
                    if (playerHitBox.FloatIntersects(leftWallHitBox))
                    {
                        playerPosition.X = leftWallHitBox.Right;
                        jumpLeft = true;
                        jumpRight = false;

                    }
                    else if (playerHitBox.FloatIntersects(rightWallHitBox))
                    {

                        // playerPosition is the sprite's left edge, so on the right wall it sits
                        // one frame width (60) left of the wall's inner edge.
                        playerPosition.X = rightWallHitBox.Left - characterSpriteWidth;

                        jumpRight = true;
                        jumpLeft = false;
                    }
                }

                // If the player is trying to jump left
                if (playerPosition.X < 400 && jumpLeft && playerHitBox.FloatIntersects(leftWallHitBox))
                {
                    // The screen midpoint 400 tells the walls apart. Landing zeroes the velocity,
                    // snaps X to the inner edge and shows the upright wall frame.
                    playerVelocity = Vector2.Zero;
                    playerPosition.X = leftWallHitBox.Right;
                    onLeftWall = true;
                    jumpLeft = false;

                    invertChar = 1;

                    characterX = playerWallSprite;
                    playerRotation = 0;

                }
                // If the player is trying to jump right
                else if (playerPosition.X > 400 && jumpRight && playerHitBox.FloatIntersects(rightWallHitBox))
                {
                    // Right-wall landing works the same way, with the frame mirrored through
                    // invertChar.
                    playerVelocity = Vector2.Zero;
                    playerPosition.X = rightWallHitBox.Left - characterSpriteWidth;
                    onRightWall = true;
                    jumpRight = false;

                    invertChar = -1;

                    characterX = playerWallSprite;
                    playerRotation = 0;
                }

                // When standing still and not hurt, the wall frame is shown; this also covers the
                // frames before the first jump.
                if (!playerHurt && playerVelocity == Vector2.Zero)
                {
                    characterX = playerWallSprite;
                }

                // Keep the player on the wall it is standing on
                if (onLeftWall)
                {
                    // Clinging re-arms waitForNewJump every frame unless the player is hurt and
                    // still touching this wall, and X follows the moving wall's inner edge.
                    if (!playerHurt || !playerHitBox.FloatIntersects(leftWallHitBox))
                    {
                        waitForNewJump = true;
                    }

                    playerPosition.X = leftWallHitBox.Right;

                }
                else if (onRightWall)
                {
                    if (!playerHurt || !playerHitBox.FloatIntersects(rightWallHitBox))
                    {
                        waitForNewJump = true;
                    }

                    playerPosition.X = rightWallHitBox.Left - characterSpriteWidth;

                }

                // Y Collision
                if (playerPosition.Y < 0 || playerPosition.Y > 480 - characterSheetHeight)
                {
                    // Passing the top (Y below 0) or the bottom (Y above 420, which is 480 minus
                    // the 60-pixel frame) reverses vertical motion, hurts the player and clamps Y
                    // back inside. Once the hurt phase ends, the jump carries on as a bounce
                    // unless a wall was landed on meanwhile.
                    playerVelocity.Y *= -1;
                    playerHurt = true;
                    if (playerPosition.Y < 0)
                    {
                        playerPosition.Y = 0;
                    }
                    else if (playerPosition.Y > 480 - characterSheetHeight)
                    {
                        playerPosition.Y = 480 - characterSheetHeight;
                    }
                }

                // Check if the player is Hurt
                if (playerHurt)
                {
                    // Start the hurt animation
                    playerHurtAnimTimer += gameTime.ElapsedGameTime.Milliseconds;

                    // Hard define our animation to 50 ms
                    if (playerHurtAnimTimer > 50)
                    {
                        // Each tick after more than 50 ms costs 2 points, adds a red "-2" popup
                        // and swaps between the two hurt frames; with 33 ms frames a tick comes
                        // every second frame (66 ms).
                        playerHurtAnimTimer = 0;
                        playerHurtAnimCtr += 1;
                        playerScore -= 2;
                        floatingTextList.Add(new FloatingText("-2", playerPosition, Color.Red, 300, new Vector2(0, -0.5f)));
                        // Toggle between the hurt sprites
                        characterX = (playerHurtAnimCtr % 2 == 0) ? playerInjuredSpriteRed : playerInjuredSpriteGreen;
                    }
                    // Exit the animation
                    if (playerHurtAnimCtr >= 20)
                    {
                        // After 20 ticks (about 1.3 s at 30 fps, 40 points in total) the hurt
                        // phase ends and the jump frame returns; the counter resets so the next
                        // hurt starts over.
                        playerHurtAnimCtr = 0;
                        characterX = playerJumpSprite;
                        playerHurt = false;
                    }
                }

                // Update the player
                if (!playerHurt && playerVelocity != Vector2.Zero)
                {
                    // Displacement is velocity times elapsed milliseconds, so speed is per
                    // millisecond; the player does not move while hurt.
                    playerPosition += playerVelocity * gameTime.ElapsedGameTime.Milliseconds ;

                }

                // The hitbox is rebuilt after movement and snapping, so the item tests below and
                // next frame's wall tests use this frame's position.
                playerHitBox = new FloatRectangle(playerPosition.X + characterSpriteWidth / 2, playerPosition.Y + characterSheetHeight / 2, characterSpriteWidth - 5, characterSheetHeight - 5);
                
                // Item Falling Logic
                itemFallCtr += gameTime.ElapsedGameTime.Milliseconds;

                // Will create items at a steady pace
                // Each item might be a slightly different type
                // each item will have a 'hitbox' to determine if the player has been impacted

                if (itemFallCtr > itemFallRate)
                {
                    // The last constructor argument is the score change: cleaner -10 and one life,
                    // nuclear waste 100, trash 10, banana 5.
                    double randomNumber = random.NextDouble();

                    // Cleaner
                    if (randomNumber <= cleaner_prob)
                    {
                        itemList.Add(new Item(cleanerTex, random, leftSide, rightSide, Item.ItemType.CLEANER, -10));
                    }
                    // Nuclear Waste
                    else if (randomNumber > cleaner_prob && randomNumber <= nuclearWaste_prob)
                    {
                        itemList.Add(new Item(nuclearWasteTex, random, leftSide, rightSide, Item.ItemType.NUCLEAR_WASTE, 100));
                    }
                    // Trash
                    else if (randomNumber > nuclearWaste_prob && randomNumber <= trash_prob)
                    {
                        itemList.Add(new Item(trashTex, random, leftSide, rightSide, Item.ItemType.TRASH, 10));
                    }
                    // Banana
                    else if (randomNumber > banana_prob)
                    {
                        itemList.Add(new Item(bananaTex, random, leftSide, rightSide, Item.ItemType.BANANA, 5));
                    }
                    
                    // Reset Counter
                    itemFallCtr = 0;
                }

                // Items move before the collision test, so it uses this frame's bounds; no hits
                // register while hurt, and items reaching Y 480 are dropped with no effect.
                foreach (Item item in itemList)
                {
                    // Move the item
                    item.Update(gameTime);

                    // Check Collision
                    if (!playerHurt && playerHitBox.FloatIntersects(item.bounds))
                    {
                        // Update score
                        Color textColor = Color.Green;

                        // Discard and adjust life
                        if (item.type == Item.ItemType.CLEANER)
                        {                          
                            // A cleaner costs a life and also adds its -10 points, shown as a red
                            // "-1 Life" popup instead of the point value.
                            lives --;
                            textColor = Color.Red;
                            floatingTextList.Add(new FloatingText("-1 Life", item.position, textColor, 1000, new Vector2(0, -0.1f)));

                            playerScore += item.points;

                            if (PhoneMenuScreen.soundOn)
                            {
                                badSound.Play();
                            }
                            
                        }
                        else
                        {
                            if (PhoneMenuScreen.soundOn)
                            {
                                goodSound.Play();
                            }

                            // Every other item shows its point value as a green popup rising 0.1
                            // pixels per millisecond.
                            floatingTextList.Add(new FloatingText(item.points.ToString(), item.position, textColor, 1000, new Vector2(0, -0.1f)));
                            playerScore += item.points;
                        }

                        removeItem.Add(item);
                    }
                    else if (item.position.Y >= 480)
                    {
                        removeItem.Add(item);
                    }
                }

                foreach (Item item in removeItem)
                {
                    itemList.Remove(item);
                }

                // The removal list is emptied so the next frame starts with no pending removals.
                removeItem.Clear();

                // Update Floating Text
                foreach(FloatingText t in floatingTextList)
                {
                    // Texts already found dead are removed without another Update; live ones
                    // advance.
                    if (!t.alive)
                    {
                        removeTextList.Add(t);
                    }
                    else
                    {
                        t.Update(gameTime);
                    }
                }

                foreach(FloatingText t in removeTextList)
                {
                    floatingTextList.Remove(t);
                }

                removeTextList.Clear();
            }
        }

        /// <summary>
        /// Lets the game respond to player input. Unlike the Update method,
        /// this will only be called when the gameplay screen is active.
        /// </summary>
        public override void HandleInput(GameTime gameTime, InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            {
                var keyboardState = input.CurrentKeyboardStates[playerIndex];


                // The game pauses if the user presses the pause button.
                PlayerIndex player;
                // Pause takes priority: a pause press opens the pause screen and any tap in the
                // same frame is ignored.
                if (pauseAction.Evaluate(input, ControllingPlayer, out player))
                {
                    ScreenManager.AddScreen(new PhonePauseScreen(), ControllingPlayer);
                }
                else
                {
                    // Is it waiting for the jump?
                    if (waitForNewJump && input.TouchState.Count > 0)
                    {
                        // Only the first touch is read, and only while waitForNewJump is set; a
                        // tap at any other time is not stored, so taps mid-flight do not queue a
                        // jump.
                        targetJumpLocation = input.TouchState[0].Position;
                        waitForNewJump = false;
                    
                    }
                }
                
            }
        }


        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.CornflowerBlue, 0, 0);
            
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();

            // SpriteBatch draws in call order, so the layers are background, items, player, walls,
            // then score, lives and popups. The player is positioned at its centre with the
            // frame's centre as origin, so rotation turns it in place.
            spriteBatch.Draw(gameBackground, Vector2.Zero, Color.White);


            // Draw each item
            foreach (Item item in itemList)
            {
                item.Draw(spriteBatch);
            }

            // Draw the player image
            
            spriteBatch.Draw(characterSprite, new Vector2(playerPosition.X + characterSpriteWidth / 2, playerPosition.Y + characterSheetHeight / 2),
                new Rectangle(characterX, 0, characterSpriteWidth, characterSheetHeight),
                Color.White, playerRotation, new Vector2(characterSpriteWidth / 2, characterSheetHeight / 2), 1.0f, invertChar == 1 ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 1);

            // Draw the walls
            spriteBatch.Draw(leftWallTexture, leftWallPosition, Color.White);
            spriteBatch.Draw(rightWallTexture, rightWallPosition, Color.White);

            // Draw the UI elements
            spriteBatch.DrawString(gameFont, playerScore.ToString(), new Vector2(400 - gameFont.MeasureString(playerScore.ToString()).X / 2, 10), Color.White);

            // One icon per life, left to right from (10, 10) with 10-pixel gaps.
            for (int i = 0; i < lives; i++)
            {
                spriteBatch.Draw(lifeTex, new Vector2(10 + i * (lifeTex.Width + 10), 10), Color.White);
            }

            foreach(FloatingText t in floatingTextList)
            {
                t.Draw(spriteBatch);
            }
            
            spriteBatch.End();

            // If the game is transitioning or pausing, fade it out to black.
            if (TransitionPosition > 0 || pauseAlpha > 0)
            {
                // Example: fully transitioned on and fully paused (TransitionAlpha 1, pauseAlpha
                // 1) gives Lerp(0, 1, 0.5) = 0.5, a half fade; pauseAlpha needs 32 updates to get
                // there.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }

        }


        #endregion
    }
}
