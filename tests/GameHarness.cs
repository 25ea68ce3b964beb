using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using GameStateManagement;
using Microsoft.Xna.Framework;
using PhoneStandIn;
using Wall_Jumper;
using Xunit;

// One game window at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameTests
{
    /// <summary>
    /// Starts the game as PhoneHost.Main does and runs a script inside its loop, after the
    /// screens each frame: the script yields how many frames to wait. Taps and keys reach the
    /// game through X, sent by xdotool, so they pass through the phone stand-in as a user's do.
    /// </summary>
    class GameHarness : GameComponent
    {
        IEnumerator<int> script;
        int frame;
        int wait;
        List<KeyValuePair<int, string>> pending = new List<KeyValuePair<int, string>>();
        bool finished;

        GameHarness(Game game, Func<GameHarness, IEnumerable<int>> script)
            : base(game)
        {
            UpdateOrder = int.MaxValue;
            game.Components.Add(this);
            this.script = script(this).GetEnumerator();
        }

        /// <summary>
        /// Returns which start of the program this process is, from 1; or 0 in the test runner,
        /// which has made the given number of starts of the calling test one after another, each
        /// in a process of its own (MonoGame runs one game a process), sharing one isolated
        /// storage that begins empty, and checked that each passed.
        /// </summary>
        public static int ProgramStart(int starts = 1, [CallerFilePath] string file = null, [CallerMemberName] string test = null)
        {
            string started = Environment.GetEnvironmentVariable("GAME_TEST_START");
            if (started != null)
            {
                return int.Parse(started);
            }

            string dataHome = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
            if (Directory.Exists(dataHome))
            {
                Directory.Delete(dataHome, true);
            }

            string testClass = "GameTests." + Path.GetFileNameWithoutExtension(file);
            for (int start = 1; start <= starts; start++)
            {
                ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + typeof(GameHarness).Assembly.Location + "\" " + testClass + " " + test)
                {
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                };
                info.Environment["GAME_TEST_START"] = start.ToString();
                info.Environment["XDG_DATA_HOME"] = dataHome;

                using (Process process = Process.Start(info))
                {
                    Task<string> errors = process.StandardError.ReadToEndAsync();
                    string output = process.StandardOutput.ReadToEnd() + errors.Result;
                    process.WaitForExit();
                    Assert.True(process.ExitCode == 0, "start " + start + " failed:\n" + output);
                }
            }

            if (Directory.Exists(dataHome))
            {
                Directory.Delete(dataHome, true);
            }

            return 0;
        }

        /// <summary>
        /// The entry of a test's own process: runs the named test of the named class.
        /// </summary>
        static int Main(string[] args)
        {
            try
            {
                Type testClass = Type.GetType(args[0]);
                testClass.GetMethod(args[1]).Invoke(Activator.CreateInstance(testClass), null);
                return 0;
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
                return 1;
            }
        }

        /// <summary>
        /// Starts the game as PhoneHost.Main does and runs the script in it. Returns false when
        /// the game exited before the script ended.
        /// </summary>
        public static bool Run(Func<GameHarness, IEnumerable<int>> script)
        {
            GameHarness harness;
            using (GameStateManagementGame game = new GameStateManagementGame())
            {
                PhoneHost host = new PhoneHost(game);
                harness = new GameHarness(game, script);
                game.Run();
                host.Exit();
            }

            // Nothing stays pressed for the next start.
            foreach (KeyValuePair<int, string> command in harness.pending)
            {
                Xdotool(command.Value);
            }

            return harness.finished;
        }

        public override void Update(GameTime gameTime)
        {
            frame++;
            foreach (KeyValuePair<int, string> command in pending.Where(c => c.Key <= frame).ToList())
            {
                Xdotool(command.Value);
                pending.Remove(command);
            }

            if (--wait > 0)
            {
                return;
            }

            if (script.MoveNext())
            {
                wait = script.Current;
            }
            else
            {
                finished = true;
                Game.Exit();
            }
        }

        #region Script helpers

        public ScreenManager ScreenManager
        {
            get { return Game.Components.OfType<ScreenManager>().Single(); }
        }

        public GameScreen[] Screens
        {
            get { return ScreenManager.GetScreens(); }
        }

        public GameScreen Top
        {
            get { return Screens.Last(); }
        }

        /// <summary>
        /// Taps Play on the main menu and waits until the gameplay screen is on.
        /// </summary>
        public IEnumerable<int> Play()
        {
            yield return 20;
            Tap(400, 210);
            yield return 50;
            Assert.IsType<GameplayScreen>(Top);
        }

        /// <summary>
        /// A finger down at (x, y), lifted three frames later.
        /// </summary>
        public void Tap(int x, int y)
        {
            Xdotool("mousemove " + x + " " + y + " mousedown 1");
            pending.Add(new KeyValuePair<int, string>(frame + 3, "mouseup 1"));
        }

        /// <summary>
        /// A key held for three frames.
        /// </summary>
        public void Press(string key)
        {
            Xdotool("keydown " + key);
            pending.Add(new KeyValuePair<int, string>(frame + 3, "keyup " + key));
        }

        /// <summary>
        /// The window loses the focus to the desktop, as when the phone sends the game away.
        /// </summary>
        public void LoseFocus()
        {
            Xdotool("windowfocus " + Xdotool("search --maxdepth 0 \"\""));
        }

        public void RegainFocus()
        {
            Xdotool("windowfocus " + Xdotool("search --onlyvisible --pid " + Environment.ProcessId));
        }

        public static string Xdotool(string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo("xdotool", arguments) { RedirectStandardOutput = true };
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output.Trim();
            }
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
        }

        public static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).SetValue(target, value);
        }

        /// <summary>
        /// A file of the game's isolated storage, or null when there is none.
        /// </summary>
        public static string StorageText(string file)
        {
            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!storage.FileExists(file))
                {
                    return null;
                }

                using (StreamReader reader = new StreamReader(storage.OpenFile(file, FileMode.Open)))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        #endregion
    }
}
