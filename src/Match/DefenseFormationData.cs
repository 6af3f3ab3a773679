using UnityEngine;

namespace Match
{
    /// <summary>
    /// Holds the defending team's current formation id and its adjusted id.
    /// </summary>
    public class DefenseFormationData
    {
        public DefenseFormationData()
        {
        }


        //	//	// Public.
       
        public int formationId { get; set; } // default formation id.
        public int adjustFormId { get; set; } // adjusted formation id.

        /// <summary>
        /// 수비 팀 포메이션 리셋해줄 때 사용함.
        /// </summary>
        public void Reset()
       {
        	// Any positive formation id resets to 2. Zero or a negative id resets to 0, so a team
        	// with no formation stays without one.
        	if( 0 < formationId )
        	{
        	    this.formationId = 2;
        	}
        	else
        	{
        	    this.formationId = 0;
        	}
        	
        	// The adjusted formation is always cleared on reset.
        	this.adjustFormId = 0;
        }
    }
}
