/*
 * Builds curves through control points as a chain of Bézier segments weighted by Bernstein
 * polynomials, and samples a point list by parameter. GetCurve2D takes a weight table for the
 * order and sample count from a static cache. It then walks the control points in segments of
 * order + 1 that share end points, adding count samples per segment after the first control point.
 * InterpolateCurve treats the resulting list as a polyline and blends the two neighbours of a
 * fractional index.
 */
using System;
using System.Collections.Generic;

using Mirai.Common.Util;

namespace Mirai.Common.Util
{
    public static class CurveMath
    {
        private class PolynomialEntry
        {
            public int Order;
            public int Count;

            public PolynomialEntry(int order, int count)
            {
                this.Order = order;
                this.Count = count;
            }

            public override bool Equals(object obj)
            {
                PolynomialEntry other = obj as PolynomialEntry;
                return other != null && other.Order == Order && other.Count == Count;
            }

            public override int GetHashCode()
            {
                // Multiplication binds before XOR, so order 3 with count 10 hashes to 1191 ^ 10 =
                // 1197.
                return Order * 397 ^ Count;
            }
        }

        private static Dictionary<PolynomialEntry, float[,]>
            polynomialsCache = new Dictionary<PolynomialEntry, float[,]>();

        private static float BinomialCoefficient(int order, int value)
        {
            if (value < 0 || value > order)
                return 0.0f;

            if (order == 0)
                return 1.0f;

            // Pascal's rule, C(n, k) = C(n-1, k-1) + C(n-1, k), with an out-of-range k giving 0;
            // e.g. C(3, 1) = 1 + 2 = 3.
            return BinomialCoefficient(order - 1, value - 1) +
                BinomialCoefficient(order - 1, value);
        }

        private static float[,] CalculatePolynomials(int order, int count)
        {
            float[,] res = new float[count + 1, order + 1];

            for (int i = 0; i <= count; ++i)
            {
                // Row i holds the weights at t = i / count, so the rows run from t = 0 to t = 1
                // inclusive.
                float t = (float)i / count;

                for (int j = 0; j <= order; ++j)
                {
                    // Bernstein weight C(order, j) t^j (1 - t)^(order - j); for order 3 at t =
                    // 0.5, the row is 0.125, 0.375, 0.375, 0.125.
                    res[i, j] = BinomialCoefficient(order, j) *
                        Powi(t, j) * Powi(1.0f - t, order - j);
                }
            }
            return res;
        }

        private static float[,] GetPolynomials(int order, int count)
        {
            PolynomialEntry index = new PolynomialEntry(order, count);

            // A table is reused for any later request with the same order and count, which relies
            // on the value equality of PolynomialEntry.
            if (polynomialsCache.ContainsKey(index))
            {
                return polynomialsCache[index];
            }
            else
            {

                float[,] polynomials = CalculatePolynomials(order, count);
                polynomialsCache.Add(index, polynomials);
                return polynomials;
            }
        }

        private static float Powi(float b, int n)
        {
            float temp = 1.0f;

            // A zero or negative exponent returns 1, which gives the needed 0^0 = 1 at the curve's
            // end points.
            for (; n > 0; --n)
                temp *= b;

            return temp;
        }

        private static PointF CalculatePoint2D(List<PointF> controlPoints,
            float[,] polynomials, int step, int order, int startPoint)
        {
            float sumX = 0.0f;
            float sumY = 0.0f;

            for (int i = 0; i <= order; ++i)
            {
                int controlPoint = startPoint + i;
                // Indices outside the list are skipped rather than read.
                if (controlPoint >= 0 && controlPoint < controlPoints.Count)
                {
                    sumX += polynomials[step, i] * controlPoints[controlPoint].X;
                    sumY += polynomials[step, i] * controlPoints[controlPoint].Y;
                }
            }

            return new PointF(sumX, sumY);
        }

        /// <summary>
        /// Generates a 2D curve that of a specified precision 
        /// that follows a set of 2D control points
        /// using a specified method.
        /// </summary>
        public static List<PointF> GetCurve2D(List<PointF> controlPoints,
            int order, int count)
        {
            List<PointF> curve = new List<PointF>();

            curve.Add(controlPoints[0]); // First point is always the same

            float[,] polynomials = GetPolynomials(order, count);

            // Segments start every order points, so neighbouring segments share an end point, and
            // step j starts at 1 because step 0 repeats the previous end. With 7 control points,
            // order 3 and count 10, segments start at 0 and 3 and the curve has 1 + 20 points.
            // Points past the last full segment are not used.
            for (int i = 0; i < controlPoints.Count - order; i += order)
                for (int j = 1; j <= count; ++j)
                    curve.Add(CalculatePoint2D(controlPoints, polynomials, j, order, i));

            return curve;
        }

        /// <summary>
        /// Generates a 2D curve that of a specified precision 
        /// that follows a set of 2D control points
        /// using the most optimized method (Bernstein Polynomials)
        /// </summary>
        public static List<PointF> GetCubicCurve(List<PointF> controlPoints,
            int precision)
        {
            return GetCurve2D(controlPoints, 3, precision);
        }

        /// <summary>
        /// Interpolates 2 curve control points for the parameter t.
        /// </summary>
        public static PointF InterpolateCurve(List<PointF> curve, float t)
        {
            t = t < 0.0f ? 0.0f : t > 1.0f ? 1.0f : t;

            float point = UtilMath.Lerp(0.0f, 1.0f, 0.0f, curve.Count - 1, t);

            int index1 = (int)Math.Floor(point);
            int index2 = (int)Math.Ceiling(point);

            // A whole-number index lands exactly on a stored point.
            if (index1 == index2)
                return curve[index1];

            PointF height = new PointF(
                (curve[index2].X - curve[index1].X),
                (curve[index2].Y - curve[index1].Y)
                );

            // For index 2.25, the result is curve[2] plus a quarter of the step to curve[3].
            float fraction = point - index1;

            return new PointF(
                curve[index1].X + (height.X * fraction),
                curve[index1].Y + (height.Y * fraction)
                );
        }
    }
}
