// Stand-in for XNA Framework 3.1 (see README): the game loop, fed by commands on standard input
// instead of a window, with the texts each frame draws printed to standard output.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public class Game : IDisposable
    {
        GameComponentCollection components = new GameComponentCollection();
        GameServiceContainer services = new GameServiceContainer();
        ContentManager content = new ContentManager();
        GraphicsDevice graphicsDevice;
        internal GraphicsDeviceManager graphicsManager;
        bool exiting;

        public GameComponentCollection Components { get { return components; } }
        public GameServiceContainer Services { get { return services; } }
        public ContentManager Content { get { return content; } }
        public GraphicsDevice GraphicsDevice { get { return graphicsDevice; } }

        /// <summary>
        /// Unlike XNA, components are updated and drawn in the order they were added, with no
        /// UpdateOrder, DrawOrder or Enabled, and a component added after the first Initialize pass
        /// is never initialized. No window opens, and a frame is printed only when its drawn texts
        /// differ from the last ones printed.
        /// </summary>
        public void Run()
        {
            Keyboard.keys = new Keys[0];
            Mouse.state = new MouseState();
            graphicsDevice = new GraphicsDevice();
            if (graphicsManager != null) graphicsManager.ApplyChanges();

            // Counted, not enumerated: a component may add another while it initializes.
            for (int i = 0; i < components.Count; i++)
                components[i].Initialize();

            List<string> shown = new List<string>();
            int frame = 0;
            int frames = 0;
            while (!exiting)
            {
                if (frames == 0) frames = ReadCommands();
                // The end of the input closes the window.
                if (frames < 0) break;
                frames--;
                frame++;

                GameTime gameTime = new GameTime(frame);
                for (int i = 0; i < components.Count; i++)
                    components[i].Update(gameTime);

                graphicsDevice.texts.Clear();
                for (int i = 0; i < components.Count; i++)
                {
                    DrawableGameComponent drawable = components[i] as DrawableGameComponent;
                    if (drawable != null && drawable.Visible) drawable.Draw(gameTime);
                }

                if (!graphicsDevice.texts.SequenceEqual(shown))
                {
                    shown = new List<string>(graphicsDevice.texts);
                    Console.WriteLine("frame " + frame + ": " + string.Join(" | ", shown));
                }
            }
        }

        // Applies input commands up to the next `wait n` and returns n, or -1 at the end of the input.
        static int ReadCommands()
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                string[] word = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (word.Length == 0) continue;
                if (word[0] == "wait" && word.Length == 2)
                {
                    int frames = int.Parse(word[1], CultureInfo.InvariantCulture);
                    if (frames > 0) return frames;
                }
                else if (word[0] == "key" && word.Length == 3)
                    Keyboard.Set((Keys)Enum.Parse(typeof(Keys), word[1]), word[2] == "down");
                else if (word[0] == "mouse" && word.Length == 3)
                {
                    Mouse.state.X = int.Parse(word[1], CultureInfo.InvariantCulture);
                    Mouse.state.Y = int.Parse(word[2], CultureInfo.InvariantCulture);
                }
                else if (word[0] == "button" && word.Length == 3)
                {
                    ButtonState state = word[2] == "down" ? ButtonState.Pressed : ButtonState.Released;
                    if (word[1] == "left") Mouse.state.LeftButton = state;
                    if (word[1] == "middle") Mouse.state.MiddleButton = state;
                    if (word[1] == "right") Mouse.state.RightButton = state;
                }
                else
                    Console.Error.WriteLine("unknown command: " + line);
            }
            return -1;
        }

        public void Exit()
        {
            exiting = true;
        }

        public void Dispose()
        {
        }
    }

    public class GameComponent
    {
        Game game;

        public GameComponent(Game game)
        {
            this.game = game;
        }

        public Game Game { get { return game; } }

        public virtual void Initialize()
        {
        }

        public virtual void Update(GameTime gameTime)
        {
        }
    }

    public class DrawableGameComponent : GameComponent
    {
        bool visible = true;

        public DrawableGameComponent(Game game)
            : base(game)
        {
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        public GraphicsDevice GraphicsDevice { get { return Game.GraphicsDevice; } }

        public override void Initialize()
        {
            LoadContent();
        }

        protected virtual void LoadContent()
        {
        }

        public virtual void Draw(GameTime gameTime)
        {
        }
    }

    public class GameComponentCollection : Collection<GameComponent>
    {
    }

    public class GameServiceContainer
    {
        Dictionary<Type, object> services = new Dictionary<Type, object>();

        public void AddService(Type type, object provider)
        {
            services.Add(type, provider);
        }

        public object GetService(Type type)
        {
            object provider;
            services.TryGetValue(type, out provider);
            return provider;
        }
    }

    // Every frame lasts 1/60 s of game time, however long it takes to run.
    public class GameTime
    {
        TimeSpan elapsed = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);
        TimeSpan total;

        internal GameTime(int frame)
        {
            total = TimeSpan.FromTicks(elapsed.Ticks * frame);
        }

        public TimeSpan ElapsedGameTime { get { return elapsed; } }
        /// <summary>
        /// Here this is the frame number times 1/60 s, not the wall-clock time XNA reports.
        /// </summary>
        public TimeSpan TotalRealTime { get { return total; } }
    }

    public class GraphicsDeviceManager
    {
        Game game;

        public GraphicsDeviceManager(Game game)
        {
            this.game = game;
            game.graphicsManager = this;
            PreferredBackBufferWidth = 800;
            PreferredBackBufferHeight = 600;
        }

        public int PreferredBackBufferWidth { get; set; }
        public int PreferredBackBufferHeight { get; set; }
        public bool IsFullScreen { get; set; }

        /// <summary>
        /// XNA resets the device here; this only copies the preferred size and full-screen flag
        /// into the presentation parameters. Before Run creates the device it does nothing, and Run
        /// then calls it itself.
        /// </summary>
        public void ApplyChanges()
        {
            if (game.GraphicsDevice == null) return;
            PresentationParameters pp = game.GraphicsDevice.PresentationParameters;
            pp.BackBufferWidth = PreferredBackBufferWidth;
            pp.BackBufferHeight = PreferredBackBufferHeight;
            pp.IsFullScreen = IsFullScreen;
        }
    }
}
