/*
 * Holds a 2D affine transform as the top two rows of a 3x3 matrix whose implied third row is 0 0
 * 1, stored as six floats in row-major order. Factory methods build scaling, rotation, translation
 * and shear matrices from Identity, and Multiply composes them or maps Point2 values. Each
 * arithmetic method has a ref/out form that does the work, with a by-value wrapper and an operator
 * that forward to it, so all three give the same results.
 */
using System;
using System.Runtime.InteropServices;

namespace Mirai.Common.Util {
	/// <summary>
	/// Sequential layout keeps the six floats in declaration order, M11 to M23, the same order that
	/// ToArray and the indexers use.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct Transform2 {
		public static readonly Transform2 Zero = new Transform2();
		/// <summary>
		/// Zero is the default all-zero struct. Identity sets only the diagonal, leaving both
		/// translation terms at 0.
		/// </summary>
		public static readonly Transform2 Identity = new Transform2(){M11 = 1,M22 = 1};
		
		public Transform2(float M11, float M12, float M13, float M21, float M22, float M23) {
			this.M11 = M11;
			this.M12 = M12;
			this.M13 = M13;
			
			this.M21 = M21;
			this.M22 = M22;
			this.M23 = M23;
		}
		
		/// <summary>
		/// Reads the first six elements in row-major order. A shorter array throws
		/// IndexOutOfRangeException, and any extra elements are ignored.
		/// </summary>
		public Transform2(float[] values) {
			M11 = values[0];
			M12 = values[1];
			M13 = values[2];
			
			M21 = values[3];
			M22 = values[4];
			M23 = values[5];
		}
		
		/// <summary>
		/// Indices 0 to 2 are the first row and 3 to 5 the second; any other index throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public float this[int index] {
			get {
				switch(index) {
					case 0: return M11;
					case 1: return M12;
					case 2: return M13;
					
					case 3: return M21;
					case 4: return M22;
					case 5: return M23;
					
					default: throw new ArgumentOutOfRangeException();
				}
			}
			
			set {
				switch(index) {
					case 0: M11 = value; break;
					case 1: M12 = value; break;
					case 2: M13 = value; break;
					
					case 3: M21 = value; break;
					case 4: M22 = value; break;
					case 5: M23 = value; break;
					
					default: throw new ArgumentOutOfRangeException();
				}
			}
		}
		
		/// <summary>
		/// Maps to row * 3 + column, so row 1, column 2 is index 5 (M23). Only the combined index
		/// is checked, so row 0, column 4 reaches M22.
		/// </summary>
		public float this[int row, int column] {
			get {
				return this[(row * 3) + column];
			}
			set {
				this[(row * 3) + column] = value;
			}
		}
		
		public float M11, M12, M13;
		public float M21, M22, M23;
		
		public float[] ToArray() { return new float[]{M11,M12,M13,M21,M22,M23}; }
		/// <summary>
		/// Writes six consecutive elements starting at position, so the array needs at least
		/// position + 6 elements.
		/// </summary>
		public void CopyIntoArray(float[] array, int position) {
			array[position + 0] = M11;
			array[position + 1] = M12;
			array[position + 2] = M13;
			
			array[position + 3] = M21;
			array[position + 4] = M22;
			array[position + 5] = M23;
		}
		
		public static void Add(ref Transform2 left, ref Transform2 right, out Transform2 result) {
			result.M11 = left.M11 + right.M11;
			result.M12 = left.M12 + right.M12;
			result.M13 = left.M13 + right.M13;
			
			result.M21 = left.M21 + right.M21;
			result.M22 = left.M22 + right.M22;
			result.M23 = left.M23 + right.M23;
		}

		public static Transform2 Add(Transform2 left, Transform2 right) {
			Transform2 result;
			Add(ref left, ref right, out result);
			return result;
		}

		public static void Subtract(ref Transform2 left, ref Transform2 right, out Transform2 result) {
			result.M11 = left.M11 - right.M11;
			result.M12 = left.M12 - right.M12;
			result.M13 = left.M13 - right.M13;
			
			result.M21 = left.M21 - right.M21;
			result.M22 = left.M22 - right.M22;
			result.M23 = left.M23 - right.M23;
		}

		public static Transform2 Subtract(Transform2 left, Transform2 right) {
			Transform2 result;
			Subtract(ref left, ref right, out result);
			return result;
		}

		public static void Multiply(ref Transform2 left, float right, out Transform2 result) {
			result.M11 = left.M11 * right;
			result.M12 = left.M12 * right;
			result.M13 = left.M13 * right;
			
			result.M21 = left.M21 * right;
			result.M22 = left.M22 * right;
			result.M23 = left.M23 * right;
		}

		public static Transform2 Multiply(Transform2 left, float right) {
			Transform2 result;
			Multiply(ref left, right, out result);
			return result;
		}
		
		/// <summary>
		/// Treats the point as (X, Y, 1), so M13 and M23 translate it: Translation(3, 4) maps (1,
		/// 2) to (4, 6).
		/// </summary>
		public static void Multiply(ref Transform2 left, ref Point2 right, out Point2 result)
		{
			result = new Point2();
			result.X = left.M11 * right.X + left.M12 * right.Y + left.M13;
			result.Y = left.M21 * right.X + left.M22 * right.Y + left.M23;
		}
		
		public static Point2 Multiply(Transform2 left, Point2 right) {
			Point2 result;
			Multiply(ref left, ref right, out result);
			return result;
		}

		/// <summary>
		/// Composes the transforms as the 3x3 product left * right, so right is applied to a point
		/// first. Results go into temp before being copied out, so result may be the same variable
		/// as left or right.
		/// </summary>
		public static void Multiply(ref Transform2 left, ref Transform2 right, out Transform2 result) {
			Transform2 temp = new Transform2();
			temp.M11 = left.M11 * right.M11 + left.M12 * right.M21;
			temp.M12 = left.M11 * right.M12 + left.M12 * right.M22;
			temp.M13 = left.M11 * right.M13 + left.M12 * right.M23 + left.M13;
	
			temp.M21 = left.M21 * right.M11 + left.M22 * right.M21;
			temp.M22 = left.M21 * right.M12 + left.M22 * right.M22;
			temp.M23 = left.M21 * right.M13 + left.M22 * right.M23 + left.M23;
			result = temp;
		}

		public static Transform2 Multiply(Transform2 left, Transform2 right) {
			Transform2 result;
			Multiply(ref left, ref right, out result);
			return result;
		}

		/// <summary>
		/// Multiplies by the reciprocal, so a divisor of 0 gives infinite or NaN elements rather
		/// than an exception.
		/// </summary>
		public static void Divide(ref Transform2 left, float right, out Transform2 result) {
			float inverseParam = 1.0f / right;
			
			result.M11 = left.M11 * inverseParam;
			result.M12 = left.M12 * inverseParam;
			result.M13 = left.M13 * inverseParam;
			
			result.M21 = left.M21 * inverseParam;
			result.M22 = left.M22 * inverseParam;
			result.M23 = left.M23 * inverseParam;
		}

		public static Transform2 Divide(Transform2 left, float right) {
			Transform2 result;
			Divide(ref left, right, out result);
			return result;
		}

		/// <summary>
		/// Divides element by element; this is not multiplication by an inverse transform. Zero
		/// elements in right give infinite or NaN results.
		/// </summary>
		public static void Divide(ref Transform2 left, ref Transform2 right, out Transform2 result) {
			result.M11 = left.M11 / right.M11;
			result.M12 = left.M12 / right.M12;
			result.M13 = left.M13 / right.M13;
			
			result.M21 = left.M21 / right.M21;
			result.M22 = left.M22 / right.M22;
			result.M23 = left.M23 / right.M23;
		}

		public static Transform2 Divide(Transform2 left, Transform2 right) {
			Transform2 result;
			Divide(ref left, ref right, out result);
			return result;
		}

		public static void Negate(ref Transform2 value, out Transform2 result) {
			result.M11 = -value.M11;
			result.M12 = -value.M12;
			result.M13 = -value.M13;
			
			result.M21 = -value.M21;
			result.M22 = -value.M22;
			result.M23 = -value.M23;
		}

		public static Transform2 Negate(Transform2 value) {
			Transform2 result;
			Negate(ref value, out result);
			return result;
		}
		
		/// <summary>
		/// Starts from Identity and sets the diagonal, so the translation and shear terms stay 0.
		/// </summary>
		public static void Scaling(float x, float y, out Transform2 result) {
			result = Transform2.Identity;
			result.M11 = x;
			result.M22 = y;
		}

		public static Transform2 Scaling(float x, float y) {
			Transform2 result;
			Scaling(x, y, out result);
			return result;
		}

		public static void Scaling(float scale, out Transform2 result) {
			result = Transform2.Identity;
			result.M11 = result.M22 = scale;
		}

		public static Transform2 Scaling(float scale) {
			Transform2 result;
			Scaling(scale, out result);
			return result;
		}
		
		/// <summary>
		/// Angle is in radians, as Math.Cos and Math.Sin expect. With angle π/2, cos is about 0 and
		/// sin is 1, so the point (1, 0) maps to about (0, -1).
		/// </summary>
		public static void Rotation(float angle, out Transform2 result) {
			float cos = (float) Math.Cos(angle);
			float sin = (float) Math.Sin(angle);
			
			result = Transform2.Identity;
			result.M11 = cos;
			result.M12 = sin;
			result.M21 = -sin;
			result.M22 = cos;
		}

		public static Transform2 Rotation(float angle) {
			Transform2 result;
			Rotation(angle, out result);
			return result;
		}
		
		/// <summary>
		/// Sets only the third column, so a point moves by (x, y) while its scale stays the same.
		/// </summary>
		public static void Translation(float x, float y, out Transform2 result) {
			result = Transform2.Identity;
			result.M13 = x;
			result.M23 = y;
		}

		public static Transform2 Translation(float x, float y) {
			Transform2 result;
			Translation(x, y, out result);
			return result;
		}
		
		/// <summary>
		/// Maps a point (px, py) to (px + x * py, y * px + py).
		/// </summary>
		public static void Shear(float x, float y, out Transform2 result) {
			result = Transform2.Identity;
			result.M12 = x;
			result.M21 = y;
		}

		public static Transform2 Shear(float x, float y) {
			Transform2 result;
			Shear(x, y, out result);
			return result;
		}

		public static Transform2 operator +(Transform2 left, Transform2 right) {
			Transform2 result;
			Add(ref left, ref right, out result);
			return result;
		}

		public static Transform2 operator -(Transform2 left, Transform2 right) {
			Transform2 result;
			Subtract(ref left, ref right, out result);
			return result;
		}

		public static Transform2 operator -(Transform2 value) {
			Transform2 result;
			Negate(ref value, out result);
			return result;
		}

		/// <summary>
		/// Scalar scaling works element by element, so both operand orders give the same matrix.
		/// </summary>
		public static Transform2 operator *(float left, Transform2 right) {
			Transform2 result;
			Multiply(ref right, left, out result);
			return result;
		}

		public static Transform2 operator *(Transform2 left, float right) {
			Transform2 result;
			Multiply(ref left, right, out result);
			return result;
		}
		
		public static Point2 operator *(Transform2 left, Point2 right) {
			Point2 result;
			Multiply(ref left, ref right, out result);
			return result;
		}

		/// <summary>
		/// Uses the same ordering as Multiply: for a point p, (a * b) * p equals a * (b * p).
		/// </summary>
		public static Transform2 operator *(Transform2 left, Transform2 right) {
			Transform2 result;
			Multiply(ref left, ref right, out result);
			return result;
		}

		public static Transform2 operator /(Transform2 left, float right) {
			Transform2 result;
			Divide(ref left, right, out result);
			return result;
		}

		public static Transform2 operator /(Transform2 left, Transform2 right) {
			Transform2 result;
			Divide(ref left, ref right, out result);
			return result;
		}

		/// <summary>
		/// Prints the two stored rows; the implied 0 0 1 row is not shown.
		/// </summary>
		public override string ToString() {
			return string.Format("[M11:{0} M12:{1} M13:{2}] [M21:{3} M22:{4} M23:{5}]",
				M11, M12, M13,
				M21, M22, M23);
		}
	}
}
