namespace Epsilon
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application. The argument "editor" opens
        /// levels/31.blv in the level editor instead of the main menu.
        /// </summary>
        static void Main(string[] args)
        {
            using (Game1 game = new Game1())
            {
                game.manager.editor = args.Length > 0 && args[0] == "editor";
                game.Run();
            }
        }
    }
}
