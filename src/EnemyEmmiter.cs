using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Epsilon
{
    /// <summary>
    /// Spawns enemies of one kind at its position, one every spawn_period frames, until
    /// need_to_spawn runs out. InitLevel makes one of each enemy whose trigger id is 20 or more.
    /// </summary>
    class EnemyEmmiter
    {
        public Vector2 position;
        public Enemy.enemy_kind kind;
        public int wave;
        public Color color;
        public int spawn_count;
        // One enemy a second.
        public int spawn_period = 60;
        public int need_to_spawn;

        public EnemyEmmiter(Vector2 position, Enemy.enemy_kind kind, int wave, int triger_id, Color color)
        {
            this.position = position;
            this.kind = kind;
            this.wave = wave;
            this.color = color;
            spawn_count = 0;
            // Trigger id 20 spawns one enemy, 21 two, and so on.
            need_to_spawn = triger_id - 19;
        }

        public virtual void Update(GameTime gameTime)
        {
            spawn_count++;
        }
    }
}
