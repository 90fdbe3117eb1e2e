using Microsoft.Xna.Framework;

namespace Epsilon
{
    /// <summary>
    /// This is the main type for your game: it holds the device manager and one GameManager,
    /// which runs every screen.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        public GameManager manager;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            // GameManager's constructor reads the device manager back from the services.
            Services.AddService(typeof(GraphicsDeviceManager), graphics);
            Content.RootDirectory = "Content";

            manager = new GameManager(this);
            Components.Add(manager);
        }
    }
}
