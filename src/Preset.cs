/*
 * Plain data holder with no behaviour of its own: the constructor copies its seven arguments as
 * given, keeping the caller's polygon object itself rather than a copy, and stores the enemy,
 * trigger and prize sub-kinds together whatever kind is set.
 */
using Microsoft.Xna.Framework.Graphics;

namespace Epsilon
{
    /// <summary>
    /// One entry of the editor's palette: what the left button places, and in which colour.
    /// </summary>
    class Preset
    {
        public enum obj_kind { Wall, Enemy, Triger, Waypoint, Prize }

        public Color color;
        public bool selected;
        public obj_kind kind;
        public VectorPolygon polygone;
        public Enemy.enemy_kind enemy_kind;
        public int triger_kind;
        public Prize.prize_kind prize_kind;

        public Preset(Color color, bool selected, obj_kind kind, VectorPolygon polygone, Enemy.enemy_kind enemy_kind, int triger_kind, Prize.prize_kind prize_kind)
        {
            this.color = color;
            this.selected = selected;
            this.kind = kind;
            this.polygone = polygone;
            this.enemy_kind = enemy_kind;
            this.triger_kind = triger_kind;
            this.prize_kind = prize_kind;
        }
    }
}
