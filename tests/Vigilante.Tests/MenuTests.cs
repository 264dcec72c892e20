using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Engine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Vigilante.Tests
{
    public class MenuTests
    {
        TestGame g = TestGame.Get();

        [Fact]
        public void StartOpensTheMainMenuWithItsMusic()
        {
            Assert.IsType<MainMenuState>(TestGame.FirstState);
            Assert.Equal(MediaState.Playing, TestGame.FirstSong);
            Assert.Equal(new Rectangle(0, 0, 800, 480), g.GraphicsDevice.Viewport.Bounds);

            g.Menu();
            Color[] screen = g.DrawFrame();
            Assert.Equal(new Color(20, 30, 60), screen[10 * 800 + 10]);          // background
            Assert.Equal(new Color(40, 160, 60), screen[225 * 800 + 260]);       // New Game
            Assert.Equal(new Color(220, 140, 30), screen[285 * 800 + 400]);      // Instructions
            Assert.Equal(new Color(130, 60, 170), screen[345 * 800 + 400]);      // About
            Assert.NotEqual(new Color(40, 160, 60), screen[225 * 800 + 380]);    // cursor over New Game
        }

        [Fact]
        public void CursorMovesSixtyPixelsBetweenTheButtonsAndStopsAtTheEnds()
        {
            g.Menu();
            BaseSprite cursor = TestGame.Field<BaseSprite>(g.State, "cursor");
            g.Press(Keys.S);
            Assert.Equal(260, cursor.Y);
            g.Press(Keys.Down);
            g.Press(Keys.S);
            Assert.Equal(320, cursor.Y);
            g.Press(Keys.Enter);
            Assert.IsType<AboutState>(g.State);

            g.Menu();
            cursor = TestGame.Field<BaseSprite>(g.State, "cursor");
            g.Press(Keys.S);
            g.Press(Keys.Up);
            g.Press(Keys.W);
            Assert.Equal(200, cursor.Y);
            g.Press(Keys.Enter);
            Assert.IsType<PlayState>(g.State);
        }

        [Fact]
        public void InstructionsScreenEscapesToTheMenu()
        {
            g.Menu();
            g.Press(Keys.S);
            g.Press(Keys.Enter);
            Assert.IsType<InstructionsState>(g.State);
            Assert.Equal(new Color(20, 110, 110), g.DrawFrame()[100]);
            g.Press(Keys.Escape);
            Assert.IsType<MainMenuState>(g.State);
        }

        [Fact]
        public void AboutScreenEscapesToTheMenu()
        {
            g.Menu();
            g.Press(Keys.S);
            g.Press(Keys.S);
            g.Press(Keys.Enter);
            Assert.IsType<AboutState>(g.State);
            Assert.Equal(new Color(110, 70, 30), g.DrawFrame()[100]);
            g.Press(Keys.Escape);
            Assert.IsType<MainMenuState>(g.State);
        }

        [Fact]
        public void ClosingTheWindowEndsTheGame()
        {
            // The game as Program.Main starts it, in a process of its own
            ProcessStartInfo start = new ProcessStartInfo("dotnet", "Vigilante.dll");
            start.WorkingDirectory = AppContext.BaseDirectory;
            Process game = Process.Start(start);
            try
            {
                Process search = Process.Start(new ProcessStartInfo("xdotool", "search --sync --pid " + game.Id) { RedirectStandardOutput = true });
                string window = search.StandardOutput.ReadLine();
                search.WaitForExit();
                Assert.False(game.HasExited);

                CloseWindow(ulong.Parse(window));
                Assert.True(game.WaitForExit(20000));
                Assert.Equal(0, game.ExitCode);
            }
            finally
            {
                if (!game.HasExited)
                    game.Kill();
            }
        }

        // What a window manager sends when its close button is clicked: WM_DELETE_WINDOW
        static void CloseWindow(ulong window)
        {
            IntPtr display = XOpenDisplay(null);
            XClientMessageEvent message = new XClientMessageEvent();
            message.type = 33; // ClientMessage
            message.window = window;
            message.message_type = XInternAtom(display, "WM_PROTOCOLS", false);
            message.format = 32;
            message.data0 = XInternAtom(display, "WM_DELETE_WINDOW", false);
            XSendEvent(display, window, false, IntPtr.Zero, ref message);
            XCloseDisplay(display);
        }

        [StructLayout(LayoutKind.Explicit, Size = 192)]
        struct XClientMessageEvent
        {
            [FieldOffset(0)] public int type;
            [FieldOffset(32)] public ulong window;
            [FieldOffset(40)] public ulong message_type;
            [FieldOffset(48)] public int format;
            [FieldOffset(56)] public ulong data0;
        }

        [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(string name);
        [DllImport("libX11.so.6")] static extern ulong XInternAtom(IntPtr display, string name, bool onlyIfExists);
        [DllImport("libX11.so.6")] static extern int XSendEvent(IntPtr display, ulong window, bool propagate, IntPtr mask, ref XClientMessageEvent message);
        [DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr display);
    }
}
