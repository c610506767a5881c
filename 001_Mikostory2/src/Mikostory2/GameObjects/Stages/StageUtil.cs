using System.Collections.Generic;
using System.Linq;
using Mirai.Common.Graphics;

namespace Mikostory2.GameObjects.Stages
{
    /// <summary>
    /// Builds the particle parameter arrays that the outdoor stages hand to their snow and lantern
    /// renderers.
    /// </summary>
    public static class StageUtil
    {
        /// <summary>
        /// Snow falls from this height down to the ground in every cell.
        /// </summary>
        public const float SnowBoxHeight = 5.0f;

        /// <summary>
        /// One snow box per cell of a countX × countZ grid of cellWidth × cellDepth cells starting
        /// at (fromX, fromZ). Cells are numbered row by row along X, so cell i is column
        /// i % countX of row i / countX; the cells listed in skippedCells (those outside the
        /// walkable area) get no snow.
        /// </summary>
        public static ParticleRenderer.SnowParameters[] CreateSnowParametersArray(
            float fromX, float fromZ, float cellWidth, float cellDepth, int countX, int countZ,
            int[] skippedCells = null)
        {
            var result = new List<ParticleRenderer.SnowParameters>();
            for (int z = 0; z < countZ; z++)
            {
                for (int x = 0; x < countX; x++)
                {
                    if (skippedCells != null && skippedCells.Contains(z * countX + x))
                    {
                        continue;
                    }
                    result.Add(new ParticleRenderer.SnowParameters(
                        fromX + x * cellWidth, fromX + (x + 1) * cellWidth,
                        fromZ + z * cellDepth, fromZ + (z + 1) * cellDepth,
                        0.0f, SnowBoxHeight));
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// One light of the given colour and size per x, z, y triple, numbered from 0 in order.
        /// </summary>
        public static ParticleRenderer.LightParameters[] CreateLightParametersArray(
            float r, float g, float b, float size, float[] positions)
        {
            var result = new ParticleRenderer.LightParameters[positions.Length / 3];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = new ParticleRenderer.LightParameters(
                    i, positions[i * 3 + 0], positions[i * 3 + 1], positions[i * 3 + 2], r, g, b, size);
            }
            return result;
        }
    }
}
