/*
 * Body for ChangeState under HardwareStat. The stat object starts empty, so unset fields stay null
 * and are left out.
 */
namespace QuadeDor
{
	internal class JPutState
	{
		internal JPutState()
		{
			State = new JStateList.JHardwareStat();
		}

		[Newtonsoft.Json.JsonProperty( "HardwareStat" )]
		internal JStateList.JHardwareStat State { get; set; }
	}
}
