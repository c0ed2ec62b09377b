using System;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Drawing;

namespace ZendeRel.Controls
{
 	/// <summary>
 	/// Walks a flattened path one subpath at a time. lambda is a position within the current
 	/// subpath, where 2.5 means halfway between point 2 and point 3.
 	/// </summary>
 	public sealed class PathCrawler : IDisposable, ICloneable
	{

		private GraphicsPath path;
		private GraphicsPath section;
		private GraphicsPathIterator iterator;
		private PointF[] currentPoints;
		private int nextStart;
		private int subpathIndex;
		/// <summary>
		/// A lambda below zero means the crawler has not yet produced its first point on the
		/// current subpath.
		/// </summary>
		private float lambda = -1;
		private PointF currentPoint;
		private SizeF currentTangent;

		public PathCrawler(GraphicsPath path)
		{
			this.path = path;
			this.section = new GraphicsPath();
			this.iterator = new GraphicsPathIterator(path);
			bool isClosed;
			// NextSubpath returns 0 once no subpath is left, and MoveNext uses that to detect the
			// end of the path.
			this.nextStart = iterator.NextSubpath(section, out isClosed);
			this.lambda = -1;
			// Flattening turns curves into straight segments, so the linear interpolation in
			// PointAt holds.
			this.section.Flatten();
			this.currentPoints = section.PathPoints;
		}

		public void Dispose()
		{
			this.iterator.Dispose();
			this.section.Dispose();
			this.currentPoints = null;
		}

		object ICloneable.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Creates a new <c>PathCrawler</c> which initially starts at the same point on the path as this crawler.
		/// </summary>
		public PathCrawler Clone()
		{
			// MemberwiseClone shares path and currentPoints with this crawler. Only the section
			// and the iterator are replaced.
			PathCrawler clone = (PathCrawler)this.MemberwiseClone();
			clone.section = new GraphicsPath();
			clone.iterator = new GraphicsPathIterator(path);
			// Advances a fresh iterator until it reaches the same subpath position as this
			// crawler.
			for( int i = 0; i <= this.subpathIndex; i++ )
			{
				bool isClosed;
				clone.iterator.NextSubpath(clone.section, out isClosed);
			}
			return clone;
		}

		/// <summary>
		/// Returns the first subpath contained within a graphics path.
		/// </summary>
		/// <remarks>
		/// A "subpath" is a path where the ending point of the last segment is the start of the path.
		/// </remarks>
		public static GraphicsPath GetFirstPath(GraphicsPath gp)
		{
			if( gp == null )
				return null;

			using( GraphicsPathIterator it = new GraphicsPathIterator(gp) )
			{
				// With a single subpath, the caller gets the same instance back rather than a
				// copy.
				if( it.SubpathCount == 1 )
				{
					return gp;
				}
				bool ignore;
				GraphicsPath ret = new GraphicsPath();
				it.NextSubpath(ret, out ignore);
				return ret;
			}
		}

		/// <summary>
		/// Creates a new graphics path which has been offset from the original path.
		/// </summary>
		/// <param name="offset">Positive values will move the path to the right.</param>
		public static GraphicsPath Offset(GraphicsPath path, float offset)
		{
			PointF[] points;
			PointF[] newpoints;
			byte[] types;

			PathCrawler.Offset(path, offset, out types, out points, out newpoints);

			ArrayList points2 = new ArrayList(points.Length);
			ArrayList types2  = new ArrayList(points.Length);
			
			PointF lastPoint = new PointF();
			PointF newLastPoint = new PointF();

			for( int i = 0; i < points.Length; i++ )
			{
				// A Start point begins a new figure, so direction tracking resets there.
				if( (types[i] & (byte)PathPointType.PathTypeMask) == (byte)PathPointType.Start )
				{
					newLastPoint = newpoints[i];
					lastPoint = points[i];
					points2.Add(newLastPoint);
					types2.Add(types[i]);
				}
				else
				{
					PointF newPoint = newpoints[i];
					PointF point = points[i];
					SizeF direction    = new SizeF(point.X    - lastPoint.X,    point.Y    - lastPoint.Y   );
					SizeF newDirection = new SizeF(newPoint.X - newLastPoint.X, newPoint.Y - newLastPoint.Y);

					float dotProduct = direction.Width * newDirection.Width + direction.Height * newDirection.Height;

					// Any offset segment whose direction has reversed or turned perpendicular is
					// dropped. This happens where the offset loops back on a tight inner curve.
					if( dotProduct <= 0 )
					{
						// The final point is never dropped. It replaces the last kept point so the
						// figure still ends at the right place.
						if( i == points.Length-1 )
						{
							// Change the last point of the last segment to cope with rounding errors.
							int n = points2.Count-1;
							points2[n]  = newpoints[i];
							types2 [n] = types[i];
						}
						else
						{
							continue;
						}
					}
					else
					{
						points2.Add(newPoint);
						types2.Add(types[i]);
						newLastPoint = newPoint;
						lastPoint    = point;
					}
				}
			}
			return new GraphicsPath( (PointF[])points2.ToArray(typeof(PointF)), (byte[])types2.ToArray(typeof(byte)) );
		}

		private static void Offset(GraphicsPath path, float offset, out byte[] types, out PointF[] points, out PointF[] newpoints)
		{
			// Works on a copy because Flatten mutates the path.
			path = (GraphicsPath)path.Clone();
			path.Flatten();
			points = path.PathPoints;
			types  = path.PathTypes;
			if( points.Length == 0 )
			{
				newpoints = points;
				return;
			}
			PointF[] points2 = new PointF[points.Length];
			SizeF normal = new SizeF();
			// Interior points are pushed along the perpendicular of the chord through their
			// neighbours. For before (0,0) and after (2,0), the normal is (0,2), scaled to
			// (0,offset).
			for( int i = 1; i < points.Length-1; i++ )
			{
				PointF pBefore = points[i-1];
				PointF pAfter  = points[i+1];
				normal = new SizeF(pBefore.Y - pAfter.Y, pAfter.X - pBefore.X);
				normal = PathCrawler.Normalise(normal, offset);
				points2[i] = (PointF)points[i] + (SizeF)normal;
			}

			// The endpoints have only one neighbour, so they use the direction of their single
			// adjacent segment.
			normal = new SizeF(points[0].Y - points[1].Y, points[1].X - points[0].X);
			points2[0] = points[0] + (SizeF)PathCrawler.Normalise(normal, offset);

			normal = new SizeF(
				points[points.Length-2].Y - points[points.Length-1].Y,
				points[points.Length-1].X - points[points.Length-2].X);

			points2[points.Length-1] = points[points.Length-1] + (SizeF)PathCrawler.Normalise(normal, offset);
			newpoints = points2;
		}

		/// <summary>
		/// Moves the GraphicsPath so that the starting point is at a given origin.
		/// </summary>
		public static GraphicsPath MoveTo(GraphicsPath path, PointF origin)
		{
			PointF[] points = path.PathPoints;
			byte[] types = path.PathTypes;
			// Every point is shifted by the same amount, so the shape is kept. An empty path
			// throws here.
			SizeF deplacement = new SizeF(origin.X - points[0].X, origin.Y - points[0].Y);
			for( int i = 0; i < points.Length; i++ )
			{
				points[i] += deplacement;
			}
			return new GraphicsPath(points, types);
		}

		public float Width
		{
			get { return GetWidth(path); }
		}
		
		/// <summary>
		/// Returns length of all lines in a given path.
		/// </summary>
		public static float GetWidth(GraphicsPath path)
		{
			// Returns -1 for a null path, which no real length can be.
			if( path == null ) return -1;

			GraphicsPath p = (GraphicsPath)path.Clone();
			p.Flatten();
			PointF[] points = p.PathPoints;
			double ret = 0;
			// Gaps between subpaths are counted as if they were drawn lines.
			for( int i = 0; i < points.Length-1; i++ )
			{
				SizeF delta = new SizeF(
					points[i+1].X - points[i].X,
					points[i+1].Y - points[i].Y);

				ret += Math.Sqrt(delta.Width * delta.Width + delta.Height * delta.Height);
			}
			return (float)ret;
		}


		public SizeF Deplacement(PathCrawler crawler2)
		{
			if( crawler2 == null )
			{
				throw new ArgumentNullException();
			}
			if( crawler2.path != this.path )
			{
				throw new ArgumentNullException();
			}
			PointF p1 = this.CurrentPoint;
			PointF p2;
			// When crawler2 is on a later subpath or behind this one, the displacement runs only
			// to the end of this crawler's current subpath.
			if( this.subpathIndex != crawler2.subpathIndex || crawler2.lambda < this.lambda )
			{
				p2 = this.currentPoints[this.currentPoints.Length-1];
			}
			else
			{
				p2 = crawler2.CurrentPoint;
			}
			return new SizeF(p2.X-p1.X, p2.Y-p1.Y);
		}

		public PointF CurrentPoint
		{
			get { return this.currentPoint; }
		}

		public SizeF CurrentTangent
		{
			get { return this.currentTangent; }
		}

		public SizeF CurrentNormal
		{
			get
			{
				SizeF tan = this.CurrentTangent;
				// Rotates the unit tangent by 90 degrees, so the normal is also unit length.
				return new SizeF(-tan.Height, tan.Width);
			}
		}

		/// <summary>
		/// Sets the <c>CurrentPoint</c> and <c>CurrentTangent</c> properties to be the point that is distance units away from the
		/// previous calculated point.
		/// </summary>
		/// <param name="deplacement">The distance from the from the previous point to this point. This may be zero.</param>
		/// <returns>Returns <c>true</c> if the point and tangent are found; <c>false</c> otherwise.</returns>
		public bool MoveNext(float deplacement)
		{
			while(true)
			{
				if( CurrentCurveMoveNext(deplacement) )
				{
					return true;
				}
				// A nextStart of 0 means the last subpath has been consumed.
				if( this.nextStart == 0 )
				{
					return false;
				}
				bool ignore;
				this.nextStart = this.iterator.NextSubpath(section, out ignore);
				if( this.nextStart == 0 )
				{
					return false;
				}
				this.subpathIndex++;
				// Resetting lambda makes the next step start at point 0 of the new subpath and
				// ignore deplacement.
				this.lambda = -1;
				section.Flatten();
				this.currentPoints = section.PathPoints;
				if( CurrentCurveMoveNext(deplacement) )
				{
					return true;
				}
			}
		}

		/// <summary>
		/// Moves along points of the same line.
		/// </summary>
		/// <param name="deplacement">The distance to move.</param>
		/// <returns>Returns <c>true</c> if the end of the path hasn't been reached; <c>false</c> otherwise.</returns>
		private bool CurrentCurveMoveNext(float deplacement)
		{
			// The first call on a subpath returns its first point and consumes none of the
			// distance.
			if( this.lambda < 0 )
			{
				this.lambda = 0;
				this.currentPoint = this.currentPoints[0];
				this.currentTangent = PathCrawler.Normalise(this.TangentAt(0), 1);
				return true;
			}
			// A zero or negative distance recomputes the point at the current position without
			// moving.
			if( deplacement <= 0 )
			{
				this.currentPoint = this.PointAt(this.lambda);
				this.currentTangent = PathCrawler.Normalise(this.TangentAt(this.lambda), 1);
				return true;
			}
			while( deplacement > 0 && this.lambda <= this.currentPoints.Length-1 )
			{
				float distance = Distance(this.lambda, 1 + (int)this.lambda);
				// A duplicate point gives a zero-length segment, which is skipped to avoid
				// dividing by zero.
				if( distance == 0 )
				{
					this.lambda = 1 + (int)this.lambda;
				}
				else
				{
					if( distance >= deplacement )
					{
						// d2 is the part of the segment still ahead of lambda. At lambda 1.25 with
						// a distance of 4 for the rest of that segment, moving 1 gives 1.25 + 1/4
						// × 0.75 = 1.4375.
						float d2 = 1 + (int)this.lambda - this.lambda;
						this.lambda = this.lambda + deplacement/distance*d2;
						this.currentPoint = this.PointAt(this.lambda);
						this.currentTangent = PathCrawler.Normalise(this.TangentAt(this.lambda), 1);
						return true;
					}
					this.lambda = 1 + (int)this.lambda;
					deplacement -= distance;
				}
			}
			return false;
		}

		/// <summary>
		/// Calculates the physical distance between two points on a sub-section of the path being followed.
		/// </summary>
		/// <param name="lambda_1">The from location.</param>
		/// <param name="lambda_2">The to location.</param>
		private float Distance(float lambda_1, float lambda_2)
		{
			PointF p1 = this.PointAt(lambda_1);
			PointF p2 = this.PointAt(lambda_2);
			p2.X -= p1.X;
			p2.Y -= p1.Y;
			return (float)Math.Sqrt(p2.X*p2.X+p2.Y*p2.Y);
		}

		/// <summary>
		/// Returns the tangent at a certain location in the path.
		/// </summary>
		/// <param name="aLambda">The location along the path from 0 to the number of segments.</param>
		private SizeF TangentAt(float aLambda)
		{
			// Positions at or past the last point use the tangent of the final segment.
			if( aLambda >= this.currentPoints.Length-1 )
			{
				aLambda= this.currentPoints.Length-2;
			}
			int lineSegment = (int)aLambda;
			PointF p1 = this.currentPoints[lineSegment];
			PointF p2 = this.currentPoints[lineSegment+1];
			return new SizeF(p2.X-p1.X, p2.Y-p1.Y);
		}

		/// <summary>
		/// Changes the length of a vector whilst keeping its direction.
		/// </summary>
		/// <param name="s">The vector.</param>
		/// <param name="length">The desired vector length.</param>
		public static SizeF Normalise(SizeF s, float length)
		{
			float magSquared = s.Width * s.Width + s.Height * s.Height;
			// A zero vector is returned unchanged, because it has no direction to scale.
			if( magSquared == 0 )
			{
				return s;
			}
			float len = (float)Math.Sqrt(magSquared);
			return new SizeF(s.Width*length/len, s.Height*length/len);
		}

		/// <summary>
		/// Returns the interpolated point along the current subpath a certain distance from the first point.
		/// </summary>
		/// <param name="aLambda">The location along the path from 0 to the number of segments.</param>
		private PointF PointAt(float aLambda)
		{
			// Positions past the end are clamped to the last point.
			if( aLambda >= this.currentPoints.Length-1 )
			{
				aLambda = this.currentPoints.Length-1;
			}
			PointF p = this.currentPoints[(int)aLambda];

			if( aLambda == (int)aLambda )
			{
				return p;
			}
			SizeF tan = this.TangentAt(aLambda);

			float prop = aLambda - (int)aLambda;
			return new PointF(p.X+prop*tan.Width, p.Y+prop*tan.Height);
		}
	}
}
