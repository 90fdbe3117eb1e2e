using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

// The runs change the working directory and standard input and output, so one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Epsilon.Tests
{
    /// <summary>
    /// A folder of its own holding a copy of the shipped levels, where the program is started as
    /// `dotnet Epsilon.dll` starts it, with a script on standard input.
    /// </summary>
    class GameRun : IDisposable
    {
        public readonly string dir;
        // The input that the last run left unread, because the game quit before it.
        public string unread;

        public GameRun()
        {
            dir = Path.Combine(Path.GetTempPath(), "epsilon-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "levels"));
            foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "levels")))
                File.Copy(file, Path.Combine(dir, "levels", Path.GetFileName(file)));
        }

        public string In(string name)
        {
            return Path.Combine(dir, name);
        }

        public string Start(string script, params string[] args)
        {
            string cwd = Directory.GetCurrentDirectory();
            TextReader stdin = Console.In;
            TextWriter stdout = Console.Out;
            StringReader input = new StringReader(script);
            StringWriter output = new StringWriter();
            try
            {
                Directory.SetCurrentDirectory(dir);
                Console.SetIn(input);
                Console.SetOut(output);
                typeof(Game1).Assembly.EntryPoint.Invoke(null, new object[] { args });
            }
            finally
            {
                Console.SetIn(stdin);
                Console.SetOut(stdout);
                Directory.SetCurrentDirectory(cwd);
            }
            unread = input.ReadToEnd();
            return output.ToString();
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        public static string Click(float x, float y)
        {
            return Mouse(x, y) + "button left down\nwait 1\nbutton left up\nwait 1\n";
        }

        public static string Mouse(float x, float y)
        {
            return "mouse " + (int)x + " " + (int)y + "\n";
        }

        public static string Press(string key)
        {
            return "key " + key + " down\nwait 1\nkey " + key + " up\nwait 1\n";
        }

        public static string Wait(int frames)
        {
            return "wait " + frames + "\n";
        }
    }

    /// <summary>
    /// A level file in SaveLevel's format: walls, enemies, triggers, waypoints, prizes, each
    /// section led by its count as a float.
    /// </summary>
    class LevelFile
    {
        static readonly int[] record_size = { 21, 14, 11, 9, 13 };
        readonly List<Action<BinaryWriter>>[] sections = { new(), new(), new(), new(), new() };

        public LevelFile AddWall(float x1, float y1, float x2, float y2, Color color, int triger_id, int wave)
        {
            sections[0].Add(b => { b.Write(new byte[] { color.R, color.G, color.B }); b.Write(x1); b.Write(y1); b.Write(x2); b.Write(y2); b.Write((byte)triger_id); b.Write((byte)wave); });
            return this;
        }

        public LevelFile AddEnemy(float x, float y, Enemy.enemy_kind kind, int wave, int triger_id)
        {
            sections[1].Add(b => { b.Write(new byte[] { 178, 34, 34 }); b.Write(x); b.Write(y); b.Write((byte)kind); b.Write((byte)wave); b.Write((byte)triger_id); });
            return this;
        }

        public LevelFile AddTriger(float x, float y, int id, int kind, int wave)
        {
            sections[2].Add(b => { b.Write(x); b.Write(y); b.Write((byte)id); b.Write((byte)kind); b.Write((byte)wave); });
            return this;
        }

        public LevelFile AddPrize(float x, float y, Prize.prize_kind kind, int wave)
        {
            sections[4].Add(b => { b.Write(new byte[] { 255, 215, 0 }); b.Write(x); b.Write(y); b.Write((byte)kind); b.Write((byte)wave); });
            return this;
        }

        public void Save(string path)
        {
            using (BinaryWriter b = new BinaryWriter(File.Create(path)))
                foreach (List<Action<BinaryWriter>> section in sections)
                {
                    b.Write((float)section.Count);
                    foreach (Action<BinaryWriter> record in section) record(b);
                }
        }

        // How many walls, enemies, triggers, waypoints and prizes a level file holds.
        public static int[] Counts(string path)
        {
            int[] counts = new int[5];
            using (BinaryReader b = new BinaryReader(File.OpenRead(path)))
                for (int i = 0; i < 5; i++)
                {
                    counts[i] = (int)b.ReadSingle();
                    b.ReadBytes(counts[i] * record_size[i]);
                }
            return counts;
        }
    }
}
