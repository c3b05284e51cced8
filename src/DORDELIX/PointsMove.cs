/*
 * Moves the object along the points in _Positions at _Speed units per second of GetDeltaTime, and
 * switches target once it is within one unit of the current one. Refresh runs on enable and on
 * Reset: it picks the start index and the first target and clears the finished flag. Update2 then
 * walks m_Index through the array, wrapping to 0 when _Loop is set and stopping at the end
 * otherwise.
 */
using UnityEngine ;
using Assets.Main.src.app.utils ;

namespace Assets.DORDELIX
{
	/// <summary>
	/// Helper class for moving the object between points
	/// </summary>
	public class PointsMove : UpdateInEditor
	{
		public int _IndexStart;
		public bool _Loop ;
		public bool _FistPositionSet ;
		public GameObject[] _Positions;
		public float _Speed;

		private Vector3 m_TargetPoint;
		/// <summary>
		/// Index of the point that becomes the target at the next arrival. It can equal
		/// _Positions.Length, which Update2 treats as the end of the path.
		/// </summary>
		private int m_Index;
		private bool m_Finished;


		private
		void
			Refresh()
		{
            if (this._Positions != null && this._Positions.Length > _IndexStart) {
                this.m_Index = _IndexStart;
                this.m_Finished = false;
                // Without _FistPositionSet the first target is element 0 whatever _IndexStart is,
                // and the object starts from where it already stands.
                this.m_TargetPoint = this._Positions [0].transform.position;
                // Snaps to the start point and heads for the next one. If _IndexStart is the last
                // index, the start point itself is the first target.
                if (this._FistPositionSet && this._Positions.Length > 1) {
                    this.m_Index = _IndexStart + 1;
                    this.m_TargetPoint = this._Positions [Mathf.Min(m_Index, this._Positions.Length - 1)].transform.position;
                    this.transform.position = this._Positions [_IndexStart].transform.position;
                }
            }
		}
		
		public
		void
			Reset()
		{
			this.Refresh() ;
		}
		
		protected override
		void
			OnEnable()
		{
			base.OnEnable() ;
			this.Refresh() ;
		}
		
		protected override
		void
			Update2()
		{
			if (this.m_Finished && ! this._Loop)
			{
				return ;
			}

            this.transform.position = Vector3.MoveTowards(
                                      this.transform.position,
                                      this.m_TargetPoint,
                                      this._Speed * this.GetDeltaTime());

            if (Vector3.Distance(this.m_TargetPoint, this.transform.position) < 1f)
			{

                // With three points, m_Index reaches 3 once the last point is the target. On
                // arriving there a looping path goes back to point 0; otherwise m_Finished is set
                // and the early return also skips base.Update2.
                if (this.m_Index >= this._Positions.Length)
				{
                    if (! this._Loop)
					{
						this.m_Finished = true ;
						return ;
					}
					
					this.m_Index = 0 ;
				}
				
                this.m_TargetPoint = this._Positions[this.m_Index].transform.position ;
                this.m_Index++;
			}
			
			base.Update2() ;
		}
	}
}
