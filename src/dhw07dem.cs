/*
 * Plays a timed SDL.NET demo: the constructor opens an 800x600 window, loads sprites, a font, a
 * background image and music and starts playback, then Go wires the tick and quit events at 60 fps
 * and gives control to the SDL event loop. Each tick runs two frame steps, and each step advances
 * a shared counter that acts as the timeline: sprites start drawing past set counts and captions
 * appear in fixed count windows. The background is only blitted at a few exact counts, so
 * everything drawn in between stays on screen as trails until then. The run ends at count 10900,
 * or on Escape or Ctrl+C.
 */
using System;
using SdlDotNet.Core;
using SdlDotNet.Graphics;
using SdlDotNet.Graphics.Sprites;
using SdlDotNet.Input;
using SdlDotNet;
using System.Drawing;
using dhw07dem.Properties;
using SdlDotNet.Audio;


namespace dhw07dem
{
    public class Program
    {
        private SdlDotNet.Graphics.Font f;
        private Surface screen;
        private Surface back;
        /// <summary>
        /// Three sprites, each moved around its own rectangle by OnTick; their drawn positions are
        /// the path positions plus random jitter.
        /// </summary>
        private Sprite r, b, g;
        private Music musik;
        private Sprite melvira;
        private Random rnd;
        /// <summary>
        /// Scratch values for the jitter; they are reassigned before each use, so nothing carries
        /// over between steps.
        /// </summary>
        private int xJitter, yJitter;
        /// <summary>
        /// Timeline counter, raised by one per frame step and so by two per tick; starting below
        /// zero delays the first sprite until step 216 (count 151), about 1.8 seconds at 60 ticks a
        /// second.
        /// </summary>
        private int counter = -65;
        /// <summary>
        /// Cycles 0 to 6, so gated captions draw on only one frame step in seven and appear to
        /// blink.
        /// </summary>
        private int blinkStep = 0;
        /// <summary>
        /// Path positions, before jitter; each sprite starts on its rectangle's top edge, left of
        /// or at its corner, and walks right from there.
        /// </summary>
        private int rXpos = 70;
        private int bXpos = 150;
        private int gXpos = 20;
        private int rYpos = 50;
        private int bYpos = 100;
        private int gYpos = 150;
        /// <summary>
        /// Caption anchor; it drifts during the first two caption windows and then stays fixed, so
        /// all later captions are placed relative to wherever it ended up.
        /// </summary>
        private int textY = 200;
        private int textX = 200;

        public static void Main()
        {
            new Program().Go();
        }

        public Program()
        {
            Video.SetVideoMode(800, 600);
            Video.WindowCaption = "WOHO!";
            SdlDotNet.Input.Mouse.ShowCursor = false;
            // The second SetVideoMode call returns the surface that every later blit and Update
            // targets.
            screen = Video.SetVideoMode(800, 600, false, false, true);
            Keyboard.EnableKeyRepeat(1, 1);

            rnd = new Random();
            r = new Sprite("red.jpg");
            b = new Sprite("blue.jpg");
            g = new Sprite("green.jpg");
            melvira = new Sprite("melvira.jpg");
            f = new SdlDotNet.Graphics.Font("cour.ttf", 32);
            back = new Surface("back.jpg");
            musik = new Music("Garvovex-Friends_in_need.mp3");
            // Music starts here, before Go runs the event loop, so the timeline counter is not
            // synchronized with the audio position.
            musik.Play(1);
        }

        public void Go()
        {
            // Handlers must be attached before Events.Run, which blocks until QuitApplication is
            // called.
            Events.Tick += new EventHandler<TickEventArgs>(this.OnTick);
            Events.Quit += new EventHandler<QuitEventArgs>(this.Quit);
            Events.Fps = 60;
            Events.Run();
        }

        private void Quit(object sender, QuitEventArgs e)
        {
            Events.QuitApplication();
        }

        /// <summary>
        /// Runs two frame steps per tick; one step per tick would make the timeline take twice as
        /// long.
        /// </summary>
        public void OnTick(object sender, TickEventArgs args)  /*  exec everytime */
        {
            for (int i = 0; i < 2; i++)
            {
                counter++;
                screen.Lock();
                // Exact counts are reached because the counter rises by one per step; blitting the
                // background only here wipes all trails at these moments.
                if (counter == 1400 || counter == 1500 || counter == 2820 || counter == 3395 || counter == 3630 || counter == 5650 || counter == 7025)
                {
                    screen.Blit(back);
                }
                if (counter > 150)
                {
                    screen.Blit(g);
                    // Branches are tested in order, so a sprite at a corner takes the first
                    // matching edge. Example: green leaves x 20 at y 150, runs right to 700, down
                    // to 450, left to 300, then up; back at y 150 the first branch matches again,
                    // so it circles the rectangle 300..700 by 150..450.
                    if (gYpos == 150 && gXpos < 700)
                        { gXpos++; }
                    else if (gXpos == 700 && gYpos < 450)
                        { gYpos++; }
                    else if (gYpos == 450 && gXpos > 300)
                        { gXpos--; }
                    else if (gXpos == 300)
                        { gYpos--; }
                }
                if (counter > 200)
                {
                    screen.Blit(b);
                    // Blue uses the same scheme on the rectangle 200..500 by 100..350.
                    if (bYpos == 100 && bXpos < 500)
                        { bXpos++; }
                    else if (bXpos == 500 && bYpos < 350)
                        { bYpos++; }
                    else if (bYpos == 350 && bXpos > 200)
                        { bXpos--; }
                    else if (bXpos == 200 && bYpos > 100)
                        { bYpos--; }
                }
                if (counter > 250)
                {
                    screen.Blit(r);
                    // Red uses the same scheme on the rectangle 100..750 by 50..500.
                    if (rYpos == 50 && rXpos < 750)
                        { rXpos++; }
                    else if (rXpos == 750 && rYpos < 500)
                        { rYpos++; }
                    else if (rYpos == 500 && rXpos > 100)
                        { rXpos--; }
                    else if (rXpos == 100)
                        { rYpos--; }
                }
                // In this window, on blink steps, a black copy goes down at the old anchor, the
                // anchor moves 2 down and 1 left, and a wheat copy is drawn at the new spot,
                // giving a diagonal slide.
                if (counter > 680 && counter < 950 && blinkStep == 0)
                {
                    screen.Blit(f.Render("Hello EvriRel", Color.Black, true), new Point(textX, textY));
                    textY += 2;
                    textX--;
                    screen.Blit(f.Render("Hello EvriRel", Color.Wheat, true), new Point(textX, textY));
                }
                else
                {
                    // Outside the blink step, the text is drawn in black at the current anchor.
                    screen.Blit(f.Render("Hello EvriRel", Color.Black, true), new Point(textX, textY));
                }
                if (counter > 1050 && counter < 1300 && blinkStep == 0)
                {
                    screen.Blit(f.Render("this is TortaNex speaking", Color.Black, true), new Point(textX, textY));
                    // Overlapping copies at the same offset with alternating colors; the last blit
                    // in this block is white, and textX grows by one each time this block runs.
                    screen.Blit(f.Render("this is TortaNex speaking", Color.Wheat, true), new Point(textX-50, textY+110));
                    screen.Blit(f.Render("this is TortaNex speaking", Color.Black, true), new Point(textX-50, textY + 110));
                    textX++;
                    screen.Blit(f.Render("this is TortaNex speaking", Color.White, true), new Point(textX-50, textY+110));
                    screen.Blit(f.Render("this is TortaNex speaking", Color.Black, true), new Point(textX - 50, textY + 110));
                    screen.Blit(f.Render("this is TortaNex speaking", Color.White, true), new Point(textX - 50, textY + 110));
                }
                if (counter > 1415 && counter < 1500)
                {
                    screen.Blit(f.Render("Beam", Color.Black, true), new Point(textX + 20, textY - 30));
                    screen.Blit(f.Render("Beam", Color.White, true), new Point(textX + 20, textY - 30));
                }
                if (counter > 1450 && counter < 1500)
                {
                    screen.Blit(f.Render("Hack", Color.Black, true), new Point(textX + 200, textY + 10));
                    screen.Blit(f.Render("Hack", Color.White, true), new Point(textX + 200, textY + 10));
                }
                if (counter > 2820 && counter < 2850)
                {
                    screen.Blit(f.Render("This", Color.Wheat, true), new Point(textX - 180, textY + 250));
                }
                if (counter > 2855 && counter < 2860)
                {
                    screen.Blit(f.Render("is", Color.White, true), new Point(textX - 100, textY + 250));
                }
                if (counter > 2910 && counter < 2940)
                {
                    screen.Blit(f.Render("for", Color.Pink, true), new Point(textX - 50, textY + 250));
                }
                if (counter > 2950 && counter < 3050)
                {
                    screen.Blit(f.Render("Melvira", Color.Wheat, true), new Point(textX + 15, textY + 250));
                }
                if (counter > 3200 && counter < 3350)
                {
                    screen.Blit(f.Render("only!", Color.Green, true), new Point(textX + 120, textY + 250));
                }
                // Y is reassigned every step; X is never set here.
                melvira.Y = 512;
                if (counter > 3400)
                {
                    screen.Blit(melvira);
                }
                // Stepped after the caption checks, so those checks see the value from before this
                // step's increment.
                if (blinkStep<6)
                    blinkStep++;
                else
                    blinkStep = 0;

                // Closing captions have no upper bound, so once a caption's count is passed it is
                // redrawn every step until exit; the last background blit, at 7025, comes before
                // all of them.
                if (counter > 7135)
                {
                    screen.Blit(f.Render("Thank", Color.Wheat, true), new Point(textX -170, textY - 115));
                }
                if (counter > 7095)
                {
                    screen.Blit(f.Render("you", Color.White, true), new Point(textX + 340, textY - 115));
                }
                if (counter > 7165)
                {
                    screen.Blit(f.Render("melvira", Color.Pink, true), new Point(textX + 410, textY - 120));
                }
                if (counter > 7265)
                {
                    screen.Blit(f.Render("for", Color.Gray, true), new Point(textX + 20, textY - 20));
                }
                if (counter > 7365)
                {
                    screen.Blit(f.Render("being",Color.Green, true), new Point(textX + 120, textY - 30));
                }
                if (counter > 7465)
                {
                    screen.Blit(f.Render("a", Color.Wheat, true), new Point(textX + 220, textY - 35));
                }
                if (counter > 7565)
                {
                    screen.Blit(f.Render("great", Color.Pink, true), new Point(textX + 125, textY));
                }
                if (counter > 7665)
                {
                    screen.Blit(f.Render("buddy", Color.White, true), new Point(textX + 200, textY + 35));
                }
                if (counter > 7865)
                {
                    screen.Blit(f.Render("We", Color.Wheat, true), new Point(textX + 245, textY + 5));
                }
                if (counter > 7965)
                {
                    screen.Blit(f.Render("áll", Color.White, true), new Point(textX + 320, textY));
                }
                if (counter > 8065)
                {
                    screen.Blit(f.Render("love", Color.Pink, true), new Point(textX + 380, textY + 5));
                }
                if (counter > 8165)
                {
                    screen.Blit(f.Render("you and", Color.Gray, true), new Point(textX+330, textY + 50));
                }
                if (counter > 8265)
                {
                    screen.Blit(f.Render("your", Color.Green, true), new Point(textX + 310, textY + 85));
                }
                if (counter > 8365)
                {
                    screen.Blit(f.Render("leather", Color.Wheat, true), new Point(textX + 390, textY + 80));
                }
                if (counter > 8465)
                {
                    screen.Blit(f.Render("goat", Color.Pink, true), new Point(textX + 150, textY + 150));
                }
                if (counter > 8665)
                {
                    screen.Blit(f.Render("coat", Color.White, true), new Point(textX + 140, textY + 140));
                }
                if (counter > 8680)
                {
                    screen.Blit(f.Render("coat", Color.Wheat, true), new Point(textX + 145, textY + 150));
                }
                if (counter > 8695)
                {
                    screen.Blit(f.Render("coat", Color.Blue, true), new Point(textX + 142, textY + 135));
                }
                if (counter > 8995)
                {
                    screen.Blit(f.Render("DHW07", Color.Gray, true), new Point(textX + 350, textY - 200));
                }
                    
                

                // Blits above happen between Lock and Unlock, and Update then presents the frame.
                screen.Unlock();
                screen.Update();
                // Next(-20, 20) yields -20 to 19. New positions are computed after Update, so they
                // only affect the next step's blits.
                xJitter = rnd.Next(-20, 20);
                yJitter = rnd.Next(-20, 20);
                g.X = gXpos + xJitter;
                g.Y = gYpos + yJitter;
                xJitter = rnd.Next(-20, 20);
                yJitter = rnd.Next(-20, 20);
                b.X = bXpos + xJitter;
                b.Y = bYpos + yJitter;
                xJitter = rnd.Next(-20, 20);
                yJitter = rnd.Next(-20, 20);
                r.X = rXpos + xJitter;
                r.Y = rYpos + yJitter;
            }

            // Checked once per tick, after both steps. The counter is always odd after a tick, so
            // 10900 itself is never seen here; exit comes at 10901, after 5483 ticks, roughly 91
            // seconds at 60 ticks a second.
            if (counter >= 10900)
            {
                Events.QuitApplication();
            }

            // Keys are polled as current state, not taken from key events.
            if (Keyboard.IsKeyPressed(Key.Escape))
            {
                Events.QuitApplication();
            }

            // Both keys must be held at the moment of this check for it to end the loop.
            if (Keyboard.IsKeyPressed(Key.C) && Keyboard.IsKeyPressed(Key.LeftControl))
            {
                Events.QuitApplication();
            }
        }
    }

}
