/*
 * Runs one timed shooting round in three depth layers. Update counts down the round timer and the
 * shot cooldown. It also derives the current gun from the time left, tests shots against moving
 * targets, and advances the pooled death and blood effects. Update then picks the background
 * variant from the kill count. Draw paints back to front: far layer, middle background, middle
 * layer, near background, near layer, then the score, timer and crosshair on top. Targets, death
 * effects and blood bursts live in fixed arrays whose slots are reused by their Active flag. When
 * the timer runs out, the score is appended to Game1.ScoreList and the title scene takes over.
 */
using System;
using Peldalor.GameObjects;
using Gum.Mvvm;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using WolfpackLibrary;
using WolfpackLibrary.Graphics;
using WolfpackLibrary.Input;
using WolfpackLibrary.Scenes;

namespace Peldalor.Scenes;

public class GameScene : Scene
{
    private Vector2 cursorPos = Vector2.Zero;

    private Player player;

    private Sprite cursor;
    /// <summary>
    /// Digit sprites indexed by their value, so a character such as '7' of a formatted number
    /// selects numbers[7].
    /// </summary>
    private Sprite[] numbers = new Sprite[10];
    private Sprite colon;
    private Vector2 pointsOffset = new Vector2(641, 30);
    private Vector2 countDownOffset = new Vector2(50, 30);

    /// <summary>
    /// Indexed by Player.Gun: gun[2] is the slowest single shot and gun[0] the held-button machine
    /// gun, with gunSound in the same order.
    /// </summary>
    private Sprite[] gun = new Sprite[3];
    private SoundEffect[] gunSound = new SoundEffect[3];
    private SoundEffectInstance machineGun;

    /// <summary>
    /// Nine live target slots; any slot found inactive in Update is refilled at once, so the screen
    /// keeps up to nine targets.
    /// </summary>
    private Peldalor.GameObjects.Peldalor[] fabis = new Peldalor.GameObjects.Peldalor[9];
    private Sprite peldalorLeftBig, peldalorRightBig;
    private Sprite peldalorLeftMiddle, peldalorRightMiddle;
    private Sprite peldalorLeftSmall, peldalorRightSmall;

    /// <summary>
    /// Pool of 29 fading death effects; a kill with every slot busy shows no death effect.
    /// </summary>
    private Peldalor.GameObjects.Peldalor[] fabisDeath = new Peldalor.GameObjects.Peldalor[29];
    private Sprite peldalorDeath;

    private Sprite[] bloodSprite = new Sprite[10];
    /// <summary>
    /// Pool of 29 blood bursts, filled on hits and freed once none of a burst's pieces is still
    /// active.
    /// </summary>
    private Blood[] bloods = new Blood[29];

    private Sprite backGround1;
    private Sprite[] backGround2 = new Sprite[7];
    private Sprite[] backGround3 = new Sprite[7];

    private SoundEffect timeOut;
    private bool timeOutPlayed = false;

    /// <summary>
    /// Index 0–6 into backGround2 and backGround3, chosen from the kill count at the end of Update.
    /// </summary>
    private int layerHelp;

    public override void Initialize()
    {
        base.Initialize();

        // Escape is handled in CheckKeyboardInput, which returns to the title scene instead of
        // exiting.
        ExitOnEscape = false;

        // Centers the mouse at the start of a round, for example at (400, 300) on the 800x600 back
        // buffer.
        Core.Input.Mouse.SetPosition(Core.GraphicsDevice.PresentationParameters.BackBufferWidth / 2, Core.GraphicsDevice.PresentationParameters.BackBufferHeight / 2);

        player = new Player();

        // gunSound[0] has to be loaded before this point; the looped instance lets the machine gun
        // sound play on for as long as the button is held.
        machineGun = gunSound[0].CreateInstance();

        machineGun.IsLooped = true;

        for (var i = 0; i < fabis.Length; i++)
            fabis[i] = new GameObjects.Peldalor();

        for (var i = 0; i < fabisDeath.Length; i++)
            fabisDeath[i] = new GameObjects.Peldalor(Vector2.Zero, 0) { Active = false };

        for (var i = 0; i < bloods.Length; i++)
            bloods[i] = new Blood(Vector2.Zero, 0) { Active = false };
    }

    public override void LoadContent()
    {
        var atlas = TextureAtlas.FromFile(Content, "images/peldalor_atlas.xml");

        cursor = atlas.CreateSprite("mousecross");

        numbers[0] = atlas.CreateSprite("number-0");
        numbers[1] = atlas.CreateSprite("number-1");
        numbers[2] = atlas.CreateSprite("number-2");
        numbers[3] = atlas.CreateSprite("number-3");
        numbers[4] = atlas.CreateSprite("number-4");
        numbers[5] = atlas.CreateSprite("number-5");
        numbers[6] = atlas.CreateSprite("number-6");
        numbers[7] = atlas.CreateSprite("number-7");
        numbers[8] = atlas.CreateSprite("number-8");
        numbers[9] = atlas.CreateSprite("number-9");
        colon = atlas.CreateSprite("colon");

        gun[2] = atlas.CreateSprite("gun-1");
        gun[1] = atlas.CreateSprite("gun-2");
        gun[0] = atlas.CreateSprite("gun-3");

        peldalorLeftBig = atlas.CreateSprite("peldalor-left-big");
        peldalorRightBig = atlas.CreateSprite("peldalor-right-big");

        peldalorLeftMiddle = atlas.CreateSprite("peldalor-left-middle");
        peldalorRightMiddle = atlas.CreateSprite("peldalor-right-middle");

        peldalorLeftSmall = atlas.CreateSprite("peldalor-left-small");
        peldalorRightSmall = atlas.CreateSprite("peldalor-right-small");

        peldalorDeath = atlas.CreateSprite("peldalor-death");

        bloodSprite[0] = atlas.CreateSprite("blood-0");
        bloodSprite[1] = atlas.CreateSprite("blood-1");
        bloodSprite[2] = atlas.CreateSprite("blood-2");
        bloodSprite[3] = atlas.CreateSprite("blood-3");
        bloodSprite[4] = atlas.CreateSprite("blood-4");
        bloodSprite[5] = atlas.CreateSprite("blood-5");
        bloodSprite[6] = atlas.CreateSprite("blood-6");
        bloodSprite[7] = atlas.CreateSprite("blood-7");
        bloodSprite[8] = atlas.CreateSprite("blood-8");
        bloodSprite[9] = atlas.CreateSprite("blood-9");

        backGround1 = atlas.CreateSprite("bg-1");
        backGround2[0] = atlas.CreateSprite("bg-2");
        backGround2[1] = atlas.CreateSprite("bg-2-1");
        backGround2[2] = atlas.CreateSprite("bg-2-2");
        backGround2[3] = atlas.CreateSprite("bg-2-3");
        backGround2[4] = atlas.CreateSprite("bg-2-4");
        backGround2[5] = atlas.CreateSprite("bg-2-5");
        backGround2[6] = atlas.CreateSprite("bg-2-6");
        backGround3[0] = atlas.CreateSprite("bg-3");
        backGround3[1] = atlas.CreateSprite("bg-3-1");
        backGround3[2] = atlas.CreateSprite("bg-3-2");
        backGround3[3] = atlas.CreateSprite("bg-3-3");
        backGround3[4] = atlas.CreateSprite("bg-3-4");
        backGround3[5] = atlas.CreateSprite("bg-3-5");
        backGround3[6] = atlas.CreateSprite("bg-3-6");

        timeOut = Content.Load<SoundEffect>("audio/Timeout");

        gunSound[2] = Content.Load<SoundEffect>("audio/Gun1");
        gunSound[1] = Content.Load<SoundEffect>("audio/Gun2");
        gunSound[0] = Content.Load<SoundEffect>("audio/Gun3");
    }

    public override void Update(GameTime gameTime)
    {
        // Five digits with leading zeros, for example 350 points become "00350"; Draw turns each
        // character into a digit sprite.
        player.displayPoints = player.Points.ToString("00000");

        // Offsets by half the crosshair size so the sprite is centered on the mouse point.
        cursorPos = new Vector2(Core.Input.Mouse.X - cursor.Width * 0.5f, Core.Input.Mouse.Y - cursor.Height * 0.5f);

        // Small circle around the mouse used for hit tests against target circles.
        var mousePosition = new WolfpackLibrary.Circle(Core.Input.Mouse.X, Core.Input.Mouse.Y, 5);

        // Both timers lose the real frame time; CanShoot is a cooldown, and firing is allowed
        // again once it reaches zero or below.
        player.Countdown = player.Countdown.Subtract(gameTime.ElapsedGameTime);
        player.CanShoot = player.CanShoot.Subtract(gameTime.ElapsedGameTime);

        CheckKeyboardInput();

        // The timeout sound fires once when five seconds remain; timeOutPlayed stops it from
        // repeating every frame.
        if (player.Countdown.TotalSeconds <= 5 && !timeOutPlayed)
        {
            Core.Audio.PlaySoundEffect(timeOut);
            timeOutPlayed = true;
        }

        if (player.Countdown.TotalSeconds <= 0)
        {
            // Each finished round gets a numbered name, for example the third entry becomes "Spiel
            // 3".
            Game1.ScoreList.Add(new HighScore { Name = "Spiel " + (Game1.ScoreList.Count + 1).ToString(), Score = player.Points });
            Core.ChangeScene(new TitleScene(true));
        }

        // The gun follows the time left, in 30-second steps: 75 s gives 75/30 = 2, 45 s gives 1,
        // and 20 s gives 0, so the guns get faster as time runs down.
        player.Gun = (byte)(player.Countdown.TotalSeconds / 30);

        var shotFired = false;

        if (player.CanShoot.TotalMilliseconds <= 0)
        {
            // Guns 2 and 1 fire once per click, with cooldowns of 500 ms and 250 ms.
            if ((player.Gun == 2 || player.Gun == 1) && Core.Input.Mouse.WasButtonJustPressed(MouseButton.Left))
            {
                if (player.Gun == 2)
                {
                    Core.Audio.PlaySoundEffect(gunSound[2]);
                    player.CanShoot = new TimeSpan(0, 0, 0, 0, 500);
                    shotFired = true;
                }
                if (player.Gun == 1)
                {
                    Core.Audio.PlaySoundEffect(gunSound[1]);
                    player.CanShoot = new TimeSpan(0, 0, 0, 0, 250);
                    shotFired = true;
                }
            }

            // The machine gun counts as firing on every frame the button is held. Its cooldown
            // starts only on release, at 125 ms, when the loop is stopped.
            if (player.Gun == 0)
            {
                if (Core.Input.Mouse.IsButtonDown(MouseButton.Left))
                {
                    if (machineGun.State == SoundState.Stopped)
                        machineGun.Play();

                    shotFired = true;
                }

                if (Core.Input.Mouse.IsButtonUp(MouseButton.Left) && machineGun.State == SoundState.Playing)
                {
                    machineGun.Stop();
                    player.CanShoot = new TimeSpan(0, 0, 0, 0, 125);
                }
            }
        }

        // Each slot is refilled if inactive, otherwise hit-tested against this frame's shot and
        // then moved.
        for (var i = 0; i < fabis.Length; i++)
        {
            if (!fabis[i].Active)
            {
                fabis[i] = new GameObjects.Peldalor();

                continue;
            }

            if (shotFired)
            {
                // Hit radius grows with layer (15, 25, 35), matching the small, middle and big
                // sprites drawn for layers 0, 1 and 2.
                var radius = 15;

                if (fabis[i].Layer == 1)
                    radius = 25;

                if (fabis[i].Layer == 2)
                    radius = 35;

                var peldalorPosition = new WolfpackLibrary.Circle((int)(fabis[i].Position.X), (int)(fabis[i].Position.Y), radius);

                if (peldalorPosition.Intersects(mousePosition))
                {
                    fabis[i].Active = false;

                    SetNewDeathPeldalor(fabis[i].Position, fabis[i].Layer);

                    player.Killed++;

                    // Harder targets pay more: far layer 0 is worth 50, middle 35 and near 15.
                    if (fabis[i].Layer == 0)
                        player.Points += 50;
                    if (fabis[i].Layer == 1)
                        player.Points += 35;
                    if (fabis[i].Layer == 2)
                        player.Points += 15;

                    // Takes the first free blood slot; if all 29 are in use, the hit shows no
                    // blood.
                    for (var x = 0; x < bloods.Length; x++)
                    {
                        if (!bloods[x].Active)
                        {
                            bloods[x] = new Blood(fabis[i].Position, fabis[i].Layer);

                            break;
                        }
                    }
                }
            }

            // Targets move one pixel per frame sideways, in the direction set when they were
            // created.
            if (fabis[i].Direction == 'r')
                fabis[i].Position.X += 1f;
            else
                fabis[i].Position.X -= 1f;

            if (fabis[i].UpDown == 'u')
            {
                // While rising, Factor shrinks each frame (at about 16.7 ms it is multiplied by
                // roughly 0.917) and is subtracted from Y. Below 0.1 the target turns to fall.
                fabis[i].Factor *= 0.9f + ((float)gameTime.ElapsedGameTime.TotalMilliseconds / 1000f);

                fabis[i].Position.Y -= fabis[i].Factor;

                if (fabis[i].Factor < 0.1f)
                    fabis[i].UpDown = 'd';
            }
            else
            {
                // While falling, Factor grows by roughly 1.083 per frame at 60 fps, so the drop
                // speeds up until the target passes y = 600 and its slot is freed.
                fabis[i].Factor *= 1.1f - ((float)gameTime.ElapsedGameTime.TotalMilliseconds / 1000f);

                fabis[i].Position.Y += fabis[i].Factor;

                if (fabis[i].Position.Y > 600)
                    fabis[i].Active = false;
            }
        }

        for (var i = 0; i < fabisDeath.Length; i++)
        {
            if (fabisDeath[i].Active)
            {
                // Death effects drift up 3 px and fade by 0.016 per frame, so an effect starting
                // at 1.0 disappears after 63 frames.
                fabisDeath[i].Position.Y -= 3;
                fabisDeath[i].BlendValue -= 0.016f;

                if (fabisDeath[i].BlendValue <= 0.0f)
                    fabisDeath[i].Active = false;
            }
        }

        for (var i = 0; i < bloods.Length; i++)
        {
            if (bloods[i].Active)
            {
                var isActive = false;

                for (var x = 0; x < bloods[i].Pieces.Length; x++)
                {
                    if (bloods[i].Pieces[x].Active)
                    {
                        isActive = true;

                        // Each blood piece's angle is turned 1 degree per frame toward 180. Once
                        // within 170–190 its speed rises by 1 per frame, up to 10.
                        if (bloods[i].Pieces[x].Angle < 180)
                            bloods[i].Pieces[x].Angle += 1;
                        else
                            bloods[i].Pieces[x].Angle -= 1;

                        if (bloods[i].Pieces[x].Angle > 170 && bloods[i].Pieces[x].Angle < 190)
                        {
                            bloods[i].Pieces[x].Speed += 1;

                            if (bloods[i].Pieces[x].Speed > 10)
                                bloods[i].Pieces[x].Speed = 10;
                        }

                        // If Angle is an integer, the divide and multiply round it down to a
                        // multiple of 10, for example 173 becomes 170.
                        var radian = WolfpackLibrary.Utils.ConvertScreenDegreeToRadian(bloods[i].Pieces[x].Angle / 10 * 10);

                        var direction = new Vector2((float)Math.Cos(radian) * bloods[i].Pieces[x].Speed, (float)Math.Sin(radian) * bloods[i].Pieces[x].Speed);

                        bloods[i].Pieces[x].Position.X += direction.X;
                        bloods[i].Pieces[x].Position.Y += direction.Y;

                        // A piece is retired when it leaves the screen sideways, goes above y =
                        // 100, or drops below the bottom edge.
                        if (bloods[i].Pieces[x].Position.X < 0 || bloods[i].Pieces[x].Position.X > Core.GraphicsDevice.PresentationParameters.BackBufferWidth)
                            bloods[i].Pieces[x].Active = false;
                        if (bloods[i].Pieces[x].Position.Y < 100 || bloods[i].Pieces[x].Position.Y > Core.GraphicsDevice.PresentationParameters.BackBufferHeight)
                            bloods[i].Pieces[x].Active = false;
                    }
                }

                // A burst stays active only while at least one of its pieces is active.
                if (!isActive)
                    bloods[i].Active = false;
            }
        }

        // Kill count picks the background variant in steps of 30: 0–30 kills give 0, 31–60 give 1,
        // and so on up to 151–180 giving 5. From 181 to 300 no branch matches, so the value set on
        // an earlier frame stays. Above 300 it becomes 6.
        if (player.Killed < 31)
        {
            layerHelp = 0;

            return;
        }
        if (player.Killed < 61)
        {
            layerHelp = 1;

            return;
        }
        if (player.Killed < 91)
        {
            layerHelp = 2;

            return;
        }
        if (player.Killed < 121)
        {
            layerHelp = 3;

            return;
        }
        if (player.Killed < 151)
        {
            layerHelp = 4;

            return;
        }
        if (player.Killed < 181)
        {
            layerHelp = 5;

            return;
        }
        if (player.Killed > 300)
            layerHelp = 6;
    }

    /// <summary>
    /// Puts a death effect in the first free slot, copying the hit target's position and layer.
    /// </summary>
    private void SetNewDeathPeldalor(Vector2 position, byte layer)
    {
        for (var i = 0; i < fabisDeath.Length; i++)
        {
            if (!fabisDeath[i].Active)
            {
                fabisDeath[i] = new GameObjects.Peldalor(position, layer);
                return;
            }
        }
    }

    private void CheckKeyboardInput()
    {
        var keyboardInfo = Core.Input.Keyboard;

        if (keyboardInfo.WasKeyJustPressed(Keys.Escape))
            Core.ChangeScene(new TitleScene(false));

        // Mute toggles on key release, so one press flips it exactly once.
        if (keyboardInfo.WasKeyJustReleased(Keys.M))
            Core.Audio.ToggleMute();
    }

    public override void Draw(GameTime gameTime)
    {
        Core.GraphicsDevice.Clear(Color.CornflowerBlue);

        Core.SpriteBatch.Begin(samplerState: SamplerState.PointClamp);

        // Painter's order: every later draw covers earlier ones, so near backgrounds partly hide
        // the farther layers drawn before them.
        backGround1.Draw(Core.SpriteBatch, Vector2.Zero);

        if (player.Gun == 2)
            gun[2].Draw(Core.SpriteBatch, new Vector2(340, 10));
        if (player.Gun == 1)
            gun[1].Draw(Core.SpriteBatch, new Vector2(348, 8));
        if (player.Gun == 0)
            gun[0].Draw(Core.SpriteBatch, new Vector2(330, 5));

        for (var i = 0; i < fabisDeath.Length; i++)
            if (fabisDeath[i].Active && fabisDeath[i].Layer == 0)
                peldalorDeath.Draw(Core.SpriteBatch, new Vector2(fabisDeath[i].Position.X - peldalorDeath.Width * 0.5f, fabisDeath[i].Position.Y - peldalorDeath.Height * 0.5f), Color.White * fabisDeath[i].BlendValue);

        for (var i = 0; i < bloods.Length; i++)
        {
            if (bloods[i].Active && bloods[i].Layer == 0)
            {
                for (var x = 0; x < bloods[i].Pieces.Length; x++)
                {
                    if (bloods[i].Pieces[x].Active)
                    {
                        bloodSprite[bloods[i].Pieces[x].BloodSpriteId].Draw(Core.SpriteBatch, new Vector2(bloods[i].Pieces[x].Position.X - bloodSprite[0].Width * 0.5f, bloods[i].Pieces[x].Position.Y - bloodSprite[0].Height * 0.5f));
                    }
                }
            }
        }

        for (var i = 0; i < fabis.Length; i++)
        {
            if (fabis[i].Active && fabis[i].Layer == 0)
            {
                if (fabis[i].Direction == 'r')
                    peldalorLeftSmall.Draw(Core.SpriteBatch, new Vector2(fabis[i].Position.X - peldalorLeftSmall.Width * 0.5f, fabis[i].Position.Y - peldalorLeftSmall.Height * 0.5f));

                if (fabis[i].Direction == 'l')
                    peldalorRightSmall.Draw(Core.SpriteBatch, new Vector2(fabis[i].Position.X - peldalorLeftSmall.Width * 0.5f, fabis[i].Position.Y - peldalorLeftSmall.Height * 0.5f));
            }
        }

        // The middle background sits just below the top background, and the near background sits
        // below that, so the three bands stack down the screen.
        backGround2[layerHelp].Draw(Core.SpriteBatch, new Vector2(0, backGround1.Height));

        for (var i = 0; i < fabisDeath.Length; i++)
            if (fabisDeath[i].Active && fabisDeath[i].Layer == 1)
                peldalorDeath.Draw(Core.SpriteBatch, new Vector2(fabisDeath[i].Position.X - peldalorDeath.Width * 0.5f, fabisDeath[i].Position.Y - peldalorDeath.Height * 0.5f), Color.White * fabisDeath[i].BlendValue);

        for (var i = 0; i < bloods.Length; i++)
        {
            if (bloods[i].Active && bloods[i].Layer == 1)
            {
                for (var x = 0; x < bloods[i].Pieces.Length; x++)
                {
                    if (bloods[i].Pieces[x].Active)
                    {
                        bloodSprite[bloods[i].Pieces[x].BloodSpriteId].Draw(Core.SpriteBatch, new Vector2(bloods[i].Pieces[x].Position.X - bloodSprite[0].Width * 0.5f, bloods[i].Pieces[x].Position.Y - bloodSprite[0].Height * 0.5f));
                    }
                }
            }
        }

        for (var i = 0; i < fabis.Length; i++)
        {
            if (fabis[i].Active && fabis[i].Layer == 1)
            {
                if (fabis[i].Direction == 'r')
                    peldalorLeftMiddle.Draw(Core.SpriteBatch, new Vector2(fabis[i].Position.X - peldalorLeftMiddle.Width * 0.5f, fabis[i].Position.Y - peldalorLeftMiddle.Height * 0.5f));

                if (fabis[i].Direction == 'l')
                    peldalorRightMiddle.Draw(Core.SpriteBatch, new Vector2(fabis[i].Position.X - peldalorLeftMiddle.Width * 0.5f, fabis[i].Position.Y - peldalorLeftMiddle.Height * 0.5f));
            }
        }

        backGround3[layerHelp].Draw(Core.SpriteBatch, new Vector2(0, backGround1.Height + backGround2[0].Height));

        for (var i = 0; i < fabisDeath.Length; i++)
            if (fabisDeath[i].Active && fabisDeath[i].Layer == 2)
                peldalorDeath.Draw(Core.SpriteBatch, new Vector2(fabisDeath[i].Position.X - peldalorDeath.Width * 0.5f, fabisDeath[i].Position.Y - peldalorDeath.Height * 0.5f), Color.White * fabisDeath[i].BlendValue);

        for (var i = 0; i < bloods.Length; i++)
        {
            if (bloods[i].Active && bloods[i].Layer == 2)
            {
                for (var x = 0; x < bloods[i].Pieces.Length; x++)
                {
                    if (bloods[i].Pieces[x].Active)
                    {
                        bloodSprite[bloods[i].Pieces[x].BloodSpriteId].Draw(Core.SpriteBatch, new Vector2(bloods[i].Pieces[x].Position.X - bloodSprite[0].Width * 0.5f, bloods[i].Pieces[x].Position.Y - bloodSprite[0].Height * 0.5f));
                    }
                }
            }
        }

        for (var i = 0; i < fabis.Length; i++)
        {
            if (fabis[i].Active && fabis[i].Layer == 2)
            {
                if (fabis[i].Direction == 'r')
                    peldalorLeftBig.Draw(Core.SpriteBatch, new Vector2(fabis[i].Position.X - peldalorLeftBig.Width * 0.5f, fabis[i].Position.Y - peldalorLeftBig.Height * 0.5f));

                if (fabis[i].Direction == 'l')
                    peldalorRightBig.Draw(Core.SpriteBatch, new Vector2(fabis[i].Position.X - peldalorLeftBig.Width * 0.5f, fabis[i].Position.Y - peldalorLeftBig.Height * 0.5f));
            }
        }

        for (var i = 0; i < player.displayPoints.Length; i++)
        {
            // Each character of the padded score is parsed back to a digit and drawn one digit
            // width to the right of the last.
            var letter = Convert.ToInt16(player.displayPoints.Substring(i, 1));
            numbers[letter].Draw(Core.SpriteBatch, new Vector2(pointsOffset.X + i * numbers[0].Width, pointsOffset.Y));
        }

        var mins = player.Countdown.Minutes;
        var secs = player.Countdown.Seconds;

        // Minutes are drawn as a single digit sprite, so this index must stay within 0–9.
        numbers[mins].Draw(Core.SpriteBatch, new Vector2(countDownOffset.X, countDownOffset.Y));

        colon.Draw(Core.SpriteBatch, new Vector2(countDownOffset.X + colon.Width, countDownOffset.Y));

        // Two-digit seconds, for example 7 becomes "07", drawn after the colon at twice the
        // colon's width from the timer's left edge.
        var secString = secs.ToString("00");

        var position = new Vector2(countDownOffset.X + colon.Width * 2, countDownOffset.Y);

        for (var i = 0; i < secString.Length; i++)
        {
            var letter = Convert.ToInt16(secString.Substring(i, 1));
            numbers[letter].Draw(Core.SpriteBatch, new Vector2(position.X + i * numbers[0].Width, position.Y));
        }

        // The crosshair is drawn last so it stays above all other sprites.
        cursor.Draw(Core.SpriteBatch, cursorPos);

        Core.SpriteBatch.End();
    }
}
