/*
 * Pushes movable circle colliders, held as a fixed number of entry slots, out of a shared list of
 * collision shapes and out of each other in the X/Z plane. For one entry, Solve points every
 * shared shape and every other enabled entry's circles at that entry's main circle and updates
 * them. It then sums the overlap of the solid shapes into one correction and repeats. Callers fill
 * and enable the slots before solving.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mirai.Common.Physics
{
	public class CollisionWorld
	{
		/// <summary>
		/// Caps correction passes per entry in one Solve; at zero the loop never runs, so shapes
		/// are not even updated.
		/// </summary>
		public readonly int SolveAttempts;

		public int PrimaryColliderCount { get; private set; }
		public PrimaryColliderEntry[] PrimaryColliderEntries { get; private set; }
		private List<CollisionShape> ColliderList;

		public CollisionWorld(int solveAttempts, int primaryColliderCount)
		{
			SolveAttempts = solveAttempts;
			ColliderList = new List<CollisionShape>();
			PrimaryColliderCount = primaryColliderCount;
			PrimaryColliderEntries = new PrimaryColliderEntry[PrimaryColliderCount];
			for (int i = 0; i < PrimaryColliderCount; i++)
			{
				PrimaryColliderEntries[i] = new PrimaryColliderEntry();
			}
		}

		public IEnumerable<CollisionShape> Colliders { get { return ColliderList; } }

		public void ClearColliders()
		{
			ColliderList.Clear();
		}

		public CollisionShape AddCollider(CollisionShape collider)
		{
			// Shapes get the entry count before joining the list, since Solve indexes Collision by
			// entry number.
			collider.Initialize(PrimaryColliderCount);
			ColliderList.Add(collider);
			return collider;
		}

		public void AddColliders(IEnumerable<CollisionShape> colliders)
		{
			foreach (CollisionShape c in colliders)
			{
				AddCollider(c);
			}
		}

		public void Solve(int mainEntry)
		{
			for (int i = 0; i < PrimaryColliderEntries.Length; i++)
			{
				// Every entry gets an update pass, but only mainEntry is moved; the others return
				// after their shapes are updated.
				Solve(i, i == mainEntry);
			}
		}

		private IEnumerable<CollisionShape> AllColliders(int entry)
		{
			foreach (CollisionShape shape in ColliderList)
			{
				yield return shape;
			}
			for (int k = 0; k < PrimaryColliderEntries.Length; k++)
			{
				// An entry's own circles are skipped so it never collides with itself.
				if (k != entry && PrimaryColliderEntries[k].Enabled)
				{
					yield return PrimaryColliderEntries[k].MainCollider;
					if (PrimaryColliderEntries[k].OtherColliders != null)
					{
						foreach (CollisionCircle otherCollider in PrimaryColliderEntries[k].OtherColliders)
						{
							yield return otherCollider;
						}
					}
				}
			}
		}

		public void Solve(int entry, bool correct)
		{
			PrimaryColliderEntry thisEntry = PrimaryColliderEntries[entry];
			if (!thisEntry.Enabled || thisEntry.MainCollider == null) { return; }
			bool solved = false;

			int count = SolveAttempts;
			while (!solved && count > 0)
			{
				foreach (CollisionShape shape in AllColliders(entry))
				{
					shape.Target = thisEntry.MainCollider;
					shape.Update(entry);
				}

				solved = true;

				// Without correction, one update pass is all this call does.
				if (!correct) { return; }

				float xtotal = 0, ztotal = 0;
				// A lazy query, re-run by Count, Max and the loop below; no update happens between
				// them, so each run sees the same state.
				IEnumerable<CollisionShape> collidingShapes = AllColliders(entry).Where(s => s.Solid && s.Collision[entry] && s.CollisionTargetDistance > 0);
				if (collidingShapes.Count() != 0)
				{
					float maxDistance = collidingShapes.Max(shape => shape.Target.R - shape.CollisionTargetDistance);
					if (maxDistance >= 0.0001f)
					{
						foreach (CollisionShape shape in collidingShapes)
						{
							float myDistance = shape.Target.R - shape.CollisionTargetDistance;
							xtotal += (shape.CollisionTargetX / shape.CollisionTargetDistance) * myDistance;
							ztotal += (shape.CollisionTargetZ / shape.CollisionTargetDistance) * myDistance;
						}

						// Weighted directions can add up beyond the deepest overlap: two shapes
						// each 0.5 deep along the same direction give a length of 1.0, which is
						// scaled back to 0.5.
						float correctDistance = (float)Math.Sqrt(xtotal * xtotal + ztotal * ztotal);
						if (correctDistance > maxDistance)
						{
							xtotal = xtotal * maxDistance / correctDistance;
							ztotal = ztotal * maxDistance / correctDistance;
						}

						thisEntry.MainCollider.X -= xtotal;
						thisEntry.MainCollider.Z -= ztotal;

						// After a move the shapes are updated again. The loop stops once no solid
						// shape overlaps by 0.0001 or more, or when attempts run out with overlap
						// left.
						solved = false;
						count--;
					}
				}
			}
		}

		public class PrimaryColliderEntry
		{
			public bool Enabled { get; set; }
			public CollisionCircle MainCollider { get; set; }
			public IEnumerable<CollisionCircle> OtherColliders { get; set; }

			public PrimaryColliderEntry()
			{
				Enabled = false;
				MainCollider = null;
				OtherColliders = null;
			}
		}
	}
}
