/*
 * Supplies random integers, coin flips, facing directions and horizontal positions, all drawn from
 * one shared Random instance created once.
 */
using System;
using QuickEscaper3.Game.State;
using SharpDX;
using Direction = QuickEscaper3.Game.GUI.Direction;

namespace QuickEscaper3.Game
{
    /// <summary>
    /// ランダムな何かを生成するクラスです。
    /// </summary>
    internal static class Randomizer
    {
        // ランダマイザです。
        private static readonly Random random = new Random();

        /// <summary>
        /// 指定された最大値より小さいランダムな整数を取得する。
        /// </summary>
        /// <param name="max">最大値。</param>
        /// <returns>指定された最大値より小さいランダムな数。</returns>
        public static int GetNum(int max)
        {
            // Next(max) returns 0 to max - 1; max 0 returns 0 and a negative max throws.
            return random.Next(max);
        }

        /// <summary>
        /// ５０％の確率でtrueが返却される。
        /// </summary>
        /// <returns>５０％の確率でtrueか。</returns>
        public static bool GetBoolean()
        {
            return (random.Next(2) == 0);
        }

        /// <summary>
        /// 向きを取得する。
        /// </summary>
        /// <returns>向き。</returns>
        public static Direction GetDirection()
        {
            // Same even split as GetBoolean, mapped onto the two Direction values.
            return (random.Next(2) == 0) ? Direction.Left : Direction.Right;
        }

        /// <summary>
        /// 画面の幅に収まるランダムなＸ座標を取得する。
        /// </summary>
        /// <param name="state">配置する要素。</param>
        /// <returns>ランダムなＸ座標。</returns>
        public static float GetRandomX(IMapObjectState state)
        {
            // The upper bound is map width minus object width, so the right edge stays on the map;
            // a map 400 wide and an object 20 wide give X from 0 to 380.
            return RandomUtil.NextFloat(random, 0, GUI.ActionScene.MapWidth - state.Width);
        }
    }
}
