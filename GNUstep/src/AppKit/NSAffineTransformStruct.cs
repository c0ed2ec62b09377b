using System;
using System.Text;

namespace GNUstep.AppKit {
	/* Struct to hold a 3x3 matrix to transform affine transformations.
	Structure:
	m11 m12  0
	m21 m22  0
	  tX  tY 1
	*/
    [Serializable()]
	public struct NSAffineTransformStruct {
		/// <summary>
		/// Only six values are stored, because the third column of the matrix is always 0, 0, 1.
		/// </summary>
		public float m11;
		public float m12;
		public float m21;
		public float m22;
		public float tX;
		public float tY;
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="m11">
		/// Element m11: A float.
		/// </param>
		/// <param name="m12">
		/// Element m12: A float.
		/// </param>
		/// <param name="m21">
		/// Element m21: A float.
		/// </param>
		/// <param name="m22">
		/// Element m22: A float.
		/// </param>
		/// <param name="dx">
		/// Element dx: A float.
		/// </param>
		/// <param name="dy">
		/// Element dy: A float.
		/// </param>
		public NSAffineTransformStruct (float m11, float m12, float m21, float m22, float dx, float dy) {
			this.m11 = m11;
			this.m12 = m12;
			this.m21 = m21;
			this.m22 = m22;
			// The dx and dy parameters go into tX and tY, the translation row.
			this.tX = dx;
			this.tY = dy;
		}

        /// <summary>
		/// Returns an identity NSAffineTransformStruct.
		/// </summary>
		/// <returns>
		/// The identity NSAffineTransformStruct.
		/// </returns>
		public static NSAffineTransformStruct Identity () {
			NSAffineTransformStruct ats;
			ats.m11 = 1;
			ats.m12 = 0;
			ats.m21 = 0;
			ats.m22 = 1;
			ats.tX = 0;
			ats.tY = 0;
			return ats;
		}
		
		/// <summary>
		/// Explicit cast of a NSAffineTransformStruct to a System.Drawing.Drawing2D.Matrix.
		/// </summary>
		public static explicit operator System.Drawing.Drawing2D.Matrix (NSAffineTransformStruct ats) {
			// The Matrix constructor takes its arguments in the same order as these fields, so the
			// conversion is a direct copy.
			return new System.Drawing.Drawing2D.Matrix(ats.m11, ats.m12, ats.m21, ats.m22, ats.tX, ats.tY);
		}

        /// <summary>
        /// Explicit cast of a System.Drawing.Drawing2D.Matrix to a NSAffineTransformStruct.
        /// </summary>
        public static explicit operator NSAffineTransformStruct(System.Drawing.Drawing2D.Matrix m)
        {
            // Elements gives the six values in the order m11, m12, m21, m22, dx, dy. Elements
            // returns a new array on each access, so it is read only once.
            float[] elements = m.Elements;
            NSAffineTransformStruct ats;
            ats = new NSAffineTransformStruct();
            ats.m11 = elements[0];
            ats.m12 = elements[1];
            ats.m21 = elements[2];
            ats.m22 = elements[3];
            ats.tX = elements[4];
            ats.tY = elements[5];
            return ats;
        }
		
		/// <summary>
		/// Returns a string representation of the NSAffineTransformStruct.
		/// </summary>
		/// <returns>
		/// A System.String.
		/// </returns>
		public override string ToString () {
			// Writes the six values in field order with spaces between, for example "[1 0 0 1 5
			// 7]" for a translation by 5 and 7.
			StringBuilder sb = new StringBuilder ();
			sb.Append ("[");
			sb.Append (this.m11);
			sb.Append (" ");
			sb.Append (this.m12);
			sb.Append (" ");
			sb.Append (this.m21);
			sb.Append (" ");
			sb.Append (this.m22);
			sb.Append (" ");
			sb.Append (this.tX);
			sb.Append (" ");
			sb.Append (this.tY);
			sb.Append ("]");
			return sb.ToString ();
		}
	}
}
