using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace ZendeRel.Utils {
	///<summary>Utility functions for doing simple calculations in two-dimentional space.</summary>
	public static class Geometry {

		/// <param name="v1">Not affected. vector1</param>
		/// <param name="v2">Not affected. vector2</param>
		/// <returns>Calculated by vectors' coordinates</returns>
		public static int ScalarProduct(Size v1, Size v2) {
			return v1.Width * v2.Width + v1.Height * v2.Height;
		}

		/// <param name="v1">Not affected. vector1</param>
		/// <param name="v2">Not affected. vector2</param>
		/// <returns>Calculated by vectors' coordinates</returns>
		public static int VectorProduct(Size v1, Size v2) {
			return v1.Width * v2.Height - v1.Height * v2.Width;
		}

		/// <param name="p1">Not affected. Start point</param>
		/// <param name="p2">Not affected. End point</param>
		/// <returns>Direction vector from p1 to p2</returns>
		public static Size Deplacement(Point p1, Point p2) {
			return new Size(p2.X - p1.X, p2.Y - p1.Y);
		}

		public static IEnumerable<Point> GetVertices(Rectangle rect) {
			yield return new Point(rect.Left, rect.Top);
			yield return new Point(rect.Left, rect.Bottom);
			yield return new Point(rect.Right, rect.Bottom);
			yield return new Point(rect.Right, rect.Top);
		}

		public static Point GetVertex(RectangleVertex vertex, Rectangle rect) {
			switch (vertex) {
				case RectangleVertex.TopLeft:
					return rect.Location;
				case RectangleVertex.TopRight:
					return new Point(rect.Right, rect.Top);
				case RectangleVertex.BottomRight:
					return new Point(rect.Right, rect.Bottom);
				case RectangleVertex.BottomLeft:
					return new Point(rect.Left, rect.Bottom);
			}
			return rect.Location;
		}

		/// <param name="v1">Not affected. vector1</param>
		/// <param name="v2">Not affected. vector2</param>
		/// <returns>Calculated by vectors' coordinates</returns>
		public static float ScalarProduct(SizeF v1, SizeF v2) {
			return v1.Width * v2.Width + v1.Height * v2.Height;
		}

		/// <param name="v1">Not affected. vector1</param>
		/// <param name="v2">Not affected. vector2</param>
		/// <returns>Calculated by vectors' coordinates</returns>
		public static float VectorProduct(SizeF v1, SizeF v2) {
			return v1.Width * v2.Height - v1.Height * v2.Width;
		}

		/// <param name="p1">Not affected. Start point</param>
		/// <param name="p2">Not affected. End point</param>
		/// <returns>Direction vector from p1 to p2</returns>
		public static SizeF Deplacement(PointF p1, PointF p2) {
			return new SizeF(p2.X - p1.X, p2.Y - p1.Y);
		}

		public static IEnumerable<PointF> GetVertices(RectangleF rect) {
			yield return new PointF(rect.Left, rect.Top);
			yield return new PointF(rect.Left, rect.Bottom);
			yield return new PointF(rect.Right, rect.Bottom);
			yield return new PointF(rect.Right, rect.Top);
		}

		public static GraphicsPath GetPath(IEnumerable<PointF> poly) {
			GraphicsPath p = new GraphicsPath();
			if (poly == null) { return p; }

			IEnumerator<PointF> e = poly.GetEnumerator();
			if (!e.MoveNext()) { return p; }
			PointF prev = e.Current;

			while (e.MoveNext()) {
				p.AddLine(prev, e.Current);
				prev = e.Current;
			}
			// Closing the figure adds the edge from the last point back to the first, so the
			// caller should not repeat the first point.
			p.CloseFigure();
			return p;
		}

		///<summary>Gets a new convex polygon equilstant to the edges of the spoecified one at the given distance.</summary>
		public static IEnumerable<PointF> GetWiderPolygon(IEnumerable<PointF> poly, float width) {
			if (poly == null) { return null; }
			// With zero width the input is returned as is, not copied.
			if (Math.Abs(width) <= float.Epsilon) { return poly; } // No widening

			List<PointF> p = poly as List<PointF>;
			if (p == null) { p = new List<PointF>(poly); }
			List<PointF> r = new List<PointF>(p.Count);

			// Walks the vertices backwards, so the result lists them in reverse order. Each vertex
			// b is joined with its neighbours a and c, wrapping around at both ends.
			for (int i = p.Count; i-- > 0; ) {
				PointF a = p[(i - 1 + p.Count) % p.Count];
				PointF b = p[i];
				PointF c = p[(i + 1) % p.Count];

				SizeF ab = Deplacement(a, b);
				float lab = (float)Math.Sqrt(ScalarProduct(ab, ab));

				SizeF bc = Deplacement(b, c);
				float lbc = (float)Math.Sqrt(ScalarProduct(bc, bc));

				// Each row is the normal of an edge, so row · X = row · b is the line of that edge
				// through b.
				float[][] M = new float[][] { new float[] { -ab.Height, ab.Width }, new float[] { -bc.Height, bc.Width } };
				float[] h = new float[] { M[0][0] * b.X + M[0][1] * b.Y, M[1][0] * b.X + M[1][1] * b.Y };
				float denominator = M[0][0] * M[1][1] - M[1][0] * M[0][1];

				// When the edges are collinear there is no single intersection, so b is pushed
				// along the normal of whichever edge is not empty. A vertex whose neighbours are
				// all equal to it adds nothing, which leaves the result with fewer points.
				if (Math.Abs(denominator) <= float.Epsilon) { // The points are on the same line
					if (lab <= float.Epsilon) {
						lab = lbc;
						ab = bc;
					}
					if (lab <= float.Epsilon) {
						// All three points are the same
					} else {
						SizeF pab = new SizeF(-ab.Height, ab.Width);
						SizeF move = new SizeF(-pab.Width * width / lab, -pab.Height * width / lab);
						r.Add(b + move);
					}
				} else { // The points are on different lines
					// This is the inverse of the 2x2 matrix, used to intersect the two shifted
					// edge lines.
					float[][] MBack = new float[][] { new float[] { M[1][1] / denominator, -M[0][1] / denominator }, new float[] { -M[1][0] / denominator, M[0][0] / denominator } };
					// Moving each line by width times the edge length shifts it by exactly width
					// along its normal. A negative width shrinks the polygon instead.
					float[] newP = new float[] { h[0] - width * lab, h[1] - width * lbc };
					PointF na = new PointF(MBack[0][0] * newP[0] + MBack[0][1] * newP[1], MBack[1][0] * newP[0] + MBack[1][1] * newP[1]);
					r.Add(na);
				}
			}
			return r;
		}

		/// <summary>
		/// Calculates the geometry center of the polygon
		/// as the average position of its vertices.
		/// </summary>
		/// <param name="poly">Not (!) affected. Polygon</param>
		/// <returns>Geometry center</returns>
		public static PointF GetPolygonCenter(IEnumerable<PointF> poly) {
			if (poly == null) { throw new ArgumentNullException("poly"); }

			IEnumerator<PointF> e = poly.GetEnumerator();
			// An empty sequence would otherwise divide by zero, so it is rejected.
			if (!e.MoveNext()) { throw new ArgumentException("poly"); }

			PointF p = e.Current;
			int n = 1;
			while (e.MoveNext()) {
				p.X += e.Current.X;
				p.Y += e.Current.Y;
				n++;
			}
			return new PointF(p.X / n, p.Y / n);
		}

		public static GraphicsPath GetRoundedOutline(IEnumerable<PointF> poly, float radius) {
			GraphicsPath p = new GraphicsPath();
			if (poly == null) { return p; }

			List<PointF> points = poly as List<PointF>;
			if (points == null) { points = new List<PointF>(poly); }
			if (points.Count < 3) { return p; }

			if (radius < 0) { radius = 0; }
			if (radius < float.Epsilon) { // No rounding at all
				for (int i = 1; i < points.Count; i++) {
					p.AddLine(points[i - 1], points[i]);
				}
				p.CloseFigure();
				return p;
			}

			// Vertex i+1 is rounded using i and i+2 as its neighbours. GraphicsPath joins
			// consecutive arcs with straight segments, and those segments are the edges.
			for (int i = 0; i < points.Count; i++) {
				PointF prev = points[i];
				PointF top = points[(i + 1) % points.Count];
				PointF next = points[(i + 2) % points.Count];

				SizeF v1 = new SizeF(prev.X - top.X, prev.Y - top.Y);
				SizeF v2 = new SizeF(next.X - top.X, next.Y - top.Y);

				float l1 = (float)Math.Sqrt(v1.Width * v1.Width + v1.Height * v1.Height);
				float l2 = (float)Math.Sqrt(v2.Width * v2.Width + v2.Height * v2.Height);

				if (l1 == 0 || l2 == 0) {
					p.AddLine(prev, next);
				} else {
					v1.Width /= l1; v1.Height /= l1;
					v2.Width /= l2; v2.Height /= l2;

					SizeF m = new SizeF(v1.Width + v2.Width, v1.Height + v2.Height);
					float lm = (float)Math.Sqrt(m.Width * m.Width + m.Height * m.Height);
					if (lm != 0) {
						m.Width /= lm; m.Height /= lm;

						float cos = m.Width * v2.Width + m.Height * v2.Height;
						float sin = m.Height * v2.Width - m.Width * v2.Height;

						// A zero sin or cos means the edges are collinear or folded back on each
						// other, so a straight line is drawn instead of an arc.
						if (sin == 0 || cos == 0) {
							p.AddLine(prev, next);
							continue;
						}
						float l = radius;
						// a is the distance from the corner to the points where the arc touches
						// the edges. It is capped at half the shorter edge, and the radius is then
						// reduced to match so that arcs on neighbouring corners do not overlap.
						float a = (float)Math.Abs(l * cos / sin);
						if (a > l1 / 2 || a > l2 / 2) {
							a = (l1 < l2 ? l1 : l2) / 2;
							l = (float)Math.Abs(a * sin / cos);
						}
						SizeF movea = new SizeF(v1.Width * a, v1.Height * a);
						SizeF moveb = new SizeF(v2.Width * a, v2.Height * a);
						PointF a1 = top + movea;
						PointF a2 = top + moveb;
						// m is the unit bisector, and the arc centre o lies at a / cos along it
						// from the corner.
						m = new SizeF(m.Width * a / cos, m.Height * a / cos);
						PointF o = top + m;
						RectangleF rect = new RectangleF(o.X - l, o.Y - l, l * 2, l * 2);

						SizeF mo = new SizeF(a1.X - o.X, a1.Y - o.Y);
						SizeF mb = new SizeF(a2.X - o.X, a2.Y - o.Y);
						float startAngle = (float)Math.Atan2(mo.Height, mo.Width);
						float an = (float)Math.Atan2(mb.Height, mb.Width);

						float sweepAngle = an - startAngle;
						// Keeps the sweep within -π..π so the arc takes the short way round.
						if (sweepAngle > Math.PI) { sweepAngle -= (float)Math.PI * 2; }
						else if (sweepAngle < -Math.PI) { sweepAngle += (float)Math.PI * 2; }

						startAngle *= 180f / (float)Math.PI;
						sweepAngle *= 180f / (float)Math.PI;

						p.AddArc(rect, startAngle, sweepAngle);
					}
				}
			}
			p.CloseFigure();
			return p;
		}

		///<summary>Returns a list of points representing the outline, or null for incorrect polygons, without most stray lines.</summary>
		public static List<PointF> GetOutline(IEnumerable<PointF> poly) {
			if (poly == null) { return null; }

			List<PointF> list = poly as List<PointF>;
			if (list == null) { list = new List<PointF>(poly); }
			if (list.Count < 3) { return null; }

			// Find the convex polygon
			List<int> points = new List<int>(list.Count);
			List<int> newPoints = new List<int>(list.Count);

			// Seeds the hull with the first three points. Points to the right of an edge (cross
			// product below zero) are dropped. A point is inserted after a vertex when it is
			// outside only the edge that leaves that vertex.
			points.Add(0); points.Add(1); points.Add(2);
			for (int p = 0; p < list.Count; p++) {
				newPoints.Clear();
				for (int i = 0; i < points.Count; i++) {
					int a = points[i];
					int b = points[(i + 1) % points.Count];
					float at = VectorProduct(Deplacement(list[a], list[b]), Deplacement(list[a], list[p]));
					if (at >= 0) {
						newPoints.Add(points[i]); continue;
					}
					a = points[(i + points.Count - 1) % points.Count];
					b = points[i];
					at = VectorProduct(Deplacement(list[a], list[b]), Deplacement(list[a], list[p]));
					if (at >= 0) { newPoints.Add(points[i]); newPoints.Add(p); continue; }
				}
				// Swaps the two lists instead of allocating a new one for each point.
				List<int> temp = points;
				points = newPoints;
				newPoints = temp;
			}
			List<PointF> res = new List<PointF>(points.Count);
			foreach (int item in points) {
				res.Add(list[item]);
			}
			return res;
		}

		///<summary>Returns whether the given polygon is convex.</summary>
		public static bool IsConvexPolygon(IEnumerable<PointF> poly) {
			if (poly == null) { throw new ArgumentNullException(); }

			// The sign of the first non-zero turn becomes the reference. A later turn with the opposite
			// sign means the polygon is not convex, while zero turns from collinear edges are
			// allowed. Repeated points are skipped, and fewer than two distinct edges give false.
			float lastSign = 0;
			// 0 --- nothing
			// 1 --- have one element
			// 2 --- have two elements
			// 3 --- have two nonzero elements
			int state = 0;

			PointF lastP = new PointF();
			SizeF lastSizeF = new SizeF();
			SizeF newSizeF;

			foreach (PointF p in poly) {
				switch (state) {
					case 0:
						lastP = p;
						state = 1;
						break;
					case 1:
						lastSizeF = Deplacement(lastP, p);
						lastP = p;
						if (ScalarProduct(lastSizeF, lastSizeF) != 0) {
							state = 2;
						}
						break;
					case 2:
						newSizeF = Deplacement(lastP, p);
						lastP = p;
						if (ScalarProduct(newSizeF, newSizeF) != 0) {
							state = 3;
							lastSign = VectorProduct(lastSizeF, newSizeF);
							lastSizeF = newSizeF;
						}
						break;
					case 3:
						newSizeF = Deplacement(lastP, p);
						lastP = p;
						if (ScalarProduct(newSizeF, newSizeF) != 0) {
							float newSign = VectorProduct(lastSizeF, newSizeF);
							if (lastSign == 0) { lastSign = newSign; }
							// Only the turns between consecutive edges are compared. The turn from
							// the last edge back to the first is never checked.
							if (newSign * lastSign < 0) { return false; }
							lastSizeF = newSizeF;
						}
						break;
				}
			}
			if (state < 3) { return false; }
			return true;
		}

		/// <summary>
		/// For each non-empty edge of poly1, [min,max] is the range of cross products of all poly1
		/// points against that edge. If no edge of poly2 enters or crosses that strip, the edge
		/// separates the shapes and the result is false.
		/// </summary>
		public static bool DoesConvexPolygonsIntersect(IEnumerable<PointF> poly1, IEnumerable<PointF> poly2) {
			PointF lastPoint = new PointF();
			bool first = true;
			SizeF diff;

			// Using of Shamos-Nocker algorithm (start)
			// The first point is taken again at the end, so the closing edge is tested as well.
			foreach (PointF p1 in poly1.Concat(poly1.Take(1))) {
				if (first) {
					first = false;
					lastPoint = p1;
				} else {
					diff = Deplacement(lastPoint, p1);
					// Zero-length edges are skipped and lastPoint is kept, so the next edge starts
					// from the same vertex.
					if (ScalarProduct(diff, diff) != 0) {
						float min = 0, max = 0;
						float curSign = 0;
						foreach (PointF p2 in poly1) {
							curSign = VectorProduct(diff, Deplacement(lastPoint, p2));
							if (curSign < min) { min = curSign; }
							else if (curSign > max) { max = curSign; }
						}
						float boundFlag = 0;
						bool pointOutsideTest = false;
						bool first2 = true;
						foreach (PointF p2 in poly2) {
							if (first2) {
								curSign = VectorProduct(diff, Deplacement(lastPoint, p2));
								first2 = false;
							} else {
								boundFlag = VectorProduct(diff, Deplacement(lastPoint, p2));
								if ((boundFlag >= max && curSign < max) ||  // with a right edge
									(boundFlag <= min && curSign > min)) {
									pointOutsideTest = true;
									break;
								}
								curSign = boundFlag;
							}
							if (curSign < max && curSign > min) {
								pointOutsideTest = true;
								break;
							}
						}
						if (!pointOutsideTest) { return false; }
						lastPoint = p1;
					}
				}
			}
			return true;
			// Using of Shamos-Nocker algorithm (end)
		}

		/// <summary>
		/// The point is inside when it lies on the same side of every non-empty edge. A point on an
		/// edge gives a zero sign and is accepted. The closing edge from the last point back to the
		/// first is tested too.
		/// </summary>
		public static bool DoesConvexPolygonContains(IEnumerable<PointF> poly1, PointF point) {
			bool first = true;
			float originalSign = 0;
			PointF lastPoint = new PointF();
			bool firstPoint = true;
			SizeF diff;
			// Using of Shamos-Nocker algorithm (start)
			// The first point is taken again at the end, so the closing edge is tested as well.
			foreach (PointF p1 in poly1.Concat(poly1.Take(1))) {
				if (firstPoint) {
					firstPoint = false;
					lastPoint = p1;
				} else {
					diff = Deplacement(lastPoint, p1);
					if (ScalarProduct(diff, diff) != 0) {
						float sign = VectorProduct(diff, Deplacement(lastPoint, point));
						if (first || originalSign == 0) {
							first = false;
							originalSign = sign;
						} else {
							if (originalSign * sign < 0) { return false; }
						}
						lastPoint = p1;
					}
				}
			}
			return true;
			// Using of Shamos-Nocker algorithm (end)
		}

		/// <summary>
		/// Gives the distances along direction that the shapes can move apart before they touch.
		/// "before" comes from the edges of poly1 and "after" from the edges of poly2, and each is
		/// the larger value found over both passes.
		/// </summary>
		public static void GetConvexPolygonDistance(IEnumerable<PointF> poly1, IEnumerable<PointF> poly2, SizeF direction, bool hitTestOptimize, out float before, out float after) {
			float b1, a1, b2, a2;
			GetConvexPolygonDistanceImpl(poly1, poly2, direction, hitTestOptimize, out b1, out a1);
			if (hitTestOptimize && b1 == 0) {
				before = after = 0;
				return;
			}
			// The second pass swaps the roles of the polygons, so direction is reversed to keep
			// the motion the same relative to poly1.
			GetConvexPolygonDistanceImpl(poly2, poly1, new SizeF(-direction.Width, -direction.Height), hitTestOptimize, out b2, out a2);
			if (hitTestOptimize && b2 == 0) {
				before = after = 0;
				return;
			}
			before = b1 > b2 ? b1 : b2;
			after = a1 > a2 ? a1 : a2;
		}

		/// <summary>
		/// Tests only the separating axes taken from the edges of poly1; the public wrapper calls
		/// it a second time with the polygons swapped so that poly2's edges are tested too.
		/// </summary>
		private static void GetConvexPolygonDistanceImpl(IEnumerable<PointF> poly1, IEnumerable<PointF> poly2, SizeF direction, bool hitTestOptimize, out float before, out float after) {
			if (poly1 == null) { throw new ArgumentNullException("poly1"); }
			if (poly2 == null) { throw new ArgumentNullException("poly2"); }
			float curSign;
			float directionLength = (float)Math.Sqrt(ScalarProduct(direction, direction));
			if (directionLength <= float.Epsilon) { throw new ArgumentOutOfRangeException("direction", "too small"); }
			bool first = true;
			before = 0; after = 0;

			IEnumerator<PointF> pointEnumerator = GetAllPointsAndStartAgain(poly1);
			pointEnumerator.MoveNext();
			PointF lastPoint = pointEnumerator.Current;
			while (pointEnumerator.MoveNext()) {
				PointF curPoint = pointEnumerator.Current;
				SizeF diff = new SizeF(curPoint.X - lastPoint.X, curPoint.Y - lastPoint.Y);
				SizeF perp = new SizeF(-diff.Height, diff.Width);
				lastPoint = curPoint;
				if (ScalarProduct(perp, perp) <= float.Epsilon) { continue; } // The same point or a singular point
				curSign = ScalarProduct(perp, direction);
				float min1, max1, min2, max2;
				ProjectPolygon(poly1, perp, out min1, out max1);
				ProjectPolygon(poly2, perp, out min2, out max2);

				float buf;
				// Flips both projections so that direction always has a positive component along
				// perp. After that, b1 and b2 can be read the same way whatever the edge
				// orientation.
				if (curSign < 0) { curSign = -curSign; buf = min1; min1 = -max1; max1 = -buf; buf = min2; min2 = -max2; max2 = -buf; }

				float b1, b2;

				// These are the gaps between the projected intervals. For example, with poly1 on
				// [0,2] and poly2 on [5,7], b1 = 3 and b2 = -7.
				b1 = min2 - max1;
				b2 = min1 - max2;

				if (hitTestOptimize) {
					// A gap of zero or more on any axis means the shapes are separated or just
					// touching. For a hit test that is enough, so 0 is returned straight away.
					if (b1 >= 0 || b2 >= 0) {
						before = after = 0;
						return;
					}
				}
				// An edge parallel to direction would divide by nearly zero, so it is skipped. It
				// can still count toward the hit test above.
				if (curSign * curSign < float.Epsilon) { continue; } // The polygons are the same with the ray --- it's okay for us, don't calculate the precise distance.
				// Dividing by the projection of direction onto perp turns the axis gap into a
				// distance in units of direction. With perp·direction = 2, a gap of 6 becomes 3.
				b1 /= curSign; // Correcting distances...
				b2 /= curSign;

				if (first) {
					before = b1; after = b2; first = false;
				} else {
					if (b1 > before) { before = b1; }
					if (b2 > after) { after = b2; }
				}
			}
			// Every edge was degenerate or parallel to direction, so no distance could be
			// computed.
			if (first) { throw new ArgumentOutOfRangeException(); }
		}

		public static void ProjectPolygon(IEnumerable<PointF> poly, SizeF axis, out float min, out float max) {
			if (poly == null) { throw new ArgumentNullException("poly"); }

			IEnumerator<PointF> e = poly.GetEnumerator();
			if (!e.MoveNext()) { throw new ArgumentOutOfRangeException("poly"); }

			PointF p = e.Current;
			min = max = axis.Width * p.X + axis.Height * p.Y;
			float d;

			while (e.MoveNext()) {
				p = e.Current;
				d = axis.Width * p.X + axis.Height * p.Y;
				if (d < min) { min = d; }
				if (d > max) { max = d; }
			}
		}

		/// <summary>
		/// Yields every point and then the first one again, so the caller sees the closing edge
		/// back to the start. The first point is read through a separate enumerator, which means
		/// poly must support being enumerated more than once.
		/// </summary>
		private static IEnumerator<PointF> GetAllPointsAndStartAgain(IEnumerable<PointF> poly) {
			if (poly == null) { throw new ArgumentNullException(); }
			IEnumerator<PointF> e1 = poly.GetEnumerator();
			if (!e1.MoveNext()) { throw new ArgumentOutOfRangeException(); }
			using (IEnumerator<PointF> e2 = poly.GetEnumerator()) {
				while (e2.MoveNext()) {
					yield return e2.Current;
				}
			}
			yield return e1.Current;
		}

		public static bool IsNaN(GraphicsPath path) {
			// PathPoints returns a copy of the point array on every call.
			foreach (PointF p in path.PathPoints) {
				if (IsNaN(p)) { return true; }
			}
			return false;
		}
		public static bool IsNaN(RectangleF rect) {
			if (IsNaN(rect.Location) || IsNaN(rect.Size)) { return true; }
			return false;
		}
		public static bool IsNaN(PointF p) { return Single.IsNaN(p.X) || Single.IsNaN(p.Y); }
		public static bool IsNaN(SizeF s) { return Single.IsNaN(s.Width) || Single.IsNaN(s.Height); }
	}
}
